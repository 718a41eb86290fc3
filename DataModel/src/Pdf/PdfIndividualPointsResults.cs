/*
 * Prints individual points rankings. The constructor asks IndividualPointsManager, resolved from
 * Repository, for the results of each setting and keeps them in setting order. Print builds one
 * table per setting. With TwoColumns, the tables are collected and laid out by RenderColumns below
 * the title; otherwise they are added one after another, with optional page breaks. With
 * PrintEntries, each competitor row is followed by that competitor's event rows and a blank row.
 */
using DataModel.Extensions;
using DataModel.Pdf.Base;
using iTextSharp.text;
using iTextSharp.text.pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace DataModel.Pdf;
public class PdfIndividualPointsResults : PdfPrintBase
{
    public string Title { get; }
    public bool SeparatePages { get; }
    public bool TwoColumns { get; }
    public bool PrintEntries { get; }
    /// <summary>
    /// Each setting is paired with its results, which are computed once at construction, so later
    /// changes are not reflected.
    /// </summary>
    readonly List<KeyValuePair<PointsIndividualSettings, List<IndividualPointsResult>>> settings = [];


    public PdfIndividualPointsResults(List<PointsIndividualSettings> individualPointsSettings, PageSetting pageSetting, string title, bool separatePages, bool twoColumns, bool printEntries) : base(PaperSizeType.A4, pageSetting)
    {
        Title = title;
        SeparatePages = separatePages;
        TwoColumns = twoColumns;
        PrintEntries = printEntries;

        IndividualPointsManager individualPointsManager = Repository.Resolve<IndividualPointsManager>();
        foreach (PointsIndividualSettings setting in individualPointsSettings)
        {
            List<IndividualPointsResult> results = individualPointsManager.GetResults(setting);
            settings.Add(new(setting, results));
        }
    }

    protected override void Print(Document document, PdfWriter writer)
    {
        // Without a title, two-column layout starts at y 5; otherwise it starts at the y returned
        // by AddPageTitle.
        float yPosition = 5;
        if (!string.IsNullOrEmpty(Title))
        {
            yPosition = document.AddPageTitle(Title);
        }

        int i = 0;
        List<PdfTable> tables = [];
        foreach (KeyValuePair<PointsIndividualSettings, List<IndividualPointsResult>> pair in settings)
        {
            PointsIndividualSettings setting = pair.Key;
            List<IndividualPointsResult> results = pair.Value;
            PdfTable table = new PdfTable(GetTableColumns(setting))
                .SetSpacingAfter(5);
            table.SetTitle(setting.Name);
            // Equal points (or time sum, for a times-summary ranking) to the previous row leave the
            // position empty to mark a tie; the first row is numbered unless its points are 0.
            object prevKey = 0d;
            for (int j = 0; j < results.Count; j++)
            {
                IndividualPointsResult result = results[j];
                double points = setting.IndividualScorePoints == PointsType.Fina ? result.FinaPoints : result.MastersPoints;
                // The key is boxed so a summed time and a points double can share one variable.
                // Equals compares the boxed values, while == on object would compare references.
                object key = setting.IndividualPointsType == IndividualPoints.TimesSummary ? (object)result.TimeSummary : points;
                string position = Equals(prevKey, key) ? string.Empty : (j + 1).ToString();
                PdfRow row = GetCompetitorRow(position, result, setting);
                table.AddRow(row);
                // The |= keeps SplitLate true once any listed competitor has event entries to
                // print.
                table.SplitLate |= PrintEntries && result.Entries.Count > 0;
                if (PrintEntries)
                {
                    SetEventResults(result, table, setting);
                }
                prevKey = key;
            }
            // Two-column tables are held back because RenderColumns needs all of them at once to
            // place them side by side.
            if (TwoColumns)
            {
                tables.Add(table);
            }
            else
            {
                document.Add(table);
                bool end = i + 1 >= settings.Count;
                if (SeparatePages && !end)
                {
                    document.NewPage();
                }
            }
            i++;
        }
        if (TwoColumns)
        {
            document.RenderColumns(tables, writer.DirectContent, yPosition, SeparatePages);
        }
    }

    /// <summary>
    /// Adds one row per event entry with an empty position cell, the indented event number and
    /// short name, the final time and the event points. A blank row then separates this competitor
    /// from the next.
    /// </summary>
    private void SetEventResults(IndividualPointsResult result, PdfTable table, PointsIndividualSettings setting)
    {
        foreach (EntryIndividual entry in result.Entries)
        {
            string eventText = $"{entry.Event.EventNumber}) {LocalizationManager.GetEventShortNameLocalized(entry.Event)}";
            string time = entry.FinalTime.ToString(Competition.TimeAccuracy);
            // FINA rankings show the entry's numeric points, and the others show the masters
            // points text.
            string eventPoints = setting.IndividualScorePoints == PointsType.Fina ? entry.Points.ToString() : entry.MastersPointsValue;
            PdfRow row =
            [
                new PdfTextCell(string.Empty),
                new PdfTextCell(eventText)
                        .SetPaddingLeft(5),
                new PdfTextCell(time)
                        .SetColspan(1),
                new PdfTextCell(eventPoints),
            ];
            table.AddRowMayNotBreak(row);
        }
        table.AddBlankRow();
    }

    private PdfRow GetCompetitorRow(string position, IndividualPointsResult result, PointsIndividualSettings setting)
    {
        // With event rows printed, position and club go bold so competitor rows stand out.
        Font posFont = PrintEntries ? BaseFonts.TextBoldFont : BaseFonts.TextFont;
        object points = setting.IndividualScorePoints == PointsType.Fina ? (object)result.FinaPoints : result.MastersPointsText;
        // A times-summary ranking replaces whichever points were chosen above with the summed
        // time.
        if (setting.IndividualPointsType == IndividualPoints.TimesSummary)
        {
            points = result.TimeSummary;
        }
        return
        [
            new PdfTextCell(position, posFont),
                new PdfTextCell($"{result.Competitor.FullName} ({result.Competitor.BirthYear})", BaseFonts.TextBoldFont),
                new PdfTextCell(result.Competitor.Club.ShortName, posFont),
                new PdfTextCell(points, BaseFonts.TextBoldFont),
        ];
    }

    /// <summary>
    /// Fixed widths of 30, 180, 100 and 50 (60 for a time sum). The headers are literal strings,
    /// not Localization entries.
    /// </summary>
    private List<PdfColumn> GetTableColumns(PointsIndividualSettings setting)
    {
        bool isTimesSummary = setting.IndividualPointsType == IndividualPoints.TimesSummary;
        return
        [
            new PdfColumn(string.Empty, 30),
            new PdfColumn("Jméno", 180),
            new PdfColumn("Klub", 100),
            new PdfColumn(isTimesSummary ? "Součet" : "Body", isTimesSummary ? 60 : 50),
        ];
    }
}
