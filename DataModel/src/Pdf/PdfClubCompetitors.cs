/*
 * Builds a PDF that lists each club's competitors by full name, filtered by gender and sorted by
 * name, spread across three columns of a single table row. SetParameters fills the page setting's
 * main texts with values for one club and the writer's current page. Print walks the clubs in the
 * order given and starts a new page before every club except the first. An optional blank spacer
 * table can be placed above each club's table to push it down the page.
 */
using DataModel.Extensions;
using DataModel.Pdf.Base;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DataModel.Pdf
{
    public class PdfClubCompetitors : PdfDiplomaBase<Club>
    {
        private readonly Gender gender;
        private readonly int offset;

        /// <summary>
        /// Creates the pdf with a list of clubs' competitors.
        /// </summary>
        /// <param name="pageSetting">Defines paper size and page margins.</param> 
        /// <param name="offset">Top position offset (in mm) when using labels.</param>
        public PdfClubCompetitors(PageSetting pageSetting, List<Club> clubs, Gender gender, int offset) : base(pageSetting.PaperSize, pageSetting, clubs)
        {
            this.gender = gender;
            this.offset = offset;
        }

        /// <summary>
        /// Each main text gets parameters for its category: the current time in the text's own
        /// format, the club's short and full name, or the writer's current page number. Category
        /// and unknown categories get an empty array.
        /// </summary>
        protected override void SetParameters(Club club, PdfWriter writer)
        {
            foreach (PrintText text in this.PageSetting.MainTexts)
            {
                text.Parameters = text.Category switch
                {
                    PrintCategory.DateTime => [DateTime.Now.ToString(text.DateTimeFormat)],
                    PrintCategory.Club => [club.ShortName, club.Name],
                    PrintCategory.Category => [],
                    PrintCategory.PageNumber => [writer.PageNumber],
                    _ => [],
                };
            }
        }

        protected override void Print(Document document, PdfWriter writer)
        {
            bool firstPage = true;
            foreach (Club club in Items)
            {
                // The first club goes on the page already open, so no blank leading page is
                // produced.
                if (!firstPage)
                {
                    document.NewPage();
                }

                // Gender.Mix keeps every competitor of the club; any other value keeps only
                // competitors of that gender.
                List<Competitor> competitors = club.GetCompetitors()
                    .Where(c => gender == Gender.Mix || c.Gender == gender)
                    .OrderBy(c => c.FullName)
                    .ToList();

                PdfTable table = new(3);

                // Names fill the columns in order, and the remainder goes to the leftmost columns.
                // For example, 10 names give n = 3 and o = 1, so the columns hold 4, 3 and 3
                // names; 11 names give 4, 4 and 3.
                int n = competitors.Count / 3;
                int o = competitors.Count % 3;
                int column1 = o > 0 ? n + 1 : n;
                int column2 = o > 1 ? n + 1 : n;

                StringBuilder sbColumn1 = new();
                foreach (Competitor swimmer in competitors.Take(column1))
                {
                    sbColumn1.AppendLine(swimmer.FullName);
                }

                StringBuilder sbColumn2 = new();
                foreach (Competitor swimmer in competitors.Skip(column1).Take(column2))
                {
                    sbColumn2.AppendLine(swimmer.FullName);
                }

                StringBuilder sbColumn3 = new();
                // The third column takes whatever is left after the first two, which is always n
                // names.
                foreach (Competitor swimmer in competitors.Skip(column1 + column2))
                {
                    sbColumn3.AppendLine(swimmer.FullName);
                }

                PdfRow row1 = new()
                {
                    new PdfTextCell(sbColumn1),
                    new PdfTextCell(sbColumn2),
                    new PdfTextCell(sbColumn3)
                };
                table.AddRow(row1);

                // A zero or negative offset adds nothing. Otherwise a one-column table holding a
                // blank row sized by offset goes in before the names.
                if (offset > 0)
                {
                    PdfTable offsetTable = new(1);
                    offsetTable.AddBlankRow(offset);
                    document.Add(offsetTable);
                }

                document.Add(table);
                firstPage = false;
            }
        }
    }
}
