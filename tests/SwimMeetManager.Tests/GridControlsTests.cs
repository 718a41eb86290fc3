/*
 * Hosts each grid on a shown form so its handles exist, then drives it with raw window messages.
 * The view-model grid is built fluently with a column and a typed record menu item whose enabled
 * and visible state is worked out from the selected record when the menu opens. The editing grid
 * parses digits typed into its time cell, and Down commits the value and moves to the next row or,
 * on the last row, raises MoveNextRow. Show returns the form for the caller to dispose.
 */
using DataModel;
using SwimMeetManager.Controls;
using SwimMeetManager.Controls.DataGrids;
using SwimMeetManager.Controls.SyncfusionEx;
using SwimMeetManager.ViewModels.Results;
using Xunit;

namespace SwimMeetManager.Tests;

/// <summary>
/// The grids the tabs are built on, on a form under Xvfb: a view-model grid acted on through its
/// record menu and shortcuts, and times typed into the editing grid.
/// </summary>
public class GridControlsTests
{
    /// <summary>
    /// Window message ids for a key press and a typed character.
    /// </summary>
    private const int WM_KEYDOWN = 0x100, WM_CHAR = 0x102;

    [Fact]
    public void RecordMenuAndShortcutActOnTheSelectedRecord()
    {
        // The first split, 50 m at 30 s, satisfies both menu conditions below; the second, 100 m
        // with no time, fails both.
        var splits = new[] { new SplitViewModel(new Split(50, 30m)), new SplitViewModel(new Split(100, 0m)) };
        var removed = new List<SplitViewModel>();
        var grid = new DataGridSf<SplitViewModel>()
            .AddTextColumn("Úsek", nameof(SplitViewModel.Distance))
            .AddMenuItem("Odebrat", shortcut: Shortcut.Del, onClickAction: removed.Add,
                enabledFunc: s => s.Split.Time.Time > 0, visibleFunc: s => s.Split.Distance < 100);
        // The item is the first in the record menu, cast to the typed item to read its state.
        var item = (ToolStripMenuItemEx<SplitViewModel>)grid.RecordContextMenu.Items[0];
        using var form = Show(grid);
        grid.DataSource = splits;
        // The grid's first child is the inner view that receives keys and owns the handle.
        var view = (DataGridView)grid.Controls[0];
        view.Focus();

        grid.SelectedItem = splits[1];
        grid.RecordContextMenu.Show(grid, Point.Empty);
        // Available rather than Visible, as it reflects the item's own setting whether or not the
        // menu is on screen.
        Assert.False(item.Enabled);
        Assert.False(item.Available);
        grid.RecordContextMenu.Close();

        grid.SelectedItem = splits[0];
        grid.RecordContextMenu.Show(grid, Point.Empty);
        Assert.True(item.Enabled);
        Assert.True(item.Available);
        grid.RecordContextMenu.Close();
        // Shortcut.Del is turned into Keys.Delete.
        Assert.Equal(Keys.Delete, item.ShortcutKeys);

        // Delete preprocessed on the inner view fires the item for the selected first split, and
        // PerformClick fires it again, hence two entries.
        var key = Message.Create(view.Handle, WM_KEYDOWN, (IntPtr)Keys.Delete, IntPtr.Zero);
        view.PreProcessControlMessage(ref key);
        item.PerformClick();
        Assert.Equal(new[] { splits[0], splits[0] }, removed);
    }

    [Fact]
    public void TimeTypedIntoTheEditingGridIsParsedAndDownMovesToTheNextRow()
    {
        // Both splits start with a zero time, so the value checked later comes only from typing.
        var splits = new[] { new SplitViewModel(new Split(50, 0m)), new SplitViewModel(new Split(100, 0m)) };
        var grid = new DataGridEditing<SplitViewModel>();
        grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(SplitViewModel.Distance), ReadOnly = true });
        // The Time column's cell template makes its editor a TimeEditingControl.
        grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(SplitViewModel.Time), CellTemplate = new TimeEditingCell() });
        var nextRows = 0;
        grid.MoveNextRow += (s, e) => nextRows++;
        using var form = Show(grid);
        grid.DataSource = splits;

        // Making the time cell current starts editing, which the editor type check below confirms.
        grid.CurrentCell = grid.Rows[0].Cells[1];
        var editor = Assert.IsType<TimeEditingControl>(grid.EditingControl);
        // "010547" is read as 01:05,47, that is 60 + 5.47 = 65.47 s.
        foreach (var digit in "010547")
        {
            var typed = Message.Create(editor.Handle, WM_CHAR, (IntPtr)digit, IntPtr.Zero);
            editor.WindowTarget.OnMessage(ref typed);
        }
        Assert.Equal(65.47m, TimePeriod.ParseExact(editor.Text).Time);

        // Down commits the typed time to the first split and moves to the second row without
        // raising MoveNextRow.
        PressDown(grid);
        Assert.Equal(65.47m, splits[0].Split.Time.Time);
        Assert.Equal(1, grid.CurrentCell.RowIndex);
        Assert.Equal(0, nextRows);

        // Down on the last row stays there and asks for the next heat.
        PressDown(grid);
        Assert.Equal(1, grid.CurrentCell.RowIndex);
        Assert.Equal(1, nextRows);
    }

    /// <summary>
    /// Sent through the editing control's preprocessing, where a key goes before being dispatched.
    /// </summary>
    private static void PressDown(DataGridView grid)
    {
        var key = Message.Create(grid.EditingControl.Handle, WM_KEYDOWN, (IntPtr)Keys.Down, IntPtr.Zero);
        grid.EditingControl.PreProcessControlMessage(ref key);
    }

    /// <summary>
    /// Docked to fill a shown form so the control gets a handle and a size.
    /// </summary>
    private static Form Show(Control control)
    {
        var form = new Form();
        control.Dock = DockStyle.Fill;
        form.Controls.Add(control);
        form.Show();
        return form;
    }
}
