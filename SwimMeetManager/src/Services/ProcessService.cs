/*
 * Launches the given installer through the shell and, when starting fails or throws, shows an
 * error dialog asking the user to start it manually.
 */
using System.Diagnostics;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Core.Services;

namespace SwimMeetManager.Services;

public class ProcessService
{


    public void StartUpdaterProcess(string installerPath)
    {
        try
        {
            // UseShellExecute lets the operating system open the path as it would on a double
            // click.
            var processInfo = new ProcessStartInfo(installerPath) { UseShellExecute = true };
            var process = new Process { StartInfo = processInfo };
            // Start returns false when no new process was started, which is reported the same way
            // as an exception.
            bool result = process.Start();

            if (!result)
                 dialogService.Value.ShowError($"Nepodařilo se spustit aplikaci {installerPath}. Prosím spusťte ji manuálně.");
        }
        catch (Exception ex)
        {
            dialogService.Value.ShowError(ex, $"Nepodařilo se spustit aplikaci {installerPath}. Prosím spusťte ji manuálně.");
        }
    }

    SwimMeetManager.Core.Data.Lazy<IDialogService> dialogService = new();
}
