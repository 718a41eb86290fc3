/*
 * Shows the competition tab on a form built through ProgramServices, then reads grid cells and
 * sets controls by name. ProgramServices is given the failing dialog service, so any error dialog
 * fails the test. The first test also drives the schedule with a key message. The second writes
 * through the controls, then reloads the tab after a change made with notifications off.
 */
using DataModel;
using SwimMeetManager.Controls;
using SwimMeetManager.Controls.SyncfusionEx;
using SwimMeetManager.Core.Services;
using SwimMeetManager.ViewModels.Competition;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;

namespace SwimMeetManager.Tests;

/// <summary>
/// The Závod tab from the program's container, on a form under Xvfb.
/// </summary>
public class CompetitionTabTests
{
    /// <summary>
    /// The Windows key-down message code.
    /// </summary>
    private const int WM_KEYDOWN = 0x100;

    [Fact]
    public void TabShowsTheCompetitionAndMovesAnEventDownThroughTheSchedule()
    {
        using var services = new ProgramServices(Resolve<IDialogService>());
        var context = Resolve<DataContext>();
        var first = AddEvent(context, "100", null, LimitType.NoLimit, 0);
        var second = AddEvent(context, "50", null, LimitType.NoLimit, 0);
        // Both events in the first session; the second session is left empty.
        second.Session.Name = "Neděle";
        // The second session was renamed above while the event still pointed to it. Moving the
        // event first would have renamed the first session instead.
        second.Session = first.Session;
        context.Categories.Add(new Category("Z", "Žáci", Gender.Male, 2010, 2012, false, RelayCategoryType.Default));
        context.IndividualPointsSettings.Add(new PointsIndividualSettings { Name = "Nejlepší plavec" });
        context.ClubPointsSettings.Add(new PointsClubSettings { Name = "Pohár klubů" });
        // The records go into the shared Settings singleton, so they are removed in finally even
        // when an assertion fails.
        var records = new Records { ShortName = "KR", Name = "Krajské rekordy", PoolLength = 50 };
        Resolve<Settings>().Records.Add(records);
        try
        {
            using var form = services.ShowTab(out CompetitionUserControl tab);

            var schedule = Grid(tab, "dataGridSchedule");
            // The empty second session still gets a schedule row, with the text Žádná disciplína
            // in place of an event.
            Assert.Equal(new[] { "100 VZ", "50 VZ", "Žádná disciplína" }, Column(schedule, 3));
            Assert.Equal(new[] { "Sobota", "Sobota", "Neděle" }, Column(schedule, 1));
            Assert.Equal(new[] { "Žáci" }, Column(Grid(tab, "dataGridCategories"), 3));
            Assert.Equal(new[] { "Nejlepší plavec" }, Column(Grid(tab, "dataGridIndividualPoints"), 1));
            Assert.Equal(new[] { "Pohár klubů" }, Column(Grid(tab, "dataGridClubPoints"), 1));
            Assert.Contains("Krajské rekordy", Column(Grid(tab, "dataGridRecords"), 1));

            // Alt+Down on the first event: the record menu's shortcut runs the schedule action.
            var grid = (DataGridSf<EventViewModelBase>)schedule.Parent;
            grid.SelectedItem = ((List<EventViewModelBase>)grid.DataSource)[0];
            // Alt is put into wParam beside the key, so PreProcessControlMessage sees Alt+Down
            // without a real key press.
            var key = Message.Create(schedule.Handle, WM_KEYDOWN, (IntPtr)(Keys.Alt | Keys.Down), IntPtr.Zero);
            schedule.PreProcessControlMessage(ref key);

            // The first event now comes after the second in the context, and the schedule rows
            // follow that order.
            Assert.Equal(new[] { second, first }, context.Events);
            Assert.Equal(new[] { "50 VZ", "100 VZ", "Žádná disciplína" }, Column(schedule, 3));
            // The selection stays on the moved event, which is now in the second row.
            Assert.Same(first, grid.SelectedItem.Event);
        }
        finally
        {
            Resolve<Settings>().Records.Remove(records);
        }
    }

    [Fact]
    public void BasicSettingsWriteToTheCompetitionAndShowALoadedOne()
    {
        using var services = new ProgramServices(Resolve<IDialogService>());
        var competition = Resolve<DataContext>().Competition;
        using var form = services.ShowTab(out CompetitionUserControl tab);

        Find<TextBox>(tab, "textBoxTitle").Text = "Velká cena Brna";
        Find<NumericUpDown>(tab, "numericLines").Value = 8;
        Find<RadioButton>(tab, "radioButtonMasters").Checked = true;
        // Each control writes its value to the competition at once, with no separate save step.
        Assert.Equal(("Velká cena Brna", 8, CompetitionType.Masters), (competition.Title, competition.Lines, competition.CompetitionType));

        // A competition is loaded with its notifications off; the tab reads it again when shown.
        competition.Loading = true;
        competition.City = "Brno";
        competition.Timing = Timing.Automatic;
        competition.Loading = false;
        // Changes made while Loading is true reach the controls only through RefreshAll.
        tab.RefreshAll();
        Assert.Equal("Brno", Find<TextBox>(tab, "textBoxCity").Text);
        Assert.True(Find<RadioButton>(tab, "radioButtonAutomatic").Checked);
    }

    /// <summary>
    /// Searches all nested controls. Single fails when the name is missing or appears more than
    /// once.
    /// </summary>
    private static T Find<T>(Control control, string name) where T : Control => (T)control.Controls.Find(name, true).Single();

    /// <summary>
    /// The named control wraps the grid, which is its first child control.
    /// </summary>
    private static DataGridView Grid(Control tab, string name) => (DataGridView)Find<Control>(tab, name).Controls[0];

    private static object[] Column(DataGridView grid, int index) => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[index].Value).ToArray();
}
