// Stand-in for the Syncfusion WinForms data grid (SfDataGrid), a paid library that is not served.
// Built on the WinForms DataGridView with only the members the program calls: the records of
// DataSource (a list of objects) are shown in the columns added to Columns, each bound by its
// MappingName to a property of the record; the columns' FilterPredicates and the grid's
// SortColumnDescriptions choose and order the rows shown; RecordContextMenu opens on a record and
// SelectedItem is the record of the selected row. The rows are shown by a DataGridView in virtual
// mode, the grid's only child control.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Data;
using Syncfusion.SfDataGrid.WinForms;

namespace Syncfusion.WinForms.DataGrid;

public class SfDataGrid : UserControl
{
    private readonly DataGridView grid;
    private readonly RecordView view = new();
    private object? dataSource;

    public SfDataGrid()
    {
        grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            VirtualMode = true,
            AutoGenerateColumns = false,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false,
            RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = false,
            BackgroundColor = SystemColors.Window,
        };
        grid.CellValueNeeded += (s, e) => e.Value = e.RowIndex < view.Records.Count ? RecordView.GetValue(view.Records[e.RowIndex], Columns[e.ColumnIndex].MappingName) : null;
        grid.CellValuePushed += (s, e) => RecordView.SetValue(view.Records[e.RowIndex], Columns[e.ColumnIndex].MappingName, e.Value);
        grid.CurrentCellDirtyStateChanged += (s, e) =>
        {
            // A check box is written to its record as soon as it is clicked.
            if (grid.IsCurrentCellDirty && grid.CurrentCell is DataGridViewCheckBoxCell)
            {
                grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        };
        grid.MouseDown += (s, e) =>
        {
            // A right click on a record selects it and opens the record menu; elsewhere no menu
            // opens.
            if (e.Button == MouseButtons.Right)
            {
                int row = grid.HitTest(e.X, e.Y).RowIndex;
                if (row >= 0)
                {
                    SelectRow(row);
                }

                grid.ContextMenuStrip = row >= 0 ? RecordContextMenu : null;
            }
        };
        Controls.Add(grid);

        Columns = new Columns(this);
        SortColumnDescriptions.CollectionChanged += (s, e) => RefreshView();
    }

    public Columns Columns { get; }

    /// <summary>
    /// Columns (by mapping name) the rows are ordered by, ascending, the first one first.
    /// </summary>
    public ObservableCollection<SortColumnDescription> SortColumnDescriptions { get; } = new();

    /// <summary>
    /// The menu shown on a right click on a record.
    /// </summary>
    public ContextMenuStrip RecordContextMenu { get; set; } = new();

    /// <summary>
    /// The records: any list of objects. A list that tells of its changes (an observable
    /// collection or a binding list) shows them; a record that tells of a changed property is
    /// drawn again.
    /// </summary>
    public object? DataSource
    {
        get => dataSource;
        set
        {
            Watch(dataSource, false);
            dataSource = value;
            Watch(dataSource, true);
            RefreshView();
        }
    }

    /// <summary>
    /// The record of the selected row, or null; setting a record that is not shown clears the
    /// selection.
    /// </summary>
    public object? SelectedItem
    {
        get => grid.SelectedRows.Count > 0 && grid.SelectedRows[0].Index < view.Records.Count ? view.Records[grid.SelectedRows[0].Index] : null;
        set
        {
            int index = value == null ? -1 : view.Records.IndexOf(value);
            if (index >= 0)
            {
                SelectRow(index);
            }
            else
            {
                grid.ClearSelection();
            }
        }
    }

    /// <summary>
    /// Builds the grid's columns anew after Columns changed.
    /// </summary>
    internal void OnColumnsChanged()
    {
        grid.Columns.Clear();
        foreach (var column in Columns)
        {
            grid.Columns.Add(column.CreateGridColumn(Font));
        }

        // Only the last visible column asking for it fills the rest of the width.
        var fill = Columns.LastOrDefault(c => c.Visible);
        foreach (var column in Columns)
        {
            column.Inner!.AutoSizeMode = column == fill && column.AutoSizeColumnsMode == Enums.AutoSizeColumnsMode.LastColumnFill
                ? DataGridViewAutoSizeColumnMode.Fill
                : DataGridViewAutoSizeColumnMode.None;
        }

        RefreshView();
    }

    /// <summary>
    /// Filters and sorts the records again and shows them, keeping the selected record selected.
    /// </summary>
    internal void RefreshView()
    {
        if (IsHandleCreated && InvokeRequired)
        {
            BeginInvoke(new Action(RefreshView));
            return;
        }

        var selected = SelectedItem;
        foreach (var record in view.Records.OfType<INotifyPropertyChanged>())
        {
            record.PropertyChanged -= OnRecordChanged;
        }

        view.Refresh(dataSource as IEnumerable, Columns, SortColumnDescriptions);
        foreach (var record in view.Records.OfType<INotifyPropertyChanged>())
        {
            record.PropertyChanged += OnRecordChanged;
        }

        grid.RowCount = grid.Columns.Count > 0 ? view.Records.Count : 0;
        grid.Invalidate();
        SelectedItem = selected;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Watch(dataSource, false);
        }

        base.Dispose(disposing);
    }

    private void SelectRow(int index)
    {
        grid.ClearSelection();
        var column = grid.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
        if (column != null)
        {
            grid.CurrentCell = grid.Rows[index].Cells[column.Index];
        }

        grid.Rows[index].Selected = true;
    }

    private void Watch(object? source, bool watch)
    {
        if (source is INotifyCollectionChanged collection)
        {
            if (watch)
            {
                collection.CollectionChanged += OnSourceChanged;
            }
            else
            {
                collection.CollectionChanged -= OnSourceChanged;
            }
        }
        else if (source is IBindingList list)
        {
            if (watch)
            {
                list.ListChanged += OnSourceChanged;
            }
            else
            {
                list.ListChanged -= OnSourceChanged;
            }
        }
    }

    private void OnSourceChanged(object? sender, EventArgs e) => RefreshView();

    private void OnRecordChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (IsHandleCreated && InvokeRequired)
        {
            BeginInvoke(new Action(grid.Invalidate));
        }
        else
        {
            grid.Invalidate();
        }
    }
}
