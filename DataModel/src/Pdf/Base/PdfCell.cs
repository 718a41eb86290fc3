/*
 * Table cells for the reports, built on iTextSharp's PdfPCell. The abstract PdfCell starts with no
 * borders, so callers draw only the sides they need. Every setter returns the cell, so settings
 * chain in one expression, as in new PdfHeaderCell(text).SetRotation(90).SetPaddingLeft(5). The
 * subclasses fix the content: a nested table, or text in the body, bold or small font.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace DataModel.Pdf.Base
{
    public abstract class PdfCell : PdfPCell
    {
        /// <summary>
        /// Border width the summary tables use for each line they draw.
        /// </summary>
        public static float DefaultBorderWidth => 0.5f;

        /// <summary>
        /// Overridden as an auto-property, so reads and writes of Border go to this class's own
        /// backing field.
        /// </summary>
        public override int Border { get; set; }

        /// <summary>
        /// Defaults to true and is changed through SetRender like the other fluent setters.
        /// </summary>
        public bool Render { get; set; } = true;

        protected PdfCell(string text, Font font) : base(new Phrase(text, font))
        {
            // Every cell starts borderless; callers then set widths per side.
            SetBorderWidth(0);
        }

        protected PdfCell(PdfPTable table) : base(table)
        {
            SetBorderWidth(0);
        }

        /// <summary>
        /// Returns this cell, typed as PdfCell, so further setters can follow. The same holds for
        /// each setter below.
        /// </summary>
        public PdfCell SetRowspan(int rowspan)
        {
            this.Rowspan = rowspan;
            return this;
        }

        public PdfCell SetColspan(int colspan)
        {
            this.Colspan = colspan;
            return this;
        }

        /// <summary>
        /// Sets all four sides at once. A per-side setter called after it overrides that one side.
        /// </summary>
        public PdfCell SetBorderWidth(float width)
        {
            this.BorderWidth = width;
            return this;
        }

        public PdfCell SetBorderWidthLeft(float width)
        {
            this.BorderWidthLeft = width;
            return this;
        }

        public PdfCell SetBorderWidthRight(float width)
        {
            this.BorderWidthRight = width;
            return this;
        }

        public PdfCell SetBorderWidthTop(float width)
        {
            this.BorderWidthTop = width;
            return this;
        }

        public PdfCell SetBorderWidthBottom(float width)
        {
            this.BorderWidthBottom = width;
            return this;
        }
        
        public PdfCell SetRotation(int rotation)
        {
            Rotation = rotation;
            return this;
        }

        public PdfCell SetVerticalAlign(int alignment)
        {
            this.VerticalAlignment = alignment;
            return this;
        }
        
        public PdfCell SetHorizontalAlign(int alignment)
        {
            this.HorizontalAlignment = alignment;
            return this;
        }
        
        public PdfCell SetPadding(float padding)
        {
            this.Padding = padding;
            return this;
        }

        public PdfCell SetPaddingLeft(float padding)
        {
            this.PaddingLeft = padding;
            return this;
        }
        public PdfCell SetPaddingRight(float padding)
        {
            this.PaddingRight = padding;
            return this;
        }
        public PdfCell SetPaddingTop(float padding)
        {
            this.PaddingTop = padding;
            return this;
        }
        public PdfCell SetPaddingBottom(float padding)
        {
            this.PaddingBottom = padding;
            return this;
        }
        
        public PdfCell SetRender(bool render)
        {
            Render = render;
            return this;
        }
    }

    public class PdfTableCell : PdfCell
    {
        /// <summary>
        /// Holds a nested table as the cell content, so one table can sit inside a cell of another.
        /// </summary>
        public PdfTableCell(PdfTable table) : base(table)
        {
        }
    }

    public class PdfTextCell : PdfCell
    {
        public PdfTextCell(object text) : this(text, BaseFonts.TextFont)
        {

        }

        /// <summary>
        /// Any value, such as an int count, is turned into text with ToString, so callers pass
        /// numbers directly. A null value gives a null string.
        /// </summary>
        public PdfTextCell(object text, Font font) : base(text?.ToString(), font)
        {
        }
    }

    /// <summary>
    /// A text cell in the bold text font, for column headings and row labels.
    /// </summary>
    public class PdfHeaderCell : PdfTextCell
    {
        public PdfHeaderCell(object text) : base(text, BaseFonts.TextBoldFont)
        {
        }
    }

    /// <summary>
    /// A text cell in the small font, for detail lines such as splits and relay members.
    /// </summary>
    public class PdfSmallCell : PdfTextCell
    {
        public PdfSmallCell(object text) : base(text, BaseFonts.SmallFont)
        {
        }
    }
}
