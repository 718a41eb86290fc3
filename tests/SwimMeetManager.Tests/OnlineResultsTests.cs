/*
 * The test starts socat to join two pseudo-terminals: it writes console message lines into one
 * end, and the results service listens on the other. Each message the service parses goes to the
 * heat service with its distance, then into a blocking collection. Errors go into the same
 * collection, so the test reads one item per line, in order. Take pumps window messages while it
 * waits, so the open results tab can update before its grids are checked.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using DataModel;
using DataModel.Extensions;
using DataModel.Localizations;
using DataModel.Services;
using Microsoft.Extensions.DependencyInjection;
using SwimMeetManager.Core;
using SwimMeetManager.Controls;
using SwimMeetManager.Controls.SyncfusionEx;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Services;
using SwimMeetManager.ViewModels.Results;
using SwimMeetManager.Views.Wpf.Models;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;

namespace SwimMeetManager.Tests;

/// <summary>
/// Online results: the timing console's message lines go through a socat pseudo-terminal pair to
/// the listener, the heat service writes their times into the heat's entries, and the results
/// tab shows them.
/// </summary>
public sealed class OnlineResultsTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every run gets its own folder for the two
    /// pseudo-terminal links.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    private readonly Process socat;

    public OnlineResultsTests()
    {
        Directory.CreateDirectory(folder);
        // raw with echo=0 lets the bytes pass unchanged and echoes nothing back to the writing
        // end.
        socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={folder}/console pty,raw,echo=0,link={folder}/port") { UseShellExecute = false });
        // The loop waits up to 100 × 50 ms, about 5 s, and stops as soon as socat has created both
        // links.
        for (int i = 0; i < 100 && !(File.Exists($"{folder}/console") && File.Exists($"{folder}/port")); i++)
        {
            Thread.Sleep(50);
        }
    }

    public void Dispose()
    {
        // socat holds the links in the folder, so it is killed and waited for before the folder is
        // deleted.
        socat.Kill();
        socat.WaitForExit();
        Directory.Delete(folder, true);
    }

    [Fact]
    public async Task ConsoleMessagesWriteSplitAndFinishTimesIntoTheHeatsEntries()
    {
        using var services = new ProgramServices(new Dialogs());
        var context = Resolve<DataContext>();
        var club = new Club("PKB", "Plavecký klub Brno", null, null, null, null);
        context.Clubs.Add(club);
        var evt = AddEvent(context, "100", club, LimitType.NoLimit, 0, 61m, 62m, 63m);
        await evt.Seed(Seeding.Normal, Resolve<ILocalizationManager>(), Resolve<IServiceLogger>());
        var entries = evt.GetEntries().ToDictionary(e => e.LineNumber);
        // Lane 2 gets 70 s beforehand, so the later DeletedTime message can be seen to clear it to
        // 0.
        entries[2].FinalTime = new TimePeriod(70m);

        var service = ActivatorUtilities.CreateInstance<OnlineResultsService>(Provider);
        var heatService = services.GetRequiredService<OnlineResultsHeatService>();
        using var form = services.ShowTab(out ResultsUserControl _);
        var received = new BlockingCollection<object>();
        // As OnlineResultsViewModel does: the distance of a message is its lap times the pool length.
        service.MessageReceived += (o, e) =>
        {
            heatService.UpdateEntry(e.Item, e.Item.CurrentLap * heatService.PoolLength);
            received.Add(e.Item);
        };
        service.ErrorOccured += (o, e) => received.Add(e.Item);
        service.Connect($"{folder}/port", "RALTEVIK");
        try
        {
            // A split at 50 m for lane 3, a line that does not fit, the finishes of lanes 3 and 4,
            // and lane 2's finish deleted.
            using (var console = new FileStream($"{folder}/console", FileMode.Open, FileAccess.Write))
            {
                byte[] lines = System.Text.Encoding.ASCII.GetBytes(
                    "CurrentResults;SplitTime;Normal;1;1;1;3;1;1|2|3|!4;1;00:00:29.87\n" +
                    "CurrentResults;Finish\n" +
                    "CurrentResults;Finish;Normal;2;1;1;3;1;1|2|3|!4;2;00:01:00.45\n" +
                    "CurrentResults;Finish;Normal;2;1;1;4;2;1|2|3|!4;2;1:01.2\n" +
                    "CurrentResults;Finish;DeletedTime;2;1;1;2;0;1|2|3|!4;2;00:01:10.00\n");
                // One write carries all five lines, and five items come back, so the listener
                // splits them at the newlines.
                console.Write(lines, 0, lines.Length);
            }

            // Take returns null after its 10 s wait, so a missing item makes the type assertions
            // fail instead of blocking the test.
            var items = Enumerable.Range(0, 5).Select(_ => Take(received)).ToList();

            Assert.IsType<FormatException>(items[1]);
            var finish = Assert.IsType<OnlineResultMessage>(items[2]);
            // Time holds the displayed text: the sent 00:01:00.45 appears as "01:00,45".
            Assert.Equal((true, 1, 1, 3, 1, "01:00,45"), (finish.KindOfTime.IsFinish, finish.EventNumber, finish.HeatNumber, finish.Lane, finish.Rank, finish.Time));
            Assert.Equal(29.87m, entries[3].SplitTimes[50].Time.Time);
            Assert.Equal((60.45m, 61.2m, 0m), (entries[3].FinalTime.Time, entries[4].FinalTime.Time, entries[2].FinalTime.Time));
            var lanes = ResultsTabTests.Rows(ResultsTabTests.Find<DataGridSf<HeatEntryViewModel>>(form));
            // The grid has one row per lane, with column 5 for the time and column 7 for the rank.
            // Lane 2 shows "-" after its deletion, and the short form 1:01.2 for lane 4 is read as
            // 61.2 s.
            Assert.Equal(new object[] { "", "-", "01:00,45", "01:01,20", "", "" }, lanes.Select(x => x.Cells[5].Value));
            Assert.Equal(new object[] { "", "", "1.", "2.", "", "" }, lanes.Select(x => x.Cells[7].Value));
            Assert.Equal(new object[] { "01:00,45", "01:01,20" }, ResultsTabTests.Rows(ResultsTabTests.Find<DataGridSf<ResultViewModel>>(form)).Select(x => x.Cells[5].Value));

            var heat = heatService.GetHeat(1, 1);
            Assert.Equal(("1) 100 VZ", 3), (heat.EventDescription, heat.Results.Count));
            // Each message is logged with the active lanes and the current lap.
            string log = File.ReadAllText(Directory.GetFiles(Path.Combine(Resolve<AppDataPath>().Path, "Ares logs"), "Logs_RALTEVIK_*.csv").Single());
            // The sent lane field 1|2|3|!4 is logged as 1|2|3, so the lane marked with ! is left
            // out.
            Assert.Contains(";CurrentResults;Finish;Normal;2;1;1;3;1;1|2|3;2;00:01:00.45", log);
        }
        finally
        {
            // Disconnecting in finally releases the port even when an assertion fails, before
            // Dispose kills socat.
            service.Disconnect();
        }
    }

    /// <summary>
    /// The next item received; the tab shows each time on this thread, which runs its messages
    /// while it waits.
    /// </summary>
    private static object Take(BlockingCollection<object> received)
    {
        // Each pass waits at most 10 ms for an item and then runs Application.DoEvents, until the
        // 10 s deadline passes.
        for (var until = DateTime.Now.AddSeconds(10); DateTime.Now < until; Application.DoEvents())
        {
            if (received.TryTake(out var item, 10))
                return item;
        }

        return null;
    }
}
