using System.ComponentModel;
using System.Net;
using DataModel.RalteVik.Models;

namespace SwimMeetManager.Services;

/// <summary>
/// Downloads the update file that the web API names into the temporary folder, reporting progress
/// as it goes. The events are raised on the caller's synchronization context, so the download
/// window can show them.
/// </summary>
public class Updater
{
    public event DownloadProgressChangedEventHandler DownloadProgressChanged;

    public event AsyncCompletedEventHandler DownloadFileCompleted;

    /// <summary>
    /// Returns the path of the downloaded file; cancelling throws.
    /// </summary>
    public async Task<string> DownloadUpdatorAsync(VersionUpdateData data, CancellationToken cancellationToken)
    {
        var url = new Uri(data.UpdateFileUrl);
        var path = Path.Combine(Path.GetTempPath(), string.IsNullOrEmpty(data.FileName) ? Path.GetFileName(url.LocalPath) : data.FileName);

        using var client = new WebClient();
        client.DownloadProgressChanged += (s, e) => DownloadProgressChanged?.Invoke(this, e);
        client.DownloadFileCompleted += (s, e) => DownloadFileCompleted?.Invoke(this, e);
        using (cancellationToken.Register(client.CancelAsync))
        {
            await client.DownloadFileTaskAsync(url, path);
        }

        return path;
    }
}
