/*
 * Builds A4 pages of entry cards, one PDF page for each inner list of Pages. Print puts each entry
 * in a cell of a page table. GetEntryCardTable joins two tables for each card: the entry details
 * from GetEntryTable and a blank grid for split times from GetSplitsTable, whose labels come from
 * GetSplitsDistances. Margins are set before the first table is added, and a new page is started
 * only between pages, never after the last one.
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

public class PdfEntryCards : PdfPrintBase
{
    /// <summary>
    /// Each inner list becomes one printed page, so the caller decides how many cards share a page.
    /// </summary>
    public List<List<EntryBase>> Pages { get; }

    public bool OneColumnCard { get; }
    public bool PrintBounds { get; }

    public override bool IsOnlyMain => true;


    public PdfEntryCards(PageSetting pageSetting, List<List<EntryBase>> pages, bool oneColumnCard, bool printBounds) : base(PaperSizeType.A4, pageSetting)
    {
        Pages = pages;
        OneColumnCard = oneColumnCard;
        PrintBounds = printBounds;
    }

    protected override void Print(Document document, PdfWriter writer)
    {
        int i = 0;
        // A zero width hides the card borders; 0.5 draws a thin frame around each card.
        float borderWidth = PrintBounds ? 0.5f : 0f;
        document.SetMargins(15, 15, 15, 15);
        foreach (List<EntryBase> page in Pages)
        {
            // When OneColumnCard is set, the page table gets two columns and cards fill it two per
            // row; otherwise each card takes a whole row.
            PdfTable pageTable = new(OneColumnCard ? 2 : 1);
            foreach (EntryBase entry in page)
            {
                PdfTable entryTable = GetEntryCardTable(entry);
                pageTable.AddCell(new PdfTableCell(entryTable).SetBorderWidth(borderWidth));
            }
            // Finishes a last row the cards do not fill, e.g. three cards in a two-column page
            // table.
            pageTable.CompleteRow();
            document.Add(pageTable);

            // The pre-increment counts the pages already written, so for 3 pages a break follows
            // pages 1 and 2 but not page 3.
            if (++i < Pages.Count)
            {
                document.NewPage();
            }
        }
    }

    /// <summary>
    /// A card is a two-column table, with entry details on the left and the split grid on the
    /// right.
    /// </summary>
    private PdfTable GetEntryCardTable(EntryBase entry)
    {
        PdfTable leftTable = GetEntryTable(entry);
        PdfTable rightTable = GetSplitsTable(entry.Event);
        PdfTable entryTable = new(2);
        entryTable.AddCell(leftTable);
        entryTable.AddCell(rightTable);
        return entryTable;
    }

    /// <summary>
    /// Builds a label/value table. Relays list each competitor across both columns, while
    /// individual entries get a birth-year row instead. The birth-year and entry-time rows are left
    /// out when they have no value.
    /// </summary>
    private PdfTable GetEntryTable(EntryBase entry)
    {
        PdfTable entryTable = new(2);
        string eventText = entry.Event.ToString();
        string title = entry.EntryName;
        // An entry with no heat yet prints an empty heat value.
        string heat = entry.Heat != null ? entry.Heat.HeatNumberText : string.Empty;
        string lane = entry.LineNumber.ToString();
        string? birthYear = null;
        string team = entry.Club.ShortName;
        // An entry time of 0 means no time was entered, so the entry-time row is dropped.
        string? entryTime = entry.EntryTime.Time > 0 ? entry.EntryTime.ToString() : null;
        List<Competitor> competitors = [];
        if (entry is EntryRelay entryRelay)
        {
            competitors = [.. entryRelay.Competitors];
        }
        else if (entry is EntryIndividual entryIndividual)
        {
            birthYear = entryIndividual.Competitor.BirthYear.ToString();
        }
        entryTable.SetTitle(eventText, BaseFonts.TextBoldFont);
        entryTable.SetTitle(title, BaseFonts.TextBoldFont);
        foreach (Competitor competitor in competitors)
        {
            // Two-digit birth year: 1987 % 100 gives 87, and D2 pads 2005 to "05".
            string text = $"{competitor.FullName} ({(competitor.BirthYear % 100):D2})";
            entryTable.AddCell(new PdfTextCell(text).SetColspan(2).SetPaddingLeft(5));
        }
        entryTable.AddCell(new PdfTextCell(Localization.EntryCardHeat));
        entryTable.AddCell(new PdfTextCell(heat, BaseFonts.TextBoldFont));
        entryTable.AddCell(new PdfTextCell(Localization.EntryCardLane));
        entryTable.AddCell(new PdfTextCell(lane, BaseFonts.TextBoldFont));
        if (birthYear != null)
        {
            entryTable.AddCell(new PdfTextCell(Localization.EntryCardBirthYear));
            entryTable.AddCell(new PdfTextCell(birthYear, BaseFonts.TextBoldFont));
        }
        entryTable.AddCell(new PdfTextCell(Localization.EntryCardTeam));
        entryTable.AddCell(new PdfTextCell(team, BaseFonts.TextBoldFont));
        if (entryTime != null)
        {
            entryTable.AddCell(new PdfTextCell(Localization.EntryCardEntryTime));
            entryTable.AddCell(new PdfTextCell(entryTime, BaseFonts.TextBoldFont));
        }

        // The finish-time and sign cells get a fixed height of 20 to leave room for handwriting.
        // Each is followed by CompleteRow, so it sits alone on its row instead of pairing with the
        // next cell.
        PdfTextCell finishCell = new(Localization.EntryCardFinishTime)
        {
            FixedHeight = 20
        };
        entryTable.AddCell(finishCell);
        entryTable.CompleteRow();
        PdfTextCell signCell = new(Localization.EntryCardSign)
        {
            FixedHeight = 20
        };
        entryTable.AddCell(signCell);
        entryTable.CompleteRow();
        return entryTable;
    }

    /// <summary>
    /// Two columns of small bordered cells with a fixed height, one for each label from
    /// GetSplitsDistances.
    /// </summary>
    private PdfTable GetSplitsTable(Event evt)
    {
        PdfTable table = new(2);
        table.SetTitle(Localization.EntryCardSplits, BaseFonts.TextFont);
        List<string> distances = GetSplitsDistances(evt);
        foreach (string distance in distances)
        {
            PdfCell cell = new PdfTextCell(distance, BaseFonts.SmallFont).SetBorderWidth(0.5f);
            cell.FixedHeight = 15;
            table.AddCell(cell);
        }
        table.CompleteRow();
        return table;
    }

    /// <summary>
    /// Labels each multiple of the split length below the full distance. For example, step 50 and
    /// distance 200 give 50m, 100m and 150m, because the finish itself is excluded. The list is
    /// then padded with empty labels to at least 16, so every grid has at least 8 rows of two.
    /// </summary>
    private List<string> GetSplitsDistances(Event evt)
    {
        int step = evt.GetSplitLength();
        int distance = evt.Distance.Length;
        List<string> splits = [];
        for (int i = step; i < distance; i += step)
        {
            string text = $"{i}m";
            splits.Add(text);
        }
        while (splits.Count < 16)
        {
            splits.Add(string.Empty);
        }
        return splits;
    }
}
