/*
 * Describes one table column for PdfTable: the header text, the relative width, the padding and
 * alignment of its header cell, and whether the column is shown.
 */
using iTextSharp.text;

namespace DataModel.Pdf.Base;

public class PdfColumn
{
    #region Properties

    public string Header { get; }

    public float Width { get; set; } = 1;

    /// <summary>
    /// Hidden columns get no width in the table, and PdfRow skips the cells that start in them.
    /// </summary>
    public bool IsVisible { get; } = true;

    public float PaddingLeft { get; set; } = 2;

    public float PaddingRight { get; set; }

    public int Alignment { get; set; }
    #endregion

    #region Methods

    public PdfColumn(string header)
    {
        Header = header;
    }

    public PdfColumn(string header, float width)
    {
        Header = header;
        Width = width;
    }

    public PdfColumn(string header, float width, bool isVisible)
    {
        Header = header;
        Width = width;
        IsVisible = isVisible;
    }

    #endregion
}
