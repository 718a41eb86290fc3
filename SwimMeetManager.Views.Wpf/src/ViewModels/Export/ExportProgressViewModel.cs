/*
 * Runs an Excel export and shows its progress as two levels: tables overall and rows within the
 * current table. StartExportAsync needs Exporter to be set. It passes a cancellation token and a
 * progress sink to the exporter, maps each progress report onto the bound properties, and closes
 * the view once the export task completes. Closing the window before a Finished report arrives is
 * refused and requests cancellation instead.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using SwimMeetManager.Core.Models.Export;
using SwimMeetManager.Core.Services;

namespace SwimMeetManager.Views.Wpf.ViewModels.Export;

public class ExportProgressViewModel : ViewModelBase
{
    /// <summary>
    /// One token source serves the whole lifetime of the view model, so after a cancellation the
    /// same instance cannot start a fresh export.
    /// </summary>
    private readonly CancellationTokenSource tokenSource;
    private readonly CancellationToken cancellationToken;
    private bool finished;

    public ExportProgressViewModel()
    {
        tokenSource = new CancellationTokenSource();
        cancellationToken = tokenSource.Token;
    }

    public IExcelExport Exporter { get; set; }

    public string ExportTitle
    {
        get => GetValue<string>(() => ExportTitle);
        set => SetValue(() => ExportTitle, value);
    }

    public string TableName
    {
        get => GetValue<string>(() => TableName);
        set => SetValue(() => TableName, value);
    }

    public int ProgressPrimaryMaximum
    {
        get => GetValue<int>(() => ProgressPrimaryMaximum);
        set => SetValue(() => ProgressPrimaryMaximum, value);
    }

    public int ProgressSecondaryMaximum
    {
        get => GetValue<int>(() => ProgressSecondaryMaximum);
        set => SetValue(() => ProgressSecondaryMaximum, value);
    }

    public int ProgressPrimary
    {
        get => GetValue<int>(() => ProgressPrimary);
        set => SetValue(() => ProgressPrimary, value);
    }

    public int ProgressSecondary
    {
        get => GetValue<int>(() => ProgressSecondary);
        set => SetValue(() => ProgressSecondary, value);
    }

    public async Task StartExportAsync()
    {
        // Progress<T> raises ProgressChanged on the context where it was created. When this runs
        // on the UI thread, the handler can set bound properties directly.
        var progress = new Progress<ExportProgress>();
        progress.ProgressChanged += OnProgressChanged;

        await Exporter.ExportAsync(cancellationToken, progress);

        Close();
    }

    /// <summary>
    /// While finished is false, the close is vetoed and cancellation is signalled. The window then
    /// stays open until the exporter stops and Close runs after the await.
    /// </summary>
    public void OnClosing(CancelEventArgs e)
    {
        e.Cancel = !finished;
        if (!finished) tokenSource.Cancel();
    }

    private void OnProgressChanged(object sender, ExportProgress e)
    {
        switch (e.ProgressType)
        {
            case ExportProgressType.MaximumPrimaryValue:
                ProgressPrimaryMaximum = e.Value;
                break;
            case ExportProgressType.Finished:
                finished = true;
                break;
            case ExportProgressType.StartTable:
                // Out-of-range table numbers are ignored. With a maximum of 5, a StartTable value
                // of 7 leaves ProgressPrimary unchanged but still updates TableName and resets the
                // row bar.
                if (e.Value <= ProgressPrimaryMaximum) ProgressPrimary = e.Value;
                TableName = e.Name;
                ProgressSecondary = 0;
                break;
            case ExportProgressType.StartTableValues:
                // The row bar is reset before its new maximum is set, so it never shows a stale
                // count against the new table's size.
                ProgressSecondary = 0;
                ProgressSecondaryMaximum = e.Value;
                break;
            case ExportProgressType.StartRow:
                // Row numbers above the current table's maximum are dropped, which keeps the
                // secondary bar within its range.
                if (e.Value <= ProgressSecondaryMaximum) ProgressSecondary = e.Value;
                break;
        }
    }
}
