/*
 * Drives the update flow: fetching update data for the current version, fetching release notes
 * when a newer version exists, showing them in a modal dialog, and downloading the updater behind
 * a cancellable progress window. Each step's result feeds the next: VersionUpdateData goes to
 * GetReleaseNotesAsync and DownloadUpdateAsync, and UpdateData goes to ShowReleaseNotesForm. A
 * successful download stores the file path in UpdateFileLocation.
 */
using DataModel;
using DataModel.Services;
using DataModel.RalteVik;
using DataModel.RalteVik.Api.ReleaseNotes.Get;
using DataModel.RalteVik.Api.Update.GetUpdator;
using DataModel.RalteVik.Models;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Forms;
using SwimMeetManager.Views.Wpf.Views.Other;

namespace SwimMeetManager.Services;

public class UpdateService
{
    private readonly IDialogService dialogService;
    private readonly Settings settings;
    private readonly LicenseManager licenseManager;
    private readonly RalteVikClient client;

    public SystemVersionInfo SystemVersionInfo { get; }

    /// <summary>
    /// Stays empty until a download finishes with an existing file.
    /// </summary>
    public string UpdateFileLocation { get; private set; } = string.Empty;

    public UpdateService(SystemVersionInfo systemVersionInfo, Settings settings, IDialogService dialogService, LicenseManager licenseManager, RalteVikClient client)
    {
        SystemVersionInfo = systemVersionInfo;
        this.settings = settings;
        this.dialogService = dialogService;
        this.licenseManager = licenseManager;
        this.client = client;

    }

    public async Task<global::SwimMeetManager.Data.UpdateData?> GetReleaseNotesAsync(VersionUpdateData data)
    {
        // Release notes are fetched only for a valid licence, a supported system and the update
        // option that asks first; otherwise null.
        if (!licenseManager.Valid || !SystemVersionInfo.IsSupported || settings.App.UpdateOption != UpdateOption.AlwaysAsk)
            return null;

        // When the server reports no version, the current assembly version is used on both sides
        // of the comparison.
        VersionUpdate version = new(settings.AssemblyVersion, data.Version ?? settings.AssemblyVersion);
        global::SwimMeetManager.Data.UpdateData? result = null;

        if (version.NewVersionAwailable)
        {
            var releaseNotes = await client.Api.ReleaseNotes.GetPath.GetAsync(q =>
            {
                q.QueryParameters.Version = data.Version;
            });

            // A null response is replaced by an empty list, so UpdateData always gets a list.
            releaseNotes = releaseNotes ?? new List<ReleaseNote>();
            result = new(releaseNotes, version);
        }

        return result;
    }


    /// <summary>
    /// Blocks on the modal dialog and returns the view model's Save flag as it stands after the
    /// dialog closes.
    /// </summary>
    public bool ShowReleaseNotesForm(global::SwimMeetManager.Data.UpdateData updateData)
    {
        {
            string currentVersion = updateData.Version.CurrentVersion.ToString();
            string lastVersion = updateData.Version.LastVersion.ToString();
            string html = new HtmlFormatter().GetReleaseNotesHtml(updateData.ReleaseNotes, lastVersion);

            var releaseNotesView = new SwimMeetManager.Views.Wpf.Views.Other.ReleaseNotesView();
            var viewModel = releaseNotesView.ViewModel;

            viewModel.Url = Settings.ReleaseNotesUrl;
            viewModel.CurrentVersion = currentVersion;
            viewModel.LastVersion = lastVersion;
            viewModel.ReleaseNotesHtml = html;

            releaseNotesView.ShowDialogCentered();

            return viewModel.Save;
        }
    }

    /// <summary>
    /// Any exception, such as a network or server error, is swallowed and gives the same null as a
    /// missing response.
    /// </summary>
    public async Task<VersionUpdateData?> GetUpdateDataAsync()
    {
        try
        {
            return await client.Api.Update.GetUpdator.GetAsync(q =>
            {
                q.QueryParameters.Version = settings.AssemblyVersion;
            });
        }
        catch (Exception)
        {


        }

        return null;

    }

    /// <summary>
    /// Downloads update and stores update file location
    /// </summary>
    public async Task<bool> DownloadUpdateAsync(VersionUpdateData data)
    {
        // Stays false unless the download returns a path to an existing file.
        bool result = false;

        var view = new DownloadProgressView();
        bool downloading = false;
        bool canceled = false;

        try
        {
            var model = view.ViewModel;

            Updater updater = new();
            var cts = new CancellationTokenSource();

            var ct = cts.Token;

            model.Title = "Stahování aktualizace verze " + data.Version;

            updater.DownloadProgressChanged += (s, e) =>
            {
                model.Progress = e.ProgressPercentage;
                model.ProgressText = "Staženo " + FormatDataSize(e.BytesReceived) + " / " + FormatDataSize(e.TotalBytesToReceive);
            };

            // The flag is cleared before Close so the Closed handler does not treat a finished
            // download as a cancellation.
            updater.DownloadFileCompleted += (s, e) =>
            {
                downloading = false;
                view.Close();
            };

            // Closing the window while the download runs counts as a user cancel: the flag is set
            // and the token is cancelled.
            view.Closed += (s, e) =>
            {
                if (downloading)
                {
                    canceled = true;
                    cts.Cancel();
                }
            };

            // Set before the download starts so a close at any point during it counts as a cancel.
            downloading = true;
            var task = updater.DownloadUpdatorAsync(data, ct);

            // The modal dialog blocks until the window closes, either from the completion handler
            // or from the user.
            view.ShowDialogCentered();
            // After a cancel the task is not awaited, and the null path makes the method return
            // false.
            string? path = canceled ? null : await task;

            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                UpdateFileLocation = path;
                result = true;
            }
        }
        catch (Exception ex)
        {
            // Failures are shown in an error dialog and the method returns false.
            dialogService.ShowError(ex, "Nepodařilo se stáhnout aktualizaci");
        }

        return result;
    }

    /// <summary>
    /// Converts a byte count into binary units with two decimals. For example, 1536 / 1024 = 1.5,
    /// shown as "1.50kB" with the current culture's decimal separator. Counts of 1024 GB and above
    /// fall back to a plain byte count.
    /// </summary>
    private string FormatDataSize(long value)
    {
        if (value < 1024)
            return $"{value}B";

        if (value < 1024 * 1024)
            return $"{(value / 1024f):F2}kB";

        if (value < 1024 * 1024 * 1024)
            return $"{(value / (1024f * 1024f)):F2}MB";

        // 1024L forces the product into long, since in int it would overflow.
        if (value < 1024L * 1024 * 1024 * 1024)
            return $"{(value / (1024f * 1024f * 1024f)):F2}GB";

        return $"{value}B";
    }


}
