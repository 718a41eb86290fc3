/*
 * Fills a diploma page's texts for one result. SetParameters runs from the base's OnStartPage and
 * walks every main text of the page setting. It replaces each text's Parameters with the values
 * its category calls for, taken from the entry, the category names, the clock or the writer. The
 * PrintText items are shared by all pages, so each call overwrites what the previous page set.
 */
using System;
using System.Linq;
using System.Text;
using DataModel.Data.Print;
using iTextSharp.text.pdf;

namespace DataModel.Pdf;

public class PdfDiploma : PdfDiplomaBase<DiplomaResult>
{
    public PdfDiploma(PageSetting pageSetting, System.Collections.Generic.List<DiplomaResult> results)
        : base(pageSetting.PaperSize, pageSetting, results)
    {
    }

    protected override void SetParameters(DiplomaResult result, PdfWriter writer)
    {
        var entry = result.Result;
        foreach (var item in PageSetting.MainTexts)
        {
            var stroke = LocalizationManager.GetStrokeShortName(entry.Event.Stroke);
            var strokeName = LocalizationManager.GetStrokeName(entry.Event.Stroke);

            // Static text and unlisted categories get an empty array; DateTime uses the current
            // clock with the text's own format, and PageNumber the writer's current page.
            item.Parameters = item.Category switch
            {
                PrintCategory.StaticText => [],
                PrintCategory.CompetitorName => GetCompetitorNameParameters(entry, item),
                PrintCategory.DateTime => [DateTime.Now.ToString(item.DateTimeFormat)],
                PrintCategory.Club => [entry.Club.ShortName, entry.Club.Name],
                PrintCategory.Position => [entry.Position],
                PrintCategory.Event => [entry.Event.EventNumber, entry.Event.Name, entry.Event.Distance.Name, stroke, strokeName],
                PrintCategory.Category => [result.ShortCategoryName, result.CategoryName],
                PrintCategory.FinalTime => [entry.FinalTime],
                PrintCategory.FinaPoints => [entry.Points.ToString(), entry.MastersPointsValue],
                PrintCategory.PageNumber => [writer.PageNumber],
                _ => []
            };
        }
    }

    private object[] GetCompetitorNameParameters(EntryBase entry, PrintText printText)
    {
        object[] parameters;

        // Individuals and relays fill the same six positions: name, first name, upper-case last
        // name, birth year, club short name and club full name. One format string therefore serves
        // both; relays leave the middle three empty.
        if (entry is EntryIndividual indiv)
        {
            parameters =
            [
                indiv.Competitor.FullName,
                indiv.Competitor.FirstName,
                indiv.Competitor.LastName.ToUpper(),
                indiv.Competitor.BirthYear,
                indiv.Competitor.Club.ShortName,
                indiv.Competitor.Club.Name
            ];

            // Cleared so a relay member list set for an earlier page is not printed on an
            // individual's diploma.
            printText.CompetitorsText = null;
        }
        else if (entry is EntryRelay relay)
        {
            parameters =
            [
                relay.Name,
                string.Empty,
                string.Empty,
                string.Empty,
                relay.Club.ShortName,
                relay.Club.Name
            ];

            // У эстафет могут быть участники, поэтому может выводиться их список
            if (!string.IsNullOrEmpty(printText.DateTimeFormat))
            {
                // For relays the DateTimeFormat text is the format of each member line, with the
                // same six arguments.
                var competitorsList = relay.Competitors.Select(c => string.Format(
                    printText.DateTimeFormat,
                    c.FullName,
                    c.FirstName,
                    c.LastName.ToUpper(),
                    c.BirthYear,
                    c.Club.ShortName,
                    c.Club.Name));

                var competitors = new StringBuilder();
                var index = 1;
                foreach (var str in competitorsList)
                {
                    var end = "\r\n";
                    competitors.Append(str + end);
                    index++;
                }

                // Lines are joined with CRLF and the trailing break is trimmed, so three members
                // give two line breaks.
                var result = competitors.ToString().TrimEnd('\r', '\n', '\t');
                printText.CompetitorsText = result;
            }
        }
        else
        {
            // Any other entry type gets no parameters and leaves CompetitorsText as it was.
            parameters = [];
        }

        return parameters;
    }
}
