/*
 * Prints a table of every club in Context, ordered by short name, with one row per club showing
 * its short name, name, country, region, contact, phone and email. Each column is tied to a flag
 * in ClubsListPrintSettings. The optional title is drawn first and sets where the table starts.
 * The table is then either added as one column or rendered in columns starting below the title.
 */
using DataModel.Extensions;
using DataModel.Pdf.Base;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Collections.Generic;

namespace DataModel.Pdf
{
    public class PdfClubList : PdfPrintBase
    {
        public string Title { get; }

        public ClubsListPrintSettings PrintSettings { get; }

        public PdfClubList(string title, PageSetting pageSetting, ClubsListPrintSettings settings) : base(PaperSizeType.A4, pageSetting)
        {
            Title = title;
            PrintSettings = settings;
        }

        protected override void Print(Document document, PdfWriter writer)
        {
            // Without a title the table starts at position 5. With a title, AddPageTitle returns
            // the position just below it.
            var yPos = 5f;
            if (!string.IsNullOrEmpty(Title))
            {
                yPos = document.AddPageTitle(Title);
            }

            PdfTable table = new PdfTable(GetTableColumns()).SetSpacingAfter(5f);
            table.SetHeader(true);

            FillClubsTable(table);
            // OneColumn adds the table straight to the document. Otherwise RenderColumns draws it
            // on the writer's direct content, starting at yPos.
            if (PrintSettings.OneColumn)
            {
                document.Add(table);
            }
            else
            {
                document.RenderColumns(table, writer.DirectContent, yPos, false);
            }
        }

        private void FillClubsTable(PdfTable table)
        {
            // Lists all clubs from Context, not a selection passed in, and sorts them by short
            // name.
            foreach (Club club in Context.Clubs.OrderByShortName())
            {
                // Every row always holds seven cells, in the same order as the seven columns
                // defined in GetTableColumns.
                PdfRow row = new()
                {
                    new PdfHeaderCell(club.ShortName),
                    new PdfTextCell(club.Name),
                    new PdfTextCell(club.Country),
                    new PdfTextCell(club.Region),
                    new PdfTextCell(club.Contact),
                    new PdfTextCell(club.Phone),
                    new PdfTextCell(club.Email)
                };
                table.AddRow(row);
            }
        }

        private List<PdfColumn> GetTableColumns()
        {
            // The header texts are fixed strings rather than localized ones. Each column carries
            // the print-setting flag for its field.
            return
            [
                new("Zkratka", 1.5f, PrintSettings.PrintShortName),
                new("Jméno", 4f, PrintSettings.PrintName),
                new("Stát", 1f, PrintSettings.PrintCountry),
                new("Region", 2f, PrintSettings.PrintRegion),
                new("Kontakt", 3f, PrintSettings.PrintContact),
                new("Telefon", 1.5f, PrintSettings.PrintPhone),
                new("Email", 3f, PrintSettings.PrintEmail)
            ];
        }
    }
}
