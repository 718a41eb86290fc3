/*
 * Fills the text parameters of a participant letter for each competitor. SetParameters writes
 * Parameters onto every PrintText of PageSetting.MainTexts. Those texts are shared, so each
 * competitor's values replace the previous ones.
 */
using DataModel.Pdf.Base;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;

namespace DataModel.Pdf;
public class PdfParticipantLetter : PdfDiplomaBase<Competitor>
{
    public PdfParticipantLetter(PageSetting pageSetting, List<Competitor> competitors) : base(pageSetting.PaperSize, pageSetting, competitors) { }

    protected override void SetParameters(Competitor competitor, PdfWriter writer)
    {
        foreach (PrintText printText in PageSetting.MainTexts)
        {
            // Only name, date, club and page number get values; other categories get an empty
            // array.
            object[] parameters = printText.Category switch
            {
                PrintCategory.StaticText => [],
                PrintCategory.CompetitorName => GetCompetitorNameParameters(competitor, printText),
                PrintCategory.DateTime => [DateTime.Now.ToString(printText.DateTimeFormat)],
                PrintCategory.Club => [competitor.Club.ShortName, competitor.Club.Name],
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
