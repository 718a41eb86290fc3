/*
 * Runs each export job against one small competition and reads the written file back, checking its
 * lines, XML elements or spreadsheet rows. Every test gets its own temporary folder, a fresh
 * ProgramServices built around the SaveDialog stub, and the ExportEvents instance resolved from
 * it. Save points the stub's save path into that folder, runs one export and returns the path.
 * Lines then reads the file in UTF-8 or in the context's default encoding. A few checks call
 * exporters, a parser or a service directly instead of the menu handlers.
 */
using System.Text;
using System.Xml.Linq;
using DataModel;
using DataModel.Extensions;
using DataModel.Localizations;
using DataModel.Services;
using DataModel.Stream;
using DataModel.Stream.Export;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Extensions.DependencyInjection;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Services.Export;
using SwimMeetManager.Views.Wpf.ViewModels.Export;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;

namespace SwimMeetManager.Tests;

/// <summary>
/// Each export menu job run through ExportEvents from the program's container or the export
/// service beneath its window, on a small competition, with a dialog service that answers the
/// save prompt; the written file is read back.
/// </summary>
public class ExportServicesTests : IDisposable
{
    /// <summary>
    /// A new folder under the temp path for each test instance, since xUnit builds the class anew
    /// for every test; every saved file goes here.
    /// </summary>
    private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
    private readonly SaveDialog dialog = new();
    private readonly ProgramServices services;
    private readonly DataContext context;
    private readonly ExportEvents events;

    public ExportServicesTests()
    {
        this.services = new ProgramServices(this.dialog);
        this.context = Competition();
        this.events = this.services.GetRequiredService<ExportEvents>();
        // The handlers are given a NotifyIcon before any export runs, and Dispose releases it.
        this.events.NotifyIcon = new NotifyIcon();
    }

    /// <summary>
    /// The icon and the services are disposed first, then the folder is deleted recursively with
    /// every file written into it.
    /// </summary>
    public void Dispose()
    {
        this.events.NotifyIcon.Dispose();
        this.services.Dispose();
        Directory.Delete(this.folder, true);
    }

    [Fact]
    public async Task CsvExportsWriteAHeaderAndALinePerItem()
    {
        // One header line, then one line per club. The address, contact, phone and email columns
        // stay empty because the clubs were created with nulls there.
        Assert.Equal(new[] { "ShortName;Name;Country;Region;Address;Contact;Phone;Email", "PKB;Plavecký klub Brno;CZE;JM;;;;", "SKP;Sportovní klub Praha;CZE;PHA;;;;" },
            this.Lines(this.Save("kluby.csv", () => this.events.OnMenuItemExportClubsToCsvClick(null, EventArgs.Empty)), Encoding.UTF8));
        // Index 1 is the first competitor, after the header.
        Assert.Equal("Plavec1;Jan;2008;M;;PKB", this.Lines(this.Save("zavodnici.csv", () => this.events.OnMenuItemExportCompetitorsToCsvClick(null, EventArgs.Empty)), Encoding.UTF8)[1]);
        var schedule = this.Lines(this.Save("program.csv", this.events.ExportScheduleToCsv), Encoding.UTF8);
        // Index 2 is the second event, after the header and the first event; its date is expected
        // to be today.
        Assert.Equal($"2;Sobota;{DateTime.Today:yyyy-MM-dd};09:00;10:00;2;50 VZ;50;VZ;M;R;Muži", schedule[2]);
        // Only the seeded events, lane by lane.
        var seeding = this.Lines(this.Save("rozlosovani.csv", this.events.ExportEventsSeedingToCsv), Encoding.UTF8);
        // Skip(1) drops the header. The fastest entry time goes to lane 3, the next to lane 4,
        // then lane 2: 60, 61 and 62 seconds for the 100 event, 29 and 30 for the 50. The
        // 62-second swimmer shows SKP because Competition moved that competitor.
        Assert.Equal(new[] { "1;100 VZ;1;2;Plavec3;Jan;2008;SKP;01:02,00", "1;100 VZ;1;3;Plavec1;Jan;2008;PKB;01:00,00", "1;100 VZ;1;4;Plavec2;Jan;2008;PKB;01:01,00",
            "2;50 VZ;1;3;Plavec5;Jan;2008;PKB;00:29,00", "2;50 VZ;1;4;Plavec4;Jan;2008;SKP;00:30,00" }, seeding.Skip(1));
        Assert.Equal(new[] { "Družstva;1;PKB;Plavecký klub Brno;37", "Družstva;2;SKP;Sportovní klub Praha;15" },
            this.Lines(this.Save("body.csv", () => this.events.MenuItemExportClubPointsResultsClick(null, EventArgs.Empty)), Encoding.UTF8));

        // The results by event, as CsvEventResultsExportService hands them to its exporter.
        var path = Path.Combine(this.folder, "vysledky.csv");
        // ExportAsync takes a list of event results; here it gets only the swum first event's,
        // built by ResultsManager.
        await new EventResultsExporter().ExportAsync([Resolve<ResultsManager>().GetResults(this.context.Events[0])], path);
        // The first row after the header is the winner, with the 59.50 final time.
        Assert.StartsWith("1;100 VZ;100K;;1;Plavec1;Jan;;2008;M;PKB;00:59,50;", this.Lines(path, Encoding.UTF8)[1]);

        // A cancelled prompt writes nothing.
        this.dialog.Path = null;
        // With Path null, the stub's ShowSaveFile returns null and nothing is written, so only the
        // earlier program.csv matches.
        this.events.ExportScheduleToCsv();
        Assert.Single(Directory.GetFiles(this.folder, "program*"));
    }

    [Fact]
    public void OmegaExportsListEntriesByTimeAndSeedingByLane()
    {
        // Without an encoding, Lines reads in the context's default encoding.
        var entries = this.Lines(this.Save("omega.csv", () => this.events.ExportOmegaEntriesClick(null, EventArgs.Empty)));
        Assert.Equal(this.context.Competition.Title, entries[1]);
        // The event rows begin on line 20, with the entry time and no points before the results.
        Assert.StartsWith("1;\"100K\";1;\"PLAVEC1\";\"Jan\";\"2008\";\"M\";\"PKB\";01:00,00;0;1;3;", entries[19]);

        var seeding = this.Lines(this.Save("omega-rozlosovani.csv", () => this.events.ExportOmegaSeedingClick(null, EventArgs.Empty)));
        // Past the first 22 lines only the 50 event's two rows remain. Fields 3 and 11 are the
        // upper-cased last name and the lane, 3 and 4 as seeded.
        Assert.Equal(new[] { "\"PLAVEC5\";3", "\"PLAVEC4\";4" }, seeding.Skip(22).Select(x => x.Split(';')).Select(x => x[3] + ";" + x[11]));
    }

    [Fact]
    public async Task OldStatisticsAndResultsTextFiles()
    {
        // The first row after the header holds the swum event's winner, with both the 01:00.00
        // entry time and the 00:59.50 final time.
        var results = this.Lines(this.Save("vysledky.txt", () => this.events.ExportPeldetroResultsClick(null, EventArgs.Empty)));
        Assert.Equal($"0,,{this.context.Competitors[0].Id},\"PKB\",\"PLAVEC1\",\"Jan\",\"1\",\"2008\",1,\"1) 100 VZ\",\"01:00.00\",\"1\",\"3\",\"00:59.50\",488,1,1,0,59.50", results[1]);
        var schedule = this.Lines(this.Save("rozpis.txt", () => this.events.ExportScheduleClick(null, EventArgs.Empty)));
        Assert.StartsWith("0,,1,\"100 K\",\"100\",\"Volný způsob\",\"Muži\"", schedule[1]);
        // The Plav09 schedule, exported twice into one file, holds it once: the date, the lanes,
        // and seven lines an event.
        this.Save("plav09.txt", () => this.events.MenuItemPlav09ScheduleClick(null, EventArgs.Empty));
        // Two event blocks of seven lines plus the date line and the lanes line make 16, and
        // Skip(9) leaves the 50 event's seven.
        var plav09 = this.Lines(this.Save("plav09.txt", () => this.events.MenuItemPlav09ScheduleClick(null, EventArgs.Empty)));
        Assert.Equal(16, plav09.Length);
        Assert.Equal(new[] { "02", "50 VZ", "50 VZ", "R", "1", "M", "0" }, plav09.Skip(9));
        // Seeding and entries share one format: a line per entry with the competitor's id after it.
        var seeding = this.Lines(this.Save("rozlosovani.txt", () => this.events.ExportSeedingClick(null, EventArgs.Empty)));
        Assert.Equal("0,,5,\"PKB\",\"PLAVEC5\",\"Jan\",\"1\",\"2008\",2,\"2) 50 VZ\",\"00:29.00\",\"1\",\"3\",\"00:29.00\",0,0,0,0,0,5,\"50 K\"", seeding[5]);

        // The results for the federation's system are refused in the demo version.
        var path = Path.Combine(this.folder, "is.txt");
        // The stub returns this path to the prompt, so the file's absence shows the export was
        // refused.
        this.dialog.Path = path;
        // The refusal comes back as one error through the dialog service, which this test's
        // SaveDialog records.
        await new TextResultsNewService().ExportToTextFile([this.context.Clubs[0].Id], Encoding.UTF8);
        Assert.Equal("Export lze provádět pouze s platnou licencí.", Assert.Single(this.dialog.Errors));
        Assert.False(File.Exists(path));

        // Its file, as the service writes it: a header of 19 lines, then the places of the
        // chosen clubs' swimmers among all.
        new ISExporter(string.Empty, string.Empty).ExportResults(path, [this.context.Clubs[1]], Encoding.UTF8);
        var lines = this.Lines(path, Encoding.UTF8);
        Assert.Equal(this.context.Competition.Title, lines[1]);
        Assert.StartsWith("1;\"100K\";3;\"\";\"PLAVEC3\";\"Jan\";\"2008\";\"M\";\"SKP\";\"CZE\";\"01:02,25\";", lines[19]);
        Assert.Equal(20, lines.Length);

        // A relay's name goes into the last-name column cut to its first 25 characters.
        var swum = this.context.Events[0];
        // A relay event numbered 3 with no categories, using the 4x50 distance from the settings
        // and sharing the swum event's stroke and session.
        var relayEvent = new Event("4x50 VZ", 3, [], Seeding.Normal, EventType.Heat, null, Resolve<Settings>().Distances.TryFindByName("4x50"), swum.Stroke, Gender.Male, LimitType.NoLimit, 0) { Session = swum.Session };
        this.context.Events.Add(relayEvent);
        // The team name is 28 characters long, so cutting it to 25 drops the final "a A" and
        // leaves it ending in štafet.
        this.context.RelayEntries.Add(new EntryRelay(new TimePeriod(120m), relayEvent, false, "Plavecký klub Brno štafeta A", this.context.Clubs[0], [.. this.context.Competitors.Take(4)]));
        seeding = this.Lines(this.Save("rozlosovani-stafety.txt", () => this.events.ExportSeedingClick(null, EventArgs.Empty)));
        // After a comma split, field 4 of the last line is the quoted last-name column.
        Assert.Equal("\"Plavecký klub Brno štafet\"", seeding.Last().Split(',')[4]);
    }

    [Fact]
    public void LenexExportsHoldTheScheduleEntriesOrResults()
    {
        // Loads the saved file as XML and returns its MEET element, which each of the three
        // exports is checked through.
        XElement Export(string name, Action<object, EventArgs> handler)
            => XDocument.Load(this.Save(name, () => handler(null, EventArgs.Empty))).Root.Element("MEETS").Element("MEET");

        var schedule = Export("program.lef", this.events.MenuItemLenexScheduleExportClick);
        Assert.Equal(2, schedule.Descendants("EVENT").Count());
        Assert.Null(schedule.Element("CLUBS"));

        var entries = Export("prihlasky.lef", this.events.MenuItemLenexEntriesClick);
        // Three entries in the 100 event and two in the 50 make five.
        Assert.Equal(5, entries.Descendants("ENTRY").Count());
        Assert.Empty(entries.Descendants("RESULT"));

        var results = Export("vysledky.lef", this.events.MenuItemLenexResultsClick);
        // Only the swum 100 event has results; its three swim times are compared as sorted
        // strings.
        Assert.Equal(new[] { "00:00:59.50", "00:01:01.00", "00:01:02.25" }, results.Descendants("RESULT").Select(x => (string)x.Attribute("swimtime")).OrderBy(x => x));
    }

    [Fact]
    public void ExcelCountsTakeTheFeeColumnWhenAsked()
    {
        this.context.Competition.FeeIndividual = 100;
        // The stub answers yes to the export's question, which turns on the fee column checked
        // below.
        this.dialog.Answer = true;
        using var document = SpreadsheetDocument.Open(this.Save("pocty.xlsx", () => this.events.OnMenuItemExcelSummaryExportClick(null, EventArgs.Empty)), false);
        // Each row is flattened into its cells' inner text, joined by |.
        var rows = document.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>()
            .Select(r => string.Join("|", r.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>().Select(c => c.InnerText))).ToList();
        Assert.Equal("|Přihlášení závodníci|Přihlášené starty|Přijatí závodníci|Přijaté starty", rows[0]);
        Assert.EndsWith("|Startovné", rows[1]);
        // Skip(3) passes the header rows. PKB has three entries (two in the 100 event plus the 50
        // entry moved to it) and SKP two, so at 100 per start the fees are 300, 200 and 500 in the
        // total row.
        Assert.Equal(new[] { "PKB|3|0|3|3|0|3|3|0|3|3|0|3|300 Kč", "SKP|2|0|2|2|0|2|2|0|2|2|0|2|200 Kč", "|5|0|5|5|0|5|5|0|5|5|0|5|500 Kč" }, rows.Skip(3));
    }

    [Fact]
    public void QuantumSeedingIsKeyedAsTheTimingResultsItReadsBack()
    {
        // ExportCompetitorClub adds the club as the last field.
        var options = new ExportQuantumSeedingViewModel { ExportCompetitorClub = true };
        var lines = this.Lines(this.Save("quantum.txt", () => this.events.ExportQuantumSeeding(options)));
        // Only the 50 event's two entries are written, in lane order.
        Assert.Equal(new[] { "2;1;0;0;3;\"Plavec5\";\"Jan\";\"2008\";\"CZE\";\"PKB\"", "2;1;0;0;4;\"Plavec4\";\"Jan\";\"2008\";\"CZE\";\"SKP\"" }, lines);

        // The timing's finish times for the same keys, read by the program, reach those swimmers.
        File.WriteAllLines(Path.Combine(this.folder, "LstRslt.txt"),
            lines.Select(x => x.Split(';')).Select((c, i) => $"{c[0]};{c[1]};{c[2]};50;{c[4]};0;{i + 1};{31000 + 500 * i}"));
        // LoadResults is given the folder that holds the LstRslt.txt just written.
        new QuantumParser(this.context).LoadResults(this.folder);
        // Ordered by lane: lane 3 gets 31.00 and lane 4 gets 31.50.
        Assert.Equal(new[] { 31.00m, 31.50m }, this.context.Events[1].GetEntries().OrderBy(x => x.LineNumber).Select(x => x.FinalTime.Time));
    }

    /// <summary>
    /// Two clubs; 100 m freestyle seeded and swum, 50 m freestyle seeded; one club points ranking.
    /// </summary>
    private static DataContext Competition()
    {
        // The trailing decimals passed to AddEvent below are entry times; the two lines after
        // those calls each move one competitor to the other club.
        var context = Resolve<DataContext>();
        context.Competition.Title = "Velká cena";
        var clubs = new List<Club> { new("PKB", "Plavecký klub Brno", null, null, null, null) { Country = "CZE", Region = "JM" }, new("SKP", "Sportovní klub Praha", null, null, null, null) { Country = "CZE", Region = "PHA" } };
        clubs.ForEach(context.Clubs.Add);
        var swum = AddEvent(context, "100", clubs[0], LimitType.NoLimit, 0, 60m, 61m, 62m);
        var seeded = AddEvent(context, "50", clubs[1], LimitType.NoLimit, 0, 30m, 29m);
        ((EntryIndividual)seeded.GetEntries()[1]).Competitor.Club = clubs[0];
        ((EntryIndividual)swum.GetEntries()[2]).Competitor.Club = clubs[1];
        // Both events are seeded synchronously with Normal seeding before any final time is set.
        foreach (var evt in new[] { swum, seeded })
            evt.Seed(Seeding.Normal, Resolve<ILocalizationManager>(), Resolve<IServiceLogger>()).GetAwaiter().GetResult();
        var finals = new[] { 59.50m, 61.00m, 62.25m };
        // The whole-second entry times index the finals: 60 gives 59.50, 61 gives 61.00 and 62
        // gives 62.25. Any other entry time would fall outside the array.
        swum.GetEntries().ForEach(x => x.FinalTime = new TimePeriod(finals[(int)x.EntryTime.Time - 60]));
        // A club ranking over all events and both genders, scored by position, for the club points
        // export to list.
        context.ClubPointsSettings.Add(new PointsClubSettings { Name = "Družstva", AllEvents = true, PointsType = PointsType.Position, Gender = Gender.Mix });
        return context;
    }

    /// <summary>
    /// The prompt's answer is set before the export runs and the same path is returned, so the
    /// caller reads the file just written.
    /// </summary>
    private string Save(string name, Action export)
    {
        this.dialog.Path = Path.Combine(this.folder, name);
        export();
        return this.dialog.Path;
    }

    /// <summary>
    /// UTF-8 for the CSV checks; otherwise the context's default encoding.
    /// </summary>
    private string[] Lines(string path, Encoding encoding = null)
        => File.ReadAllLines(path, encoding ?? this.context.DefaultEncoding);

    /// <summary>
    /// Answers the save prompt with Path and questions with Answer; keeps the errors shown.
    /// </summary>
    private class SaveDialog : IDialogService
    {
        /// <summary>
        /// Null makes both ShowSaveFile overloads return null, as a cancelled prompt would.
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// ShowQuestion returns this unchanged; it stays null until a test sets it.
        /// </summary>
        public bool? Answer { get; set; }
        public List<string> Errors { get; } = [];
        public void ShowInfo(FormattableString message) { }
        public void ShowWarning(FormattableString message) { }
        public void ShowError(FormattableString message) => this.Errors.Add(message.ToString());
        /// <summary>
        /// An exception report throws, so an export that fails inside makes the test fail instead
        /// of passing quietly.
        /// </summary>
        public void ShowError(Exception ex, string message = null) => throw new InvalidOperationException(message, ex);
        public bool? ShowQuestion(FormattableString message) => this.Answer;
        /// <summary>
        /// No export here opens files or folders, so any such call fails the test.
        /// </summary>
        public string ShowOpenFile(params FileFilter[] filters) => throw new NotSupportedException();
        public string[] ShowOpenFiles(params FileFilter[] filters) => throw new NotSupportedException();
        public string ShowSaveFile(params FileFilter[] filters) => this.Path;
        public string ShowSaveFile(string fileName, params FileFilter[] filters) => this.Path;
        public string ShowOpenDirectory(string selectedPath = null) => throw new NotSupportedException();
    }
}
