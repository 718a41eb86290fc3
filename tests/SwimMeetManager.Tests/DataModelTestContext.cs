using DataModel;
using DataModel.Data;
using DataModel.Localizations;
using DataModel.Serialization.Competition;
using DataModel.Serialization.Competition.Data;
using DataModel.RalteVik;
using DataModel.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Kiota.Abstractions.Authentication;
using Microsoft.Kiota.Http.HttpClientLibrary;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Core.Services;
using Xunit;

// The data model reaches its context and settings through the static Repository, and its
// extensions cache what they resolve, so tests that set up the Repository must not run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SwimMeetManager.Tests;

/// <summary>
/// One container for the data model tests, registered as the program registers these classes,
/// with its configuration in a temporary folder. The DataContext is shared by every test, because
/// the model's extensions keep the first one they resolve; Start clears it.
/// </summary>
public static class DataModelTestContext
{
    public static ServiceProvider Provider { get; } = new ServiceCollection()
        .AddSingleton<DataContext>()
        .AddSingleton(new AppDataPath { Path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) })
        .AddSingleton<ConfigurationService>()
        .AddSingleton<ApplicationDirectory>()
        .AddSingleton<Settings>()
        .AddSingleton<FinaPointsService>()
        .AddSingleton<ILocalizationManager, LocalizationManager>()
        .AddSingleton<IServiceLogger, NoLogger>()
        .AddSingleton<ResultsManager>()
        .AddSingleton<ClubPointsManager>()
        .AddSingleton<IndividualPointsManager>()
        // The licence is never initialised here, so the program stays the demo version.
        .AddSingleton(new RalteVikClient(new HttpClientRequestAdapter(new AnonymousAuthenticationProvider())))
        .AddSingleton<LicenseManager>()
        .AddSingleton<TempFileService>()
        .AddSingleton<IDialogService, FailingDialogService>()
        .BuildServiceProvider();

    /// <summary>
    /// An empty competition in a 50 m pool with six lanes, and the settings with their points
    /// table loaded.
    /// </summary>
    public static DataContext Start()
    {
        Repository.Initialize(Provider);
        Resolve<Settings>().RefreshCache(Resolve<FinaPointsService>());
        var context = Resolve<DataContext>();
        context.Clear();
        context.Competition.PoolLength = 50;
        context.Competition.Lines = 6;
        context.Competition.FirstLine = 1;
        context.Competition.CompetitionType = CompetitionType.Fina;
        return context;
    }

    public static T Resolve<T>() => Provider.GetRequiredService<T>();

    /// <summary>
    /// The competition file serializer as the program's container builds it, from the mapper and
    /// initializer.
    /// </summary>
    public static CompetitionSerializer Serializer()
    {
        var mapper = ActivatorUtilities.CreateInstance<CompetitionMapper>(Provider);
        var initializer = ActivatorUtilities.CreateInstance<CompetitionInitializer>(Provider, mapper);
        var dataMapper = ActivatorUtilities.CreateInstance<CompetitionDataMapper>(Provider);
        return ActivatorUtilities.CreateInstance<CompetitionSerializer>(Provider, dataMapper, initializer);
    }

    /// <summary>
    /// A men's event in a new session, with one competitor and entry per time, in seconds.
    /// </summary>
    public static Event AddEvent(DataContext context, string distance, Club club, LimitType limitType, decimal limitValue, params decimal[] entryTimes)
    {
        var settings = Resolve<Settings>();
        var session = new Session(context.Sessions.Count + 1, "Sobota", DateTime.Today, new Time(9, 0), new Time(9, 45), new Time(10, 0), string.Empty);
        context.Sessions.Add(session);
        var evt = new Event($"{distance} VZ", context.Events.Count + 1, [], Seeding.Normal, EventType.Heat, null,
            settings.Distances.TryFindByName(distance), settings.Strokes.TryFindByShortName("VZ"), Gender.Male, limitType, limitValue)
        {
            Session = session
        };
        context.Events.Add(evt);
        foreach (var time in entryTimes)
        {
            var competitor = new Competitor("Jan", $"Plavec{context.Competitors.Count + 1}", null, Gender.Male, 2008, null) { Club = club };
            context.Competitors.Add(competitor);
            context.IndividualEntries.Add(new EntryIndividual(new TimePeriod(time), evt, false, competitor));
        }

        return evt;
    }

    /// <summary>
    /// Turns an error the code would show the user into a failed test.
    /// </summary>
    private class FailingDialogService : IDialogService
    {
        public void ShowInfo(FormattableString message) { }
        public void ShowWarning(FormattableString message) { }
        public void ShowError(FormattableString message) => throw new InvalidOperationException(message.ToString());
        public void ShowError(Exception ex, string message = null) => throw new InvalidOperationException(message, ex);
        public bool? ShowQuestion(FormattableString message) => throw new NotSupportedException(message.ToString());
        public string ShowOpenFile(params FileFilter[] filters) => throw new NotSupportedException();
        public string[] ShowOpenFiles(params FileFilter[] filters) => throw new NotSupportedException();
        public string ShowSaveFile(params FileFilter[] filters) => throw new NotSupportedException();
        public string ShowSaveFile(string fileName, params FileFilter[] filters) => throw new NotSupportedException();
        public string ShowOpenDirectory(string selectedPath = null) => throw new NotSupportedException();
    }

    private class NoLogger : IServiceLogger
    {
        public string ProductVersion => "test";
        public string SystemVersion => "test";
        public Task LogInfoAsync(string message) => Task.CompletedTask;
        public Task LogWarningAsync(string message) => Task.CompletedTask;
        public Task LogErrorAsync(Exception ex) => Task.CompletedTask;
        public Task LogErrorAsync(string message) => Task.CompletedTask;
    }
}
