using System.Net.Http;
using System.Xml.Linq;
using DataModel;
using DataModel.Extensions;
using DataModel.Lenex;
using DataModel.Localizations;
using DataModel.RalteVik;
using DataModel.Services;
using DataModel.Stream;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Kiota.Abstractions.Authentication;
using Microsoft.Kiota.Http.HttpClientLibrary;
using SwimMeetManager.Core.Data;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;

namespace SwimMeetManager.Tests;

/// <summary>
/// Lenex files written by LenexExporter from a small competition, as the Lenex export menu writes
/// them, and read back into an empty competition by LenexImporter, as the imports call it.
/// </summary>
public class LenexTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public LenexTests() => Directory.CreateDirectory(this.folder);

    public void Dispose() => Directory.Delete(this.folder, true);

    [Fact]
    public async Task ExportedScheduleEntriesAndResultsImportIntoAnEmptyCompetition()
    {
        var context = Start();
        var club = new Club("PKB", "Plavecký klub Brno", null, null, null, null);
        context.Clubs.Add(club);
        var evt = AddEvent(context, "100", club, LimitType.NoLimit, 0, 65.10m, 70.20m);
        await evt.Seed(Seeding.Normal, Resolve<ILocalizationManager>(), Resolve<IServiceLogger>());
        var entries = evt.GetEntries().Cast<EntryIndividual>().OrderBy(e => e.EntryTime.Time).ToList();
        entries[0].FinalTime = new TimePeriod(63.47m);
        entries[1].DisqualificationRule = "SW 5.1";
        entries[1].DisqualificationReason = "Předčasný start";
        entries[1].FinalTime = new TimePeriod(69.00m);
        var expectedEvent = (evt.EventNumber, evt.Distance.Name, evt.Stroke.ShortName, evt.Gender);
        var expectedAthletes = entries.Select(e => (e.Competitor.FirstName, e.Competitor.LastName, e.Competitor.BirthYear, e.Competitor.Club.ShortName)).ToList();

        var schedule = this.Export("rozpis.lef", true, false, false);
        var entriesFile = this.Export("prihlasky.lef", true, true, false);
        var resultsFile = this.Export("vysledky.lxf", true, true, true);
        Assert.Equal("Demo verze", XDocument.Load(entriesFile).Root.Element("CONSTRUCTOR").Attribute("registration").Value);

        // A competition created from the schedule, then the entries imported into it.
        context = Start();
        var importer = ActivatorUtilities.CreateInstance<LenexImporter>(Provider);
        await importer.ImportResultsAsync(schedule);
        Assert.Empty(context.Clubs);
        var log = await importer.ImportEntriesAsync(entriesFile);

        Assert.DoesNotContain(log, l => l.Severity >= Severity.Warning);
        var imported = Assert.Single(context.Events);
        Assert.Equal(expectedEvent, (imported.EventNumber, imported.Distance.Name, imported.Stroke.ShortName, imported.Gender));
        Assert.Equal(("PKB", "Plavecký klub Brno"), (Assert.Single(context.Clubs).ShortName, context.Clubs.Single().Name));
        var importedEntries = imported.GetEntries().OrderBy(e => e.EntryTime.Time).Cast<EntryIndividual>().ToList();
        Assert.Equal(expectedAthletes, importedEntries.Select(e => (e.Competitor.FirstName, e.Competitor.LastName, e.Competitor.BirthYear, e.Competitor.Club.ShortName)));
        Assert.Equal(new[] { 65.10m, 70.20m }, importedEntries.Select(e => e.EntryTime.Time));

        // A competition created from the results.
        context = Start();
        log = await ActivatorUtilities.CreateInstance<LenexImporter>(Provider).ImportResultsAsync(resultsFile);

        Assert.DoesNotContain(log, l => l.Severity >= Severity.Warning);
        imported = Assert.Single(context.Events);
        Assert.Equal(expectedEvent, (imported.EventNumber, imported.Distance.Name, imported.Stroke.ShortName, imported.Gender));
        Assert.Equal("PKB", Assert.Single(context.Clubs).ShortName);
        importedEntries = imported.GetEntries().OrderBy(e => e.EntryTime.Time).Cast<EntryIndividual>().ToList();
        Assert.Equal(expectedAthletes, importedEntries.Select(e => (e.Competitor.FirstName, e.Competitor.LastName, e.Competitor.BirthYear, e.Competitor.Club.ShortName)));
        Assert.Equal(new[] { (65.10m, 63.47m), (70.20m, 69.00m) }, importedEntries.Select(e => (e.EntryTime.Time, e.FinalTime.Time)));
        Assert.Equal(new[] { false, true }, importedEntries.Select(e => e.IsDisqualified));
        Assert.Equal("Předčasný start", importedEntries[1].DisqualificationReason);
        Assert.Equal(entries.Select(e => (e.Heat.HeatNumber, e.LineNumber)), importedEntries.Select(e => (e.Heat.HeatNumber, e.LineNumber)));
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
        document.Root.Element("CONSTRUCTOR").Remove();
        document.Save(file);
        context.Clubs.Clear();
        context.Competitors.Clear();
        context.IndividualEntries.Clear();

        var log = await ActivatorUtilities.CreateInstance<LenexImporter>(Provider).ImportEntriesAsync(file);

        Assert.Contains(log, l => l.Severity == Severity.Info && l.Message == "LENEX: chybí povinný element CONSTRUCTOR.");
        Assert.Equal(65.10m, Assert.Single(context.IndividualEntries).EntryTime.Time);

        document.Root.Element("MEETS").Remove();
        document.Save(file);
        log = await ActivatorUtilities.CreateInstance<LenexImporter>(Provider).ImportEntriesAsync(file);

        Assert.Contains(log, l => l.Severity == Severity.Error && l.Message == "Soubor neobsahuje žádný závod.");
    }

    /// <summary>
    /// Written as the export menu writes it, with the demo licence of a licence manager that has
    /// not been registered.
    /// </summary>
    private string Export(string name, bool schedule, bool entries, bool results)
    {
        var client = new RalteVikClient(new HttpClientRequestAdapter(new AnonymousAuthenticationProvider(), httpClient: KiotaClientFactory.Create(new HttpClientHandler())));
        var licenseManager = new LicenseManager(client, Resolve<AppDataPath>());
        var path = Path.Combine(this.folder, name);
        new LenexExporter(schedule, entries, results, Resolve<Settings>(), Resolve<DataContext>(), licenseManager).Export(path);
        return path;
    }
}
