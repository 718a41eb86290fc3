/*
 * Prints a referee's version of the seeding list. For every selected lane number it walks all
 * events and prints, per heat, only the entry in that lane, with a page break between lanes. It
 * reuses the row builders, column builders and lane-width override from PdfSeeding but builds its
 * own outer event table, which adds the AlignLeft option.
 */
using DataModel.Data;
using DataModel.Pdf.Base;
using DataModel.Pdf.Data;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace DataModel.Pdf;

public class PdfSeedingReferee : PdfSeeding
{
    public bool AlignLeft { get; }
    protected override int LaneColumnWidth => 30;
    public List<int> LaneNumbers { get; } = [];

    /// <summary>
    /// The lane numbers are copied into LaneNumbers, so later changes to the caller's list do not
    /// affect printing.
    /// </summary>
    public PdfSeedingReferee(StartList startList, PageSetting pageSetting, EventPrintSeedingSettings settings, string title, bool useCustomSettings, List<int> laneNumbers, bool alignLeft)
    : base(startList, pageSetting, settings, title, useCustomSettings)
    {
        LaneNumbers.AddRange(laneNumbers);
        AlignLeft = alignLeft;
    }

    /// <summary>
    /// With no lanes, a fixed notice replaces the title and nothing else prints. For lanes 3 and 5,
    /// every event prints for lane 3, then a page break, then every event for lane 5.
    /// </summary>
    protected override void Print(Document document, PdfWriter writer)
    {
        if (LaneNumbers.Count == 0)
            document.AddPageTitle("Nebyla vybrána žádná dráha!");
        else if (!string.IsNullOrEmpty(Title))
            document.AddPageTitle(Title);

        for (var i = 0; i < LaneNumbers.Count; i++)
        {
            var laneNumber = LaneNumbers[i];
            foreach (var evt in StartList.Events)
                PrintEvent(evt, document, laneNumber);

            if (i < LaneNumbers.Count - 1)
                document.NewPage();
        }
    }

    /// <summary>
    /// Each heat must contain an entry whose LaneNumber equals the requested lane, or First throws
    /// InvalidOperationException. The lane cell shows heat and lane, because every heat of the
    /// event shares this table.
    /// </summary>
    private void PrintEvent(StartListEvent evt, Document document, int laneNumber)
    {
        var settings = UseCustomSettings ? SeedingSettings : evt.Event.PrintSettings.PrintSeedingSettings;
        var eventTable = new PdfTable(GetEventTableColumns(settings)).SetSpacingAfter(5);
        var eventTitle = $"{evt.Header} - {Localization.StartListLaneFull} {laneNumber}";
        eventTable.SetTitle(eventTitle, BaseFonts.TextBoldFont, 0);

        var oddHeatsCount = evt.Heats.Count % 2 > 0;
        foreach (var heat in evt.Heats)
        {
            var clubNameLength = heat.Entries.Count > 0 ? heat.Entries.Max(e => e.ClubShortName.Length) : 0;
            var clubColumnWidth = GetClubColumnWidth(clubNameLength);
            var heatTable = new PdfTable(evt.Event.IsRelay ? GetRelayTableColumns(settings, true) : GetIndividualTableColumns(settings, true, clubColumnWidth));

            var entry = heat.Entries.First(x => x.LaneNumber == laneNumber);

            if (evt.Event.IsRelay)
                SetRelayEntryRows(heatTable, (StartListRelayEntry)entry, true);
            else
            {
                var row = GetIndividualEntryRow((StartListIndividualEntry)entry, settings, true);
                heatTable.AddRow(row);
            }

            eventTable.AddCell(heatTable);
            // With AlignLeft in OneColumn mode the outer table has two columns, so a blank cell
            // after each heat keeps every heat in the left column.
            if (AlignLeft && settings.OneColumn)                
                eventTable.AddCell(string.Empty);
        }

        if (!settings.OneColumn && oddHeatsCount)
            eventTable.AddCell(string.Empty);

        if (eventTable.Rows.Count >= 2)
            eventTable.SplitLate = true;

        document.Add(eventTable);
    }

    /// <summary>
    /// This private method shadows the base version for this class only. AlignLeft adds a second
    /// column even in OneColumn mode, which confines each heat table to the left half.
    /// </summary>
    private List<PdfColumn> GetEventTableColumns(EventPrintSeedingSettings settings)
    {
        var columns = new List<PdfColumn>
        {
            new(string.Empty, 1)
        };
        if (!settings.OneColumn || AlignLeft)
            columns.Add(new PdfColumn(string.Empty, 1));
        return columns;
    }
}
