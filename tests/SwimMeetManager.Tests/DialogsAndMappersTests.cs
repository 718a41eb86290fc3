/*
 * Drives the program's dialog mappers, its demo-limit check and two background services against
 * the shared test container, checking what the user would see and what gets stored. Most mapper
 * tests map a model or the settings into a view model, change the view model as the dialog would
 * and map it back. Settings is a singleton shared by all tests, so several tests put back what
 * they changed at their end. The export and backup services run on a prepared competition, are
 * polled until their file appears, and their output is then read back.
 */
using System.Xml.Linq;
using DataModel;
using DataModel.Extensions;
using DataModel.Localizations;
using DataModel.Services;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Forms;
using SwimMeetManager.Mappers;
using SwimMeetManager.Mappers.Other;
using SwimMeetManager.Services;
using SwimMeetManager.Services.Export;
using SwimMeetManager.Views.Wpf.Models;
using SwimMeetManager.Views.Wpf.ViewModels;
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;

namespace SwimMeetManager.Tests;

/// <summary>
/// The dialogs' mappers between the competition or the settings and the dialogs' view models, the
/// demo limit of the edit dialogs, the automatic backups and the automatic XML export. Mappers
/// whose view models hold WPF collection views (events, relays, points rankings, records) can't
/// run under Mono.
/// </summary>
public class DialogsAndMappersTests
{
    /// <summary>
    /// AddEvent gives its competitors the club passed in, so tests create it with this first.
    /// </summary>
    private static Club AddClub(DataContext context)
    {
        var club = new Club("PKB", "Plavecký klub Brno", "Brno", null, null, null);
        context.Clubs.Add(club);
        return club;
    }

    [Fact]
    public void ScheduleDialogsMapASessionAndAPauseBothWays()
    {
        var context = Start();
        // Every field the schedule dialog edits is set, so the round trip below checks each of
        // them.
        var session = new Session(1, "Sobota dopoledne", new DateTime(2024, 5, 18), new Time(8, 0), new Time(8, 45), new Time(9, 5), "Rozplavání") { BlockName = "A" };
        context.Sessions.Add(session);

        var mapper = new SessionMapper();
        // With null as the target, MapToModel builds the copy from the view model alone.
        var copy = mapper.MapToModel(null, mapper.MapToViewModel(session, new SessionViewModel()));
        Assert.Equal((session.Name, session.Date, session.WarmUpBegin.TimeValue, session.WarmUpEnd.TimeValue, session.SessionBegin.TimeValue, session.Note, session.BlockName),
            (copy.Name, copy.Date, copy.WarmUpBegin.TimeValue, copy.WarmUpEnd.TimeValue, copy.SessionBegin.TimeValue, copy.Note, copy.BlockName));
        // A new session follows the last one.
        Assert.Equal(2, mapper.MapToViewModel(null, new SessionViewModel()).SessionNumber);

        var pause = new PauseMapper(session).MapToModel(null, new PauseViewModel { Name = "Nástup", Duration = 15 });
        Assert.True(pause.EventNumber < 0);
        Assert.Equal(("Nástup", 15, session), (pause.Name, pause.Duration, pause.Session));
        var pauseModel = new PauseMapper(session).MapToViewModel(pause, new PauseViewModel());
        // Mapping back gives the view model a session with the same Id.
        Assert.Equal(session.Id, pauseModel.Session.Id);
    }

    [Fact]
    public void EntryDialogsMapACompetitorAndAnEntryBothWays()
    {
        var context = Start();
        var club = AddClub(context);
        // One entry of 65.47 s in a men's event; a women's event of the same distance and stroke
        // is added next, one this competitor can't enter.
        var evt = AddEvent(context, "100", club, LimitType.NoLimit, 0, 65.47m);
        var entry = context.IndividualEntries.Single();
        entry.LateEntry = true;
        var competitor = entry.Competitor;
        competitor.RegistrationId = "123456";
        var women = new Event("100 VZ ženy", 2, [], Seeding.Normal, EventType.Heat, null, evt.Distance, evt.Stroke, Gender.Female, LimitType.NoLimit, 0) { Session = evt.Session };
        context.Events.Add(women);

        var competitorMapper = new CompetitorMapper(club);
        var competitorModel = competitorMapper.MapToViewModel(competitor, new CompetitorViewModel());
        Assert.Equal(CompetitorViewModel.GenderType.Male, competitorModel.Gender);
        // With null as the target the mapper builds a new competitor and gives it the club it was
        // made with.
        var competitorCopy = competitorMapper.MapToModel(null, competitorModel);
        Assert.Equal((competitor.FirstName, competitor.LastName, competitor.Gender, competitor.BirthYear, competitor.RegistrationId, club),
            (competitorCopy.FirstName, competitorCopy.LastName, competitorCopy.Gender, competitorCopy.BirthYear, competitorCopy.RegistrationId, competitorCopy.Club));

        // Editing an entry keeps its event; the events the competitor may enter are bold.
        var entryModel = new EntryMapper(competitor, false).MapToViewModel(entry, new EntryViewModel());
        Assert.False(entryModel.Enabled);
        // 65.47 s is shown as 01:05:47: one minute, five seconds and 47 hundredths.
        Assert.Equal((evt.EventNumber, "01:05:47"), (entryModel.EventNumber, entryModel.SwimTime.ToString()));
        // For this male competitor the men's event is bold and the women's event normal.
        Assert.Equal(["Bold", "Normal"], entryModel.Events.Select(e => e.FontWeight));
        // SwimTime(1, 3, 10) is 60 + 3 + 0.10 = 63.10 s, the entry time expected after mapping
        // back.
        entryModel.SwimTime = new SwimTime(1, 3, 10);
        var entryCopy = new EntryMapper(competitor, true).MapToModel(null, entryModel);
        Assert.Equal((evt, competitor, 63.10m, true), (entryCopy.Event, entryCopy.Competitor, entryCopy.EntryTime.Time, entryCopy.LateEntry));
    }

    [Fact]
    public void SettingsDialogMapsTheSettingsBothWays()
    {
        Start();
        var settings = Resolve<Settings>();
        // Interval 10 and count 5 turn on both backup and recycling in the dialog; AlwaysAsk turns
        // on the update check.
        settings.App.BackupInterval = 10;
        settings.App.BackupCount = 5;
        settings.App.UpdateOption = UpdateOption.AlwaysAsk;
        // Left empty so the assertion below shows the view model gets a records address anyway.
        settings.App.OnlineRecordsUrl = string.Empty;
        var mapper = new SettingsMapper();

        var model = new SettingsViewModel();
        mapper.MapFromSettings(model, settings, "závod.cxt");
        Assert.True(model.IsBackupEnabled && model.IsRecycleEnabled && model.UpdateEnabled);
        Assert.Equal(5, model.RecycleCount);
        Assert.False(string.IsNullOrEmpty(model.RecordsUrl));

        // Turning backups off stores no interval and no count; no update check stores Never.
        model.IsBackupEnabled = false;
        model.UpdateEnabled = false;
        mapper.MapToSettings(model, settings);
        Assert.Equal((0, 0, UpdateOption.Never), (settings.App.BackupInterval, settings.App.BackupCount, settings.App.UpdateOption));
        // The records address the dialog filled in is written back.
        Assert.Equal(model.RecordsUrl, settings.App.OnlineRecordsUrl);
    }

    [Fact]
    public void DistancesStrokesAndDisqualificationsAreSavedWithTheSettings()
    {
        Start();
        var settings = Resolve<Settings>();
        // Counted first, so after reloading the test can see that no system distance was lost or
        // added.
        var systemCount = settings.Distances.Count(d => d.IsSystemObject);

        var distancesMapper = new DistancesMapper(settings);
        var distances = new DistancesViewModel();
        distancesMapper.Map(distances);
        distances.Distances.Add(new DistanceItemViewModel { Name = "4x25", Length = 100, SplitLength = 25, SectionCount = 4 });
        // User distances are replaced with the dialog's non-system items, as the dialog saves
        // them.
        settings.Distances.RemoveWhere(x => !x.IsSystemObject);
        settings.Distances.AddRange(distances.Distances.Where(x => !x.IsSystem).Select(distancesMapper.MapFromViewModelItem));

        var strokesMapper = new StrokesMapper();
        var strokes = new StrokesViewModel();
        strokesMapper.MapToViewModel(strokes);
        strokes.Strokes.Add(new StrokeItemViewModel { Name = "Ploutve", ShortName = "PL", CstvShortName = "F" });
        strokesMapper.MapFromViewModel(strokes);
        // Kept to show that editing this stroke again updates this object rather than replacing
        // it.
        var fins = settings.Strokes.TryFindByShortName("PL");

        // A stroke the dialog edits again stays the same object, so events keep it.
        strokes = new StrokesViewModel();
        strokesMapper.MapToViewModel(strokes);
        strokes.Strokes.Single(s => s.ShortName == "PL").Name = "Ploutvové plavání";
        strokesMapper.MapFromViewModel(strokes);
        Assert.Same(fins, settings.Strokes.TryFindByShortName("PL"));
        Assert.Equal("Ploutvové plavání", fins.Name);

        var disqualificationsMapper = new DisqualificationsMapper(settings);
        var disqualifications = new DisqualificationsViewModel();
        // Mapped for editing here; the reload below passes false and reports CanEdit false.
        disqualificationsMapper.MapToViewModel(disqualifications, true);
        disqualifications.Disqualifications.Add(new DisqualificationItemViewModel { Rule = "SW 7.4", Reason = "Nesoučasný dohmat" });
        disqualificationsMapper.MapToSettings(disqualifications);
        settings.Save();

        // The assertions after RefreshCache check what survived Save.
        settings.RefreshCache(Resolve<FinaPointsService>());
        Assert.Equal(systemCount, settings.Distances.Count(d => d.IsSystemObject));
        Assert.Equal(4, settings.Distances.TryFindByName("4x25").SectionCount);
        Assert.Equal("Ploutvové plavání", settings.Strokes.TryFindByShortName("PL").Name);
        var reloaded = new DisqualificationsViewModel();
        disqualificationsMapper.MapToViewModel(reloaded, false);
        Assert.False(reloaded.CanEdit);
        Assert.Contains(reloaded.Disqualifications, d => d.Rule == "SW 7.4" && d.Reason == "Nesoučasný dohmat");

        // The added distance, stroke and disqualification are removed and saved again, as later
        // tests share these settings.
        settings.Distances.RemoveWhere(x => !x.IsSystemObject);
        settings.Strokes.RemoveWhere(x => !x.IsSystemObject);
        settings.Disqualifications.Clear();
        settings.Save();
    }

    [Fact]
    public async Task PointsDialogsCountWithTheChosenTables()
    {
        var context = Start();
        var settings = Resolve<Settings>();
        var tables = await Resolve<FinaPointsService>().LoadFinaPointsAsync();
        var mapper = new PointsSelectionMapper(context.Competition);
        var selection = new PointsSelectionViewModel();
        mapper.MapToViewModel(tables, settings, selection);
        Assert.Equal(settings.FinaPoints.Name, selection.SelectedPointsTable);

        // An empty FinaPoints, so the assertion shows the mapper puts the selected table into both
        // the settings and the competition.
        settings.FinaPoints = new FinaPoints();
        mapper.MapFromViewModel(tables, settings, selection);
        Assert.Equal((selection.SelectedPointsTable, selection.SelectedPointsTable), (settings.FinaPoints.Name, context.Competition.FinaPointsName));

        // Masters points: 1000 * (base time / time)^3 with the base time of the swimmer's age, from
        // the table shipped beside the program (46.86 for 100 m freestyle, men, from 25 years).
        Assert.Single(settings.MastersPoints);
        settings.App.MastersPoints = 0;
        var masters = new MastersPointsCalculatorViewModel();
        new MastersPointsCalculatorMapper().MapToViewModel(masters);
        var distance = settings.Distances.TryFindByName("100");
        var stroke = settings.Strokes.TryFindByShortName("VZ");
        // 46.86 / 52.00 = 0.9012, cubed 0.7318, times 1000 gives 731.8 for a swimmer of 42,
        // checked to one decimal place.
        Assert.Equal(731.8, masters.CalculatePointsFunc("00:52,00", stroke.Id, distance.Id, (int)Gender.Male, DateTime.Today.Year - 42, 50), 1);
        // A swimmer of 20, younger than the 25 years that base time starts at, is expected to
        // score 0.
        Assert.Equal(0d, masters.CalculatePointsFunc("00:52,00", stroke.Id, distance.Id, (int)Gender.Male, DateTime.Today.Year - 20, 50));
    }

    /// <summary>
    /// The add methods open their WPF dialog in the same method body, which Mono can't compile, so
    /// the check each of them runs first is called as AddCompetitor calls it.
    /// </summary>
    [Fact]
    public void DemoVersionStopsAddingAtItsLimit()
    {
        var context = Start();
        // Nineteen competitors, one short of the limit of 20 the check is given.
        AddEvent(context, "100", AddClub(context), LimitType.NoLimit, 0, Enumerable.Repeat(70m, 19).ToArray());
        var dialogService = new Dialogs();
        var dialogs = new EditDialogs(dialogService, context, Resolve<LicenseManager>(), new CategoryMapper(), new ClubMapper());
        var checkDemoVersion = typeof(EditDialogs).GetMethod("CheckDemoVersion", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        // The argument is the condition AddCompetitor passes; the result tells whether adding
        // stops.
        bool AddCompetitorStops() => (bool)checkDemoVersion.Invoke(dialogs, [context.Competitors.Count >= 20]);

        Assert.True(dialogs.IsDemoVersion);
        // With 19 < 20 adding goes on and no message is shown.
        Assert.False(AddCompetitorStops());
        Assert.Empty(dialogService.Messages);

        context.Competitors.Add(new Competitor("Jan", "Novák", null, Gender.Male, 2008, null) { Club = context.Clubs[0] });
        // The twentieth competitor reaches the limit: the check stops adding and shows one
        // message.
        Assert.True(AddCompetitorStops());
        Assert.Equal(["Dosažen limit pro demo verzi."], dialogService.Messages);
    }

    [Fact]
    public async Task ResultChangeWritesTheXmlExport()
    {
        var context = Start();
        var settings = Resolve<Settings>();
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
        settings.App.AutoXmlExportSettings = new() { Enabled = true, FilePath = path };
        context.Competition.Title = "Velká cena Brna";
        var evt = AddEvent(context, "100", AddClub(context), LimitType.NoLimit, 0, 61.2m, 64.5m);
        // Seeded first, so the exported XML has an Event with a Heat of Entry elements.
        await evt.Seed(Seeding.Normal, Resolve<ILocalizationManager>(), Resolve<IServiceLogger>());

        // The export is handed to the context of the thread that records the result.
        var recordingThread = new RecordingContext();
        using (new AutoXmlExportService(context, settings))
        {
            var entry = evt.GetEntries().First();
            var previous = SynchronizationContext.Current;
            // While the recording context is current, the result change's export goes through its
            // Send; the previous context is put back straight after.
            SynchronizationContext.SetSynchronizationContext(recordingThread);
            entry.FinalTime = new TimePeriod(60.15m);
            SynchronizationContext.SetSynchronizationContext(previous);
            // Polls up to 100 times at 100 ms, about ten seconds, for the export file.
            for (var i = 0; i < 100 && !File.Exists(path); i++)
                await Task.Delay(100);
        }

        // Export turned off again for the tests that follow.
        settings.App.AutoXmlExportSettings = new();
        var competition = XDocument.Load(path).Root;
        File.Delete(path);
        Assert.Equal("Velká cena Brna", (string)competition.Attribute("Title"));
        var entries = competition.Element("Event").Element("Heat").Elements("Entry").ToList();
        Assert.Equal(2, entries.Count);
        // 60.15 s is written as 01:00,15, and the club by its short name.
        Assert.Contains(entries, e => (string)e.Attribute("FinalTime") == "01:00,15" && (string)e.Attribute("Club") == "PKB");
        // One result change, one Send.
        Assert.Equal(1, recordingThread.Sends);
    }

    private class RecordingContext : SynchronizationContext
    {
        public int Sends { get; private set; }

        public override void Send(SendOrPostCallback callback, object state)
        {
            // Counts the call, then runs the callback on the calling thread through the base
            // class.
            this.Sends++;
            base.Send(callback, state);
        }
    }

    [Fact]
    public async Task AutoBackupTakesABackupOnItsTimerListsItAndReadsItBack()
    {
        var context = Start();
        var settings = Resolve<Settings>();
        context.Competition.Title = "Velká cena Brna";
        context.Competition.DateSince = new DateTime(2024, 5, 18);
        AddEvent(context, "100", AddClub(context), LimitType.NoLimit, 0, 61.2m, 64.5m);
        // A separate data folder, so the backups listed are only this test's.
        var appDataPath = new AppDataPath { Path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) };
        var serializer = Serializer();

        // An older backup beyond the kept count is recycled.
        var folder = Directory.CreateDirectory(Path.Combine(appDataPath.Path, "Backups")).FullName;
        var old = Path.Combine(folder, "old.cxt");
        serializer.Serialize(old);
        // Dated a day back, so it is the oldest backup and the one to recycle.
        File.SetLastWriteTime(old, DateTime.Now.AddDays(-1));

        settings.App.BackupInterval = 1;
        // Interval 1 and count 1: the timer takes a new backup and only one is kept.
        settings.App.BackupCount = 1;
        using (var service = new AutoBackupService(context, settings, serializer, appDataPath))
        {
            service.SetAutoBackup();
            var backups = await service.GetBackupsList();
            // Rechecks once a second, up to 90 times, until the list holds a file other than
            // old.cxt.
            for (var i = 0; i < 90 && backups.All(b => b.BackupPath == old); i++)
            {
                await Task.Delay(1000);
                backups = await service.GetBackupsList();
            }

            var backup = Assert.Single(backups);
            // The single backup left is the new one, so old.cxt was recycled.
            Assert.NotEqual(old, backup.BackupPath);
            Assert.Equal(("Velká cena Brna", new DateTime(2024, 5, 18)), (backup.CompetitionName, backup.CompetitionDate));

            // Start clears the shared context, so the title and entries below can only come from
            // the backup file.
            Start();
            serializer.Deserialize(backup.BackupPath);
            Assert.Equal("Velká cena Brna", context.Competition.Title);
            Assert.Equal(2, context.IndividualEntries.Count);
        }

        // Backups turned off again in the shared settings.
        settings.App.BackupInterval = settings.App.BackupCount = 0;
    }
}
