/*
 * Reads a deregistration file into a LoadDeregistrationResult: a header fills the result's id,
 * name, city and date, and each later line becomes either one DeregistrationItem or one error
 * message. ReadLines gets the non-empty lines in the context's default encoding, and
 * LoadDeregistrations parses them. LoadDeregistrationsAsync runs the same parse on a thread-pool
 * task. A missing file or a bad header throws, while a bad data row only adds a message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DataModel.Extensions;
using DataModel.Localizations;

namespace DataModel.Stream.Import;

public class DeregistrationsReader(Settings settings, ILocalizationManager localizationManager, DataContext context)
    : ImportReader(settings, localizationManager, context)
{
    /// <summary>
    /// Task.Run moves the parse off the calling thread; a thrown exception surfaces when the
    /// returned task is awaited.
    /// </summary>
    public async Task<LoadDeregistrationResult> LoadDeregistrationsAsync(string filePath)
    {
        return await Task.Run(() => LoadDeregistrations(filePath));
    }
    
    public LoadDeregistrationResult LoadDeregistrations(string filePath)
    {
        var result = new LoadDeregistrationResult();

        var lines = ReadLines(filePath);

        // The first four non-empty lines are the header: id, name, city and date in dd.MM.yyyy.
        if (lines.Count < 4)
        {
            throw new InvalidOperationException("Soubor neobsahuje validní hlavičku.");
        }

        var onlineId = lines[0];
        var name = lines[1];
        var city = lines[2];
        var dateText = lines[3];
        // The exact format with the invariant culture requires two-digit day and month, so a date
        // written without leading zeros fails and the whole load throws.
        if (!DateTime.TryParseExact(
                dateText,
                "dd.MM.yyyy",
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out var date))
        {
            throw new InvalidOperationException($"Datum {dateText} není validní");
        }

        result.OnlineId = onlineId;
        result.Name = name;
        result.City = city;
        result.Date = date;

        // Each data row needs at least nine semicolon columns at fixed positions; any columns
        // after the ninth are ignored.
        foreach (var line in lines.Skip(4))
        {
            var row = new Row(line, ';');

            if (row.Columns.Count < 9)
            {
                // Bad rows are reported and skipped; the rest of the file is still read.
                result.Messages.Add(new LoadEntryLineResult(MessageSeverityEnum.Error, line, "Chybný formát záznamu"));
                continue;
            }

            var competitorRegistrationId = row[0];
            var lastName = row[1].Capitalize();
            var firstName = row[2].Capitalize();
            var clubShortName = row[4];
            // Only "Z" means female; any other value is read as male.
            var gender = string.Equals(row[5], "Z") ? Gender.Female : Gender.Male;
            var eventName = row[7];

            // Birth year, event number and date are checked in that order. Only the first failing
            // check adds a message for the row, and that row then adds no item.
            if (!int.TryParse(row[3], out var birthYear))
            {
                result.Messages.Add(new LoadEntryLineResult(MessageSeverityEnum.Error, line, $"Závodník {firstName} {lastName} ({clubShortName}) s ID {competitorRegistrationId} nemá validní datum narození {row[3]}"));
                continue;
            }

            if (!int.TryParse(row[6], out var eventNumber))
            {
                result.Messages.Add(new LoadEntryLineResult(MessageSeverityEnum.Error, line, $"Závodník {firstName} {lastName} ({clubShortName}) s ID {competitorRegistrationId} nemá validní číslo disciplíny {row[6]}"));
                continue;
            }

            if (!DateTime.TryParseExact(
                    row[8],
                    "dd.MM.yyyy",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out var deregistrationDate))
            {
                result.Messages.Add(new LoadEntryLineResult(MessageSeverityEnum.Error, line, $"Závodník {firstName} {lastName} ({clubShortName}) s ID {competitorRegistrationId} nemá validní datum odhlášky {row[8]}"));
                continue;
            }

            var deregistrationItem = new DeregistrationItem
            {
                OriginalLine = line,
                CompetitorRegistrationId = competitorRegistrationId,
                LastName = lastName,
                FirstName = firstName,
                BirthYear = birthYear,
                ClubShortName = clubShortName,
                Gender = gender,
                EventNumber = eventNumber,
                EventName = eventName,
                Date = deregistrationDate
            };
            result.Deregistrations.Add(deregistrationItem);
        }
        
        return result;
    }
    
    private List<string> ReadLines(string filePath)
    {
        if (!File.Exists(filePath))
        {
            throw new FileNotFoundException($"Soubor '{filePath}' se napodařilo nalést.");
        }

        var result = new List<string>();
        // StreamReader.ReadLine accepts \r\n, \r and \n line endings. The using block closes the
        // file even when reading throws.
        using (var reader = new StreamReader(filePath, context.DefaultEncoding))
        {
            var line = "";
            while ((line = reader.ReadLine()) != null)
            {
                // Empty lines are dropped here, so header positions count only non-empty lines.
                if(!string.IsNullOrEmpty(line))
                {
                    result.Add(line);
                }
            }
        }
        
        return result;
    }
}
