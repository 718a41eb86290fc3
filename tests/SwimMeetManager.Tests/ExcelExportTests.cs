/*
 * Each test builds a small seeded competition with Competition, runs one export into a fresh temp
 * path, then opens the written workbook with Read and compares each sheet's rows as pipe-joined
 * cell texts. The club points, club results and results exports go through RunInProgressWindow,
 * which installs an inline synchronization context so progress callbacks have run by the time the
 * awaited StartExportAsync returns; the test then checks the counters the view model kept. The
 * start-list exports are called directly through Export. The cancellation test reuses one path for
 * three exports, so a file written by any of them fails the later checks.
 */
using System.ComponentModel;
using DataModel;
using DataModel.Data;
using DataModel.Excel;
using DataModel.Extensions;
using DataModel.Localizations;
using DataModel.Services;
using DocumentFormat.OpenXml.Packaging;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Views.Wpf.ViewModels.Export;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;
using ClubStartList = DataModel.Excel.ClubStartListExcelExport;
using EventStartList = DataModel.Excel.EventStartListExcelExport;

namespace SwimMeetManager.Tests;

/// <summary>
/// Each Excel export writes an .xlsx from a small competition, read back here cell by cell. The
/// exports behind the progress window run through its view model, as the program starts them.
/// </summary>
public class ExcelExportTests
{
    [Fact]
    public async Task ClubPointsExportWritesASheetPerPointsSettingAndDrivesTheProgressWindow()
    {
        var (context, _, _) = Competition();
        // Position points over all events and both genders, so every swim in the seeded event
        // scores; the setting's Name is also the sheet name read back below.
        var points = new PointsClubSettings { Name = "Družstva", AllEvents = true, PointsType = PointsType.Position, Gender = Gender.Mix };
        var path = TempFile();
        // The three flags add the club-name, position-points and entries-count columns, which
        // follow the rank and club columns in the header asserted below.
        var export = new ClubPointsExcelExport(path, Resolve<ClubPointsManager>(), [points]) { ExportClubName = true, ExportPositionPoints = true, ExportEntriesCount = true };

        var window = await RunInProgressWindow(export);

        var rows = Read(path)["Družstva"];
        Assert.Equal("|Klub|Název klubu|Body za umístění|Bodované starty", rows[0]);
        // 20 + 17 for the home club's two swims, 15 for the guest's third place.
        Assert.Equal(new[] { "1|PKB|Plavecký klub Brno|37|2", "2|SKP|Sportovní klub Praha|15|1" }, rows.Skip(1));
        // One points setting gives a primary maximum of one, and the window ends showing that
        // setting's name.
        Assert.Equal((1, 1, "Družstva"), (window.ProgressPrimaryMaximum, window.ProgressPrimary, window.TableName));
    }

    [Fact]
    public async Task ClubResultsExportWritesEachClubsSwimsBelowTheOtherOnOneSheet()
    {
        var (context, _, _) = Competition();
        var manager = new ClubResultsManager(context);
        // Placings are set on the manager before results are taken, with the same Total placing
        // the configuration below names.
        manager.SetPositions(FinalPosition.Total);
        var results = context.Clubs.Select(manager.GetResults).ToList();
        // The positional flags choose the columns; together they give the six-column header
        // asserted for each club.
        var config = new ExportClubResultsConfiguration(false, true, false, false, true, false, false, true, false, FinalPosition.Total, false);
        var path = TempFile();

        var window = await RunInProgressWindow(new ClubResultsExcelExport(path, Resolve<ILocalizationManager>(), config, results));

        // The blank row between the clubs holds no cells, so it is not read back.
        var rows = Read(path)["Výsledky"];
        Assert.Equal(new[]
        {
            "PKB (Plavecký klub Brno)",
            "Jméno|RN|Disciplína|R/D|Výsledný čas|Umístění",
            "PLAVEC1 Jan|2008|1) 100 VZ|1/3|00:59,50|1.",
            "PLAVEC2 Jan|2008|1) 100 VZ|1/4|01:01,00|2.",
            "SKP (Sportovní klub Praha)",
            "Jméno|RN|Disciplína|R/D|Výsledný čas|Umístění",
            "PLAVEC3 Jan|2008|1) 100 VZ|1/2|01:02,25|3.",
        }, rows);
        // Two clubs give two primary steps, and the table name left in the window is the last
        // club's short name.
        Assert.Equal((2, 2, "SKP"), (window.ProgressPrimaryMaximum, window.ProgressPrimary, window.TableName));
    }

    [Fact]
    public async Task ResultsExportUsesTheDialogsColumnsOrEachEventsOwnForTheGenericLayout()
    {
        var (context, evt, _) = Competition();
        // One Results per exported event; here the single event with all groups.
        var results = new List<Results> { Resolve<ResultsManager>().GetResults(evt, ResultsGroup.All) };
        // Dialog settings asking for birth year and heat, which add the RN and R/D columns to the
        // first layout.
        var custom = new EventPrintResultsSettings(false) { SeparatePages = true, PrintBirthYear = true, PrintHeat = true };
        var path = TempFile();

        // The last argument false takes the dialog's columns; the sheet read back is named by the
        // event number.
        var window = await RunInProgressWindow(new ResultsExcelExport(path, context, results, custom, false));

        var rows = Read(path)["1"];
        Assert.Equal("1) 100 VZ", rows[0]);
        Assert.Equal("|Jméno|RN|Klub|Čas|R/D", rows[2]);
        // Rows follow final times 59.50, 61.00, 62.25; the R/D cells are the heat and lane set by
        // seeding.
        Assert.Equal(new[] { "1.|PLAVEC1 Jan|2008|PKB|00:59,50|1/3", "2.|PLAVEC2 Jan|2008|PKB|01:01,00|1/4", "3.|PLAVEC3 Jan|2008|SKP|01:02,25|1/2" }, rows.Skip(3).Take(3));
        Assert.Equal((1, 1, "1) 100 VZ"), (window.ProgressPrimaryMaximum, window.ProgressPrimary, window.TableName));
        // The secondary counters reach three, one step per swim in the event.
        Assert.Equal((3, 3), (window.ProgressSecondaryMaximum, window.ProgressSecondary));

        // The generic layout ignores the dialog's columns and takes the event's own settings.
        var own = new EventPrintResultsSettings(false) { PrintFinaPoints = true };
        // The event's own settings ask only for points, so the second layout's columns differ from
        // the dialog's.
        evt.PrintSettings = new EventPrintSettings { PrintResultsSettings = own };
        // The same path is written again, so the rows read next come from this run.
        await RunInProgressWindow(new ResultsExcelExport(path, context, results, custom, true));

        rows = Read(path)["Výsledky"];
        Assert.Equal("|Jméno|Klub|Čas|Body", rows[2]);
        // The expected points are taken from the 59.50 swim itself, so the test fixes no points
        // value.
        Assert.Equal($"1.|PLAVEC1 Jan|PKB|00:59,50|{evt.GetEntries().Single(e => e.FinalTime.Time == 59.50m).Points}", rows[3]);
    }

    [Fact]
    public async Task CancelledExportsWriteNoFileAndStillLetTheProgressWindowClose()
    {
        var (context, evt, _) = Competition();
        var path = TempFile();
        // The cheapest settings each export accepts; what is checked is only that nothing is
        // written.
        var exports = new IExcelExport[]
        {
            new ClubPointsExcelExport(path, Resolve<ClubPointsManager>(), [new PointsClubSettings { Name = "Družstva", AllEvents = true }]),
            new ClubResultsExcelExport(path, Resolve<ILocalizationManager>(), new ExportClubResultsConfiguration(true, false, false, false, false, false, false, false, false, FinalPosition.Total, false),
                [new ClubResultsManager(context).GetResults(context.Clubs.First())]),
            new ResultsExcelExport(path, context, [Resolve<ResultsManager>().GetResults(evt, ResultsGroup.All)], new EventPrintResultsSettings(true), false),
        };

        foreach (var export in exports)
        {
            // Closing the window before the export runs cancels it.
            await RunInProgressWindow(export, cancelFirst: true);

            // The path is shared, so a file from any of the three exports would fail this check
            // for the next ones too.
            Assert.False(File.Exists(path));
        }
    }

    [Fact]
    public void ClubStartListExportWritesASheetPerClubWithItsSwimmersHeatsAndLanes()
    {
        var (context, evt, clubs) = Competition();
        // The club start list is assembled by hand: one club holding one event with only that
        // club's entries.
        var home = new ClubStartList.ClubEventEntries(clubs[0]);
        var entries = new ClubStartList.EventEntries(evt);
        entries.Entries.AddRange(context.IndividualEntries.Where(e => e.Competitor.Club == clubs[0]));
        home.EventEntries.Add(entries);
        var path = TempFile();

        // Export is called directly, with no progress window around it.
        new ClubStartList.ClubStartListExcelExport(path, [home], true, true).Export();

        var sheets = Read(path);
        // Only the home club was given, so the workbook has a single sheet named by its short
        // name.
        Assert.Equal(new[] { "PKB" }, sheets.Keys);
        // The last item is a row whose cells join to empty text, written after the event's
        // swimmers.
        Assert.Equal(new[] { "PKB - Plavecký klub Brno", "1) 100 VZ", "PLAVEC1 Jan|2008|M|01:00,00|1/3", "PLAVEC2 Jan|2008|M|01:01,00|1/4", "" }, sheets["PKB"]);
    }

    [Fact]
    public void EventStartListExportWritesEventsOnOneSheetOrASheetEach()
    {
        var (context, evt, clubs) = Competition();
        // An event not yet seeded: its entry is not accepted and has no heat.
        var unseeded = AddEvent(context, "50", clubs[1], LimitType.NoLimit, 0, 31.5m);
        var events = new[] { evt, unseeded }.Select(e =>
        {
            var eventEntries = new EventStartList.EventEntries(e);
            // Entries are ordered by entry time, which gives the row order asserted below.
            eventEntries.Entries.AddRange(e.GetEntries().OrderBy(en => en.EntryTime.Time));
            return eventEntries;
        }).ToList();
        var path = TempFile();

        // The first flag false keeps every event on one sheet; the others switch on the columns
        // shown in the header asserted below.
        new EventStartList.EventStartListExcelExport(path, events, false, true, true, true, false, true, true).Export();

        var sheet = Assert.Single(Read(path)).Value;
        Assert.Equal(new[]
        {
            "1) 100 VZ",
            "Jméno|Pohlaví|Klub|Čas|Přijatý|R/D",
            "PLAVEC1 Jan|M|PKB|01:00,00|A|1/3",
            "PLAVEC2 Jan|M|PKB|01:01,00|A|1/4",
            "PLAVEC3 Jan|M|SKP|01:02,00|A|1/2",
            "",
            "2) 50 VZ",
            "Jméno|Pohlaví|Klub|Čas|Přijatý|R/D",
            "PLAVEC4 Jan|M|SKP|00:31,50|-|-",
            "",
        }, sheet);

        // The first flag true gives a sheet per event named by its number; with the others off
        // only name, birth year and club remain.
        new EventStartList.EventStartListExcelExport(path, events, true, false, false, false, false, false, false).Export();

        var sheets = Read(path);
        Assert.Equal(new[] { "1", "2" }, sheets.Keys);
        Assert.Equal(new[] { "2) 50 VZ", "Jméno|RN|Klub", "PLAVEC4 Jan|2008|SKP", "" }, sheets["2"]);
    }

    /// <summary>
    /// Two clubs, one seeded 100 m event: PKB's two swimmers enter with 60 and 61 s and swim 61.00
    /// and 59.50, SKP's one enters with 62 s and swims 62.25.
    /// </summary>
    private static (DataContext, Event, List<Club>) Competition()
    {
        var context = Start();
        var clubs = new List<Club> { new("PKB", "Plavecký klub Brno", null, null, null, null), new("SKP", "Sportovní klub Praha", null, null, null, null) };
        clubs.ForEach(context.Clubs.Add);
        // All three entries, at 60, 61 and 62 s, start in the first club.
        var evt = AddEvent(context, "100", clubs[0], LimitType.NoLimit, 0, 60m, 61m, 62m);
        var entries = evt.GetEntries().Cast<EntryIndividual>().OrderBy(e => e.EntryTime.Time).ToList();
        // The slowest entrant is moved to the second club, giving the guest's single swim.
        entries[2].Competitor.Club = clubs[1];
        // Seeding is awaited synchronously; it puts the 60, 61 and 62 s entries in heat 1, lanes
        // 3, 4 and 2, as the R/D cells show.
        evt.Seed(Seeding.Normal, Resolve<ILocalizationManager>(), Resolve<IServiceLogger>()).GetAwaiter().GetResult();
        // Final times are set after seeding; 59.50 for the 60 s entrant keeps that entrant first.
        entries[0].FinalTime = new TimePeriod(59.50m);
        entries[1].FinalTime = new TimePeriod(61.00m);
        entries[2].FinalTime = new TimePeriod(62.25m);
        return (context, evt, clubs);
    }

    /// <summary>
    /// Runs the export as the program does, through the progress window's view model. Progress
    /// reports are handled at once, on the thread that sends them.
    /// </summary>
    private static async Task<ExportProgressViewModel> RunInProgressWindow(IExcelExport export, bool cancelFirst = false)
    {
        // The caller's context is kept so it can be put back in the finally block.
        var previous = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(new InlineContext());
        try
        {
            // The export is handed to the view model as the program does before starting it.
            var window = new ExportProgressViewModel { Exporter = export };
            var closed = false;
            // RequestClose is only recorded here; the check at the end needs it to have fired.
            window.RequestClose += () => closed = true;
            if (cancelFirst)
            {
                // A close request before the start marks the export cancelled, so it should write
                // nothing.
                window.OnClosing(new CancelEventArgs());
            }

            await window.StartExportAsync();

            // The window closes only once the export has reported Finished.
            var closing = new CancelEventArgs();
            // Fresh arguments: Cancel stays false only if the export reached Finished, and closing
            // then raises RequestClose.
            window.OnClosing(closing);
            Assert.False(closing.Cancel);
            Assert.True(closed);
            return window;
        }
        finally
        {
            // Restored even when an assertion fails, so the inline context does not leak into
            // later code on this thread.
            SynchronizationContext.SetSynchronizationContext(previous);
        }
    }

    /// <summary>
    /// A new unique .xlsx path; the file exists only once an export writes it, which the
    /// cancellation test relies on.
    /// </summary>
    private static string TempFile() => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");

    /// <summary>
    /// Each sheet's rows by name, a row being its cells' texts joined by '|'.
    /// </summary>
    private static Dictionary<string, List<string>> Read(string path)
    {
        // Opened read-only, and disposed before the caller writes to the same path again.
        using var document = SpreadsheetDocument.Open(path, false);
        var workbook = document.WorkbookPart!;
        // Sheets are keyed by name and reached through the relationship id each sheet element
        // holds.
        return workbook.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().ToDictionary(
            s => s.Name!.Value!,
            s => ((WorksheetPart)workbook.GetPartById(s.Id!.Value!)).Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>()
                .Select(r => string.Join("|", r.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>().Select(c => c.InnerText)))
                .ToList());
    }

    private class InlineContext : SynchronizationContext
    {
        /// <summary>
        /// The callback runs at once on the posting thread, so anything posted to this context is
        /// handled before the post returns.
        /// </summary>
        public override void Post(SendOrPostCallback d, object? state) => d(state);
    }
}
