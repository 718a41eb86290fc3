/*
 * Renders results as one PDF table for each club that has any individual or relay results. For
 * each club, Print adds a block per competitor through SetCompetitorResults: rows from GetPdfRow,
 * each optionally followed by a splits row from GetSplitsRow, then a blank row. Relay rows come
 * last when PrintRelays is set. GetSplitsRow lays the values from GetSplits out in a nested table.
 * The column list in GetTableColumns and the cell order in GetPdfRow must stay in step.
 */
using System.Collections.Generic;
using System.Linq;
using DataModel.Pdf.Base;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace DataModel.Pdf;

public class PdfClubResults : PdfPrintBase
{
    public List<ClubResults> ClubResults { get; }
    public bool SeparatePages { get; }
    public bool PrintYear { get; }
    public bool PrintEntryTime { get; }
    public bool PrintImprovement { get; }
    public bool PrintFinaPoints { get; }
    public bool PrintMastersPoints { get; }
    public bool PrintRelays { get; }
    public bool PrintSplits { get; }
    public FinalPosition PositionType { get; }
    public int SplitsDistance { get; }

    public PdfClubResults(List<ClubResults> clubResults, PageSetting pageSetting, bool separatePages, bool printYear,
        bool printEntryTime, bool printImprovement, bool printFinaPoints, bool printMastersPoints, bool printRelays,
        bool printSplits, FinalPosition positionType, int splitsDistance)
        : base(PaperSizeType.A4, pageSetting)
    {
        ClubResults = clubResults;
        SeparatePages = separatePages;
        PrintYear = printYear;
        PrintEntryTime = printEntryTime;
        PrintImprovement = printImprovement;
        PrintFinaPoints = printFinaPoints;
        PrintMastersPoints = printMastersPoints;
        PrintRelays = printRelays;
        PrintSplits = printSplits;
        PositionType = positionType;
        SplitsDistance = splitsDistance;
    }

    protected override void Print(Document document, PdfWriter writer)
    {
        for (var index = 0; index < ClubResults.Count; index++)
        {
            var clubResults = ClubResults[index];
            var club = clubResults.Club;
            if (clubResults.CompetitorResults.Count == 0 && clubResults.RelayResults.Count == 0)
            {
                continue;
            }
            // When the short name equals the full name it is printed once, as "Title - ABC";
            // otherwise both appear, as "Title - ABC (Alpha Club)".
            var title = string.Format(club.ShortName == club.Name ? "{2} - {0}" : "{2} - {0} ({1})",
                club.ShortName, club.Name, Localization.ClubResultsTitle);

            var table = new PdfTable(GetTableColumns()).SetSpacingAfter(5f);
            table.SetTitle(title);
            table.SetHeader(false);

            foreach (var competitorResults in clubResults.CompetitorResults)
            {
                SetCompetitorResults(table, competitorResults);
            }

            if (PrintRelays)
            {
                foreach (var result in clubResults.RelayResults)
                {
                    // Relay rows pass isFirst as true so each relay's name shows, with an empty
                    // birth year.
                    var row = GetPdfRow(result, true, string.Empty);
                    table.AddRow(row);
                }
            }

            document.Add(table);

            var isPageEnd = index + 1 >= ClubResults.Count;
            if (SeparatePages && !isPageEnd)
            {
                document.NewPage();
            }
        }
    }

    private void SetCompetitorResults(PdfTable table, CompetitorResults results)
    {
        // Only a competitor's first result row carries the name; later rows leave that cell empty.
        var isFirst = true;
        foreach (var result in results.Results)
        {
            var row = GetPdfRow(result, isFirst, results.Competitor.BirthYear.ToString());
            table.AddRowMayNotBreak(row);

            var splitsRow = PrintSplits ? GetSplitsRow(result, table.ColumnsCount) : null;
            if (splitsRow != null)
            {
                table.AddRowMayNotBreak(splitsRow);
            }

            isFirst = false;
        }

        table.AddBlankRow();
    }

    private PdfRow GetPdfRow(EntryResult result, bool isFirst, string birthYear)
    {
        var entry = result.Entry;
        var fullName = GetFullName();
        var eventSign = $"{entry.Event.EventNumber}) {LocalizationManager.GetEventShortNameLocalized(entry.Event)}";
        var heatLane = $"{entry.Heat.HeatNumberText}/{entry.LineNumber}";
        // A disqualified entry shows its rule in place of a time; others show the final time at
        // the competition's time accuracy.
        var time = entry.IsDisqualified ? entry.DisqualificationRule : entry.FinalTime.ToString(Competition.TimeAccuracy);

        return new PdfRow
        {
            new PdfTextCell(fullName, BaseFonts.TextBoldFont),
            new PdfTextCell(eventSign),
            new PdfTextCell(entry.EntryTime.ToString()),
            new PdfTextCell(heatLane),
            new PdfTextCell(time, BaseFonts.TextBoldFont),
            new PdfTextCell(entry.Points),
            new PdfTextCell(entry.MastersPointsValue),
            new PdfTextCell(result.PositionText),
            new PdfTextCell(result.Improvement)
        };

        // Reads isFirst, birthYear and entry from the enclosing call; with PrintYear a name prints
        // as "Name (2010)".
        string GetFullName()
        {
            if (!isFirst)
            {
                return string.Empty;
            }

            return PrintYear ? entry.EntryName + " (" + birthYear + ")" : entry.EntryName;
        }
    }

    private PdfRow GetSplitsRow(EntryResult result, int columnsCount)
    {
        // No splits row for an entry without split times; the caller skips a null row.
        if (result.Entry.SplitTimes.Count == 0)
        {
            return null;
        }

        // The nested table takes pairs of cells, distance then time, so its width is even and
        // depends on the outer column count; 5 outer columns give 8 inner ones, four splits per
        // line.
        var innerColumns = GetSplitColumnsCount(columnsCount);
        var innerTable = new PdfTable(innerColumns);
        var row = new PdfRow();

        var splits = GetSplits(result);
        foreach (var split in splits)
        {
            var distanceCell = new PdfTextCell($"{split.Distance}m:", BaseFonts.SmallBoldFont)
                .SetHorizontalAlign(HorizontalAlign.Right)
                .SetPadding(0f);

            var timeCell = new PdfSmallCell(split.Time)
                .SetPadding(0f)
                .SetPaddingLeft(1f);

            row.Add(distanceCell);
            row.Add(timeCell);

            if (row.Count == innerColumns)
            {
                innerTable.AddRowMayNotBreak(row);
                row = new PdfRow();
            }
        }

        // A partial last line is padded to full width; every split adds two cells, so 5 splits at
        // width 8 leave a second line of 2 cells plus 6 empty ones.
        while (row.Count > 0 && row.Count < innerColumns)
        {
            row.Add(new PdfSmallCell(null));
        }

        if (row.Count == innerColumns)
        {
            innerTable.AddRowMayNotBreak(row);
        }

        // The empty first cell indents the splits, and the nested table spans the remaining
        // columns.
        return new PdfRow
        {
            new PdfSmallCell(null).SetColspan(1),
            new PdfTableCell(innerTable).SetColspan(columnsCount - 1)
        };

        int GetSplitColumnsCount(int columns)
        {
            return columns switch
            {
                <= 5 => 8,
                6 => 10,
                7 => 12,
                _ => 14
            };
        }
    }

    private List<Split> GetSplits(EntryResult result)
    {
        // With no split distance set, every recorded split is shown as stored, in a new list.
        if (SplitsDistance <= 0)
        {
            return result.Entry.SplitTimes.Select(s => s).ToList();
        }

        var splits = new List<Split>();
        // The loop stops short of the event distance, so the finish is not taken from the split
        // times. With SplitsDistance 50 in a 200 m event it reads 50, 100 and 150, and each split
        // found shows its time minus GetPrevSplit for that distance and interval.
        for (int distance = SplitsDistance; distance < result.Entry.Event.Distance.Length; distance += SplitsDistance)
        {
            if (result.Entry.SplitTimes.TryGetSplit(distance, out var split))
            {
                var prevSplitTime = result.Entry.GetPrevSplit(distance, SplitsDistance);
                splits.Add(new Split(distance, split.Time - prevSplitTime));
            }
        }

        // The last segment, up to the full distance, comes from the final time. It is added only
        // when at least one interval split was found.
        if (splits.Count > 0)
        {
            var prevSplitsTime = result.Entry.GetPrevSplit(result.Entry.Event.Distance.Length, SplitsDistance);
            splits.Add(new Split(result.Entry.Event.Distance.Length, result.Entry.FinalTime - prevSplitsTime));
        }
        return splits;
    }

    private List<PdfColumn> GetTableColumns()
    {
        // Name, discipline, heat/lane and final time get no print flag; position is shown unless
        // PositionType is FinalPosition.No.
        return
        [
            new PdfColumn(Localization.ClubResultsName, 180f),
            new PdfColumn(Localization.ClubResultsDiscipline, 100f),
            new PdfColumn(Localization.ClubResultsEntryTime, 70f, PrintEntryTime),
            new PdfColumn(Localization.ClubResultsHeatLane, 50f),
            new PdfColumn(Localization.ClubResultsFinalTime, 70f),
            new PdfColumn(Localization.ClubResultsFinaPoints, 50f, PrintFinaPoints),
            new PdfColumn(Localization.ClubResultsMastersPoints, 50f, PrintMastersPoints),
            new PdfColumn(Localization.ClubResultsPosition, 60f, PositionType != FinalPosition.No),
            new PdfColumn(Localization.ClubResultsImprovement, 60f, PrintImprovement)
        ];
    }
}
