using iTextSharp.text;

namespace DataModel.Pdf.Base;

/// <summary>
/// Horizontal alignments for PdfCell.SetHorizontalAlign, as iText's element alignment values.
/// </summary>
public static class HorizontalAlign
{
    public const int Right = Element.ALIGN_RIGHT;
}
