/*
 * Lists disqualified entries, with one table per event. The constructor gathers every disqualified
 * individual and relay entry from Context. It keeps only the given events that have at least one
 * of them, in the given order. Print then picks each event's entries and sorts them with
 * EntryComparer in ByHeatLine mode, and FillEventTable writes one row per entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel.Comparers;
using DataModel.Pdf.Base;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace DataModel.Pdf;

public class PdfDisqualifications : PdfPrintBase
{
    public List<Event> Events { get; }
    public bool SeparatePages { get; }
    public bool PrintBirthYear { get; }
    public List<EntryBase> Entries { get; }

    public PdfDisqualifications(List<Event> events, PageSetting pageSetting, bool separatePages, bool printBirthYear)
        : base(PaperSizeType.A4, pageSetting)
    {
        SeparatePages = separatePages;
        PrintBirthYear = printBirthYear;

        Entries = [];

        Entries.AddRange(Context.IndividualEntries.Where(e => e.IsDisqualified));
        Entries.AddRange(Context.RelayEntries.Where(e => e.IsDisqualified));

        // Events are matched to entries by Id, and an event with no disqualification is dropped,
        // so no empty table is printed.
        Events = events
            .Where(evt => Entries.Any(e => e.Event.Id == evt.Id))
            .ToList();
    }

    protected override void Print(Document document, PdfWriter writer)
    {
        for (var index = 0; index < Events.Count; index++)
        {
            var evt = Events[index];

            var table = new PdfTable(GetTableColumns()).SetSpacingAfter(5f);
            var entries = Entries.Where(en => en.Event.Id == evt.Id).ToList();
            entries.Sort(new EntryComparer(EntryComparer.SortType.ByHeatLine));

            FillEventTable(evt, entries, table);
            document.Add(table);

            // A page break goes only between events, never after the last one.
            var isPageEnd = index + 1 >= Events.Count;
            if (SeparatePages && !isPageEnd)
            {
                document.NewPage();
            }
        }
    }

    private void FillEventTable(Event evt, List<EntryBase> entries, PdfTable table)
    {
        // The title is the event's text followed directly by the localized disqualifications
        // suffix.
        var title = $"{evt}{Localization.DisqualificationsTitle}";
        table.SetTitle(title);
        table.SetHeader(false);
        for (var i = 0; i < entries.Count; i++)
        {
            var entry = entries[i];
            string birthYear = "";

            // Only individual entries have a birth year; relay rows leave that cell empty.
            if (entry is EntryIndividual EntryIndI)
                birthYear = EntryIndI.Competitor.BirthYear.ToString();

            var row = new PdfRow
            {
                new PdfTextCell(entry.EntryName, BaseFonts.TextBoldFont),
                new PdfTextCell(birthYear, BaseFonts.TextBoldFont),
                new PdfTextCell(entry.Club.ShortName),
                new PdfTextCell($"{entry.Heat?.HeatNumberText}/{entry.LineNumber}"),
                new PdfTextCell(entry.DisqualificationRule),
                new PdfTextCell(entry.DisqualificationReason)
            };
            table.AddRow(row);
        }
    }

    private List<PdfColumn> GetTableColumns()
    {
        return
        [
            new PdfColumn(Localization.DisqualificationsEntryName, 3f),
            new PdfColumn(Localization.DisqualificationsBirthYear, 1f, PrintBirthYear),
            new PdfColumn(Localization.DisqualificationsTeam, 1f),
            new PdfColumn(Localization.DisqualificationsHeatLane, 0.5f),
            new PdfColumn(Localization.DisqualificationsRule, 0.5f),
            new PdfColumn(Localization.DisqualificationsReason, 5f)
        ];
    }
}
