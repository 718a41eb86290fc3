/*
 * Fills diploma text parameters for individual points results, taking the paper size from the page
 * setting. SetParameters runs once per result and writes Parameters onto each PrintText of
 * PageSetting.MainTexts. Those texts are shared, so each call overwrites the values from the
 * previous result.
 */
using DataModel.Pdf.Base;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;

namespace DataModel.Pdf;

public class PdfIndividualPointsDiploma : PdfDiplomaBase<IndividualPointsResult>
{
    public PdfIndividualPointsDiploma(PageSetting pageSetting, List<IndividualPointsResult> results) : base(pageSetting.PaperSize, pageSetting, results) { }

    protected override void SetParameters(IndividualPointsResult result, PdfWriter writer)
    {
        // A times-summary ranking shows the summed time, and any other ranking shows FINA points.
        object points = result.Settings.IndividualPointsType == IndividualPoints.TimesSummary ? result.TimeSummary : result.FinaPoints;
        foreach (PrintText printText in PageSetting.MainTexts)
        {
            // Static text and unknown categories get an empty argument array. The date is
            // formatted with the text's own format, and the page number is read from the writer at
            // the time of the call.
            object[] parameters = printText.Category switch
            {
                PrintCategory.StaticText => [],
                PrintCategory.CompetitorName => GetCompetitorNameParameters(result.Competitor, printText),
                PrintCategory.DateTime => [DateTime.Now.ToString(printText.DateTimeFormat)],
                PrintCategory.Club => [result.Competitor.Club.ShortName, result.Competitor.Club.Name],
                PrintCategory.Position => [result.Position],
                PrintCategory.Category => [result.CategoryName, result.CategoryName],
                PrintCategory.FinaPoints => [points, result.MastersPointsText],
                PrintCategory.PageNumber => [writer.PageNumber],
                _ => [],
            };
            printText.Parameters = parameters;
        }
    }

    /// <summary>
    /// Competitor fields in a fixed order, with the last name upper-cased. CompetitorsText is
    /// cleared for name texts.
    /// </summary>
    private object[] GetCompetitorNameParameters(Competitor competitor, PrintText printText)
    {
        object[] parameters =
        [
            competitor.FullName,
            competitor.FirstName,
            competitor.LastName.ToUpper(),
            competitor.BirthYear,
            competitor.Club.ShortName,
            competitor.Club.Name,
        ];
        printText.CompetitorsText = null;
        return parameters;
    }
}
