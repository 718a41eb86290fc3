/*
 * Builds a PDF report of club standings, with one table per club points setting. The constructor
 * asks the resolved ClubPointsManager for each setting's results once. It keeps them paired with
 * their setting, in the settings' order. Print then adds an optional title and, for each pair, a
 * table whose columns come from GetTableColumns and whose rows FillTable builds through GetPdfRow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel.Pdf.Base;
using DataModel.Print;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace DataModel.Pdf;

public class PdfClubPoints : PdfPrintBase
{
    public ClubPointsPrintSettings PrintSettings { get; }

    private readonly List<KeyValuePair<PointsClubSettings, List<ClubPointsResult>>> results = [];

    public PdfClubPoints(ClubPointsPrintSettings clubPointsPrintSettings, PageSetting pageSetting) 
        : base(PaperSizeType.A4, pageSetting)
    {
        PrintSettings = clubPointsPrintSettings;

        var manager = SwimMeetManager.Core.Repository.Resolve<ClubPointsManager>();

        foreach (var pointsClubSettings in clubPointsPrintSettings.ClubPointsSettings)
        {
            var pointsResults = manager.GetResults(pointsClubSettings);
            results.Add(new KeyValuePair<PointsClubSettings, List<ClubPointsResult>>(pointsClubSettings, pointsResults));
        }
    }

    protected override void Print(Document document, PdfWriter writer)
    {
        if (!string.IsNullOrEmpty(PrintSettings.Title))
        {
            document.AddPageTitle(PrintSettings.Title);
        }
            
        for (var index = 0; index < results.Count; index++)
        {
            var pair = results[index];
            var settings = pair.Key;
            var clubResults = pair.Value;

            var table = new PdfTable(GetTableColumns()).SetSpacingAfter(5f);
            table.SetTitle(settings.Name);
            table.SetHeader(false);

            FillTable(table, settings, clubResults);
            document.Add(table);

            // True only for the last table, so with SeparatePages a page break goes between tables
            // but none follows the last one.
            var isPageEnd = index + 1 >= results.Count;
            if (PrintSettings.SeparatePages && !isPageEnd)
            {
                document.NewPage();
            }
        }
    }

    private void FillTable(PdfTable table, PointsClubSettings settings, List<ClubPointsResult> results)
    {
        // The previous row's points are carried from row to row so GetPdfRow can tell whether a
        // club ties with the one above it.
        var prevFinaPoints = 0;
        var prevPositionPoints = 0;
        // The rank grows on every row, tied ones included, so places after a tie are skipped:
        // points (100,50), (100,50), (90,40) print as 1, blank, 3.
        var currOffset = 1;
        foreach (var clubPointsResult in results)
        {
            var row = GetPdfRow(settings, clubPointsResult, currOffset, prevFinaPoints, prevPositionPoints);
            table.AddRow(row);
            currOffset++;

            prevFinaPoints = clubPointsResult.FinaPoints;
            prevPositionPoints = clubPointsResult.PositionPoints;
        }
    }

    private PdfRow GetPdfRow(PointsClubSettings settings, ClubPointsResult result, int offset, 
        int prevFinaPoints, int prevPositionPoints)
    {
        // The column matching the setting's points type is bold and the other is regular;
        // PointsType.Fina bolds the FINA column.
        var useBold = settings.PointsType == PointsType.Fina;

        var finaFont = useBold ? BaseFonts.TextBoldFont : BaseFonts.TextFont;
        var positionFont = useBold ? BaseFonts.TextFont : BaseFonts.TextBoldFont;

        // Counts distinct competitors over individual entries only, so relays are left out and a
        // swimmer with three entries counts once; the entries column counts every entry.
        var competitorsCount = result.Entries.OfType<EntryIndividual>().Select(entry => entry.Competitor).Distinct().Count().ToString();
        var avgAge = string.Format("{0:F1}", GetClubAgeAverage(result));

        var offsetText = offset.ToString();

        // Не выводим номер, если очки фина и позиционного зачета совпадают с предыдущей командой
        if (prevFinaPoints == result.FinaPoints && prevPositionPoints == result.PositionPoints)
        {
            offsetText = string.Empty;
        }

        var row = new PdfRow
        {
            new PdfTextCell(offsetText).SetHorizontalAlign(HorizontalAlign.Right).SetPaddingRight(5f),
            new PdfTextCell(result.Club.ShortName, BaseFonts.TextBoldFont),
            new PdfTextCell(result.Club.Name),
            new PdfTextCell(result.FinaPoints.ToString(), finaFont),
            new PdfTextCell(result.PositionPoints.ToString(), positionFont),
            new PdfTextCell(result.Entries.Count.ToString()),
            new PdfTextCell(competitorsCount),
            new PdfTextCell(avgAge)
        };

        return row;
    }

    private List<PdfColumn> GetTableColumns()
    {
        // Finswimming competitions get the CMAS caption, others the FINA one; the column shows
        // FinaPoints either way.
        var finaColumnName = Competition.CompetitionType == CompetitionType.Finswimming
            ? Localization.ClubPointsResultsCmasPoints
            : Localization.ClubPointsResultsFinaPoints;

        // Rank and short club name carry no print flag, and each later column gets its matching
        // setting; GetPdfRow must add its cells in this same order.
        return
        [
            new PdfColumn(string.Empty, 40f),
            new PdfColumn(Localization.ClubPointsResultsTeam, 80f),
            new PdfColumn(Localization.ClubPointsResultsTeamName, 180f, PrintSettings.PrintClubName),
            new PdfColumn(finaColumnName, 80f, PrintSettings.PrintFinaPoints),
            new PdfColumn(Localization.ClubPointsResultsPositionPoints, 80f, PrintSettings.PrintPositionPoints),
            new PdfColumn(Localization.ClubPointsResultsResultsCount, 80f, PrintSettings.PrintEntriesCount),
            new PdfColumn(Localization.ClubPointsResultsCompetitorsCount, 80f, PrintSettings.PrintCompetitorsCount),
            new PdfColumn(Localization.ClubPointsResultsAgeAverage, 80f, PrintSettings.PrintAgeAverage)
        ];
    }

    private double GetClubAgeAverage(ClubPointsResult result)
    {
        var individuals = result.Entries.OfType<EntryIndividual>().ToList();
        
        if (individuals.Count <= 0)
        {
            return 0d;
        }

        // Age is this calendar year minus birth year, averaged per individual entry, so a
        // competitor with several entries counts once per entry; a club with none returns 0,
        // printed as 0.0.
        return individuals.Average(e => DateTime.Today.Year - e.Competitor.BirthYear);
    }
}
