/*
 * Sends info, warning and error messages to a remote logging API. Each entry carries the product
 * and system versions, UTC time and the licence name and id. Nothing is sent unless the
 * installation is licensed and running a release build. Any exception from sending is dropped, so
 * callers never see logging failures. Exceptions are turned into text by FormatException before
 * being posted as errors.
 */
using DataModel;
using DataModel.Extensions;
using DataModel.Services;
using DataModel.RalteVik;
using DataModel.RalteVik.Models;

namespace SwimMeetManager.Services;


class ServiceLogger : IServiceLogger
{
    private readonly LicenseManager licenseManager;
    private readonly RalteVikClient client;
    private readonly Settings settings;

    public ServiceLogger(Settings settings, SystemVersionInfo systemVersionInfo, LicenseManager licenseManager, RalteVikClient client)
    {
        this.settings = settings;
        SystemVersion = systemVersionInfo.VersionString;
        this.licenseManager = licenseManager;
        this.client = client;
    }

    public string ProductVersion => settings.AssemblyVersion ?? "1.0.0.0";
    public string SystemVersion { get; }


    public async Task LogInfoAsync(string message) => await LogAsync(client.Api.Logging.LogInfo.PostAsync, message);
  
    public async Task LogWarningAsync(string message) => await LogAsync(client.Api.Logging.LogWarning.PostAsync, message);

    public async Task LogErrorAsync(Exception ex)
    {
        var message = ex.FormatException();
        await LogErrorAsync(message);
    }

    public async Task LogErrorAsync(string message) => await LogAsync(client.Api.Logging.LogError.PostAsync, message);

    /// <summary>
    /// This is the blocking counterpart of LogAsync; it waits synchronously on the same post call.
    /// </summary>
    private void Log(Func<LogEntry, Action<Microsoft.Kiota.Abstractions.RequestConfiguration<Microsoft.Kiota.Abstractions.DefaultQueryParameters>>?, CancellationToken, Task<Stream>> logAction, string message)
    {
        if (CanLog())
        {
            LogAsync(logAction, message).GetAwaiter().GetResult();
        }
    }

    /// <summary>
    /// logAction is one of the client's post methods. It gets no request configuration and a
    /// default token, so the call cannot be cancelled from here.
    /// </summary>
    private async Task LogAsync(Func<LogEntry, Action<Microsoft.Kiota.Abstractions.RequestConfiguration<Microsoft.Kiota.Abstractions.DefaultQueryParameters>>?, CancellationToken, Task<Stream>> logAction, string message)
    {
        // Every failure, including building the entry or the network call, is swallowed.
        try
        {
            if (CanLog())
            {
                LogEntry logEntry = new()
                {
                    Message = message,
                    ProductVersion = ProductVersion,
                    SystemDate = DateTime.UtcNow,
                    SystemVersion = SystemVersion,
                    UserName = licenseManager.LicenseName,
                    LicenseId = licenseManager.LicenseId
                };

                await logAction.Invoke(logEntry, null, default);
            }
        }
        catch (System.Exception)
        {

        }
    }

    private bool CanLog()
    {
        // Both a licence and a release build are required; debug builds never post.
        return licenseManager.IsLicensed && Env.IsRelease;
    }
}
