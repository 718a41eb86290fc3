/*
 * Starts the Windows Forms application. It registers the component license and the code-page
 * encodings, then builds the service provider and hands it to the static Repository. Next it loads
 * the configuration, migrating it when none exists, resolves the main form and runs it.
 * Repository.Initialize has to come before InitEnvironment, because LoadConfiguration and the view
 * models resolve their services through Repository. Errors thrown during startup are logged and
 * shown through services from the provider, while unhandled exceptions on the UI thread go to
 * OnApplicationThreadException. After the form closes, an updater process starts if the form asked
 * for one.
 */
using DataModel;
using DataModel.Services;

using Microsoft.Extensions.DependencyInjection;

using Syncfusion.Licensing;

using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Installers;
using SwimMeetManager.Services;

using System.Text;

namespace SwimMeetManager;

public static class Program
{
    [STAThread]
    public static void Main(string[] args)
    {
        // Declared outside the try so the catch can reach it; if building the provider throws, it
        // stays null and the catch neither logs nor shows anything.
        ServiceProvider? serviceProvider = null;
        
        try
        {
            InitSyncfusionLicense();
            // Makes code-page encodings beyond the built-in Unicode ones available to
            // Encoding.GetEncoding on .NET Core and later.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            var collection = new ServiceCollection();
            _ = collection.AddSingleton(typeof(string));

            var installer = new ServicesInstaller();
            serviceProvider = installer.Load();
            Repository.Initialize(serviceProvider);

            InitEnvironment();

            // Visual styles must be set before the first window exists, so this has to run before
            // MainForm is resolved. On .NET Framework a program is DPI-unaware unless its manifest
            // says otherwise.
            SetupApplication();
            var form = serviceProvider.GetRequiredService<MainForm>();

            InitCompetitionPath(form, args);

            Application.Run(form);
            // Read only after Application.Run returns, so the updater starts once the main window
            // has closed.
            if (form.StartUpdateProcess)
            {
                var processService = new ProcessService();
                processService.StartUpdaterProcess(form.UpdateFileLocation);
            }
        }
        catch (Exception ex)
        {
            var logger = serviceProvider?.GetRequiredService<IServiceLogger>();
            var dialogService = serviceProvider?.GetRequiredService<SwimMeetManager.Core.Services.IDialogService>();

            // RunSync starts the log write on the thread pool and blocks until it completes, so the
            // error is recorded before the dialog appears and the process ends.
            if (logger != null)
                SwimMeetManager.Core.Extensions.TaskExtensions.RunSync(() => logger.LogErrorAsync(ex.Message));
            dialogService?.ShowError(ex);
        }
    }

    private static void SetupApplication()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        // The handler is async but the event is synchronous, so its task goes to SafeFireAndForget
        // instead of being awaited.
        Application.ThreadException += (s, e) => OnApplicationThreadException(s, e).SafeFireAndForget();
    }

    private static void InitSyncfusionLicense()
    {
        SyncfusionLicenseProvider.RegisterLicense(Settings.SyncfusionLicenseKey);
    }

    private static void InitCompetitionPath(MainForm form, string[] args)
    {
        // With no arguments the form keeps its own competition path; only the first argument is
        // used and any others are ignored.
        if (args == null || args.Length == 0)
        {
            return;
        }

        form.CurrentCompetitionPath = args[0];
    }

    private static async Task OnApplicationThreadException(object sender, ThreadExceptionEventArgs e)
    {
        var logger = Repository.Resolve<IServiceLogger>();
        var dialogService = Repository.Resolve<SwimMeetManager.Core.Services.IDialogService>();

        // The log write is awaited before the dialog opens, so the error is recorded even if the
        // user leaves the dialog open.
        await logger.LogErrorAsync(e.Exception);
        dialogService.ShowError(e.Exception);
    }

    private static void InitEnvironment()
    {
        LoadConfiguration();
    }

    private static void LoadConfiguration()
    {
        var service = Repository.Resolve<ConfigurationService>();
        var configuration = Repository.Resolve<Settings>();

        configuration.AssemblyVersion = "4.3.18.32503";

        // Migration runs only on a start with no stored configuration; the points cache below is
        // refreshed on every start.
        if (!service.ConfigurationExists)
        {
            var migrationService = Repository.Resolve<ConfigurationMigrationService>();
            migrationService.MigrateConfiguration();
        }

        var finaPointsService = Repository.Resolve<FinaPointsService>();
        configuration.RefreshCache(finaPointsService);
    }
}
