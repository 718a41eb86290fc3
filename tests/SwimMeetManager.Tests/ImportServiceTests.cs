/*
 * Each test writes its input with File, in the competition's default encoding with CRLF line ends,
 * queues that path on the test dialog service and runs one ImportService job. The constructor
 * builds the program's services around that dialog service, adds one club, shows the main form and
 * takes ImportService from the container; Dispose closes the form and then the services. Jobs that
 * end in their log go through AssertLogCannotOpen, the others through ProgramServices.Run or a
 * direct call, and the checks read the shared DataContext and the messages and errors the dialog
 * service recorded.
 */
using DataModel;
using DataModel.Extensions;
using DataModel.Stream;
using Microsoft.Extensions.DependencyInjection;
using SwimMeetManager.Services;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;

namespace SwimMeetManager.Tests;

/// <summary>
/// The Import menu's four jobs through ImportService as the program's container makes it, the
/// main form shown, a test dialog service giving the file. The import log and the entries
/// warnings are WPF windows, which Mono can't open: a job that ends with its log throws there,
/// after the competition has been changed and the tab refreshed.
/// </summary>
public class ImportServiceTests : IDisposable
{
    /// <summary>
    /// Test dialog service: file dialogs take paths from its Files queue, and shown messages and
    /// errors are recorded.
    /// </summary>
    private readonly Dialogs dialogs = new();
    private readonly ProgramServices services;
    private readonly DataContext context;
    private readonly MainForm form;
    private readonly ImportService import;
    private readonly Club club = new("PKB", "Plavecký klub Brno", null, null, null, null);

    public ImportServiceTests()
    {
        // The services are built around the test dialogs, so the jobs ask it for their files.
        this.services = new ProgramServices(this.dialogs);
        this.context = Resolve<DataContext>();
        this.context.Clubs.Add(this.club);
        // The form is shown before the jobs run, so they have a main form and tab to refresh.
        this.form = this.services.Show();
        this.import = this.services.GetRequiredService<ImportService>();
    }

    public void Dispose()
    {
        this.form.Dispose();
        this.services.Dispose();
    }

    [Fact]
    public void EntriesFromACsvFileAreAddedAndTheBadLinesLeftOut()
    {
        var evt = AddEvent(this.context, "100", this.club, LimitType.NoLimit, 0);
        // Five header lines, then two entries; the second has an unreadable birth year and is left
        // out.
        this.dialogs.Files.Enqueue(this.File(".csv",
            "Velká cena Brna", "PK Brno", "50", "18.05.2024", "PKB",
            "nováková;Eva;2008;Z;1;100 K;1:05,30;12.04.2024;Brno;080512",
            "Malý;Petr;20x8;M;1;100 K;01:10,00;12.04.2024;Brno;080513"));

        this.AssertLogCannotOpen(() => this.import.ImportEntriesAsync());

        var entry = Assert.IsType<EntryIndividual>(Assert.Single(evt.GetEntries()));
        // The lower-case surname is stored capitalised, and 1:05,30 becomes 65.3 s.
        Assert.Equal(("Nováková", 65.3m), (entry.Competitor.LastName, entry.EntryTime.Time));
        // The bad line creates no competitor either.
        Assert.Single(this.context.Competitors);
    }

    [Fact]
    public void EntriesFromALenexFileGoThroughTheLenexImporter()
    {
        AddEvent(this.context, "100", this.club, LimitType.NoLimit, 0, 65.10m);
        // The Lenex file is written from the current competition before its entries, competitors
        // and clubs are cleared, so the import has to recreate them; the event stays.
        var path = this.File(".lef");
        new LenexExporter(true, true, false, Resolve<Settings>(), this.context, this.services.GetRequiredService<LicenseManager>()).Export(path);
        this.context.IndividualEntries.Clear();
        this.context.Competitors.Clear();
        this.context.Clubs.Clear();
        this.dialogs.Files.Enqueue(path);

        this.AssertLogCannotOpen(() => this.import.ImportEntriesAsync());

        Assert.Equal(("PKB", 65.10m), (this.context.IndividualEntries.Single().Competitor.Club.ShortName, this.context.IndividualEntries.Single().EntryTime.Time));
    }

    [Fact]
    public void DeregistrationsWithdrawTheirEntries()
    {
        // Matches the first line of the deregistration file below.
        this.context.Competition.OnlineId = "2024-17";
        var evt = AddEvent(this.context, "100", this.club, LimitType.NoLimit, 0, 61m, 62m);
        // The competitor is named in lower case; the 61 s entry is the one withdrawn, so the match
        // ignores case.
        this.dialogs.Files.Enqueue(this.File(".csv", "2024-17", "Velká cena Brna", "Brno", "18.05.2024", ";plavec1;jan;2008;PKB;M;1;100 K;15.05.2024"));

        this.AssertLogCannotOpen(() => this.import.ImportDeregistrationsAsync());

        Assert.Equal(new[] { true, false }, evt.GetEntries().OrderBy(e => e.EntryTime.Time).Select(e => e.Withdrawn));
    }

    [Fact]
    public void ACompetitionIsCreatedFromAResultsFileInPlaceOfTheOpenOne()
    {
        AddEvent(this.context, "200", this.club, LimitType.NoLimit, 0, 130m);
        // The main form's path is private, so it is read and set by reflection.
        var path = typeof(MainForm).GetProperty("CurrentCompetitionPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        // A path is set so the failed import can be seen to clear it.
        path.SetValue(this.form, "velka-cena.cxt");
        // A file the reader refuses leaves the cleared competition, with no file to save over.
        this.dialogs.Files.Enqueue(this.File(".csv", "2024-17", "Velká cena Brna", "květen", "Brno", "50", "18.05.2024", "R"));
        // The date line holds a month word, which the reader refuses.
        ProgramServices.Run(() => this.import.ImportCompetition());
        Assert.Equal(("Závod se nepodařilo vytvořit z výsledků.", "", 0), (Assert.Single(this.dialogs.Messages), path.GetValue(this.form), this.context.Events.Count));
        // Errors from the failed run are dropped, so the final check covers only the second
        // import.
        this.dialogs.Errors.Clear();

        // The same header with a readable date, and one individual result.
        this.dialogs.Files.Enqueue(this.File(".csv",
            "2024-17", "Velká cena Brna", "18.05.2024", "Brno", "50", "18.05.2024", "R",
            "1;100K;0;novák;Petr;2005;M;SKP;00:58,20;0;2;8;18.05.2024;00:28,00;;;;;;;;"));

        ProgramServices.Run(() => this.import.ImportCompetition());

        Assert.Equal(("Velká cena Brna", 1, "100"), (this.context.Competition.Title, this.context.Events.Count, this.context.Events[0].Distance.Name));
        Assert.Equal(("SKP", 58.2m), (this.context.Clubs.Single().ShortName, this.context.IndividualEntries.Single().FinalTime.Time));
        // The competition made from results is not remembered as the last one opened.
        Assert.Equal("", Resolve<Settings>().App.LastCompetitionPath);
        Assert.Empty(this.dialogs.Errors);
    }

    [Fact]
    public void TheScheduleAddsItsEventsAndSessions()
    {
        // A header line, then one comma-separated row giving an event and its session.
        this.dialogs.Files.Enqueue(this.File(".csv",
            "hlavička",
            "x,x,1,100K,100,,,,0,0,1,0,,,,2024-18-5,8:00,9:30,0,1,Sobota dopoledne"));

        // Called directly, since this job is not a task.
        this.import.ImportSchedule();

        Assert.Equal(("Sobota dopoledne", 1, "100"), (this.context.Sessions.Single().Name, this.context.Events.Single().EventNumber, this.context.Events[0].Distance.Name));
        Assert.Empty(this.dialogs.Errors);
    }

    [Fact]
    public void AMalformedEntriesFileIsReportedAndNothingImported()
    {
        AddEvent(this.context, "100", this.club, LimitType.NoLimit, 0);
        // The fourth line holds a month word where a date stands.
        this.dialogs.Files.Enqueue(this.File(".csv", "Velká cena Brna", "PK Brno", "50", "květen", "PKB", "Nováková;Eva;2008;Z;1;100 K;1:05,30;12.04.2024;Brno;080512"));

        ProgramServices.Run(() => this.import.ImportEntriesAsync());

        Assert.Equal("Přihlášky se nepodařilo načíst ze souboru.", Assert.Single(this.dialogs.Messages));
        // The parse failure is passed to the dialog service as a FormatException, and no entry is
        // kept.
        Assert.IsType<FormatException>(Assert.Single(this.dialogs.Errors));
        Assert.Empty(this.context.IndividualEntries);
    }

    private string File(string extension, params string[] lines)
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        // The default encoding keeps the Czech letters intact when the import reads the file.
        System.IO.File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n", this.context.DefaultEncoding);
        return path;
    }

    /// <summary>
    /// The job runs to its log, which Mono can't open; nothing before it went wrong.
    /// </summary>
    private void AssertLogCannotOpen(Func<Task> job)
    {
        // The failure is matched by the WPF assembly named in its message, not by its type.
        var error = Assert.ThrowsAny<Exception>(() => ProgramServices.Run(job));
        Assert.Contains("PresentationFramework", error.Message);
        // No earlier step reported an error to the dialog service.
        Assert.Empty(this.dialogs.Errors);
    }
}
