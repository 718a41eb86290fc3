/*
 * Imports record tables from semicolon-separated text, read either from a local file or downloaded
 * over HTTP. Both public entry points do their work inside Task.Run and hand the whole text to
 * LoadRecords. LoadRecords groups lines into Records tables keyed by table name and pool length,
 * and derives age limits from the table-name prefix. It resolves each event column to a distance
 * and stroke from Settings, then files the record in the men, women or mixed list by gender. A
 * line whose event cannot be resolved still creates its table but adds no record to it.
 */
using System.Text.RegularExpressions;

namespace DataModel.Stream.Import;

using System.Net.Http;
using System.Threading;
using DataModel.Localizations;

public class RecordsReader : ImportReader
{
    #region Constructors

    public RecordsReader(Settings settings, ILocalizationManager localizationManager, DataContext context)
        : base(settings, localizationManager, context)
    {
    }

    #endregion Constructors

    #region Methods

    #region Public

    /// <summary>
    /// The file check runs inside the task, so a missing file surfaces as a faulted task when it is
    /// awaited, not as an exception from this call.
    /// </summary>
    public Task<List<Records>> LoadRecordsFromPathAsync(string filePath)
    {
        return Task.Run(() =>
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException($"Soubor {filePath} se napodařilo nalést.");
            }
            var content = File.ReadAllText(filePath, context.DefaultEncoding);
            return LoadRecords(content);
        });
    }

    /// <summary>
    /// The token is passed to both Task.Run and GetAsync, so it can stop the task from starting or
    /// cancel the request; the body read below does not receive it.
    /// </summary>
    public Task<List<Records>> LoadRecordsFromUrlAsync(string url, CancellationToken cancellationToken)
    {
        return Task.Run(async () =>
        {
            using (var client = new HttpClient())
            {
                using (var response = await client.GetAsync(url, cancellationToken))
                {
                    var content = await response.Content.ReadAsStringAsync();
                    return LoadRecords(content);
                }
            }
        },
        cancellationToken);
    }

    #endregion Public

    #region Private

    private List<Records> LoadRecords(string content)
    {
        // Every line with at least 12 semicolon-separated columns is one record; shorter lines are
        // skipped silently.
        var lines = Regex.Split(content, LineSplitter, RegexOptions.Compiled);
        var records = new List<Records>();
        foreach (var line in lines)
        {
            var row = new Row(line, ';');
            if (row.Columns.Count >= 12)
            {
                var tableName = row[0];
                var gender = ParseGenderMix(row[1]);
                var poolLength = ParseInt(row[2]);
                var lastname = row[3];
                var firstname = row[4];
                // A birth year that does not parse stays null and becomes 0 in the stored record.
                var birthYear = ParseNullableInt(row[5]);
                var clubName = row[6];
                var swimTime = ParseSwimTime(row[7]);
                // Only the year of this date is kept in the record.
                var swimDate = ParseDate(row[8], "dd.MM.yyyy");
                var place = row[9];
                var city = row[10];
                var eventName = row[11];

                int? ageFrom = null;
                int? ageTo = null;
                // The first column names the record table; "jun" prefixes map to ages 15–18, "14",
                // "13" and "12" to a single age, anything else stays without age limits.
                if (tableName.StartsWith("jun", StringComparison.OrdinalIgnoreCase))
                {
                    ageFrom = 15;
                    ageTo = 18;
                }
                else if (tableName.StartsWith("14", StringComparison.OrdinalIgnoreCase))
                {
                    ageFrom = 14;
                    ageTo = 14;
                }
                else if (tableName.StartsWith("13", StringComparison.OrdinalIgnoreCase))
                {
                    ageFrom = 13;
                    ageTo = 13;
                }
                else if (tableName.StartsWith("12", StringComparison.OrdinalIgnoreCase))
                {
                    ageFrom = 12;
                    ageTo = 12;
                }
                // Tables are keyed by exact name plus pool length, so the same name for 25 m and
                // 50 m pools gives two tables.
                var record = records.FirstOrDefault(x => string.Equals(tableName, x.Name, StringComparison.Ordinal) && poolLength == x.PoolLength);
                if (record == null)
                {
                    // The new table takes its short name from the full name, has Print set, and
                    // gets the age limits computed above for this line.
                    record = new Records { Name = tableName, ShortName = tableName, PoolLength = poolLength, Print = true, AgeFrom = ageFrom, AgeTo = ageTo };
                    records.Add(record);
                }
                // This runs after the table is created, so a line with an unknown event can still
                // leave an empty table behind.
                LoadDistanceAndStroke(eventName, out Distance? distance, out Stroke? stroke);
                if (distance != null && stroke != null)
                {
                    // For multi-section (relay) distances the name columns hold other data: the
                    // last-name column goes to first name and the city column becomes last name.
                    if (distance.SectionCount > 1)
                    {
                        firstname = lastname;
                        lastname = city;
                    }
                    var item = new Record()
                    {
                        BirthYear = birthYear ?? 0,
                        Club = clubName,
                        Distance = distance.Name,
                        Stroke = stroke.ShortName,
                        FirstName = firstname,
                        LastName = lastname,
                        Place = place,
                        Time = swimTime,
                        Year = swimDate.Year
                    };
                    // Male goes to MenRecords and Female to WomenRecords; any other parsed value,
                    // including mixed, goes to MixRecords.
                    switch (gender)
                    {
                        case Gender.Male: record.MenRecords.Add(item); break;
                        case Gender.Female: record.WomenRecords.Add(item); break;
                        default: { record.MixRecords.Add(item); break; }
                    }
                }
            }
        }
        return records;
    }

    /// <summary>
    /// Strings under 6 characters count as no time; 6 or 7 characters are zero-padded on the left
    /// to 8.
    /// </summary>
    private TimePeriod ParseSwimTime(string time)
    {
        if (time.Length < 6)
        {
            return new TimePeriod();
        }
        else
        {
            if (time.Length < 8)
            {
                // A 7-character time gains one leading zero and a 6-character time gains two.
                time = time.PadLeft(8, '0');
            }
            return TimePeriod.ParseExact(time);
        }
    }

    private void LoadDistanceAndStroke(string eventName, out Distance? distance, out Stroke? stroke)
    {
        // The last single letter after a space is the CSTV stroke code; everything before it must
        // exactly match a distance name.
        var eventPattern = new Regex(@"^(.*) ([a-zA-Z])$", RegexOptions.Compiled);
        // For example, "100 V" gives distance name "100" and stroke code "V". A trailing code of
        // two or more letters, or one with no space before it, does not match, and both outputs
        // are null.
        var match = eventPattern.Match(eventName);
        if (match.Success)
        {
            var distanceName = match.Groups[1].Value;
            var strokeName = match.Groups[2].Value;
            // Both lookups are ordinal and case-sensitive, and the distance and stroke lists are
            // not filtered by competition type, so the first entry whose name matches is used.
            distance = Settings.Distances.FirstOrDefault(x => string.Equals(x.Name, distanceName));
            stroke = Settings.Strokes.FirstOrDefault(x => string.Equals(x.CstvShortName, strokeName));
        }
        else
        {
            distance = null;
            stroke = null;
        }
    }

    #endregion Private

    #endregion Methods
}
