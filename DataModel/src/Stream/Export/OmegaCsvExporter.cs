/*
 * Writes competition data as semicolon-separated text for Omega: a header block, then rows for the
 * entries of the chosen events. The three public exports differ only in which events they pick
 * (all, seeded or finished, or finished only), whether rows are limited to given clubs, and
 * whether final times and points replace entry times. ExportData builds the whole text in memory,
 * ranks entries within each event and writes the file once. A relay row can be followed by an
 * extra row for the first swimmer's leg.
 */
using System.Text;
using DataModel.Comparers;
using DataModel.Extensions;

namespace DataModel.Stream.Export;

public class OmegaCsvExporter
{
    private readonly DataContext context;
    protected static readonly char ColumnSeparator = ';';
    private CompetitionInfo Competition => context.Competition;

    public OmegaCsvExporter(DataContext context)
    {
        this.context = context;
    }

    public void ExportOmegaEntries(string filePath)
    {
        var events = context.Events.GetEventsSorted().ToList();
        ExportData(filePath, null, events, false);
    }

    public void ExportOmegaSeeding(string filePath)
    {
        var events = context.Events.GetEventsSorted().Where(x => x.EventStatus == EventStatus.Seeded || x.EventStatus == EventStatus.Finished).ToList();
        ExportData(filePath, null, events, false);
    }

    /// <summary>
    /// Only rows whose club is in the list are written, but ranks still count every entry.
    /// </summary>
    public void ExportOmegaResults(string filePath, List<Club> clubs)
    {
        var events = context.Events.GetEventsSorted().Where(x => x.EventStatus == EventStatus.Finished).ToList();
        ExportData(filePath, clubs, events, true);
    }

    private void ExportData(string filePath, List<Club> clubs, List<Event> events, bool exportFinalTime)
    {
        var sb = new StringBuilder();
        // The header is seven lines (online id, title, start date, city, pool length, export time,
        // and timing code C for automatic or R otherwise), then twelve empty lines.
        sb.AppendLine(Competition.OnlineId);
        sb.AppendLine(Competition.Title);
        sb.AppendLine(Competition.DateSince.ToString("dd.MM.yyyy"));
        sb.AppendLine(Competition.City);
        sb.AppendLine(Competition.PoolLength.ToString());
        sb.AppendLine(DateTime.Now.ToString("dd.MM.yyyy hh:mm"));
        sb.AppendLine(Competition.Timing == Timing.Automatic ? "C" : "R");
        WriteEmptyRows(sb, 12);

        // Tied times share the rank of the first tied entry, and the next different time takes its
        // ordinal: times 60.0, 60.0 and 61.0 give ranks 1, 1 and 3.
        var position = 1;
        var gropPosition = 1;
        decimal lastTime = 0;
        foreach (var evt in events)
        {
            // Withdrawn entries are dropped, then ordered by status: created events by entry time,
            // seeded events by heat and lane. Any other status replaces the list with GetResults,
            // so that branch does not keep the withdrawn filter.
            var entries = evt.GetEntries().Where(x => !x.Withdrawn).ToList();
            switch (evt.EventStatus)
            {
                case EventStatus.Created:
                    entries.Sort(new EntryComparer(EntryComparer.SortType.ByEntryTime));
                    break;
                case EventStatus.Seeded:
                    entries.Sort(new EntryComparer(EntryComparer.SortType.ByHeatLine));
                    break;
                default:
                    entries = evt.GetResults(Competition.CompetitionType);
                    break;
            }
            foreach (var entry in entries)
            {
                var currentPos = position;
                if (lastTime != entry.FinalTime.Time)
                {
                    currentPos = gropPosition;
                    position = gropPosition;
                }
                // The club filter is applied after the rank is taken and before gropPosition
                // advances, so a filtered export keeps each entry's rank among all clubs.
                if (clubs == null || clubs.Contains(entry.Club))
                {
                    sb.AppendLine(GetOmegaResult(entry, currentPos, exportFinalTime));
                }
                gropPosition++;
                lastTime = entry.FinalTime.Time;
            }
            // Ranking restarts for each event.
            lastTime = 0;
            gropPosition = 1;
            position = 1;
        }
        // The text is encoded with the context's default encoding and written in one call,
        // replacing any existing file.
        var bytes = context.DefaultEncoding.GetBytes(sb.ToString());
        File.WriteAllBytes(filePath ?? string.Empty, bytes);
    }

    private string GetTimingShortName(Timing timing)
    {
        switch (timing)
        {
            case Timing.Manual: return "R";
            case Timing.Automatic: return "C";
            case Timing.Semiautomatic: return "P";
            default: return string.Empty;
        }
    }

    private string GetOmegaResult(EntryBase entry, int position, bool exportFinalTime)
    {
        var evt = entry.Event;
        EntryRelay relay = null;
        var lastName = string.Empty;
        var firstName = string.Empty;
        var nationality = string.Empty;
        var gender = string.Empty;
        var club = string.Empty;
        // Points are exported only for finished entries when final times are requested; otherwise
        // the value is "0".
        var points = entry.HasFinished && exportFinalTime ? entry.Points.ToString() : "0";
        // Heat and lane are written as "0" for entries that are not accepted.
        var heat = entry.IsAccepted ? entry.Heat.HeatNumberText : "0";
        var handicap = entry.IsAccepted ? entry.LineNumber.ToString() : "0";
        // A zero entry time becomes 99:99,99, the same placeholder used for a disqualified time.
        var entryTime = entry.EntryTime.Time == decimal.Zero ? "99:99,99" : entry.EntryTime.ToString();
        var time = entry.HasFinished ? entry.FinalTime.ToString(Competition.TimeAccuracy) : entry.EntryTime.ToString();
        // Splits at 50, 100, 200, 400 and 800 are looked up by distance and left empty if the
        // entry is unfinished, disqualified or has no split there.
        var time50 = entry.HasFinished && !entry.IsDisqualified && entry.SplitTimes[50] != null ? entry.SplitTimes[50].Time.ToString(Competition.TimeAccuracy) : string.Empty;
        var time100 = entry.HasFinished && !entry.IsDisqualified && entry.SplitTimes[100] != null ? entry.SplitTimes[100].Time.ToString(Competition.TimeAccuracy) : string.Empty;
        var time200 = entry.HasFinished && !entry.IsDisqualified && entry.SplitTimes[200] != null ? entry.SplitTimes[200].Time.ToString(Competition.TimeAccuracy) : string.Empty;
        var time400 = entry.HasFinished && !entry.IsDisqualified && entry.SplitTimes[400] != null ? entry.SplitTimes[400].Time.ToString(Competition.TimeAccuracy) : string.Empty;
        var time800 = entry.HasFinished && !entry.IsDisqualified && entry.SplitTimes[800] != null ? entry.SplitTimes[800].Time.ToString(Competition.TimeAccuracy) : string.Empty;
        var comp1 = " ";
        var comp2 = " ";
        var comp3 = " ";
        var comp4 = " ";

        // For stroke PZ, splits are blanked by distance: at 200 only the 50 split stays, at 400
        // the 50 and 100 splits stay, and any other distance keeps none.
        if (entry.Event.Stroke.ShortName == "PZ")
        {
            switch (entry.Event.Distance.Length)
            {
                case 200:
                    time100 = "";
                    time200 = "";
                    time400 = "";
                    time800 = "";
                    break;
                case 400:
                    time200 = "";
                    time400 = "";
                    time800 = "";
                    break;
                default:
                    time50 = "";
                    time100 = "";
                    time200 = "";
                    time400 = "";
                    time800 = "";
                    break;
            }
        }

        // Disqualification overrides the values set above with zero points, the placeholder time
        // and position 0.
        if (entry.IsDisqualified)
        {
            points = "0";
            time = "99:99,99";
            position = 0;
        }

        // Individual rows put the birth year in the nationality column and upper-case the last
        // name. Relay rows use the relay name as the last name and fill up to four member columns,
        // with a single space for each missing member.
        if (entry is EntryIndividual ind)
        {
            lastName = ind.Competitor.LastName.ToUpperInvariant();
            firstName = ind.Competitor.FirstName;
            nationality = ind.Competitor.BirthYear.ToString();
            gender = ind.Competitor.Gender.GetShortNameInvariant();
            club = ind.Competitor.Club.ShortName;
        }
        else if (entry is EntryRelay rel)
        {
            relay = rel;
            lastName = relay.Name;
            gender = relay.Gender.GetShortNameInvariant();
            club = relay.Club.ShortName;
            comp1 = relay.Competitors.Length > 0 ? $"{relay.Competitors[0].LastName.ToUpper()} {relay.Competitors[0].FirstName} {relay.Competitors[0].BirthYear}" : " ";
            comp2 = relay.Competitors.Length > 1 ? $"{relay.Competitors[1].LastName.ToUpper()} {relay.Competitors[1].FirstName} {relay.Competitors[1].BirthYear}" : " ";
            comp3 = relay.Competitors.Length > 2 ? $"{relay.Competitors[2].LastName.ToUpper()} {relay.Competitors[2].FirstName} {relay.Competitors[2].BirthYear}" : " ";
            comp4 = relay.Competitors.Length > 3 ? $"{relay.Competitors[3].LastName.ToUpper()} {relay.Competitors[3].FirstName} {relay.Competitors[3].BirthYear}" : " ";
        }

        // The column order is fixed: event number, distance with stroke code, position, names,
        // year, gender, club, time, points, heat, lane, session date, five splits and four relay
        // members. The time column shows the final time, or the entry time if unfinished, when
        // exportFinalTime is set; otherwise it shows the entry time.
        var csvRow = new CsvRow();
        csvRow.Add(evt.EventNumber);//Cislo disc v plavbu
        csvRow.AddText(evt.Distance.Name + evt.Stroke.CstvShortName);
        csvRow.Add(position);
        csvRow.AddText(lastName);
        csvRow.AddText(firstName);
        csvRow.AddText(nationality);
        csvRow.AddText(gender);
        csvRow.AddText(club);
        csvRow.Add(exportFinalTime ? time : entryTime);
        csvRow.Add(points);
        csvRow.Add(heat);
        csvRow.Add(handicap);
        csvRow.Add(evt.Session.Date, "dd.MM.yyyy");
        csvRow.AddText(time50);
        csvRow.AddText(time100);
        csvRow.AddText(time200);
        csvRow.AddText(time400);
        csvRow.AddText(time800);
        csvRow.AddText(comp1);
        csvRow.AddText(comp2);
        csvRow.AddText(comp3);
        csvRow.AddText(comp4);

        var line = csvRow.GetLine(ColumnSeparator);

        // Finished, non-disqualified, non-mixed relays get a second row for the first leg. The leg
        // distance is the event length over the section count: 400 over 4 reads the 100 split.
        if (relay != null && relay.HasFinished && !relay.IsDisqualified && relay.Gender != Gender.Mix)
        {
            var splitDist = evt.Distance.Length / evt.Distance.SectionCount;
            var relaySplit = relay.SplitTimes[splitDist];
            if (relaySplit != null && relaySplit.Time.Time > decimal.Zero && relay.Competitors.Any())
            {
                // The extra row is joined with CRLF, so one returned string can hold two rows.
                line = line + "\r\n" + GetRelayCompetitorResult(relay, relaySplit);
            }
        }

        return line;
    }

    /// <summary>
    /// Builds the row for the relay's first swimmer. It has event number 999, the leg distance with
    /// the stroke code, the swimmer's details and the leg split as the time. Position, points, heat
    /// and lane are blank.
    /// </summary>
    private string GetRelayCompetitorResult(EntryRelay relay, Split split)
    {
        var competitor = relay.Competitors.First();
        var distance = split.Distance;
        // Only splits shorter than the leg are kept, so a 100 leg keeps just the 50 split.
        var time50 = relay.HasFinished && !relay.IsDisqualified && relay.SplitTimes[50] != null && distance > 50 ? relay.SplitTimes[50].Time.ToString(Competition.TimeAccuracy) : string.Empty;
        var time100 = relay.HasFinished && !relay.IsDisqualified && relay.SplitTimes[100] != null && distance > 100 ? relay.SplitTimes[100].Time.ToString(Competition.TimeAccuracy) : string.Empty;
        var time200 = relay.HasFinished && !relay.IsDisqualified && relay.SplitTimes[200] != null && distance > 200 ? relay.SplitTimes[200].Time.ToString(Competition.TimeAccuracy) : string.Empty;
        var time400 = relay.HasFinished && !relay.IsDisqualified && relay.SplitTimes[400] != null && distance > 400 ? relay.SplitTimes[400].Time.ToString(Competition.TimeAccuracy) : string.Empty;
        var time800 = relay.HasFinished && !relay.IsDisqualified && relay.SplitTimes[800] != null && distance > 800 ? relay.SplitTimes[800].Time.ToString(Competition.TimeAccuracy) : string.Empty;
        // Stroke code O is written as Z, and all other codes pass through unchanged.
        var strokeCode = relay.Event.Stroke.CstvShortName.Equals("O", StringComparison.OrdinalIgnoreCase) ? "Z" : relay.Event.Stroke.CstvShortName;

        var csvRow = new CsvRow();
        csvRow.Add(999);
        csvRow.AddText($"{distance} {strokeCode}");
        csvRow.Add(" ");
        csvRow.AddText(competitor.LastName.ToUpper());
        csvRow.AddText(competitor.FirstName);
        csvRow.AddText(competitor.BirthYear.ToString());
        csvRow.AddText(competitor.Gender.GetShortNameInvariant());
        csvRow.AddText(competitor.Club.ShortName);
        csvRow.AddText(split.Time.ToString(Competition.TimeAccuracy));
        csvRow.Add(" ");
        csvRow.Add(" ");
        csvRow.Add(" ");
        csvRow.Add(relay.Event.Session.Date, "dd.MM.yyyy");
        csvRow.AddText(time50);
        csvRow.AddText(time100);
        csvRow.AddText(time200);
        csvRow.AddText(time400);
        csvRow.AddText(time800);
        csvRow.AddText("");
        csvRow.AddText("");
        csvRow.AddText("");
        csvRow.AddText("");

        return csvRow.GetLine(ColumnSeparator);
    }

    private static void WriteEmptyRows(StringBuilder sb, int rowsCount)
    {
        // A count of zero or less adds no lines.
        if (sb == null) throw new ArgumentNullException(nameof(sb));
        for (var i = 0; i < rowsCount; i++)
            sb.AppendLine();
    }
}
