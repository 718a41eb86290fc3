/*
 * An iTextSharp paragraph with spacing and alignment setters that return the paragraph for
 * chaining.
 */
using System.Text;
using iTextSharp.text;

namespace DataModel.Pdf.Base;

public class PdfParagraph : Paragraph
{
    #region Methods

    /// <summary>
    /// Round-trips the text through UTF-8, which replaces any unpaired surrogate with U+FFFD.
    /// </summary>
    public PdfParagraph(string text, Font font)
        : base(new UTF8Encoding().GetString(new UTF8Encoding().GetBytes(text)), font)
    {}

    public PdfParagraph SetSpacingAfter(float spacing)
    {
        SpacingAfter = spacing;
        return this;
    }

    public PdfParagraph SetSpacingBefore(float spacing)
    {
        SpacingBefore = spacing;
        return this;
    }

    public PdfParagraph SetAlignment(int alignment)
    {
        Alignment = alignment;
        return this;
    }

    #endregion
}
