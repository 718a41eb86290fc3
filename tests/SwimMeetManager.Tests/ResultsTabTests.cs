/*
 * Drives the results tab as a user would: each test builds a competition in the container's
 * DataContext, seeds an event, opens the tab on a form through ProgramServices.ShowTab and then
 * works its controls. TypeAndPressDown types times into the split grid's TimeEditingControl as raw
 * window messages, and the load button reads Omega and Quantum files written to a temp folder. The
 * asserts read the data model and the cells of the tab's grids, which Find and Rows locate. Event
 * handlers and some settings are reset before the asserts run, so a failing assert does not skip
 * the reset.
 */
using DataModel;
using DataModel.Extensions;
using DataModel.Localizations;
using DataModel.Services;
using SwimMeetManager.Controls;
using SwimMeetManager.Controls.DataGrids;
using SwimMeetManager.Controls.SyncfusionEx;
using SwimMeetManager.Core.Services;
using SwimMeetManager.ViewModels.Results;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;

namespace SwimMeetManager.Tests;

/// <summary>
/// The results tab on a form under Xvfb, made from the container as the program makes it: times
/// typed for a heat rank the event and the points, and the timing system's files fill a heat.
/// </summary>
public class ResultsTabTests
{
    /// <summary>
    /// Win32 message ids for a key press and a typed character; TypeAndPressDown sends them
    /// straight to the editing control rather than through real keyboard input.
    /// </summary>
    private const int WM_KEYDOWN = 0x100, WM_CHAR = 0x102;

    [Fact]
    public async Task TimesTypedForAHeatRankTheEventAndTheClubsAndSwimmers()
    {
        // Dialogs keeps the messages the program shows, so the tie warning can be checked at the
        // end.
        var dialogs = new Dialogs();
        using var services = new ProgramServices(dialogs);
        var context = Resolve<DataContext>();
        var (home, guests) = (new Club("PKB", "Plavecký klub Brno", null, null, null, null), new Club("SKP", "Sportovní klub Praha", null, null, null, null));
        context.Clubs.Add(home);
        context.Clubs.Add(guests);
        // Three entries of 30, 31 and 32 s in one heat. Seeding puts the slowest, which is moved
        // to the guest club, in lane 2 and the other two in lanes 3 and 4.
        var evt = AddEvent(context, "50", home, LimitType.NoLimit, 0, 30m, 31m, 32m);
        // Moving the 32 s swimmer to the guest club gives the club table two clubs to rank.
        var slowest = (EntryIndividual)evt.GetEntries().Single(x => x.EntryTime.Time == 32m);
        slowest.Competitor.Club = guests;
        await evt.Seed(Seeding.Normal, Resolve<ILocalizationManager>(), Resolve<IServiceLogger>());
        // Club and individual points over all events and both genders, so the finished heat scores
        // at once in both points grids.
        context.ClubPointsSettings.Add(new PointsClubSettings { Name = "Družstva", AllEvents = true, PointsType = PointsType.Position, Gender = Gender.Mix });
        context.IndividualPointsSettings.Add(new PointsIndividualSettings
        {
            Name = "Jednotlivci", AllEvents = true, IndividualPointsType = IndividualPoints.AllCompetitorEvents, IndividualScorePoints = PointsType.Fina, Gender = Gender.Mix
        });
        // Records each entry whose finish state changes, in order, which shows that every Down
        // commits the row it leaves.
        var finished = new List<EntryBase>();
        EventHandler<EntryBase> onFinished = (s, e) => finished.Add(e);
        context.EntryFinishedChanged += onFinished;
        using var form = services.ShowTab(out ResultsUserControl _);
        var splits = Find<DataGridEditing<SplitViewModel>>(form);

        // Lanes 2 (the guest), 3 and 4, each time followed by Down to the next swimmer.
        splits.CurrentCell = splits.Rows[0].Cells[1];
        // Digits are minutes, seconds and hundredths: 003150 is 00:31,50, held as 31.5 s. Lanes 2
        // and 4 tie at 31.5 s, and lane 3 wins with 30.2 s.
        foreach (var time in new[] { "003150", "003020", "003150" })
        {
            TypeAndPressDown(splits, time);
        }

        // Removed before the asserts, so the context does not keep this test's handler when an
        // assert fails.
        context.EntryFinishedChanged -= onFinished;
        Assert.Equal(new[] { 2, 3, 4 }, finished.Select(x => x.LineNumber));
        Assert.Equal(new[] { 31.5m, 30.2m, 31.5m }, finished.Select(x => x.FinalTime.Time));
        Assert.Equal(EventStatus.Finished, evt.EventStatus);
        // The equal 31.50 s of lanes 2 and 4 raise a single message naming both lanes.
        Assert.Equal(new[] { "Shoda času na drahách: 2,4." }, dialogs.Messages);
        // Column 7 of the heat grid holds the place, one value per lane row. The blanks are the
        // unused lanes 1, 5 and 6, and the tie gives lanes 2 and 4 the same 2.
        Assert.Equal(new object[] { "", "2.", "1.", "2.", "", "" }, Rows(Find<DataGridSf<HeatEntryViewModel>>(form)).Select(x => x.Cells[7].Value));
        var results = Rows(Find<DataGridSf<ResultViewModel>>(form));
        // Results are ordered by time: 30.20 first, then the two 31.50 swimmers sharing place 2,
        // with column 5 showing the formatted time.
        Assert.Equal(new object[] { "1.", "2.", "2." }, results.Select(x => x.Cells[0].Value));
        Assert.Equal(new object[] { "00:30,20", "00:31,50", "00:31,50" }, results.Select(x => x.Cells[5].Value));
        // PKB holds the 1st place and one 2nd, while SKP holds only the other 2nd, so PKB leads
        // the club table.
        Assert.Equal(new[] { ("PKB", 37), ("SKP", 17) }, Rows(Find<DataGridSf<ClubPointsViewModel>>(form)).Select(x => ((string)x.Cells[1].Value, (int)x.Cells[4].Value)));
        // The individual ranking repeats the tie, so both 31.50 swimmers are 2.
        Assert.Equal(new object[] { 1, 2, 2 }, Rows(Find<DataGridSf<IndividualPointsViewModel>>(form)).Select(x => x.Cells[0].Value));
    }

    [Fact]
    public async Task TimingFilesFillTheHeatsAsTheResultLoadTypeSays()
    {
        using var services = new ProgramServices(Resolve<IDialogService>());
        var context = Resolve<DataContext>();
        var settings = Resolve<Settings>();
        var club = new Club("PKB", "Plavecký klub Brno", null, null, null, null);
        context.Clubs.Add(club);
        // Eight entries from 60 to 67 s seed into more than one heat. heats[0] and heats[1] are
        // then filled from different timing systems.
        var evt = AddEvent(context, "100", club, LimitType.NoLimit, 0, 60m, 61m, 62m, 63m, 64m, 65m, 66m, 67m);
        await evt.Seed(Seeding.Normal, Resolve<ILocalizationManager>(), Resolve<IServiceLogger>());
        var heats = evt.GetHeats();
        // A fresh temp folder serves as both the Omega folder and its backup, so the load button
        // reads the files written here.
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        (settings.App.OmegaFolderPath, settings.App.OmegaBackupFolderPath) = (folder, folder);
        // The Omega heat file of the first heat (lane, 50 m split, final time) and the Quantum
        // results of the second (event, round, heat from 0, lap, lane, mod, rank, milliseconds).
        File.WriteAllLines(Path.Combine(folder, settings.GetOmegaFileName(heats[0])),
            heats[0].GetEntries().Select(x => $"{x.LineNumber}. 31.{x.LineNumber:D2} 1:05.{x.LineNumber:D2}"));
        // The Quantum heat number is 0-based, hence HeatNumber - 1. For lane 3 the line ends in
        // 66030 ms, which is 66.03 s, the value checked after the second click.
        File.WriteAllLines(Path.Combine(folder, "LstRslt.txt"),
            heats[1].GetEntries().Select(x => $"{evt.EventNumber};0;{heats[1].HeatNumber - 1};100;{x.LineNumber};0;0;{66000 + x.LineNumber * 10}"));
        using var form = services.ShowTab(out ResultsUserControl _);
        // The tab's load button, found by its item name. Each click reads results according to the
        // competition's ResultLoadType at that moment.
        var load = ((ToolStrip)form.Controls.Find("toolStrip", true).Single()).Items["loadResultsButton"];

        // InfoTab makes the click read the Omega heat file, so only heats[0] is filled and
        // heats[1] stays unfinished.
        context.Competition.ResultLoadType = ResultLoadType.InfoTab;
        load.PerformClick();

        // Lane 3's Omega line is "3. 31.03 1:05.03". It gives a 31.03 s split at 50 m and a final
        // of 65.03 s.
        Assert.All(heats[0].GetEntries(), x => Assert.Equal((65m + x.LineNumber / 100m, 31m + x.LineNumber / 100m), (x.FinalTime.Time, x.SplitTimes[50].Time.Time)));
        Assert.All(heats[1].GetEntries(), x => Assert.False(x.HasFinished));
        // Rows with an empty name cell are free lanes. The rest show the final time in column 5,
        // as 01:05,03 for lane 3.
        var lanes = Rows(Find<DataGridSf<HeatEntryViewModel>>(form)).Where(x => (string)x.Cells[1].Value != "");
        Assert.All(lanes, x => Assert.Equal($"01:05,{x.Cells[0].Value:D2}", x.Cells[5].Value));

        // With Quantum the same button reads LstRslt.txt, which fills heats[1].
        context.Competition.ResultLoadType = ResultLoadType.Quantum;
        load.PerformClick();
        // Load type and folder are reset before the asserts, so a failing assert leaves neither
        // behind.
        context.Competition.ResultLoadType = ResultLoadType.InfoTab;
        Directory.Delete(folder, true);

        Assert.All(heats[1].GetEntries(), x => Assert.Equal(66m + x.LineNumber / 100m, x.FinalTime.Time));
        // With both heats loaded the event counts as Finished.
        Assert.Equal(EventStatus.Finished, evt.EventStatus);
    }

    [Fact]
    public async Task ShiftEndGoesToTheHeatsLastSwimmerAndDownPastItToTheNextHeatWhenTheSettingsSay()
    {
        using var services = new ProgramServices(Resolve<IDialogService>());
        var context = Resolve<DataContext>();
        var settings = Resolve<Settings>();
        var club = new Club("PKB", "Plavecký klub Brno", null, null, null, null);
        context.Clubs.Add(club);
        // Eight entries again give more than one heat. The two cells typed are heats[0]'s last
        // lane and heats[1]'s first.
        var evt = AddEvent(context, "50", club, LimitType.NoLimit, 0, 30m, 31m, 32m, 33m, 34m, 35m, 36m, 37m);
        await evt.Seed(Seeding.Normal, Resolve<ILocalizationManager>(), Resolve<IServiceLogger>());
        var heats = evt.GetHeats();
        // With this setting, Down from a heat's last swimmer moves the cursor into the next heat.
        settings.App.MoveCursorToNextHeat = true;
        using var form = services.ShowTab(out ResultsUserControl _);
        var splits = Find<DataGridEditing<SplitViewModel>>(form);

        // Editing starts in the first row. Shift+End is handed to the editing control as the grid
        // would pass it, and jumps to the heat's last swimmer.
        splits.CurrentCell = splits.Rows[0].Cells[1];
        ((TimeEditingControl)splits.EditingControl).EditingControlWantsInputKey(Keys.Shift | Keys.End, false);
        // 33 s goes to heats[0]'s last swimmer. Down then passes the heat's end into heats[1],
        // whose first swimmer takes 34 s.
        TypeAndPressDown(splits, "003300");
        TypeAndPressDown(splits, "003400");
        // Reset before the asserts, so a failing assert does not leave it on.
        settings.App.MoveCursorToNextHeat = false;

        Assert.Equal(33m, heats[0].GetEntries().OrderBy(x => x.LineNumber).Last().FinalTime.Time);
        Assert.Equal(34m, heats[1].GetEntries().OrderBy(x => x.LineNumber).First().FinalTime.Time);
        // Exactly two entries finished, so no other row was written along the way.
        Assert.Equal(2, evt.GetEntries().Count(x => x.HasFinished));
        // The heat grid follows the cursor into heats[1].
        Assert.Same(heats[1], Find<DataGridSf<HeatViewModel>>(form).SelectedItem.Heat);
    }

    /// <summary>
    /// Types like a user. The grid must already be editing in a TimeEditingControl. Each digit is a
    /// WM_CHAR handled by the editor's window target as typed text. Down then goes through
    /// PreProcessControlMessage, the path a navigation key takes before the grid commits the cell
    /// and moves on.
    /// </summary>
    private static void TypeAndPressDown(DataGridView grid, string digits)
    {
        var editor = Assert.IsType<TimeEditingControl>(grid.EditingControl);
        foreach (var digit in digits)
        {
            var typed = Message.Create(editor.Handle, WM_CHAR, (IntPtr)digit, IntPtr.Zero);
            editor.WindowTarget.OnMessage(ref typed);
        }

        var key = Message.Create(editor.Handle, WM_KEYDOWN, (IntPtr)Keys.Down, IntPtr.Zero);
        editor.PreProcessControlMessage(ref key);
    }

    /// <summary>
    /// Checks the direct children for a T before recursing into each child in order, so a shallower
    /// match wins. Returns null when no control below parent is a T.
    /// </summary>
    internal static T Find<T>(Control parent) where T : Control
        => parent.Controls.OfType<T>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(x => x != null);

    /// <summary>
    /// A DataGridSf holds its DataGridView as first child; this returns that view's rows in index
    /// order.
    /// </summary>
    internal static List<DataGridViewRow> Rows(Control grid) => ((DataGridView)grid.Controls[0]).Rows.Cast<DataGridViewRow>().ToList();
}
