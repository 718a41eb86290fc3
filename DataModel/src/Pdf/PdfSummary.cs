/*
 * Prints the entries summary report on A4. The overall summary, the one without a category, comes
 * first as one wide table. Each category then follows as a five-column table under its own title,
 * on a new page when SeparatePages is set. The wide table has a club column, six entered counts, a
 * narrow empty divider, six accepted counts and, when ShowClubsFee is set, a fee column; it has
 * two header rows, one row per club and a totals row marked by a top border. GetCell,
 * GetHeaderCell and GetRotatedHeaderCell give body, header and rotated sub-header cells their
 * shared alignment and padding.
 */
using System.Diagnostics.CodeAnalysis;
using DataModel.Data;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel.Extensions;
using DataModel.Pdf.Base;

namespace DataModel.Pdf
{
    [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "<Pending>")]
    public class PdfSummary : PdfPrintBase
    {
        public List<EntriesSummary> Summary { get; }

        public string Title { get; }

        public bool ShowClubsFee { get; }

        public bool SeparatePages { get; }

        public PdfSummary(List<EntriesSummary> summary, PageSetting pageSetting, string title, bool showClubsFee, bool separatePages) : base(PaperSizeType.A4, pageSetting)
        {
            Summary = summary;
            Title = title;
            ShowClubsFee = showClubsFee;
            SeparatePages = separatePages;
        }

        protected override void Print(Document document, PdfWriter writer)
        {
            // First throws InvalidOperationException when no summary lacks a category, so the list
            // must hold the overall one. If several lack a category, only the first is printed.
            var totalSummary = Summary.First(s => s.Category == null);

            PrintSummary(document, totalSummary);

            // Categories print in list order. Without SeparatePages, each title and table follow
            // straight after the previous table.
            foreach (var summary in Summary.Where(s => s.Category != null))
            {
                if (SeparatePages)
                {
                    document.NewPage();
                }

                PrintCategorySummary(document, summary);
            }
        }

        private void PrintSummary(Document document, EntriesSummary summary)
        {
            // With an empty title nothing is added. The height AddPageTitle returns isn't needed,
            // because the table is added in normal flow.
            if (!String.IsNullOrEmpty(Title))
            {
                document.AddPageTitle(Title);
            }

            // These are relative widths for 14 columns: club 2, six counts, the 0.2 divider and
            // six more counts. The fee column appends a 15th of width 2.
            var widths = new List<float> { 2, 1, 1, 1, 1, 1, 1, 0.2f, 1, 1, 1, 1, 1, 1 };
            if (ShowClubsFee)
            {
                widths.Add(2);
            }
            // Two header rows, matching the grouped row and the rotated row that SetHeaderRows
            // builds.
            var table = new PdfTable(widths.ToArray()).SetHeaderRows(2);

            
            var borderWidth = PdfCell.DefaultBorderWidth;

            SetHeaderRows(table);

            // Each club row must add exactly one cell per column, 14 or 15, or the cells shift
            // into the next row.
            foreach (var clubSummary in summary.Summaries)
            {
                table.AddCell(new PdfTextCell(clubSummary.Club.ShortName, BaseFonts.TextBoldFont)
                    .SetHorizontalAlign(PdfPCell.ALIGN_RIGHT)
                    .SetPaddingRight(5));

                table.AddCell(GetCell(clubSummary.MaleCompetitors));
                table.AddCell(GetCell(clubSummary.FemaleCompetitors));
                table.AddCell(GetCell(clubSummary.TotalCompetitors));

                table.AddCell(GetCell(clubSummary.MaleEntries));
                table.AddCell(GetCell(clubSummary.FemaleEntries));
                table.AddCell(GetCell(clubSummary.TotalEntries));

                //dělící sloupec
                table.AddCell(GetCell(string.Empty));

                table.AddCell(GetCell(clubSummary.AcceptedMaleCompetitors));
                table.AddCell(GetCell(clubSummary.AcceptedFemaleCompetitors));
                table.AddCell(GetCell(clubSummary.AcceptedTotalCompetitors));

                table.AddCell(GetCell(clubSummary.AcceptedMaleEntries));
                table.AddCell(GetCell(clubSummary.AcceptedFemaleEntries));
                table.AddCell(GetCell(clubSummary.AcceptedTotalEntries));

                // AddCellIf adds the fee cell only when ShowClubsFee is set, keeping the row in
                // step with the column count.
                table.AddCellIf(GetCell(clubSummary.TotalFee.FormatCurrency("Kč")).SetPaddingLeft(5), ShowClubsFee);
            }

            // A blank cell sits under the club column so the totals line up with the counts.
            table.AddCell(GetCell(string.Empty));

            // The top border on each total separates the totals from the club rows. The divider
            // cell keeps no border.
            table.AddCell(GetCell(summary.TotalSummary.MaleCompetitors).SetBorderWidthTop(borderWidth));
            table.AddCell(GetCell(summary.TotalSummary.FemaleCompetitors).SetBorderWidthTop(borderWidth));
            table.AddCell(GetCell(summary.TotalSummary.TotalCompetitors).SetBorderWidthTop(borderWidth));

            table.AddCell(GetCell(summary.TotalSummary.MaleEntries).SetBorderWidthTop(borderWidth));
            table.AddCell(GetCell(summary.TotalSummary.FemaleEntries).SetBorderWidthTop(borderWidth));
            table.AddCell(GetCell(summary.TotalSummary.TotalEntries).SetBorderWidthTop(borderWidth));

            //dělící sloupec
            table.AddCell(GetCell(string.Empty));

            table.AddCell(GetCell(summary.TotalSummary.AcceptedMaleCompetitors).SetBorderWidthTop(borderWidth));
            table.AddCell(GetCell(summary.TotalSummary.AcceptedFemaleCompetitors).SetBorderWidthTop(borderWidth));
            table.AddCell(GetCell(summary.TotalSummary.AcceptedTotalCompetitors).SetBorderWidthTop(borderWidth));

            table.AddCell(GetCell(summary.TotalSummary.AcceptedMaleEntries).SetBorderWidthTop(borderWidth));
            table.AddCell(GetCell(summary.TotalSummary.AcceptedFemaleEntries).SetBorderWidthTop(borderWidth));
            table.AddCell(GetCell(summary.TotalSummary.AcceptedTotalEntries).SetBorderWidthTop(borderWidth));

            table.AddCellIf(GetCell(summary.TotalSummary.TotalFee.FormatCurrency("Kč")).SetPaddingLeft(5).SetBorderWidthTop(borderWidth), ShowClubsFee);

            document.Add(table);
        }

        /// <summary>
        /// In row one, Klub, the divider and the optional fee span both rows, alongside four groups
        /// of three columns. Row two therefore needs exactly 12 cells: the Muži, Ženy and Celkem
        /// labels under each group.
        /// </summary>
        private void SetHeaderRows(PdfTable table)
        {
            var borderWidth = PdfCell.DefaultBorderWidth;

            table.AddCell(GetHeaderCell("Klub").SetRowspan(2).SetBorderWidth(borderWidth));
            // This group draws only its top and bottom. Its left edge is the Klub cell's right
            // border, and its right edge is the next group's left border.
            table.AddCell(GetHeaderCell("Přihlášení závodníci").SetColspan(3).SetBorderWidthTop(borderWidth).SetBorderWidthBottom(borderWidth));
            table.AddCell(GetHeaderCell("Přihlášené starty").SetColspan(3).SetBorderWidth(borderWidth));

            //dělící sloupec, col1
            table.AddCell(new PdfTextCell(string.Empty).SetRowspan(2));

            table.AddCell(GetHeaderCell("Přijatí závodníci").SetColspan(3).SetBorderWidth(borderWidth));
            // The last group draws no left edge; it uses the previous group's right border.
            table.AddCell(GetHeaderCell("Přijaté starty").SetColspan(3).SetBorderWidthRight(borderWidth).SetBorderWidthTop(borderWidth).SetBorderWidthBottom(borderWidth));

            table.AddCellIf(GetHeaderCell("Startovné").SetRowspan(2).SetBorderWidthTop(borderWidth).SetBorderWidthBottom(borderWidth).SetBorderWidthRight(borderWidth), ShowClubsFee);

            table.AddCell(GetRotatedHeaderCell("Muži"));
            table.AddCell(GetRotatedHeaderCell("Ženy"));
            // The right border on each third label closes its group; the bottom borders come from
            // GetRotatedHeaderCell.
            table.AddCell(GetRotatedHeaderCell("Celkem").SetBorderWidthRight(borderWidth));

            table.AddCell(GetRotatedHeaderCell("Muži"));
            table.AddCell(GetRotatedHeaderCell("Ženy"));
            table.AddCell(GetRotatedHeaderCell("Celkem").SetBorderWidthRight(borderWidth));

            //dělící sloupec
            table.AddCell(GetRotatedHeaderCell("Muži").SetBorderWidthLeft(borderWidth));
            table.AddCell(GetRotatedHeaderCell("Ženy"));
            table.AddCell(GetRotatedHeaderCell("Celkem").SetBorderWidthRight(borderWidth));

            table.AddCell(GetRotatedHeaderCell("Muži"));
            table.AddCell(GetRotatedHeaderCell("Ženy"));
            table.AddCell(GetRotatedHeaderCell("Celkem").SetBorderWidthRight(borderWidth));
        }

        /// <summary>
        /// Category is non-null here because Print passes only categorised summaries.
        /// </summary>
        private void PrintCategorySummary(Document document, EntriesSummary summary)
        {
            document.AddPageTitle(summary.Category.Name);

            // Five equal columns: club, total entered competitors and starts, and total accepted
            // competitors and starts. The male and female splits are left out.
            var table = new PdfTable(new float[] { 1, 1, 1, 1, 1 }.ToArray());

            var borderWidth = PdfCell.DefaultBorderWidth;

            SetCategoryHeaderRows(table);

            foreach (var clubSummary in summary.Summaries)
            {
                table.AddCell(new PdfTextCell(clubSummary.Club.ShortName, BaseFonts.TextBoldFont)
                    .SetHorizontalAlign(PdfPCell.ALIGN_RIGHT)
                    .SetPaddingRight(5));

                table.AddCell(new PdfTextCell(clubSummary.TotalCompetitors).SetHorizontalAlign(PdfPCell.ALIGN_CENTER));
                table.AddCell(new PdfTextCell(clubSummary.TotalEntries).SetHorizontalAlign(PdfPCell.ALIGN_CENTER));

                table.AddCell(new PdfTextCell(clubSummary.AcceptedTotalCompetitors).SetHorizontalAlign(PdfPCell.ALIGN_CENTER));
                table.AddCell(new PdfTextCell(clubSummary.AcceptedTotalEntries).SetHorizontalAlign(PdfPCell.ALIGN_CENTER));
            }

            // A blank cell under the club column for the totals row.
            table.AddCell(new PdfTextCell(string.Empty));

            table.AddCell(new PdfTextCell(summary.TotalSummary.TotalCompetitors).SetBorderWidthTop(borderWidth).SetHorizontalAlign(PdfPCell.ALIGN_CENTER));
            table.AddCell(new PdfTextCell(summary.TotalSummary.TotalEntries).SetBorderWidthTop(borderWidth).SetHorizontalAlign(PdfPCell.ALIGN_CENTER));

            table.AddCell(new PdfTextCell(summary.TotalSummary.AcceptedTotalCompetitors).SetBorderWidthTop(borderWidth).SetHorizontalAlign(PdfPCell.ALIGN_CENTER));
            table.AddCell(new PdfTextCell(summary.TotalSummary.AcceptedTotalEntries).SetBorderWidthTop(borderWidth).SetHorizontalAlign(PdfPCell.ALIGN_CENTER));

            document.Add(table);
        }

        private void SetCategoryHeaderRows(PdfTable table)
        {
            table.AddCell(GetHeaderCell("Klub")
                    .SetHorizontalAlign(PdfPCell.ALIGN_RIGHT)
                    .SetPaddingRight(5));

            table.AddCell(GetHeaderCell("Přihlášení závodníci"));
            table.AddCell(GetHeaderCell("Přihlášené starty"));

            table.AddCell(GetHeaderCell("Přijatí závodníci"));
            table.AddCell(GetHeaderCell("Přijaté starty"));
        }

        /// <summary>
        /// Body cells are left-aligned with 5 points of left padding. This is also used for the
        /// empty divider cells and the fee.
        /// </summary>
        private PdfCell GetCell(object text)
        {
            return new PdfTextCell(text)
                .SetHorizontalAlign(PdfPCell.ALIGN_LEFT)
                .SetPaddingLeft(5);
        }

        private PdfCell GetHeaderCell(object text)
        {
            return new PdfHeaderCell(text)
                .SetHorizontalAlign(PdfPCell.ALIGN_CENTER);
        }

        /// <summary>
        /// Rotated 90 degrees. Each sub-header cell gets the bottom border here, which closes the
        /// header row.
        /// </summary>
        private PdfCell GetRotatedHeaderCell(object text)
        {
            return new PdfHeaderCell(text)
                .SetRotation(90)
                .SetBorderWidthBottom(PdfCell.DefaultBorderWidth)
                .SetHorizontalAlign(PdfPCell.ALIGN_LEFT)
                .SetVerticalAlign(PdfPCell.ALIGN_TOP)
                .SetPaddingLeft(5);
        }
    }
}
