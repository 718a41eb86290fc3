/*
 * Prints entry lists by event, from the individual and relay entries in Context. Print adds one
 * table per event in Events. FillEventTable picks that event's entries that are not withdrawn,
 * sorts them by entry time and ranks them. GetTableRow turns each entry into display text. The
 * Print flags switch optional columns on. FillEventTable is protected and takes an optional
 * category, so a subclass can print one table per category.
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

public class PdfEventEntries : PdfPrintBase
{
    public List<Event> Events { get; }
    public List<EntryBase> Entries { get; }

    public bool SeparatePages { get; }
    public bool PrintYear { get; }
    public bool PrintCategory { get; }
    public bool PrintEntryTime { get; }
    public bool PrintHeat { get; }
    public bool PrintAccepted { get; }


    public PdfEventEntries(List<Event> events, PageSetting pageSetting, bool separatePages, bool printYear, bool printCategory, bool printEntryTime, bool printHeat, bool printAccepted) : base(PaperSizeType.A4, pageSetting)
    {
        Events = events;
        // The entries are copied into a new list when the object is built: individual entries
        // first, then relay entries. Entries added to Context later are not printed.
        Entries = [.. Context.IndividualEntries, .. Context.RelayEntries];

        SeparatePages = separatePages;
        PrintYear = printYear;
        PrintCategory = printCategory;
        PrintEntryTime = printEntryTime;
        PrintHeat = printHeat;
        PrintAccepted = printAccepted;
    }

    protected override void Print(Document document, PdfWriter writer)
    {
        for (int i = 0; i < Events.Count; i++)
        {
            Event evt = Events[i];
            // Each event gets a fresh table with its own title and column set.
            PdfTable table = new PdfTable(GetTableColumns())
                .SetSpacingAfter(5);
            FillEventTable(evt, table);
            document.Add(table);
            // end is true for the last event, so no empty page follows it.
            bool end = i + 1 >= Events.Count;
            if (SeparatePages && !end)
            {
                document.NewPage();
            }
        }
    }

    /// <summary>
    /// The column order must match the cell order built in FillEventTable. The third argument ties
    /// an optional column to its Print flag.
    /// </summary>
    protected List<PdfColumn> GetTableColumns() =>
        [
        new PdfColumn(Localization.EventEntriesPosition, 0.5f),
        new PdfColumn(Localization.EventEntriesName, 3f),
        new PdfColumn(Localization.EventEntriesBirthYear, 1f, PrintYear),
        new PdfColumn(Localization.EventEntriesCategory, 1f, PrintCategory),
        new PdfColumn(Localization.EventEntriesTeam, 1f),
        new PdfColumn(Localization.EventEntriesTime, 1f, PrintEntryTime),
        new PdfColumn(Localization.EventEntriesAccepted, 0.5f, PrintAccepted),
        new PdfColumn(Localization.EventEntriesHeatLane, 0.5f, PrintHeat),
        ];

    /// <summary>
    /// With a category, only the entries that match it are listed, under the category's name.
    /// </summary>
    protected void FillEventTable(Event evt, PdfTable table, Category? category = null)
    {
        string title = category is null ? $"{evt}{Localization.EventEntriesTitle}" : $"{evt} - {category.Name}{Localization.EventEntriesTitle}";
        table.SetTitle(title);
        table.SetHeader(false);

        // Entries are matched to the event by Id rather than by reference. With a category, only
        // entries for which MatchCategory is true remain.
        List<EntryBase> entries = Entries.Where(en => en.Event.Id == evt.Id && !en.Withdrawn && (category is null || en.MatchCategory(category)))
            .ToList();
        // Sorting by entry time puts equal times next to each other, which the tie check in
        // GetTableRow relies on.
        entries.Sort(new EntryComparer(EntryComparer.SortType.ByEntryTime));
        // Starting at 0 means a first entry with time 0 gets an empty position.
        decimal prevTime = 0;

        for (int j = 0; j < entries.Count; j++)
        {
            EntryBase entry = entries[j];
            TableRow row = GetTableRow(entry, evt, prevTime, j);
            // The eight cells follow the GetTableColumns order: position, name, year, category,
            // team, time, accepted, heat/lane.
            PdfRow pdfRow =
                [
                new PdfTextCell(row.Position),
                new PdfTextCell(row.Name, BaseFonts.TextBoldFont),
                new PdfTextCell(row.BirthYear, BaseFonts.TextBoldFont),
                new PdfTextCell(row.Category),
                new PdfTextCell(row.Club),
                new PdfTextCell(row.EntryTime),
                new PdfTextCell(row.Accepted),
                new PdfTextCell(row.Heat),
                ];
            table.AddRow(pdfRow);
            // The current time is kept so the next row can detect a tie.
            prevTime = entry.EntryTime.Time;
        }
    }

    private TableRow GetTableRow(EntryBase entry, Event evt, decimal prevTime, int index)
    {
        string name = "";
        string team = "";
        string birthYear = "";
        string category = "";
        if (entry is EntryIndividual entryIndividual)
        {
            name = entryIndividual.Competitor.FullName;
            team = entryIndividual.Competitor.Club.ShortName;
            birthYear = entryIndividual.Competitor.BirthYear.ToString();
            category = evt.GetCategoriesShortText(entryIndividual.Competitor);
        }
        else if (entry is EntryRelay entryRelay)
        {
            name = entryRelay.Name;
            team = entryRelay.Club.ShortName;
            Category[] cats = entryRelay.GetCategory();
            category = cats.Length > 0 ? cats.Join(c => c.ShortName, ',') : string.Empty;
        }
        // A time equal to the previous row's time leaves the position empty to mark a tie, and
        // numbering then skips. Times 60, 60 and 62 give "1", "" and "3".
        string position = prevTime == entry.EntryTime.Time ? string.Empty : (index + 1).ToString();
        // Accepted entries show heat and lane, e.g. "3/4", and others show "N". The null-forgiving
        // operator assumes every accepted entry already has a heat.
        string heat = entry.IsAccepted ? $"{entry.Heat!.HeatNumberText}/{entry.LineNumber}" : "N";
        string accepted = entry.IsAccepted ? "A" : "-";
        // The out-of-competition mark is appended to the heat/lane text rather than given its own
        // column.
        heat += entry.OutOfCompetition ? Localization.EventEntriesOutOfCompetition : string.Empty;

        return new(position, name, birthYear, category, team, entry.EntryTime.ToString(), accepted, heat);
    }


    /// <summary>
    /// Holds the already formatted strings for one row of an event table.
    /// </summary>
    private struct TableRow(string position, string name, string birthYear, string category, string club, string entryTime, string accepted, string heat)
    {
        public string Position { get; } = position;
        public string Name { get; } = name;
        public string BirthYear { get; } = birthYear;
        public string Category { get; } = category;
        public string Club { get; } = club;
        public string EntryTime { get; } = entryTime;
        public string Accepted { get; } = accepted;
        public string Heat { get; } = heat;
    }
}
