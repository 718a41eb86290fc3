/*
 * Writes every result of the given result sets to a semicolon-separated UTF-8 text file: one
 * header line, then one line per result. ExportAsync walks each Results object, then each of its
 * groups, then each result in a group, so rows follow the order of the input list and its groups.
 * Each row is built in a fresh CsvRow and written at once.
 */
using System.Text;
using DataModel.Extensions;

namespace DataModel.Stream.Export;

public class EventResultsExporter
{
    public async Task ExportAsync(List<Results> resultsList, string targetFile)
    {
        char separator = ';';
        // FileMode.Create truncates an existing file, so an earlier export at the same path is
        // replaced, not appended to.
        using var fileStream = new FileStream(targetFile, FileMode.Create, FileAccess.Write);
        using var streamWriter = new StreamWriter(fileStream, Encoding.UTF8);

        var csvRow = new CsvRow();

        // Headers
        csvRow.Add("EventNumber");
        csvRow.Add("EventName");
        csvRow.Add("EventShortName");
        csvRow.Add("CategoryShortName");
        csvRow.Add("CategoryPosition");
        csvRow.Add("CompetitorLastName");
        csvRow.Add("CompetitorFirstName");
        csvRow.Add("CompetitorRegistrationId");
        csvRow.Add("CompetitorBirthYear");
        csvRow.Add("CompetitorGender");
        csvRow.Add("CompetitorClub");
        csvRow.Add("SwimTime");
        csvRow.Add("Points");
        csvRow.Add("SwimDate");
        csvRow.Add("EntryTime");
        csvRow.Add("EventType");
        csvRow.Add("Heat");
        csvRow.Add("Lane");
        csvRow.Add("DsqCode");
        csvRow.Add("DsqReason");
        csvRow.Add("Reaction");
        
        // The header split columns run 50, 100 … 1450, which is 29 columns; 1500 gets no column
        // because the bound is exclusive.
        for (var i = 50; i < 1500; i += 50)
        {
            csvRow.Add($"Split{i}m");
        }

        await streamWriter.WriteLineAsync(csvRow.GetLine(separator));
        
        foreach (var results in resultsList)
        {
            foreach (var group in results.Groups)
            {
                foreach (var result in group.Results)
                {
                    csvRow = new CsvRow();

                    csvRow.Add(results.Event.EventNumber);
                    csvRow.Add(results.Event.Name);
                    csvRow.Add(results.Event.Distance.Name + results.Event.Stroke.CstvShortName);
                    // The category short name is found by matching the group's name against the
                    // event's categories; when no category has that name the cell is empty.
                    csvRow.Add(group.Event.Categories.FirstOrDefault(x => group.Name == x.Name)?.ShortName ?? "");
                    // A missing position is written as the type's default value rather than as an
                    // empty cell.
                    csvRow.Add(result.Position ?? default);

                    // Each branch fills the same five cells (last name, first name, registration
                    // id, birth year, gender) so later columns stay aligned. Relays put the team
                    // name in the last-name cell and leave the middle three empty.
                    if (result.Entry is EntryIndividual entryIndividual)
                    {
                        csvRow.Add(entryIndividual.Competitor.LastName);
                        csvRow.Add(entryIndividual.Competitor.FirstName);
                        csvRow.Add(entryIndividual.Competitor.RegistrationId);
                        csvRow.Add(entryIndividual.Competitor.BirthYear);
                        csvRow.Add(entryIndividual.Competitor.Gender.GetShortNameInvariant());
                    }
                    else if (result.Entry is EntryRelay entryRelay)
                    {
                        csvRow.Add(entryRelay.Name);
                        csvRow.Add("");
                        csvRow.Add("");
                        csvRow.Add("");
                        csvRow.Add(entryRelay.Gender.GetShortNameInvariant());
                    }
                    else
                    {
                        csvRow.Add("");
                        csvRow.Add("");
                        csvRow.Add("");
                        csvRow.Add("");
                        csvRow.Add("");                        
                    }

                    csvRow.Add(result.Entry.Club.ShortName);
                    csvRow.Add(result.Entry.FinalTime.ToString());
                    csvRow.Add(result.Entry.Points);
                    csvRow.Add(results.Event.Session.Date.ToString("yyyy-MM-dd"));
                    csvRow.Add(result.Entry.EntryTime.ToString());
                    csvRow.Add(results.Event.EventType.GetShortName());
                    csvRow.Add(result.Entry.Heat?.HeatNumberText);
                    csvRow.Add(result.Entry.LineNumber);
                    csvRow.Add(result.Entry.DisqualificationRule);
                    csvRow.Add(result.Entry.DisqualificationReason);
                    csvRow.Add(result.Entry.ReactionTime);

                    // Splits are written only below the entry's event distance. For a 200 m event,
                    // i takes 50, 100 and 150, so the row gets three split cells.
                    for (var i = 50; i < result.Entry.Event.Distance.Length; i += 50)
                    {
                        // The return value of TryGetSplit is ignored; the cell is empty whenever
                        // split comes back null.
                        result.Entry.SplitTimes.TryGetSplit(i, out var split);
                        csvRow.Add(split?.Time.ToString() ?? "");
                    }
                    
                    await streamWriter.WriteLineAsync(csvRow.GetLine(separator));
                }
            }
        }
    }
}
