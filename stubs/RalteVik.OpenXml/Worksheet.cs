// Stand-in for the RalteVik.OpenXml library (see ExcelFile.cs): one sheet of a workbook.
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace RalteVik.OpenXml;

/// <summary>
/// A sheet holding tables placed at given rows and column widths. Rows and columns count from 1.
/// </summary>
public class Worksheet
{
    private readonly List<Table> tables = new();
    private readonly SortedDictionary<int, Column> columns = new();

    internal Worksheet(string name)
    {
        Name = name;
    }

    public string Name { get; }

    /// <summary>
    /// The number of columns given a width setting so far.
    /// </summary>
    public int ColumnsCount => columns.Count;

    /// <summary>
    /// Adds a table on the first row below the tables already on the sheet.
    /// </summary>
    public Table AddTable() => AddTable(tables.Count == 0 ? 1 : tables.Max(t => t.FirstRow + t.RowsCount));

    public Table AddTable(int firstRow)
    {
        var table = new Table(firstRow);
        tables.Add(table);
        return table;
    }

    /// <summary>
    /// Returns the settings of column <paramref name="index"/>; asking twice for one column gives
    /// the same settings.
    /// </summary>
    public Column AddColumn(int index)
    {
        if (!columns.TryGetValue(index, out var column))
        {
            column = new Column();
            columns[index] = column;
        }

        return column;
    }

    internal S.Worksheet Build(StyleSheetBuilder styles)
    {
        var worksheet = new S.Worksheet();
        var widths = columns.Where(c => c.Value.Width != null).ToList();
        if (widths.Count > 0)
        {
            worksheet.Append(new S.Columns(widths.Select(c => new S.Column { Min = (uint)c.Key, Max = (uint)c.Key, Width = c.Value.Width, CustomWidth = true })));
        }

        // Cells by row and column; a cell spanning several columns moves the next one along.
        var grid = new SortedDictionary<int, SortedDictionary<int, Cell>>();
        var merges = new List<string>();
        foreach (var table in tables)
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {
                int rowIndex = table.FirstRow + i;
                if (!grid.TryGetValue(rowIndex, out var rowCells))
                {
                    rowCells = new SortedDictionary<int, Cell>();
                    grid[rowIndex] = rowCells;
                }

                int columnIndex = 1;
                foreach (var cell in table.Rows[i].Cells)
                {
                    rowCells[columnIndex] = cell;
                    int span = Math.Max(1, cell.Colspan);
                    if (span > 1)
                    {
                        merges.Add($"{Reference(columnIndex, rowIndex)}:{Reference(columnIndex + span - 1, rowIndex)}");
                    }

                    columnIndex += span;
                }
            }
        }

        var sheetData = new S.SheetData();
        foreach (var row in grid)
        {
            var sheetRow = new S.Row { RowIndex = (uint)row.Key };
            foreach (var cell in row.Value)
            {
                sheetRow.Append(cell.Value.Build(Reference(cell.Key, row.Key), styles));
            }

            sheetData.Append(sheetRow);
        }

        worksheet.Append(sheetData);
        if (merges.Count > 0)
        {
            worksheet.Append(new S.MergeCells(merges.Select(m => new S.MergeCell { Reference = m })));
        }

        return worksheet;
    }

    /// <summary>
    /// The A1-style name of a cell, e.g. column 28 of row 3 is "AB3".
    /// </summary>
    private static string Reference(int column, int row)
    {
        string letters = string.Empty;
        for (int c = column; c > 0; c = (c - 1) / 26)
        {
            letters = (char)('A' + (c - 1) % 26) + letters;
        }

        return letters + row;
    }
}

/// <summary>
/// Settings of one sheet column.
/// </summary>
public class Column
{
    /// <summary>
    /// Width in characters, or null for Excel's default width.
    /// </summary>
    public double? Width { get; private set; }

    public Column SetWidth(double width)
    {
        Width = width;
        return this;
    }
}
