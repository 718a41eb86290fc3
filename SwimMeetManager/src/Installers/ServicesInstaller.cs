/*
 * Builds the application's dependency-injection container. Most data, import, export, printing,
 * mapping and points services are registered as singletons, the settings user controls as
 * transients, and the main form and edit dialogs as singletons. Two objects are built up front and
 * registered as instances: the REST client for the federation portal and the results-export client
 * with its endpoint template. Load hands back the built provider, and the rest of the application
 * resolves its objects from it.
 */
using DataModel;
using DataModel.Data;
using DataModel.Serialization;
using DataModel.Serialization.Competition;
using DataModel.Serialization.Competition.Data;
using DataModel.Lenex;
using DataModel.Localizations;
using DataModel.Services;
using DataModel.Stream.Export;
using DataModel.Stream.Import;
using DataModel.RalteVik;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Kiota.Abstractions.Authentication;
using Microsoft.Kiota.Http.HttpClientLibrary;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Controls;
using SwimMeetManager.Forms;
using SwimMeetManager.Mappers;
using SwimMeetManager.Mappers.Other;
using SwimMeetManager.Services;
using SwimMeetManager.Services.Export;
using SwimMeetManager.Services.Printing;
using SwimMeetManager.Views.Wpf.Services;
using SwimMeetManager.Views.Wpf.Services.Export;
using SwimMeetManager.Views.Wpf.ViewModels.Export;
using RalteVik.RestApi;
using AutoBackupService = SwimMeetManager.Services.AutoBackupService;
using CompetitionExporter = DataModel.Stream.Export.CompetitionXmlExporter;

namespace SwimMeetManager.Installers;

/// <summary>
/// Holds no state apart from constants; the only output is the provider that Load returns.
/// </summary>
public class ServicesInstaller
{
    /// <summary>
    /// The getter is evaluated on each read, but Load reads it only once. The registered
    /// IExportResultsClient therefore keeps whatever base URL was in effect when the container was
    /// built.
    /// </summary>
    public string ExportResultsUrl
    {
        get
        {
            // The configuration file may point the portal elsewhere (e.g. at this machine). Otherwise
            // Env.IsDebug selects the development host, so debug builds never publish results to
            // the live portal.
            return System.Configuration.ConfigurationManager.AppSettings["ExportResultsUrl"] ?? (Env.IsDebug ? 
                "https://is-dev.federation.example" : 
                "https://is.federation.example");
        }
    }
    private const string ExportResultsEndpoint = "/portal.rest/tapi/intranet/competition-results/{0}";
    /// <summary>
    /// This is used only as the last folder name in the application data path.
    /// </summary>
    private const string ProductName = "Swim Meet Manager";

    public ServiceProvider Load()
    {
        ServiceCollection collection = new ServiceCollection();

        // This gives, for example, "<LocalApplicationData>\<CompanyName>\Swim Meet Manager". The
        // separators are hard-coded backslashes, and Application.CompanyName comes from the
        // WinForms assembly attributes. The folder is not created here; the path is only wrapped
        // in AppDataPath further down.
        var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + 
            $@"\{Application.CompanyName}\{ProductName}";

        // The adapter reads Settings.WebUrl statically here, before any Settings singleton exists,
        // so later changes to that URL do not reach this client. Anonymous authentication means no
        // credentials are attached to its requests.
        // The plain HttpClientHandler is given because Kiota's default handler on .NET Framework
        // (WinHttp) does not exist under Mono.
        var restAdapter = new HttpClientRequestAdapter(new AnonymousAuthenticationProvider(), httpClient: KiotaClientFactory.Create(new System.Net.Http.HttpClientHandler()))
        {
            BaseUrl = Settings.WebUrl
        };
        // The client is registered below as a ready-made instance, so every resolution returns
        // this same object. The container does not dispose instances it did not create itself.
        var client = new RalteVikClient(restAdapter);

        // Singletons are constructed lazily on first resolution, and each constructor parameter
        // must be registered somewhere in this collection. The provider is built without
        // validation, so a missing dependency only surfaces when the type is first resolved.
        // IHeatService is forwarded through a factory to OnlineResultsHeatService, so both resolve
        // to one shared object. Transient controls yield a new instance on each request.
        collection
            .AddSingleton<DataContext>()
            .AddSingleton<ConfigurationMigrationService>()
            .AddSingleton<Settings>()
            .AddSingleton<LicenseManager>()
            .AddSingleton<SystemVersionInfo>()
            .AddSingleton<FinaPointsService>()
            .AddSingleton<CompetitionSerializer>()
            .AddSingleton<CustomDialogs>()
            .AddSingleton<ImportService>()
            .AddSingleton<ScheduleReader>()
            .AddSingleton<RecordsReader>()
            .AddSingleton<DiplomaSerializer>()

            .AddSingleton<OmegaDataExporter>()

            .AddSingleton<PrintEvents>()
            .AddSingleton<PrintPageLayoutFactory>()
            .AddSingleton<ExportEvents>()
            .AddSingleton<OmegaEvents>()
            .AddSingleton<SeedingEvents>()

            .AddSingleton<AutoBackupService>()
            .AddSingleton<AutoXmlExportService>()
            .AddSingleton<CompetitionLoaderService>()

            .AddSingleton<UpdateService>()

            .AddSingleton<CompetitionMapper>()
            .AddSingleton<CompetitionInitializer>()
            .AddSingleton<CompetitionExporter>()
            .AddSingleton<ResultsManager>()
            .AddSingleton<DisqualificationsSerializer>()

            .AddSingleton<DistancesMapper>()
            .AddSingleton<DisqualificationsMapper>()

            .AddSingleton<OldPeldetroWebExporter>()
            .AddSingleton<OmegaCsvExporter>()

            .AddSingleton<TextResultsOldService>()

            .AddSingleton<ClubPointsManager>()
            .AddSingleton<LenexImporter>()
            .AddSingleton<SummaryCalculator>()
            .AddSingleton<ClubResultsManager>()

            .AddSingleton<EntriesReader>()
            .AddSingleton<DeregistrationsReader>()
            .AddSingleton<CompetitionReader>()
            .AddSingleton<RemoveReservesService>()

            .AddSingleton<CategoryMapper>()
            .AddSingleton<ClubMapper>()

            .AddSingleton<IndividualPointsManager>()
            .AddSingleton<PointsClubSettings>()
            .AddSingleton<ConfigurationService>()
            .AddSingleton<ApplicationDirectory>()
            .AddSingleton<TempFileService>()

            .AddSingleton<RefereeSerializer>()

            // Services
            .AddSingleton<IServiceLogger, ServiceLogger>()
            .AddSingleton<ILocalizationManager, LocalizationManager>()
            .AddSingleton<IDialogService, DialogService>()
            .AddSingleton<OnlineResultsHeatService>()
            .AddSingleton<IHeatService>(x => x.GetRequiredService<OnlineResultsHeatService>())
            .AddSingleton<IOnlineResultsService, OnlineResultsService>()
            .AddSingleton<IExportService<ExportClubResultsViewModel>, ClubResultsExportService>()
            .AddSingleton<IExportService<ExportEventResultsViewModel>, EventResultsExportService>()
            .AddSingleton<IExportService<ExportClubStartListViewModel>, ClubStartListExcelExportService>()
            .AddSingleton<IExportService<ExportEventStartListViewModel>, EventStartListExcelExportService>()
            .AddSingleton<IExportService<ExportClubPointsViewModel>, ClubPointsExportService>()

            // RalteVik
            .AddSingleton(client)
            .AddSingleton<IExportResultsClient>(new ExportResultsClient($"{ExportResultsUrl}{ExportResultsEndpoint}"))

            // Session Id
            .AddSingleton<SessionId>()

            // Wrappers
            .AddSingleton(new AppDataPath { Path = appDataPath })

            // Controls
            .AddTransient<BasicSettings>()
            .AddTransient<CompetitionUserControl>()
            .AddTransient<EntriesUserControl>()
            .AddTransient<SeedingUserControl>()
            .AddTransient<ResultsUserControl>()

            // Dialogs
            .AddSingleton<EditDialogs>()

            // Forms
            .AddSingleton<MainForm>();

        // This is a separate statement, but it adds to the same collection and behaves exactly as
        // if it were chained above.
        collection
            .AddSingleton<CompetitionDataMapper>();

        // Each call to Load builds an independent provider with its own set of singletons. It also
        // reads Settings.WebUrl and ExportResultsUrl again at that moment.
        return collection.BuildServiceProvider();
    }
}
