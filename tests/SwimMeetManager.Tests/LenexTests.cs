/*
 * Each test builds a competition with Start, writes Lenex files through Export into a per-test
 * folder that Dispose deletes, then calls Start again and reads the files with a LenexImporter
 * created from the test provider. Export writes from the DataContext the container resolves, and
 * the checks after each import read the context the latest Start returned. The round trip compares
 * events, athletes, times, heats and lanes through the Events and Athletes projections; the second
 * test removes required elements from the XML and checks the importer's log.
 */
using System.Xml.Linq;
using DataModel;
using DataModel.Extensions;
using DataModel.Lenex;
using DataModel.Localizations;
using DataModel.Services;
using DataModel.Stream;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;

namespace SwimMeetManager.Tests;

/// <summary>
/// Lenex files written by LenexExporter from a small competition, as the Lenex export menu writes
/// them, and read back into an empty competition by LenexImporter, as the imports call it.
/// </summary>
public class LenexTests : IDisposable
{
    /// <summary>
    /// A unique folder for each test instance.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public LenexTests() => Directory.CreateDirectory(this.folder);

    public void Dispose() => Directory.Delete(this.folder, true);

    [Fact]
    public async Task ExportedScheduleEntriesAndResultsImportIntoAnEmptyCompetition()
    {
        var context = Start();
        var settings = Resolve<Settings>();
        var club = new Club("PKB", "Plavecký klub Brno", null, null, null, null);
        context.Clubs.Add(club);
        // Two entries in event 1, at 65.10 and 70.20 s.
        var evt = AddEvent(context, "100", club, LimitType.NoLimit, 0, 65.10m, 70.20m);
        // The relay event is number 2, over 4x50 with the same stroke and session as the
        // individual event.
        var relayEvent = new Event("4x50 VZ", 2, [], Seeding.Normal, EventType.Heat, null, settings.Distances.TryFindByName("4x50"),
            evt.Stroke, Gender.Male, LimitType.NoLimit, 0) { Session = evt.Session };
        context.Events.Add(relayEvent);
        // The relay is made of every competitor in the competition, the two individual entrants.
        var relay = new EntryRelay(new TimePeriod(120.50m), relayEvent, false, "PKB A", club, [.. context.Competitors]);
        context.RelayEntries.Add(relay);
        // Both events are seeded so entries carry heats and lanes into the files.
        await evt.Seed(Seeding.Normal, Resolve<ILocalizationManager>(), Resolve<IServiceLogger>());
        await relayEvent.Seed(Seeding.Normal, Resolve<ILocalizationManager>(), Resolve<IServiceLogger>());
        var entries = evt.GetEntries().Cast<EntryIndividual>().OrderBy(e => e.EntryTime.Time).ToList();
        // The faster entrant gets a final time; the slower one is disqualified with a rule, reason
        // and time.
        entries[0].FinalTime = new TimePeriod(63.47m);
        entries[1].DisqualificationRule = "SW 5.1";
        entries[1].DisqualificationReason = "Předčasný start";
        entries[1].FinalTime = new TimePeriod(69.00m);
        // A relay that has not swum yet is still an entry in the results.
        var unfinished = XDocument.Load(this.Export("mezivysledky.lef", true, true, true)).Descendants("RELAY").Single();
        Assert.Equal((1, 0), (unfinished.Descendants("ENTRY").Count(), unfinished.Descendants("RESULT").Count()));
        // The relay time is set only after the unfinished relay has been checked.
        relay.FinalTime = new TimePeriod(118.25m);
        // Expected values are taken now, before Start replaces the competition.
        var expectedEvents = Events(context);
        var expectedAthletes = Athletes(entries.Select(e => e.Competitor));
        var expectedPlaces = entries.Select(e => (e.Heat.HeatNumber, e.LineNumber)).ToList();

        // Schedule only, then with entries, then with results too.
        var schedule = this.Export("rozpis.lef", true, false, false);
        var entriesFile = this.Export("prihlasky.lef", true, true, false);
        var resultsFile = this.Export("vysledky.lxf", true, true, true);
        Assert.Equal("Demo verze", XDocument.Load(entriesFile).Root.Element("CONSTRUCTOR").Attribute("registration").Value);

        // A competition created from the schedule, then the entries imported into it.
        context = Start();
        var importer = ActivatorUtilities.CreateInstance<LenexImporter>(Provider);
        // The schedule alone creates events but no clubs.
        await importer.ImportResultsAsync(schedule);
        Assert.Empty(context.Clubs);
        var log = await importer.ImportEntriesAsync(entriesFile);

        // No warning or error in the entries import.
        Assert.DoesNotContain(log, l => l.Severity >= Severity.Warning);
        Assert.Equal(expectedEvents, Events(context));
        Assert.Equal(("PKB", "Plavecký klub Brno"), (Assert.Single(context.Clubs).ShortName, context.Clubs.Single().Name));
        var imported = context.IndividualEntries.OrderBy(e => e.EntryTime.Time).ToList();
        Assert.Equal(expectedAthletes, Athletes(imported.Select(e => e.Competitor)));
        // Entries come back in competition, with their entry times unchanged.
        Assert.Equal(new[] { (65.10m, false), (70.20m, false) }, imported.Select(e => (e.EntryTime.Time, e.OutOfCompetition)));
        var importedRelay = Assert.Single(context.RelayEntries);
        // The relay keeps its name, entry time and both competitors.
        Assert.Equal(("PKB A", 120.50m, false, 2), (importedRelay.Name, importedRelay.EntryTime.Time, importedRelay.OutOfCompetition, importedRelay.Competitors.Length));

        // A competition created from the results.
        context = Start();
        log = await ActivatorUtilities.CreateInstance<LenexImporter>(Provider).ImportResultsAsync(resultsFile);

        Assert.DoesNotContain(log, l => l.Severity >= Severity.Warning);
        Assert.Equal(expectedEvents, Events(context));
        Assert.Equal("PKB", Assert.Single(context.Clubs).ShortName);
        imported = context.IndividualEntries.OrderBy(e => e.EntryTime.Time).ToList();
        Assert.Equal(expectedAthletes, Athletes(imported.Select(e => e.Competitor)));
        // The second swim comes back disqualified, with its time kept.
        Assert.Equal(new[] { (65.10m, 63.47m, false), (70.20m, 69.00m, true) }, imported.Select(e => (e.EntryTime.Time, e.FinalTime.Time, e.IsDisqualified)));
        Assert.Equal("Předčasný start", imported[1].DisqualificationReason);
        // Heats and lanes match those seeding gave.
        Assert.Equal(expectedPlaces, imported.Select(e => (e.Heat.HeatNumber, e.LineNumber)));
        importedRelay = Assert.Single(context.RelayEntries);
        Assert.Equal(("PKB A", 118.25m), (importedRelay.Name, importedRelay.FinalTime.Time));
        // The relay's competitors match the individual entrants in order.
        Assert.Equal(expectedAthletes, Athletes(importedRelay.Competitors));
    }

    [Fact]
    public async Task AMissingRequiredElementIsLoggedAndTheImportGoesOn()
    {
        var context = Start();
        var club = new Club("PKB", "Plavecký klub Brno", null, null, null, null);
        context.Clubs.Add(club);
        AddEvent(context, "100", club, LimitType.NoLimit, 0, 65.10m);
        var file = this.Export("prihlasky.lef", true, true, false);
        var document = XDocument.Load(file);
        // With CONSTRUCTOR removed, only an Info line is logged and the entry is still imported.
        document.Root.Element("CONSTRUCTOR").Remove();
        document.Save(file);
        // Cleared so the import has to recreate the club, competitor and entry.
        context.Clubs.Clear();
        context.Competitors.Clear();
        context.IndividualEntries.Clear();

        var log = await ActivatorUtilities.CreateInstance<LenexImporter>(Provider).ImportEntriesAsync(file);

        Assert.Contains(log, l => l.Severity == Severity.Info && l.Message == "LENEX: chybí povinný element CONSTRUCTOR.");
        Assert.Equal(65.10m, Assert.Single(context.IndividualEntries).EntryTime.Time);

        // The file already lacks CONSTRUCTOR; without MEETS too, an Error reports that it holds no
        // competition.
        document.Root.Element("MEETS").Remove();
        document.Save(file);
        log = await ActivatorUtilities.CreateInstance<LenexImporter>(Provider).ImportEntriesAsync(file);

        Assert.Contains(log, l => l.Severity == Severity.Error && l.Message == "Soubor neobsahuje žádný závod.");
    }

    /// <summary>
    /// Events compared by number, distance, stroke short name and gender, in number order.
    /// </summary>
    private static List<(int, string, string, Gender)> Events(DataContext context) =>
        context.Events.OrderBy(e => e.EventNumber).Select(e => (e.EventNumber, e.Distance.Name, e.Stroke.ShortName, e.Gender)).ToList();

    /// <summary>
    /// Athletes compared by names, birth year and club short name, in the given order.
    /// </summary>
    private static List<(string, string, int, string)> Athletes(IEnumerable<Competitor> competitors) =>
        competitors.Select(c => (c.FirstName, c.LastName, c.BirthYear, c.Club.ShortName)).ToList();

    /// <summary>
    /// Written as the export menu writes it, with the demo licence of a licence manager that has
    /// not been registered.
    /// </summary>
    private string Export(string name, bool schedule, bool entries, bool results)
    {
        var path = Path.Combine(this.folder, name);
        // The licence manager is resolved from the container, not registered, so the files carry
        // the demo licence.
        new LenexExporter(schedule, entries, results, Resolve<Settings>(), Resolve<DataContext>(), Resolve<LicenseManager>()).Export(path);
        return path;
    }
}
