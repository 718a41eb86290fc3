/*
 * Exercises the seeding tab as opened by ProgramServices.ShowTab: seeding the selected event from
 * its toolbar, dropping a reserve onto a free lane, and exporting a heat to Omega. Each test adds
 * a club and an event to the container's DataContext. Show then opens the tab with that event
 * selected, so its heat, lane and reserve grids are bound to it. Grid, Records and Cells read the
 * named DataGridSf controls, either through their bound view models or through the cell values of
 * the DataGridView inside them.
 */
using System.Reflection;
using DataModel;
using DataModel.Extensions;
using DataModel.Localizations;
using DataModel.Services;
using SwimMeetManager.Controls;
using SwimMeetManager.Controls.DataGrids;
using SwimMeetManager.Controls.SyncfusionEx;
using SwimMeetManager.Core.Services;
using SwimMeetManager.ViewModels.Seeding;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;

namespace SwimMeetManager.Tests;

/// <summary>
/// The seeding tab from the program's container, on a form under Xvfb.
/// </summary>
public class SeedingTabTests
{
    [Fact]
    public void SeedingTheSelectedEventFillsItsHeatsAndLanes()
    {
        using var services = new ProgramServices(Resolve<IDialogService>());
        // Eight entries of 61 to 68 s, not yet seeded; the button click does the seeding.
        var evt = AddEvent(Resolve<DataContext>(), "100", Club(), LimitType.NoLimit, 0, 61m, 62m, 63m, 64m, 65m, 66m, 67m, 68m);
        using var form = Show(services, out var tab);

        // The click's continuations run in the wait loop, on this thread (see ProgramServices.Run).
        var previous = SynchronizationContext.Current;
        // QueueContext holds posted continuations until RunPending runs them, so the seeding's
        // awaits resume on this thread.
        var queue = new QueueContext();
        SynchronizationContext.SetSynchronizationContext(queue);
        try
        {
            ((ToolStrip)tab.Controls.Find("toolStrip", true)[0]).Items["toolStripButtonSeed"].PerformClick();
            // Polls until the heat grid gets data, giving up after 20 s, so a seeding that never
            // ends fails the asserts instead of hanging.
            var timeout = DateTime.Now.AddSeconds(20);
            while (Records<HeatViewModel>(tab, "dataGridHeats").Count == 0 && DateTime.Now < timeout)
            {
                queue.RunPending();
                // Pumps the form's messages so grid updates raised by the continuations take
                // effect.
                Application.DoEvents();
            }
        }
        finally
        {
            // Restored even on failure, so later code on this thread does not post into a queue
            // that no one drains.
            SynchronizationContext.SetSynchronizationContext(previous);
        }

        Assert.Equal(EventStatus.Seeded, evt.EventStatus);
        // Eight swimmers in six lanes make two heats, of 3 and 5 entries.
        Assert.Equal(new[] { 3, 5 }, Records<HeatViewModel>(tab, "dataGridHeats").Select(h => h.Entries));
        // The lane grid lists lanes 1 to 6 of the shown heat, and three of them carry a name.
        Assert.Equal(new object[] { 1, 2, 3, 4, 5, 6 }, Cells(tab, "dataGridLanes", 0));
        Assert.Equal(3, Cells(tab, "dataGridLanes", 1).Count(name => name != null));
        // Column 7 of the event row shows 2, matching the two heats.
        Assert.Equal(2, Cells(tab, "dataGridEvents", 7).Single());
    }

    [Fact]
    public async Task ReserveDroppedOntoAFreeLaneIsSeededThere()
    {
        using var services = new ProgramServices(Resolve<IDialogService>());
        var context = Resolve<DataContext>();
        // Four entries seed into one heat and leave free lanes.
        var evt = AddEvent(context, "100", Club(), LimitType.NoLimit, 0, 61m, 62m, 63m, 64m);
        await evt.Seed(Seeding.Normal, Resolve<ILocalizationManager>(), Resolve<IServiceLogger>());
        // A 70 s entry for an existing competitor, added after seeding, so it sits in no heat and
        // shows as the single reserve.
        var reserve = new EntryIndividual(new TimePeriod(70m), evt, false, context.IndividualEntries[0].Competitor);
        context.IndividualEntries.Add(reserve);
        using var form = Show(services, out var tab);
        var freeLane = Records<HeatEntryViewModel>(tab, "dataGridLanes").First(l => l.Entry == null).Lane;

        var lanes = (DataGridView)Grid<HeatEntryViewModel>(tab, "dataGridLanes").Controls[0];
        // Row index is lane minus one, since the grid lists lanes from 1. The drop point is the
        // middle of that row's first cell.
        var cell = lanes.GetCellDisplayRectangle(0, freeLane - 1, false);
        // DragEventArgs carries screen coordinates, so the point is converted from the grid's
        // client area.
        var point = lanes.PointToScreen(new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
        var drop = new DragEventArgs(new DataObject(new DragData(Records<ReserveEntryViewModel>(tab, "dataGridReserves").Single())), 0, point.X, point.Y, DragDropEffects.Move, DragDropEffects.Move);
        // OnDragDrop is protected on Control, so it is called by reflection; this runs the grid's
        // drop handling without an OS drag loop.
        typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lanes, new object[] { drop });

        Assert.Equal((evt.GetHeats().Single(), freeLane), (reserve.Heat, reserve.LineNumber));
        Assert.Empty(Records<ReserveEntryViewModel>(tab, "dataGridReserves"));
        // Cells are indexed by lane minus one, like the drop row.
        Assert.Equal(reserve.EntryName, Cells(tab, "dataGridLanes", 1)[freeLane - 1]);
    }

    [Fact]
    public async Task OmegaExportOfAHeatWritesItsLanesFile()
    {
        using var services = new ProgramServices(Resolve<IDialogService>());
        var evt = AddEvent(Resolve<DataContext>(), "100", Club(), LimitType.NoLimit, 0, 61m, 62m);
        await evt.Seed(Seeding.Normal, Resolve<ILocalizationManager>(), Resolve<IServiceLogger>());
        // Exports go to the backup folder, and a fresh temp folder keeps this test's file apart.
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        var settings = Resolve<Settings>();
        settings.App.OmegaBackupFolderPath = folder;
        using var form = Show(services, out var tab);

        // The heat grid's record context menu item, found by its text.
        Grid<HeatViewModel>(tab, "dataGridHeats").RecordContextMenu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Export do Omegy").PerformClick();

        var heat = evt.GetHeats().Single();
        var lines = File.ReadAllLines(Path.Combine(folder, settings.GetOmegaFileName(heat)));
        // Each line starts with the lane and a dot, and lanes must come in ascending order. The
        // comparison is by string, which matches numeric order for lanes 1 to 9.
        Assert.Equal(heat.GetEntries().Select(e => $"{e.LineNumber}.").OrderBy(l => l), lines.Select(l => l.Split(' ')[0]));
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Adds the club to the container's DataContext before entries refer to it.
    /// </summary>
    private static Club Club()
    {
        var club = new Club("PKB", "Plavecký klub Brno", null, null, null, null);
        Resolve<DataContext>().Clubs.Add(club);
        return club;
    }

    /// <summary>
    /// The tab shown with the only event selected.
    /// </summary>
    private static Form Show(ProgramServices services, out SeedingUserControl tab)
    {
        var form = services.ShowTab(out tab);
        // Selecting the event binds the heat, lane and reserve grids; Single fails if the context
        // holds any other event.
        Grid<EventViewModel>(tab, "dataGridEvents").SelectedItem = Records<EventViewModel>(tab, "dataGridEvents").Single();
        return form;
    }

    private static DataGridSf<T> Grid<T>(Control tab, string name) => (DataGridSf<T>)tab.Controls.Find(name, true)[0];

    /// <summary>
    /// A grid without data yet gives an empty list rather than null, which the seeding test's
    /// polling loop relies on.
    /// </summary>
    private static List<T> Records<T>(Control tab, string name) => (List<T>)Grid<T>(tab, name).DataSource ?? new List<T>();

    /// <summary>
    /// Reads one column of every row of the DataGridView inside the named grid, as raw cell values.
    /// </summary>
    private static List<object> Cells(Control tab, string name, int column) =>
        ((DataGridView)tab.Controls.Find(name, true)[0].Controls[0]).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value).ToList();
}
