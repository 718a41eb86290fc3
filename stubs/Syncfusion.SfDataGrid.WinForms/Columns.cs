// Stand-in for the Syncfusion WinForms data grid (see SfDataGrid.cs): its columns. A column's
// settings are read when it is added to the grid; its FilterPredicates filter the grid's rows
// whenever they change.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid.Enums;

namespace Syncfusion.WinForms.DataGrid;

/// <summary>
/// The grid's columns, in the order shown.
/// </summary>
public class Columns : Collection<GridColumn>
{
    private readonly SfDataGrid owner;

    internal Columns(SfDataGrid owner)
    {
        this.owner = owner;
    }

    /// <summary>
    /// The first column of the given mapping name, or null.
    /// </summary>
    public GridColumn this[string mappingName] => this.FirstOrDefault(c => c.MappingName == mappingName);

    protected override void InsertItem(int index, GridColumn item)
    {
        base.InsertItem(index, item);
        item.Owner = owner;
        owner.OnColumnsChanged();
    }
}

public abstract class GridColumn
{
    protected GridColumn()
    {
        FilterPredicates.CollectionChanged += (s, e) => Owner?.RefreshView();
    }

    /// <summary>
    /// The name of the record's property the column shows.
    /// </summary>
    public string MappingName { get; set; } = string.Empty;

    public string HeaderText { get; set; } = string.Empty;

    public bool Visible { get; set; } = true;

    public AutoSizeColumnsMode AutoSizeColumnsMode { get; set; }

    /// <summary>
    /// Width in pixels; NaN leaves the grid's default.
    /// </summary>
    public double Width { get; set; } = double.NaN;

    public bool AllowEditing { get; set; }

    public GridCellStyle CellStyle { get; } = new();

    /// <summary>
    /// The values a record's property must equal to be shown (all of them).
    /// </summary>
    public ObservableCollection<FilterPredicate> FilterPredicates { get; } = new();

    internal SfDataGrid? Owner { get; set; }

    internal DataGridViewColumn? Inner { get; private set; }

    internal DataGridViewColumn CreateGridColumn(Font font)
    {
        var column = CreateColumn();
        column.Name = MappingName;
        column.HeaderText = HeaderText;
        column.Visible = Visible;
        column.ReadOnly = !AllowEditing;
        column.SortMode = DataGridViewColumnSortMode.NotSortable;
        if (!double.IsNaN(Width))
        {
            column.Width = (int)Width;
        }

        column.DefaultCellStyle.Alignment = CellStyle.HorizontalAlignment switch
        {
            HorizontalAlignment.Right => DataGridViewContentAlignment.MiddleRight,
            HorizontalAlignment.Center => DataGridViewContentAlignment.MiddleCenter,
            _ => DataGridViewContentAlignment.MiddleLeft,
        };
        if (CellStyle.Font.Bold)
        {
            column.DefaultCellStyle.Font = new Font(font, FontStyle.Bold);
        }

        Inner = column;
        return column;
    }

    private protected abstract DataGridViewColumn CreateColumn();
}

public class GridTextColumn : GridColumn
{
    public bool AllowTextWrapping { get; set; }

    private protected override DataGridViewColumn CreateColumn()
    {
        var column = new DataGridViewTextBoxColumn();
        if (AllowTextWrapping)
        {
            column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
        }

        return column;
    }
}

public class GridCheckBoxColumn : GridColumn
{
    private protected override DataGridViewColumn CreateColumn() => new DataGridViewCheckBoxColumn();
}

/// <summary>
/// Shows a property holding an image.
/// </summary>
public class GridImageColumn : GridColumn
{
    private protected override DataGridViewColumn CreateColumn()
    {
        // The record's property may hold the image's bytes, as the view models give them.
        var column = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom, ValueType = typeof(byte[]) };
        column.DefaultCellStyle.NullValue = null;
        return column;
    }
}

public class GridCellStyle
{
    public HorizontalAlignment HorizontalAlignment { get; set; }

    public GridCellFont Font { get; } = new();
}

public class GridCellFont
{
    public bool Bold { get; set; }
}
