using DataModel;
using DataModel.Serialization.Competition;
using SwimMeetManager.Core.Data;
using Timer = System.Threading.Timer;

namespace SwimMeetManager.Services;

/// <summary>
/// Saves the open competition into the Backups folder of the program's data folder every
/// BackupInterval minutes of the settings (0 turns backups off), keeps only the newest BackupCount
/// backups (0 keeps all), and lists the backups for the backups window.
/// </summary>
public class AutoBackupService : IDisposable
{
    private const string BackupFolderName = "Backups";
    private const string BackupExtension = ".cxt";

    private readonly DataContext context;
    private readonly Settings settings;
    private readonly CompetitionSerializer serializer;
    private readonly string backupFolderPath;
    private Timer timer;

    public AutoBackupService(DataContext context, Settings settings, CompetitionSerializer serializer, AppDataPath appDataPath)
    {
        this.context = context;
        this.settings = settings;
        this.serializer = serializer;
        this.backupFolderPath = Path.Combine(appDataPath.Path, BackupFolderName);
    }

    /// <summary>
    /// Starts the backups as the settings say; a running timer is replaced.
    /// </summary>
    public void SetAutoBackup()
    {
        this.timer?.Dispose();
        this.timer = null;

        var interval = this.settings.App.BackupInterval;
        if (interval > 0)
        {
            var period = TimeSpan.FromMinutes(interval);
            this.timer = new Timer(_ => this.Backup(), null, period, period);
        }
    }

    /// <summary>
    /// Called after the settings change.
    /// </summary>
    public void Restart() => this.SetAutoBackup();

    /// <summary>
    /// The backups in the folder, with the competition each holds. A file that can't be read, such
    /// as one still being written, is left out.
    /// </summary>
    public Task<List<BackupInfo>> GetBackupsList() => Task.Run(() =>
    {
        var list = new List<BackupInfo>();
        if (!Directory.Exists(this.backupFolderPath))
        {
            return list;
        }

        foreach (var path in Directory.GetFiles(this.backupFolderPath, "*" + BackupExtension))
        {
            try
            {
                var competition = this.serializer.DeserializeCompetitionInfo(path);
                list.Add(new BackupInfo(competition.Title, competition.DateFrom, path, File.GetLastWriteTime(path)));
            }
            catch (Exception)
            {
            }
        }

        return list;
    });

    public void Dispose()
    {
        this.timer?.Dispose();
    }

    /// <summary>
    /// Runs on a thread-pool thread. A competition with no sessions, events or clubs is not open, so
    /// nothing is saved. Backup failures must not stop the timer.
    /// </summary>
    private void Backup()
    {
        if (this.context.Sessions.Count == 0 && this.context.Events.Count == 0 && this.context.Clubs.Count == 0)
        {
            return;
        }

        try
        {
            Directory.CreateDirectory(this.backupFolderPath);
            this.serializer.Serialize(Path.Combine(this.backupFolderPath, $"{DateTime.Now:yyyyMMdd-HHmmss}{BackupExtension}"));

            var count = this.settings.App.BackupCount;
            if (count > 0)
            {
                new DirectoryInfo(this.backupFolderPath).GetFiles("*" + BackupExtension)
                    .OrderByDescending(f => f.LastWriteTime)
                    .Skip(count)
                    .ToList()
                    .ForEach(f => f.Delete());
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// One backup: the competition's name and first day, the file and when it was written.
    /// </summary>
    public record BackupInfo(string CompetitionName, DateTime CompetitionDate, string BackupPath, DateTime BackupCreationTime);
}
