/*
 * Extends iTextSharp's PdfPTable with column definitions, so rows can be added against columns
 * some of which are hidden. Only visible columns get a width in the underlying table. The full
 * column list is kept so PdfRow can skip the cells of hidden columns. The title, the header row
 * built from the column headers, and the body rows are added in that order, and the setters return
 * the table for chaining.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DataModel.Extensions;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace DataModel.Pdf.Base;

public class PdfTable : PdfPTable
{
    private bool headerAdded;

    /// <summary>
    /// Counts only visible columns, because hidden ones never reach the base table.
    /// </summary>
    public int ColumnsCount => AbsoluteWidths.Length;

    private ReadOnlyCollection<PdfColumn> Columns { get; }

    #region Methods

    /// <summary>
    /// One visible, header-less column per count, all with equal relative width.
    /// </summary>
    public PdfTable(int columnsCount)
        : this(Enumerable.Repeat(1.0f, columnsCount).ToArray())
    {
    }

    public PdfTable(float[] relativeWidths)
        : this(relativeWidths.Select(x => new PdfColumn(string.Empty, x)).ToList())
    {
    }

    public PdfTable(List<PdfColumn> columns)
        : base(columns.Where(x => x.IsVisible).Select(x => x.Width).ToArray())
    {
        InitTable();
        Columns = new ReadOnlyCollection<PdfColumn>(columns);
    }

    public void SetTitle(string title)
    {
        SetTitle(title, BaseFonts.PageTitleFont);
    }

    public void SetTitle(string title, Font font)
    {
        SetTitle(title, font, Element.ALIGN_CENTER);
    }

    /// <summary>
    /// The title spans all columns, and its row is kept from breaking across pages: with SplitLate
    /// a row that does not fit moves whole to the next page.
    /// </summary>
    public void SetTitle(string title, Font font, int horizontalAlign)
    {
        PdfTextCell titleCell = new(title, font);
        titleCell.Colspan = ColumnsCount;

        AddCell(titleCell.SetPaddingTop(10)
            .SetPaddingBottom(5)
            .SetHorizontalAlign(horizontalAlign));

        SplitLate = true;
    }

    public void SetHeader(bool repeat)
    {
        // Later calls do nothing, so the header is built at most once per table.
        if (headerAdded) { return; }

        foreach (PdfColumn column in Columns.Where(x => x.IsVisible))
        {
            this.AddCellIf(new PdfHeaderCell(column.Header).SetPaddingLeft(column.PaddingLeft)
                .SetPaddingRight(column.PaddingRight)
                .SetHorizontalAlign(column.Alignment), column.IsVisible);
        }

        PdfPRow row = Rows.Last();
        SplitLate = true;
        SetHeaderRowBorders(row);
        if (repeat)
        {
            // Repeats every row added so far, title included, at the top of each page. SetTitle
            // must therefore come before SetHeader for the title to repeat, and body rows must
            // come after.
            HeaderRows = Rows.Count;
        }

        headerAdded = true;
    }

    public void AddRow(PdfRow row)
    {
        AddRow(row, false);
    }

    public void AddRowMayNotBreak(PdfRow row)
    {
        AddRow(row, true);
    }

    public void AddRow(PdfRow row, bool mayNotBreak)
    {
        foreach (PdfPCell cell in row.GetVisibleCells(Columns))
        {
            AddCell(cell);
        }

        // SplitLate applies to the whole table, so once it is set it stays true for every row of
        // this table, not just this one.
        if (mayNotBreak)
        {
            SplitLate = true;
        }
    }

    public void AddBlankRow()
    {
        AddBlankRow(5);
    }

    /// <summary>
    /// The cell spans every visible column, and the height is in points with no padding, so the row
    /// is exactly that tall; the default is 5.
    /// </summary>
    public void AddBlankRow(int height)
    {
        var cell = new PdfTextCell(string.Empty, BaseFonts.SmallFont);
        cell.Colspan = AbsoluteWidths.Length;
        cell.FixedHeight = height;
        cell.Padding = 0;
        AddCell(cell);
    }

    /// <summary>
    /// Frames the header row: every cell gets top and bottom borders, the first cell a left border
    /// and the last a right one.
    /// </summary>
    protected virtual void SetHeaderRowBorders(PdfPRow row)
    {
        var cells = row.GetCells().ToList();
        if (cells.Count == 0) { return; }

        foreach (PdfPCell cell in cells)
        {
            cell.BorderWidthTop = PdfCell.DefaultBorderWidth;
            cell.BorderWidthBottom = PdfCell.DefaultBorderWidth;
        }

        cells.First().BorderWidthLeft = PdfCell.DefaultBorderWidth;
        cells.Last().BorderWidthRight = PdfCell.DefaultBorderWidth;
    }

    private void InitTable()
    {
        WidthPercentage = 100;
        // Cells added as PdfPCell keep their own borders; only the default cell is made
        // borderless.
        DefaultCell.Border = PdfPCell.NO_BORDER;
    }

    public PdfTable SetSpacingAfter(float spacing)
    {
        SpacingAfter = spacing;
        return this;
    }

    public PdfTable SetHeaderRows(int count)
    {
        HeaderRows = count;
        return this;
    }

    #endregion
}
