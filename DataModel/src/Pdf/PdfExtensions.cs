/*
 * AddCell returns a new PdfPRow holding the existing cells plus one text cell, and leaves the
 * passed row as it was.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Collections.Generic;

namespace DataModel.Pdf;
public static class PdfExtensions
{
    public static PdfPRow AddCell(this PdfPRow row, string text)
    {
        List<PdfPCell> cells = [.. row.GetCells()];
        cells.Add(new PdfPCell(new Paragraph(text)));
        return new PdfPRow([.. cells]);
    }
}
