/*
 * Renders a start list as a seeding PDF. For each event it builds an outer table of one or two
 * columns, optionally led by a records cell, then adds one nested table per heat and finally the
 * reserves, and adds the result to the document. Settings come either from the constructor or from
 * each event's own print settings, chosen per event by UseCustomSettings. Nested tables are built
 * by GetEntriesTable, which picks relay or individual columns and fills rows through
 * GetIndividualEntryRow or SetRelayEntryRows. Those builders and GetClubColumnWidth are protected
 * so a subclass can reuse them.
 */
using DataModel.Data;
using DataModel.Pdf.Base;
using DataModel.Pdf.Data;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace DataModel.Pdf;

/// <summary>
/// The paper size is fixed to A4, and the page setting is passed on to PdfPrintBase.
/// </summary>
public class PdfSeeding(StartList startList, PageSetting pageSetting, EventPrintSeedingSettings settings, string title, bool useCustomSettings) : PdfPrintBase(PaperSizeType.A4, pageSetting)
{
    public StartList StartList { get; } = startList;
    public EventPrintSeedingSettings SeedingSettings { get; } = settings;
    public string Title { get; } = title;
    public bool UseCustomSettings { get; } = useCustomSettings;

    /// <summary>
    /// Events print in StartList order. The counter n tracks printed events so that, when
    /// SeparatePages is set, a page break follows every event except the last.
    /// </summary>
    protected override void Print(Document document, PdfWriter writer)
    {
        var n = 0;
        if (!string.IsNullOrEmpty(Title))
            document.AddPageTitle(Title);

        foreach (var evt in StartList.Events)
        {
            // With UseCustomSettings, the single SeedingSettings instance applies to every event;
            // otherwise each event keeps its own layout and column choices.
            var settings = UseCustomSettings ? SeedingSettings : evt.Event.PrintSettings.PrintSeedingSettings;
            // The outer table has one column in OneColumn mode and two otherwise, so heat tables
            // fill cells left to right and every second heat starts a new row.
            var eventTable = new PdfTable(GetEventTableColumns(settings)).SetSpacingAfter(5);
            eventTable.SetTitle(evt.Header);

            var recordsPrinted = false;
            if (settings.PrintRecords)
                recordsPrinted = SetRecords(evt, settings, eventTable);

            foreach (StartListHeat heat in evt.Heats)
            {
                var heatTitle = new HeatTitle(heat.Heat, evt.Heats.Count);
                var heatTable = GetHeatTable(heat, heatTitle.ToString(), settings);
                // Keeps the row holding the heat table from breaking across pages, so a heat is
                // never split between two pages.
                eventTable.SplitLate = true;
                eventTable.AddCell(heatTable);
            }

            // Reserves print only when enabled and non-empty. oddHeatsCount tells whether the last
            // outer row holds a single heat with a free right-hand cell. For example, 3 heats in
            // two columns leave the second row with one heat and one open slot.
            var printReserves = settings.PrintReserves && evt.Reserves.Count > 0;
            var oddHeatsCount = evt.Heats.Count % 2 > 0;
            if (printReserves)
                SetReserves(evt, oddHeatsCount, settings, eventTable);
            // With no reserves to fill it, the half-filled last row is completed before the table
            // is added. In OneColumn mode every row is already full.
            if (!settings.OneColumn && oddHeatsCount && !printReserves)
                eventTable.CompleteRow();

            if (eventTable.Rows.Count >= 2)
            {
                eventTable.SplitLate = true;
                if (recordsPrinted && eventTable.Rows.Count >= 3)
                    eventTable.SplitLate = true;
            }

            document.Add(eventTable);

            // With 3 events, n becomes 1, 2 and 3, and done is true only on the third, so no page
            // break follows the last event.
            var done = ++n >= StartList.Events.Count;
            if (settings.SeparatePages && !done)
                document.NewPage();
        }
    }

    /// <summary>
    /// Lays out the reserves to match the outer table's column count. In two columns, the reserves
    /// either fit in one table (no more than Competition.Lines entries) or are split into two
    /// tables side by side. An odd heat count decides whether the cell beside the last heat is used
    /// or left blank.
    /// </summary>
    private void SetReserves(StartListEvent evt, bool oddHeatsCount, EventPrintSeedingSettings settings, PdfTable eventTable)
    {
        if (settings.OneColumn)
        {
            var resevesTable = GetEntriesTable(evt.Reserves, evt.Event.IsRelay, Localization.StartListReserves, settings, false);
            // Reserves tables turn SplitLate off, while the outer table keeps it on for heats.
            resevesTable.SplitLate = false;
            eventTable.AddCell(resevesTable);
            return;
        }

        var fitAllLanes = evt.Reserves.Count <= Competition.Lines;
        // A short reserves list goes into the free cell beside the last heat, completing that row.
        if (fitAllLanes && oddHeatsCount)
        {
            var resevesTable = GetEntriesTable(evt.Reserves, evt.Event.IsRelay, Localization.StartListReserves, settings, false);
            eventTable.AddCell(resevesTable);
            return;
        }

        // There is an odd heat count and too many reserves for one table, so the cell beside the
        // last heat is left blank and the two reserves tables start on a fresh row.
        if (oddHeatsCount)
            eventTable.AddCell(string.Empty);

        // With an even heat count, short reserves take the left cell, and a blank right cell
        // completes the row.
        if (fitAllLanes)
        {
            var resevesTable = GetEntriesTable(evt.Reserves, evt.Event.IsRelay, Localization.StartListReserves, settings, false);
            eventTable.AddCell(resevesTable);
            eventTable.AddCell(string.Empty);
        }
        else
        {
            // For 9 reserves, splitPoint is ceil(4.5) = 5, so the left table lists 5 entries and
            // the right one lists 4.
            var splitPoint = (int)Math.Ceiling(evt.Reserves.Count / 2f);
            var r1 = GetEntriesTable(evt.Reserves.Take(splitPoint), evt.Event.IsRelay, Localization.StartListReserves, settings, false);
            r1.SplitLate = false;
            eventTable.AddCell(r1);
            var r2 = GetEntriesTable(evt.Reserves.Skip(splitPoint), evt.Event.IsRelay, Localization.StartListReserves, settings, false);
            r2.SplitLate = false;
            eventTable.AddCell(r2);
        }
    }

    /// <summary>
    /// Adds the event's records as a cell ahead of the heats, spanning both columns in two-column
    /// mode and indented 25 on each side. If the records table has no rows, nothing is added and
    /// the method returns false.
    /// </summary>
    private bool SetRecords(StartListEvent evt, EventPrintSeedingSettings settings, PdfTable eventTable)
    {
        var recordsTable = GetEventRecordsTable(evt.Event);
        if (recordsTable.Rows.Count > 0)
        {
            var cell = new PdfPCell(recordsTable)
            {
                Colspan = settings.OneColumn ? 1 : 2,
                Border = PdfPCell.NO_BORDER,
                PaddingLeft = 25,
                PaddingRight = 25
            };

            eventTable.AddCell(cell);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Both columns get the same width value, so the two-column layout splits the space evenly.
    /// </summary>
    private List<PdfColumn> GetEventTableColumns(EventPrintSeedingSettings settings)
    {
        var columns = new List<PdfColumn>
        {
            new(string.Empty, 1)
        };
        if (!settings.OneColumn)
            columns.Add(new PdfColumn(string.Empty, 1));
        return columns;
    }

    private PdfTable GetHeatTable(StartListHeat heat, string title, EventPrintSeedingSettings settings)
    {
        return GetEntriesTable(heat.Entries, heat.Heat.Event.IsRelay, title, settings, true);
    }

    /// <summary>
    /// The club column is sized from the longest club short name among these entries; an empty list
    /// gives length 0 and the default width. Rows are built with showHeat false because the heat is
    /// already in the title. Entries that are neither relay nor individual produce no row.
    /// </summary>
    private PdfTable GetEntriesTable(IEnumerable<StartListEntry> entries, bool isRelay, string title, EventPrintSeedingSettings settings, bool showLaneHeader)
    {
        var clubNameLength = entries.Any() ? entries.Max(e => e.ClubShortName.Length) : 0;
        var clubColumnWidth = GetClubColumnWidth(clubNameLength);

        var table = new PdfTable(isRelay ? GetRelayTableColumns(settings, showLaneHeader) : GetIndividualTableColumns(settings, showLaneHeader, clubColumnWidth));
        table.SetTitle(title, BaseFonts.TextBoldFont);
        table.SetHeader(false);

        foreach (var entry in entries)
        {
            if (entry is StartListRelayEntry relay)
                SetRelayEntryRows(table, relay, false);
            else if (entry is StartListIndividualEntry individual)
            {
                var row = GetIndividualEntryRow(individual, settings, false);
                table.AddRow(row);
            }
        }

        return table;
    }

    /// <summary>
    /// Only short names of exactly 6 or 7 characters widen the column, to 57 and 64. Any other
    /// length, longer ones included, keeps 50.
    /// </summary>
    protected int GetClubColumnWidth(int maxClubShortNameLength)
    {
        var width = 50;
        if (maxClubShortNameLength == 6)
            width = 57;
        else if (maxClubShortNameLength == 7)
            width = 64;
        return width;
    }

    /// <summary>
    /// The cell order must match GetIndividualTableColumns: lane, name, birth year, category, club,
    /// time. With showHeat, the lane cell is prefixed with the heat and a slash.
    /// </summary>
    protected PdfRow GetIndividualEntryRow(StartListIndividualEntry entry, EventPrintSeedingSettings settings, bool showHeat)
    {
        var lane = entry.Lane;
        if (showHeat)
            lane = $"{entry.Heat}/{lane}";

        return new PdfRow
        {
            new PdfTextCell(lane),
            new PdfTextCell(entry.EntryName, BaseFonts.TextBoldFont),
            new PdfTextCell(entry.BirthYear),
            new PdfTextCell(entry.Category),
            new PdfTextCell(settings.PrintClubFullName ? entry.ClubName : entry.ClubShortName),
            new PdfTextCell(entry.EntryTime, BaseFonts.TextBoldFont)
        };
    }

    /// <summary>
    /// Writes one row per relay competitor. Lane, relay name, category and time appear once in the
    /// first row with a rowspan over all competitors. Later rows put non-rendered placeholders in
    /// those positions, so every row keeps six cells matching GetRelayTableColumns. A relay with no
    /// competitors gets a single row with its name and time and blank competitor and category
    /// cells.
    /// </summary>
    protected void SetRelayEntryRows(PdfTable table, StartListRelayEntry relay, bool showHeat)
    {
        var first = true;
        var lane = relay.Lane;
        if (showHeat)
            lane = $"{relay.Heat}/{lane}";

        if (relay.Competitors.Count == 0)
        {
            var r = new PdfRow
            {
                new PdfTextCell(lane),
                new PdfTextCell(relay.EntryName, BaseFonts.TextBoldFont),
                new PdfTextCell(string.Empty),
                new PdfTextCell(string.Empty),
                new PdfTextCell(string.Empty),
                new PdfTextCell(relay.EntryTime, BaseFonts.TextBoldFont)
            };

            table.AddRow(r);
        }

        foreach (var competitor in relay.Competitors)
        {
            var nameStr = string.Empty;
            var timeStr = string.Empty;

            if (first)
            {
                nameStr = relay.EntryName;
                timeStr = relay.EntryTime;
            }

            var row = new PdfRow();
            if (first)
            {
                // With 4 competitors the rowspan is 4, so these cells also cover the three rows
                // that follow.
                row.Add(new PdfTextCell(lane).SetRowspan(relay.Competitors.Count));
                row.Add(new PdfTextCell(nameStr, BaseFonts.TextBoldFont).SetRowspan(relay.Competitors.Count));
            }
            else
            {
                row.Add(new PdfTextCell(string.Empty).SetRender(false));
                row.Add(new PdfTextCell(string.Empty).SetRender(false));
            }
            row.Add(new PdfTextCell(competitor.FullName, BaseFonts.SmallFont));
            row.Add(new PdfTextCell(competitor.BirthYear, BaseFonts.SmallFont));
            if (first)
            {
                row.Add(new PdfTextCell(relay.Category).SetRowspan(relay.Competitors.Count));
                row.Add(new PdfTextCell(timeStr, BaseFonts.TextBoldFont).SetRowspan(relay.Competitors.Count));
            }
            else
            {
                row.Add(new PdfTextCell(string.Empty).SetRender(false));
                row.Add(new PdfTextCell(string.Empty).SetRender(false));
            }
            table.AddRow(row);
            first = false;
        }
    }

    /// <summary>
    /// Virtual so a subclass can widen the lane column; both column builders read it.
    /// </summary>
    protected virtual int LaneColumnWidth => 25;

    /// <summary>
    /// The club column uses 185 for full names and otherwise the width from GetClubColumnWidth. The
    /// third PdfColumn argument ties the birth year, category and time columns to their print
    /// flags.
    /// </summary>
    protected List<PdfColumn> GetIndividualTableColumns(EventPrintSeedingSettings settings, bool showLaneHeader, int clubColumnWidth = 50)
    {
        var laneHeader = showLaneHeader ? Localization.StartListLane : string.Empty;

        return
        [
            new PdfColumn(laneHeader, LaneColumnWidth),
            new PdfColumn(Localization.StartListName, 185),
            new PdfColumn(Localization.StartListBirthYear, 45, settings.PrintBirthYear),
            new PdfColumn(Localization.StartListCategory, 45, settings.PrintCategory),
            new PdfColumn(Localization.StartListTeam, settings.PrintClubFullName ? 185 : clubColumnWidth),
            new PdfColumn(Localization.StartListTime, 55, settings.PrintEntryTime)
        ];
    }

    /// <summary>
    /// The relay layout has no club column; instead it has relay name and competitor name columns.
    /// Category and time sit last to line up with the cells from SetRelayEntryRows.
    /// </summary>
    protected List<PdfColumn> GetRelayTableColumns(EventPrintSeedingSettings settings, bool showLaneHeader)
    {
        var laneHeader = showLaneHeader ? Localization.StartListLane : string.Empty;

        return
        [
            new PdfColumn(laneHeader, LaneColumnWidth),
            new PdfColumn(Localization.StartListRelayName, 170),
            new PdfColumn(Localization.StartListName, 140),
            new PdfColumn(Localization.StartListBirthYear, 45, settings.PrintBirthYear),
            new PdfColumn(Localization.StartListCategory, 45, settings.PrintCategory),
            new PdfColumn(Localization.StartListTime, 75, settings.PrintEntryTime)
        ];
    }
}
