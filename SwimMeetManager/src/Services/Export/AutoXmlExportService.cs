using DataModel;
using DataModel.Configuration;
using DataModel.Stream.Export;
using Timer = System.Threading.Timer;

namespace SwimMeetManager.Services.Export;

public class AutoXmlExportService : IDisposable
{
    /// <summary>
    /// Each finish change restarts the wait, so the export runs 3 s after the last change in a
    /// burst, not once per change.
    /// </summary>
    private const int DebounceMilliseconds = 3000;

    private readonly DataContext context;
    private readonly Settings settings;
    private readonly Timer debounceTimer;
    private SynchronizationContext synchronizationContext = new();
    private bool disposed;

    public AutoXmlExportService(DataContext context, Settings settings)
    {
        this.context = context;
        this.settings = settings;
        // The timer starts stopped and only runs when ScheduleExport arms it.
        this.debounceTimer = new Timer(OnDebounceElapsed, null, Timeout.Infinite, Timeout.Infinite);

        this.context.EntryFinishedChanged += OnEntryFinishedChanged;
    }

    public void ScheduleExport()
    {
        var exportSettings = settings.App.AutoXmlExportSettings;
        if (exportSettings is not { Enabled: true } || string.IsNullOrWhiteSpace(exportSettings.FilePath))
        {
            return;
        }

        // The export runs on the thread that records the results (the UI thread), so it never reads
        // the data context while that thread changes it.
        synchronizationContext = SynchronizationContext.Current ?? new SynchronizationContext();
        // Calling Change again while a wait is pending replaces that wait, which gives the
        // debounce.
        debounceTimer.Change(DebounceMilliseconds, Timeout.Infinite);
    }

    public void Dispose()
    {
        if (disposed)
        {
            return;
        }

        disposed = true;
        // Unsubscribing before disposing the timer stops later events from rearming a disposed
        // timer.
        context.EntryFinishedChanged -= OnEntryFinishedChanged;
        debounceTimer.Dispose();
    }

    private void OnEntryFinishedChanged(object? sender, EntryBase e)
    {
        ScheduleExport();
    }

    /// <summary>
    /// This runs on a thread-pool thread and hands the export to the recording thread; settings
    /// are checked again because export may have been turned off or the path cleared during the
    /// wait.
    /// </summary>
    private void OnDebounceElapsed(object? state)
    {
        var exportSettings = settings.App.AutoXmlExportSettings;
        if (exportSettings is not { Enabled: true } || string.IsNullOrWhiteSpace(exportSettings.FilePath))
        {
            return;
        }

        try
        {
            var exporter = new CompetitionXmlExporter(context, settings);
            synchronizationContext.Send(_ => exporter.Export(exportSettings.FilePath), null);
        }
        catch (Exception)
        {
            // Auto export is best-effort and should not interrupt timer interactions.
        }
    }
}
