// Stand-in for the RalteVik.OpenXml library (see ExcelFile.cs): tables, rows and cells.
using System.Globalization;
using DocumentFormat.OpenXml;
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace RalteVik.OpenXml;

/// <summary>
/// Consecutive rows of a sheet starting at <see cref="FirstRow"/>.
/// </summary>
public class Table
{
    private readonly List<Row> rows = new();

    internal Table(int firstRow)
    {
        FirstRow = firstRow;
    }

    internal int FirstRow { get; }

    internal IReadOnlyList<Row> Rows => rows;

    public int RowsCount => rows.Count;

    public Row AddRow()
    {
        var row = new Row();
        rows.Add(row);
        return row;
    }
}

/// <summary>
/// One row; its cells fill the columns from the first one on, in the order they are added.
/// </summary>
public class Row
{
    private readonly List<Cell> cells = new();

    internal IReadOnlyList<Cell> Cells => cells;

    public Cell AddCell(string text) => AddCell(text, S.CellValues.String);

    /// <summary>
    /// Adds a cell of the given type; <see cref="S.CellValues.Number"/> writes the text as a number
    /// (read in the current culture) when it is one, any other type writes it as text.
    /// </summary>
    public Cell AddCell(string text, S.CellValues dataType)
    {
        var cell = new Cell(text, dataType);
        cells.Add(cell);
        return cell;
    }

    public Cell AddCell(string text, CellStyle cellStyle)
    {
        var cell = AddCell(text);
        cell.CellStyle = cellStyle;
        return cell;
    }
}

public class Cell
{
    internal Cell(string text, S.CellValues dataType)
    {
        Text = text ?? string.Empty;
        DataType = dataType;
    }

    public string Text { get; }

    public S.CellValues DataType { get; }

    /// <summary>
    /// The number of columns the cell spans (merged), 1 by default.
    /// </summary>
    public int Colspan { get; set; } = 1;

    public CellStyle? CellStyle { get; set; }

    internal S.Cell Build(string reference, StyleSheetBuilder styles)
    {
        var cell = new S.Cell { CellReference = reference };
        if (DataType == S.CellValues.Number && double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out var number))
        {
            cell.CellValue = new S.CellValue(number);
        }
        else
        {
            cell.DataType = S.CellValues.InlineString;
            cell.InlineString = new S.InlineString(new S.Text(Text) { Space = SpaceProcessingModeValues.Preserve });
        }

        uint styleIndex = styles.GetIndex(CellStyle);
        if (styleIndex > 0)
        {
            cell.StyleIndex = styleIndex;
        }

        return cell;
    }
}
