/*
 * Page-layout helpers for iTextSharp documents. AddPageTitle writes a centred title and returns
 * the height it takes; a caller can pass that height to RenderColumns as titleOffset so the first
 * page's columns start below the title. RenderColumns flows tables through two side-by-side
 * columns, filling the left one, then the right, then a new page. After each table it decides
 * where the next one starts.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel.Extensions;

namespace DataModel.Pdf.Base
{
    public static class Extensions
    {
        public static void RenderColumns(this Document document, PdfTable table, PdfContentByte content, float titleOffset, bool separatePages)
        {
            document.RenderColumns(new[] { table }, content, titleOffset, separatePages);
        }
        
        public static void RenderColumns(this Document document, IEnumerable<PdfTable> tables, PdfContentByte content, float titleOffset, bool separatePages)
        {
            var column = new ColumnText(content);

            // Each column is half the usable width less 10, leaving a 20 pt gap. With Left 30 and
            // Right 530, each column is 240 wide: the left spans 30–270 and the right 290–530.
            var columnWidth = (document.Right - document.Left) / 2 - 10;
            var columnsCoords = new[]
            {
                new[] { document.Left, document.Left + columnWidth },
                new[] { document.Right - columnWidth, document.Right }
            };

            var isFirstPage = true;

            var column_number = 0;
            var index = 0;
            foreach (var table in tables)
            {
                var isLast = index == tables.Count() - 1;

                column.AddElement(table);

                int status;
                do
                {
                    // The top gap is titleOffset until isFirstPage is cleared, and 5 after that.
                    // isFirstPage is cleared only when a table overflows out of the right column.
                    var verticalOffset = isFirstPage ? titleOffset : 5;
                    column.SetSimpleColumn(columnsCoords[column_number][0], document.Bottom, columnsCoords[column_number][1], document.Top - verticalOffset);
                    status = column.Go();

                    // Text left over moves to the right column. Overflowing the right column
                    // starts a new page in the left one.
                    if (ColumnText.HasMoreText(status))
                    {
                        column_number++;
                        if (column_number > 1)
                        {
                            document.NewPage();
                            column_number = 0;

                            isFirstPage = false;
                        }
                    }
                } while (ColumnText.HasMoreText(status));

                // If a table ends in the right column, the next one starts on a new page. If it
                // ends in the left column, the next goes to the right column, or to a new page
                // when separatePages is set. The last table never forces a page break.
                if (column_number == 1)
                {
                    if (!isLast)
                    {
                        document.NewPage();
                        column_number = 0;
                    }
                }
                else 
                { 
                    column_number = 1;

                    if (separatePages && !isLast)
                    {
                        document.NewPage();
                        column_number = 0;
                    }
                }

                index++;
            }
        }

        public static float AddPageTitle(this Document document, string title)
        {
            var titleParagraph = new Paragraph(new Phrase(title, BaseFonts.PageTitleFont))
            {
                SpacingBefore = 10,
                SpacingAfter = 5,
                Alignment = Element.ALIGN_CENTER,                
            };

            document.Add(titleParagraph);

            // The descent is zero or negative, so ascent minus descent is the full glyph height.
            // With ascent 11 and descent -3, the result is 14 + 10 + 5 = 29.
            var ascent = BaseFonts.PageTitleFont.BaseFont.GetAscentPoint(title, BaseFonts.PageTitleFont.Size);
            var descent = BaseFonts.PageTitleFont.BaseFont.GetDescentPoint(title, BaseFonts.PageTitleFont.Size);

            var titleHeight = ascent - descent + titleParagraph.SpacingBefore + titleParagraph.SpacingAfter;

            return titleHeight;
        }
    }
}
