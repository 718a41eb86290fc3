/*
 * Carries the writer and document of the page being started to page event handlers.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace DataModel.Pdf.Base;

public class PdfEventArgs : EventArgs
{
    public PdfWriter Writer { get; }

    public Document Document { get; }

    public PdfEventArgs(PdfWriter writer, Document document)
    {
        Writer = writer;
        Document = document;
    }
}
