/*
 * Prints, for each event, the late entries that were accepted and not withdrawn. The constructor
 * keeps only entries flagged LateEntry. Print then filters them per event, skips events with none,
 * sorts the rest by entry time and adds a table filled by FillEventTable. GetTableRow formats each
 * entry, and the Print flags switch optional columns on.
 */
using DataModel.Comparers;
using DataModel.Extensions;
using DataModel.Pdf.Base;
using iTextSharp.text;
using iTextSharp.text.pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace DataModel.Pdf;

public class PdfLateEntries : PdfPrintBase
{
    public List<Event> Events { get; }
    public List<EntryBase> Entries { get; }

    public bool SeparatePages { get; }
    public bool PrintYear { get; }
    public bool PrintEntryTime { get; }
    public bool PrintHeat { get; }


    public PdfLateEntries(List<Event> events, PageSetting pageSetting, bool separatePages, bool printYear,
        bool printEntryTime, bool printHeat) : base(PaperSizeType.A4, pageSetting)
    {
        Events = events;
        // Only late entries are kept, individual first, then relay, copied when the object is
        // built.
        Entries =
        [
            .. Context.IndividualEntries.Where(e => e.LateEntry),
                .. Context.RelayEntries.Where(e => e.LateEntry),
        ];

        SeparatePages = separatePages;
        PrintYear = printYear;
        PrintEntryTime = printEntryTime;
        PrintHeat = printHeat;
    }

    protected override void Print(Document document, PdfWriter writer)
    {
        for (int i = 0; i < Events.Count; i++)
        {
            Event evt = Events[i];
            List<EntryBase> entries = Entries.Where(en => en.Event.Id == evt.Id && en.LateEntry && en.IsAccepted && !en.Withdrawn)
                .ToList();
            if (entries.Count == 0)
            {
                // An event with no qualifying entries produces no table, so no empty titled table
                // appears.
                continue;
            }
            entries.Sort(new EntryComparer(EntryComparer.SortType.ByEntryTime));
            PdfTable table = new PdfTable(GetTableColumns())
                .SetSpacingAfter(5);
            FillEventTable(evt, entries, table);
            document.Add(table);
            bool end = i + 1 >= Events.Count;
            if (SeparatePages && !end)
            {
                document.NewPage();
            }
        }
    }

    /// <summary>
    /// Six columns, in the same order as the six cells returned by GetTableRow.
    /// </summary>
    private List<PdfColumn> GetTableColumns() =>
        [
        new PdfColumn(Localization.EventEntriesPosition, 0.5f),
        new PdfColumn(Localization.EventEntriesName, 3f),
        new PdfColumn(Localization.EventEntriesBirthYear, 1f, PrintYear),
        new PdfColumn(Localization.EventEntriesTeam, 1f),
        new PdfColumn(Localization.EventEntriesTime, 1f, PrintEntryTime),
        new PdfColumn(Localization.EventEntriesHeatLane, 0.5f, PrintHeat),
        ];

    private void FillEventTable(Event evt, List<EntryBase> entries, PdfTable table)
    {
        string title = $"{evt}{Localization.LateEntriesTitle}";
        table.SetTitle(title);
        table.SetHeader(false);
        // Starting at 0 means a first entry with time 0 gets an empty position.
        decimal prevTime = 0;

        for (int j = 0; j < entries.Count; j++)
        {
            EntryBase entry = entries[j];
            PdfRow row = GetTableRow(entry, prevTime, j);
            table.AddRow(row);
            // The current time is kept so the next row can detect a tie.
            prevTime = entry.EntryTime.Time;
        }
    }

    private PdfRow GetTableRow(EntryBase entry, decimal prevTime, int index)
    {
        string name = "";
        string team = "";
        string birthYear = "";
        if (entry is EntryIndividual entryIndividual)
        {
            name = entryIndividual.Competitor.FullName;
            team = entryIndividual.Competitor.Club.ShortName;
            birthYear = entryIndividual.Competitor.BirthYear.ToString();
        }
        else if (entry is EntryRelay entryRelay)
        {
            name = entryRelay.Name;
            team = entryRelay.Club.ShortName;
        }
        // A time equal to the previous row's time leaves the position empty, so times 60, 60 and
        // 62 give "1", "" and "3".
        string position = prevTime == entry.EntryTime.Time ? string.Empty : (index + 1).ToString();
        // Print passes only accepted entries, so from Print this always shows heat and lane, e.g.
        // "2/5".
        string heat = entry.IsAccepted ? $"{entry.Heat!.HeatNumberText}/{entry.LineNumber}" : "N";
        heat += entry.OutOfCompetition ? Localization.EventEntriesOutOfCompetition : string.Empty;

        return
        [
            new PdfTextCell(position),
                new PdfTextCell(name, BaseFonts.TextBoldFont),
                new PdfTextCell(birthYear, BaseFonts.TextBoldFont),
                new PdfTextCell(team),
                new PdfTextCell(entry.EntryTime.ToString()),
                new PdfTextCell(heat),
        ];
    }
}
