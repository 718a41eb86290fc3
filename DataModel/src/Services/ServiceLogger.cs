namespace DataModel.Services
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using RalteVik.RestApi;
    using RalteVik.RestApi.Models;

    /// <summary>
    /// The service logger.
    /// </summary>
    public class ServiceLogger
    {
        #region Fields

        /// <summary>
        /// The license manager.
        /// </summary>
        private readonly LicenseManager licenseManager;

        /// <summary>
        /// The client.
        /// </summary>
        private readonly IRestApiClient client;

        /// <summary>
        /// The settings.
        /// </summary>
        private readonly Settings settings;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceLogger"/> class.
        /// </summary>
        /// <param name="settings">
        /// The settings.
        /// </param>
        /// <param name="systemVersionInfo">
        /// The system version info.
        /// </param>
        /// <param name="licenseManager">
        /// The license manager.
        /// </param>
        /// <param name="client">
        /// The client.
        /// </param>
        public ServiceLogger(Settings settings, SystemVersionInfo systemVersionInfo, LicenseManager licenseManager, IRestApiClient client)
        {
            this.settings = settings;
            // The system version is read once here; later changes to systemVersionInfo do not
            // reach log entries.
            this.SystemVersion = systemVersionInfo.VersionString;
            this.licenseManager = licenseManager;
            this.client = client;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the product version.
        /// </summary>
        public string ProductVersion => this.settings.AssemblyVersion ?? "1.0.0.0";

        /// <summary>
        /// Gets the system version.
        /// </summary>
        public string SystemVersion { get; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The log info async.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task LogInfoAsync(string message)
        {
            // Each public method only picks the service endpoint; licensing checks and error
            // handling are shared in LogAsync.
            await this.LogAsync(this.client.Log.CreateLogInfoEntryAsync, message);
        }

        /// <summary>
        /// The log warning async.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task LogWarningAsync(string message)
        {
            await this.LogAsync(this.client.Log.CreateLogWarningEntryAsync, message);
        }

        /// <summary>
        /// The log error async.
        /// </summary>
        /// <param name="ex">
        /// The exception.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task LogErrorAsync(Exception ex)
        {
            // Flattens the exception into one string. Only the first inner exception's message is
            // included, and a missing inner exception leaves that part empty.
            await this.LogErrorAsync($"Message: {ex.Message}; StackTrace: {ex.StackTrace}; InnerException: {ex.InnerException?.Message}");
        }

        /// <summary>
        /// The log error async.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task LogErrorAsync(string message)
        {
            await this.LogAsync(this.client.Log.CreateLogErrorEntryAsync, message);
        }

        #endregion

        #region Methods

        private void Log(Func<LogEntry, CancellationToken, Task> logAction, string message)
        {
            if (this.CanLog())
            {
                this.LogAsync(logAction, message).GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// The log async.
        /// </summary>
        /// <param name="logAction">
        /// The log action.
        /// </param>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        private async Task LogAsync(Func<LogEntry, CancellationToken, Task> logAction, string message)
        {
            // Every failure, including one from the remote call, is swallowed, so logging can
            // never throw into the caller.
            try
            {
                if (this.CanLog())
                {
                    // Uses local time, not UTC. License name and id are read at send time, so a
                    // license change applies to the next entry.
                    var logEntry = new LogEntry(
                        message,
                        this.ProductVersion,
                        DateTime.Now,
                        this.SystemVersion,
                        this.licenseManager.LicenseName,
                        this.licenseManager.LicenseId);
                    // Sent with no cancellation token, so a slow service call cannot be cancelled
                    // from here.
                    await logAction(logEntry, default(CancellationToken));
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// The can log.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool CanLog()
        {
            // Entries go out only when both conditions hold. Unlicensed or non-release runs send
            // nothing and get no error.
            return this.licenseManager.IsLicensed && Env.IsRelease;
        }

        #endregion
    }
}
