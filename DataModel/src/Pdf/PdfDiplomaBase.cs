/*
 * Prints one page per item. Print adds only Items.Count − 1 new pages after the first, and
 * OnStartPage hands the next item to the subclass's SetParameters as each page starts. The
 * itemOffset field is shared between the two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel.Comparers;
using DataModel.Pdf.Base;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace DataModel.Pdf;

public abstract class PdfDiplomaBase<T> : PdfPrintBase
{
    private int itemOffset = 0;

    public override bool IsOnlyMain => true;
    public List<T> Items { get; }

    public PdfDiplomaBase(PaperSizeType paperSize, PageSetting pageSetting, List<T> items)
        : base(paperSize, pageSetting)
    {
        Items = items;
    }

    protected override void Print(Document document, PdfWriter writer)
    {
        // An empty list gives −1 and adds no pages; the itemOffset check stops extra pages from
        // reading past the list.
        var pageCount = Items.Count - 1;
        for (int i = 0; i < pageCount; i++)
        {
            document.NewPage();
        }
    }

    protected override void OnStartPage(Document document, PdfWriter writer)
    {
        if (itemOffset < Items.Count)
        {
            var item = Items[itemOffset];
            SetParameters(item, writer);

            itemOffset++;
        }
    }

    protected abstract void SetParameters(T item, PdfWriter writer);
}
