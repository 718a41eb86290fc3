/*
 * Drives the entries tab the way a user would. Selecting a club fills the competitor grid, and
 * selecting a competitor fills the entry grid. The delete item in the entry grid's context menu
 * asks a question through the stub Dialogs before it removes an entry. All data goes into the
 * resolved DataContext before the tab is shown. Grid and Column find the tab's named grids and
 * read the cell values they display.
 */
using DataModel;
using SwimMeetManager.Controls;
using SwimMeetManager.Controls.SyncfusionEx;
using SwimMeetManager.ViewModels.Entries;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;

namespace SwimMeetManager.Tests;

/// <summary>
/// The entries tab from the program's container, on a form under Xvfb.
/// </summary>
public class EntriesTabTests
{
    [Fact]
    public void SelectedCompetitorsEntriesAreShownAndOneIsRemovedThroughTheTab()
    {
        var dialogs = new Dialogs();
        using var services = new ProgramServices(dialogs);
        var context = Resolve<DataContext>();
        var club = new Club("PKB", "Plavecký klub Brno", null, null, null, null);
        var other = new Club("KPO", "Klub plaveckých sportů Ostrava", null, null, null, null);
        context.Clubs.Add(club);
        context.Clubs.Add(other);
        var first = AddEvent(context, "100", club, LimitType.NoLimit, 0, 70m, 65m);
        var second = AddEvent(context, "50", other, LimitType.NoLimit, 0, 32m);
        // The swimmer is the competitor of the first individual entry. The later grid checks treat
        // it as a PKB competitor with an entry in the 100 event.
        var swimmer = context.IndividualEntries[0].Competitor;
        var entry = new EntryIndividual(new TimePeriod(31m), second, false, swimmer);
        context.IndividualEntries.Add(entry);
        context.Competition.FeeIndividual = 100;
        // The tab is built only after the data is in place, and the form is disposed when the test
        // ends, together with the services.
        using var form = services.ShowTab(out EntriesUserControl tab);
        var clubs = Grid<ClubViewModel>(tab, "dataGridClubs");
        var competitors = Grid<CompetitorViewModel>(tab, "dataGridCompetitors");
        var entries = Grid<IndividualEntryViewModel>(tab, "dataGridEntries");
        Assert.Equal(new[] { "KPO", "PKB" }, Column(clubs, nameof(ClubViewModel.ShortName)));
        // The test relies on AddEvent creating entries for the club it is given. At 100 per
        // individual entry, KPO's single 50 entry costs 100 and PKB's two 100 entries plus the
        // swimmer's added 50 entry cost 300.
        Assert.Equal(new[] { "100 Kč", "300 Kč" }, Column(clubs, nameof(ClubViewModel.Fee)));
        // No club is selected yet, so the competitor grid starts empty.
        Assert.Empty(Column(competitors, nameof(CompetitorViewModel.FullName)));

        clubs.SelectedItem = ((List<ClubViewModel>)clubs.DataSource).Single(x => x.Club == club);
        // Selecting a club refills the competitor grid with that club's competitors, listed by
        // full name.
        Assert.Equal(context.Competitors.Where(x => x.Club == club).Select(x => x.FullName).OrderBy(x => x), Column(competitors, nameof(CompetitorViewModel.FullName)));
        competitors.SelectedItem = ((List<CompetitorViewModel>)competitors.DataSource).Single(x => x.Competitor == swimmer);
        Assert.Equal(new[] { first.Name, second.Name }, Column(entries, nameof(IndividualEntryViewModel.EventName)));

        entries.SelectedItem = ((List<IndividualEntryViewModel>)entries.DataSource).Single(x => x.Entry == entry);
        // Declining the question leaves the entry and its parent entry's qualification as they were.
        entry.ParentEntry = context.IndividualEntries[0];
        entry.ParentEntry.Qualified = true;
        dialogs.Answer = false;
        entries.RecordContextMenu.Items.Cast<ToolStripItem>().Single(x => x.Text == "Smazat přihlášku").PerformClick();
        Assert.True(entry.ParentEntry.Qualified);
        Assert.Contains(entry, context.IndividualEntries);
        // Cleared so that the Single check below counts only the message from the confirmed
        // deletion.
        dialogs.Messages.Clear();
        dialogs.Answer = true;
        entries.RecordContextMenu.Items.Cast<ToolStripItem>().Single(x => x.Text == "Smazat přihlášku").PerformClick();
        Assert.False(entry.ParentEntry.Qualified);
        Assert.Contains(second.Name, Assert.Single(dialogs.Messages));
        Assert.DoesNotContain(entry, context.IndividualEntries);
        Assert.Equal(new[] { first.Name }, Column(entries, nameof(IndividualEntryViewModel.EventName)));
        // After the deletion the competitor selection stays on the swimmer, and the entry grid
        // keeps only the 100 event.
        Assert.Same(swimmer, competitors.SelectedItem!.Competitor);
        var names = Column(competitors, nameof(CompetitorViewModel.FullName));
        // Rows are ordered by name, so the swimmer's row index is looked up by name; its entry
        // count falls from two to one.
        Assert.Equal(1, Column(competitors, nameof(CompetitorViewModel.EntriesCount))[names.IndexOf(swimmer.FullName)]);
    }

    /// <summary>
    /// Searches the tab's whole control tree; Single fails the test if the name is missing or found
    /// twice.
    /// </summary>
    private static DataGridSf<T> Grid<T>(Control tab, string name) => (DataGridSf<T>)tab.Controls.Find(name, true).Single();

    /// <summary>
    /// Reads one column from the wrapper's first child, the WinForms DataGridView, in the order the
    /// rows are displayed.
    /// </summary>
    private static List<object> Column<T>(DataGridSf<T> grid, string column)
        => ((DataGridView)grid.Controls[0]).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value).ToList();
}
