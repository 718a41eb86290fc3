/*
 * Builds a printed summary table of first, second and third places, and optionally final
 * appearances, for each club. Each ClubResults entry is reduced by GetClubSummary to one
 * CubPlacesSummary of per-gender and total counts, then written as one table row. SetHeaderRows
 * must run before any data row is added, because the table is created with two header rows and is
 * filled cell by cell. PrintFinals controls the column widths, the header cells and the row cells
 * together, so all three stay the same width. CountRelays adds relay results to every count, and
 * SortByPlaces picks the row order.
 */
using DataModel.Extensions;
using DataModel.Pdf.Base;
using Document = iTextSharp.text.Document;
using Element = iTextSharp.text.Element;
using PdfWriter = iTextSharp.text.pdf.PdfWriter;

namespace DataModel.Pdf;

public class PdfPlacedSummary : PdfPrintBase
{
    public List<ClubResults> ClubResults { get; }
    public string Title { get; }
    public bool PrintFinals { get; }
    public bool CountRelays { get; }
    public bool SortByPlaces { get; }

    public PdfPlacedSummary(List<ClubResults> clubResults, PageSetting pageSetting, string title, bool printFinals, bool countRelays, bool sortByPlaces)
        : base(PaperSizeType.A4, pageSetting)
    {
        ClubResults = clubResults;
        Title = title;
        PrintFinals = printFinals;
        CountRelays = countRelays;
        SortByPlaces = sortByPlaces;
    }

    protected override void Print(Document document, PdfWriter writer)
    {
        if (!String.IsNullOrEmpty(Title))
        {
            document.AddPageTitle(Title);
        }

        // Relative widths: the club name gets 2 and each of the nine place columns (men, women,
        // total for places 1–3) gets 1.
        var columns = new List<float> {2, 1, 1, 1, 1, 1, 1, 1, 1, 1};
        if (PrintFinals)
        {
            // With finals, a narrow 0.2 spacer column comes before the three finals columns,
            // giving 14 columns; the header and row code add the matching spacer cell.
            columns.AddRange([0.2f, 1f, 1f, 1f]);
        }

        // The first two rows added form the header, which SetHeaderRows fills next.
        var table = new PdfTable([.. columns]).SetHeaderRows(2);
        SetHeaderRows(table);

        // Default order is alphabetical by club short name.
        var items = ClubResults.Select(c => GetClubSummary(c)).OrderBy(c => c.Club.ShortName);

        if (SortByPlaces)
        {
            // This sort replaces the alphabetical order above rather than refining it. Clubs rank
            // by first places, then second, then third, then total finals, with the name breaking
            // the last tie. For example, a club with 3/0/5 comes before one with 2/9/9, because
            // first places are compared first.
            items = items.OrderByDescending(c => c.TotalFirst)
                         .ThenByDescending(c => c.TotalSecond)
                         .ThenByDescending(c => c.TotalThird)
                         .ThenByDescending(c => c.TotalFinals)
                         .ThenBy(c => c.Club.ShortName);
        }

        foreach (var item in items)
        {
            // The cell order below must follow the column order set above: name, then men, women
            // and total for each place.
            table.AddCell(new PdfTextCell(item.Club.ShortName, BaseFonts.TextBoldFont).SetHorizontalAlign(Element.ALIGN_RIGHT).SetPaddingRight(5f));
            table.AddCell(GetCell(item.MenFirst));
            table.AddCell(GetCell(item.WomanFirst));
            table.AddCell(GetCell(item.TotalFirst));
            table.AddCell(GetCell(item.MenSecond));
            table.AddCell(GetCell(item.WomanSecond));
            table.AddCell(GetCell(item.TotalSecond));
            table.AddCell(GetCell(item.MenThird));
            table.AddCell(GetCell(item.WomanThird));
            table.AddCell(GetCell(item.TotalThird));
            // Empty cell that fills the spacer column; it is added only when the finals columns
            // exist.
            table.AddCellIf(GetCell(""), PrintFinals);
            table.AddCellIf(GetCell(item.MenFinals), PrintFinals);
            table.AddCellIf(GetCell(item.WomanFinals), PrintFinals);
            table.AddCellIf(GetCell(item.TotalFinals), PrintFinals);
        }

        document.Add(table);
    }

    private void SetHeaderRows(PdfTable table)
    {
        var border = PdfCell.DefaultBorderWidth;
        // The header has two rows. "Klub" spans both rows, and each place group spans three
        // columns above its rotated men, women and total labels in the second row.
        table.AddCell(GetHeaderCell("Klub").SetRowspan(2).SetBorderWidth(border));
        table.AddCell(GetHeaderCell("1. místo").SetColspan(3).SetBorderWidthTop(border).SetBorderWidthBottom(border));
        table.AddCell(GetHeaderCell("2. místo").SetColspan(3).SetBorderWidth(border));
        table.AddCell(GetHeaderCell("3. místo").SetColspan(3).SetBorderWidth(border));
        // Borderless spacer spanning both header rows, matching the 0.2 column.
        table.AddCellIf(new PdfTextCell(String.Empty).SetRowspan(2), PrintFinals);
        table.AddCellIf(GetHeaderCell("Finále").SetColspan(3)
                                               .SetBorderWidthRight(border).SetBorderWidthTop(border).SetBorderWidthBottom(border).SetBorderWidthLeft(border), PrintFinals);

        // Second header row, three cells per place group; the right border on each total label
        // separates the groups.
        table.AddCell(GetRotatedHeaderCell("Muži"));
        table.AddCell(GetRotatedHeaderCell("Ženy"));
        table.AddCell(GetRotatedHeaderCell("Celkem").SetBorderWidthRight(border));

        table.AddCell(GetRotatedHeaderCell("Muži"));
        table.AddCell(GetRotatedHeaderCell("Ženy"));
        table.AddCell(GetRotatedHeaderCell("Celkem").SetBorderWidthRight(border));

        table.AddCell(GetRotatedHeaderCell("Muži").SetBorderWidthLeft(border));
        table.AddCell(GetRotatedHeaderCell("Ženy"));
        table.AddCell(GetRotatedHeaderCell("Celkem").SetBorderWidthRight(border));

        table.AddCellIf(GetRotatedHeaderCell("Muži").SetBorderWidthLeft(border), PrintFinals);
        table.AddCellIf(GetRotatedHeaderCell("Ženy"), PrintFinals);
        table.AddCellIf(GetRotatedHeaderCell("Celkem").SetBorderWidthRight(border), PrintFinals);
    }

    private PdfCell GetCell(object text)
    {
        return new PdfTextCell(text).SetHorizontalAlign(Element.ALIGN_LEFT).SetPaddingLeft(5f);
    }

    private PdfCell GetHeaderCell(object text)
    {
        return new PdfHeaderCell(text).SetHorizontalAlign(Element.ALIGN_CENTER);
    }

    private PdfCell GetRotatedHeaderCell(object text)
    {
        // Labels are turned 90 degrees so that short columns can hold them; the bottom border
        // closes the header.
        return new PdfHeaderCell(text).SetRotation(90).SetBorderWidthBottom(PdfCell.DefaultBorderWidth).SetHorizontalAlign(Element.ALIGN_LEFT).SetVerticalAlign(Element.ALIGN_TOP).SetPaddingLeft(5f);
    }

    private CubPlacesSummary GetClubSummary(ClubResults clubResults)
    {
        // Counts results with the given position. A null gender counts every competitor, so a
        // total is counted directly rather than added up from the men and women columns.
        // Individual results are counted per result, so one competitor with two wins adds 2.
        int GetPositionCount(Gender? gender, int position)
        {
            var count = clubResults.CompetitorResults
                                   .Where(competitorResults => gender is null || competitorResults.Competitor.Gender == gender)
                                   .Sum(competitorResults => competitorResults.Results.Count(result => result.Position == position));

            // Each relay with a matching position counts once, filtered by the relay entry's
            // gender.
            if (CountRelays)
            {
                count += clubResults.RelayResults
                                    .Where(relay => gender is null || relay.Entry.Gender == gender)
                                    .Count(relay => relay.Position == position);
            }

            return count;
        }

        // Counts results in events of type Final, whatever the position reached, with the same
        // gender and relay rules as GetPositionCount.
        int GetFinalsCount(Gender? gender)
        {
            var count = clubResults.CompetitorResults
                                   .Where(competitorResults => gender is null || competitorResults.Competitor.Gender == gender)
                                   .Sum(competitorResults => competitorResults.Results.Count(result => result.Entry.Event.EventType == EventType.Final));

            if (CountRelays)
            {
                count += clubResults.RelayResults
                                    .Where(relay => gender is null || relay.Entry.Gender == gender)
                                    .Count(relay => relay.Entry.Event.EventType == EventType.Final);
            }

            return count;
        }

        var menFirst = GetPositionCount(Gender.Male, 1);
        var womanFirst = GetPositionCount(Gender.Female, 1);
        var totalFirst = GetPositionCount(null, 1);
        var menSecond = GetPositionCount(Gender.Male, 2);
        var womanSecond = GetPositionCount(Gender.Female, 2);
        var totalSecond = GetPositionCount(null, 2);
        var menThird = GetPositionCount(Gender.Male, 3);
        var womanThird = GetPositionCount(Gender.Female, 3);
        var totalThird = GetPositionCount(null, 3);
        var menFinals = GetFinalsCount(Gender.Male);
        var womanFinals = GetFinalsCount(Gender.Female);
        var totalFinals = GetFinalsCount(null);
        return new CubPlacesSummary(clubResults.Club, menFirst, womanFirst, totalFirst, menSecond, womanSecond, totalSecond, menThird, womanThird, totalThird, menFinals, womanFinals, totalFinals);
    }

    /// <summary>
    /// Immutable row holder that carries the club and its twelve counts from GetClubSummary to the
    /// print loop.
    /// </summary>
    private class CubPlacesSummary(
        Club club,
        int menFirst, int womanFirst, int totalFirst,
        int menSecond, int womanSecond, int totalSecond,
        int menThird, int womanThird, int totalThird,
        int menFinals, int womanFinals, int totalFinals)
    {
        public Club Club { get; } = club;
        public int MenFirst { get; } = menFirst;
        public int WomanFirst { get; } = womanFirst;
        public int TotalFirst { get; } = totalFirst;
        public int MenSecond { get; } = menSecond;
        public int WomanSecond { get; } = womanSecond;
        public int TotalSecond { get; } = totalSecond;
        public int MenThird { get; } = menThird;
        public int WomanThird { get; } = womanThird;
        public int TotalThird { get; } = totalThird;
        public int MenFinals { get; } = menFinals;
        public int WomanFinals { get; } = womanFinals;
        public int TotalFinals { get; } = totalFinals;
    }
}
