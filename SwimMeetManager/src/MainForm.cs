/*
 * Builds the application's main window and runs its startup, menu routing and shutdown around a
 * shared DataContext and Settings. The constructor stores the injected services and docks four
 * user controls into the designer's tab pages. When the form loads, OnLoadAsync checks the system,
 * initialises the license, sets up auto backup and print layout, wires every menu item to the
 * export, print, import and dialog services, checks for an update and, unless an update was
 * started, reopens the last competition. CurrentCompetitionPath and
 * settings.App.LastCompetitionPath hold which file is open and which one reopens at the next
 * start; loading a backup or closing clears both. StartUpdateProcess is set only after an update
 * download succeeds, and it changes how both loading and closing behave.
 */
using System.ComponentModel;
using DataModel;
using DataModel.Services;
using DataModel.RalteVik.Models;
using SwimMeetManager.Controls;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Data;
using SwimMeetManager.Forms;
using SwimMeetManager.Services;
using SwimMeetManager.Services.Export;
using Syncfusion.SfDataGrid.WinForms;
using static SwimMeetManager.Services.AutoBackupService;
using LicenseManager = DataModel.LicenseManager;

#pragma warning disable CS8618

namespace SwimMeetManager
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Set to true only in CheckApplicationUpdate, right before Close. Once it is true,
        /// OnLoadAsync skips InitConfig, and OnFormClosing neither deletes the temp folder nor asks
        /// for confirmation.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool StartUpdateProcess { get; private set; } = false;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal SwimMeetManager.Forms.WaitForm WaitForm { get; set; }
        /// <summary>
        /// The tray icon built by the designer; the constructor hands it to exportEvents.
        /// </summary>
        public NotifyIcon NotifyIcon => this.notifyIcon;
        /// <summary>
        /// Empty means no competition file is open. InitConfig fills it from the last saved path,
        /// loading a backup or closing a competition empties it, and save, save-as, the settings
        /// form and the window caption all read it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string CurrentCompetitionPath { get; set; } = string.Empty;
        /// <summary>
        /// Copied from updateService after a successful download, before the form closes.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string UpdateFileLocation { get; set; } = string.Empty;
        /// <summary>
        /// Its temp folder is deleted when the form closes, unless an update is being started.
        /// </summary>
        public Core.Data.Lazy<TempFileService> TempFile { get; } = new();
        /// <summary>
        /// Reads context.Competition again on each access rather than keeping its own reference.
        /// </summary>
        private CompetitionInfo Competition => this.context.Competition;
        private readonly DataContext context;
        private readonly SystemVersionInfo systemVersionInfo;
        private readonly IServiceLogger logger;
        private readonly ExportEvents exportEvents;
        private readonly SwimMeetManager.Forms.CustomDialogs customDialogs;
        private readonly PrintEvents printEvents;
        private readonly AutoXmlExportService autoXmlExportService;
        private readonly UpdateService updateService;
        private readonly IDialogService dialogService;
        private readonly Settings settings;
        private readonly CompetitionUserControl competitionUserControl;
        private readonly EntriesUserControl entriesUserControl;
        private readonly SeedingUserControl seedingUserControl;
        private readonly ResultsUserControl resultsUserControl;
        private readonly LicenseManager licenseManager;
        private CompetitionLoaderService CompetitionLoaderService { get; }
        private AutoBackupService AutoBackupService { get; }
        private ImportService ImportService { get; }

        /// <summary>
        /// Only stores dependencies and builds the UI; menu handlers are not attached here but in
        /// InitEvents, which runs from the Load handler.
        /// </summary>
        public MainForm(
            DataContext context,
            IServiceLogger logger,
            SystemVersionInfo systemVersionInfo,
            Settings settings,
            CompetitionUserControl competitionUserControl,
            EntriesUserControl entriesUserControl,
            SeedingUserControl seedingUserControl,
            ResultsUserControl resultsUserControl,
            IDialogService dialogService,
            LicenseManager licenseManager,
            CustomDialogs customDialogs,
            ExportEvents exportEvents,
            PrintEvents printEvents,
            AutoBackupService autoBackupService,
            AutoXmlExportService autoXmlExportService,
            ImportService importService,
            CompetitionLoaderService CompetitionLoaderService,
            UpdateService updateService)
        {
            this.context = context;
            this.logger = logger;
            this.systemVersionInfo = systemVersionInfo;
            this.settings = settings;
            this.competitionUserControl = competitionUserControl;
            this.entriesUserControl = entriesUserControl;
            this.seedingUserControl = seedingUserControl;
            this.resultsUserControl = resultsUserControl;
            this.dialogService = dialogService;
            this.licenseManager = licenseManager;
            // Must come before InitUserControls, because the tab pages it fills are created by
            // InitializeComponent.
            this.InitializeComponent();
            this.InitUserControls();

            // Dependency Injection
            this.customDialogs = customDialogs;
            this.exportEvents = exportEvents;
            this.printEvents = printEvents;
            this.AutoBackupService = autoBackupService;
            this.autoXmlExportService = autoXmlExportService;
            this.ImportService = importService;
            this.CompetitionLoaderService = CompetitionLoaderService;
            this.updateService = updateService;

            // Startup work runs asynchronously when the form first loads, after the constructor
            // has returned.
            this.Load += async (s, e) => await this.OnLoadAsync();
            this.exportEvents.NotifyIcon = this.NotifyIcon;
        }

        /// <summary>
        /// The order matters: the license is initialised before CheckExpiration,
        /// InitPrintPageLayoutSettings and InitConfig, which all depend on it. The update check
        /// also runs before InitConfig, so a chosen update closes the form before any competition
        /// loads.
        /// </summary>
        private async Task OnLoadAsync()
        {
            this.customDialogs.CheckSupporedSystem(this.systemVersionInfo);
            await this.licenseManager.InitAsync();
            this.customDialogs.CheckExpiration();

            this.AutoBackupService.SetAutoBackup();
            this.settings.InitPrintPageLayoutSettings(this.licenseManager);
            this.InitControls();
            this.InitEvents();

            await this.logger.LogInfoAsync("Application started");
            // Web news is shown only from the last shown date onwards; the Help menu shows it
            // without that limit.
            if (this.settings.App.ShowWebNews == true)
                await this.customDialogs.ShowWebNewsView(fromLastDate: true);

            // Passing false keeps the check silent when no newer version exists.
            await this.CheckUpdate(false);
            if (!this.StartUpdateProcess)
                await this.InitConfig();
        }

        #region Init

        /// <summary>
        /// At this point the caption is built from settings alone, without a competition title or
        /// path.
        /// </summary>
        private void InitControls()
        {
            this.Text = this.settings.GetFormTitle(this.settings);

            // Switching tabs re-initialises the newly selected user control, so each tab loads its
            // data only when it is shown.
            this.tabControlMain.SelectedIndexChanged += (s, e) => this.RefreshSelectedTab();
            // Replaces the designer's Visible = false, showing the competitor CSV export only when
            // Env.IsDebug is true.
            this.exportOthersCompetitorsToCsvMenuItem.Visible = Env.IsDebug;
        }

        /// <summary>
        /// Each user control becomes the only child of its tab page, which RefreshSelectedTab
        /// relies on when it reads Controls[0].
        /// </summary>
        private void InitUserControls()
        {
            competitionUserControl.Dock = DockStyle.Fill;
            tabPageCompetition.Controls.Add(competitionUserControl);

            entriesUserControl.Dock = DockStyle.Fill;
            tabPageEntries.Controls.Add(entriesUserControl);

            seedingUserControl.Dock = DockStyle.Fill;
            tabPageSeeding.Controls.Add(seedingUserControl);

            resultsUserControl.Dock = DockStyle.Fill;
            tabPageResults.Controls.Add(resultsUserControl);
        }

        /// <summary>
        /// Subscribes to Competition.PropertyChanged and attaches every menu handler, then
        /// refreshes the selected tab. A second call would add each handler again, so every click
        /// would run twice.
        /// </summary>
        private void InitEvents()
        {
            // Only a Title change rebuilds the caption; it then combines the new title with
            // CurrentCompetitionPath.
            this.Competition.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(CompetitionInfo.Title))
                    this.InvokeAction(() => this.Text = this.settings.GetFormTitle(this.settings, this.Competition.Title, this.CurrentCompetitionPath));
            };

            this.menuItemOpenCompetition.Click += async (s, e) => await this.OnOpenCompetitionClick();
            this.menuItemBackups.Click += async (s, e) => await this.OnShowBackupsClick();
            // Save passes changePath: true, while save-as only receives the current path.
            this.menuItemSave.Click += async (s, e) => await this.CompetitionLoaderService.SaveCompetitionAsync(this.CurrentCompetitionPath, changePath: true);
            this.menuItemSaveAs.Click += async (s, e) => await this.CompetitionLoaderService.SaveCompetitionAsAsync(this.CurrentCompetitionPath);
            this.menuItemSetting.Click += (s, e) => this.customDialogs.ShowSettingsForm(this.AutoBackupService, this.CurrentCompetitionPath);
            this.menuItemCloseCompetition.Click += (s, e) => this.OnCloseCompetitionClick();
            this.menuItemCloseApp.Click += (s, e) => this.Close();

            this.importEntriesMenuItem.Click += async (s, e) => await this.ImportService.ImportEntriesAsync();
            this.importDeregistrationsMenuItem.Click += async (s, e) => await this.ImportService.ImportDeregistrationsAsync();
            this.importResultsMenuItem.Click += async (s, e) => await this.ImportService.ImportCompetition();
            // Unlike the other imports, the schedule import is synchronous and is not awaited.
            this.importScheduleMenuItem.Click += (s, e) => this.ImportService.ImportSchedule();

            // Export handlers with the (sender, EventArgs) signature are attached as method
            // groups; parameterless ones further down are wrapped in lambdas.
            this.exportOmegaEntriesMenuItem.Click += this.exportEvents.ExportOmegaEntriesClick;
            this.exportOmegaSeedingMenuItem.Click += this.exportEvents.ExportOmegaSeedingClick;

            this.exportOldWebEntriesMenuItem.Click += this.exportEvents.ExportPeldetroEntriesClick;
            this.exportOldWebSeedingMenuItem.Click += this.exportEvents.ExportPeldetroSeedingClick;
            this.exportOldWebResultsMenuItem.Click += this.exportEvents.ExportPeldetroResultsClick;

            // Right-clicking the Export menu toggles the old-statistics submenu, which the
            // designer creates invisible; other mouse buttons leave it as it is.
            this.exportMenuItem.MouseUp += (s, e) =>
            {
                if (e.Button.HasFlag(MouseButtons.Right))
                    this.exportWebMenuItem.Visible = !this.exportWebMenuItem.Visible;
            };
            this.exportIsScheduleMenuItem.Click += this.exportEvents.ExportScheduleClick;
            this.exportIsSeedingMenuItem.Click += this.exportEvents.ExportSeedingClick;
            this.exportIsResultsMenuItem.Click += this.exportEvents.ExportResultsClick;
            this.exportIsOldResultsMenuItem.Click += this.exportEvents.ExportResultsOldClick;

            this.exportLenexScheduleMenuItem.Click += this.exportEvents.MenuItemLenexScheduleExportClick;
            this.exportLenexEntriesMenuItem.Click += this.exportEvents.MenuItemLenexEntriesClick;
            this.exportLenexResultsMenuItem.Click += this.exportEvents.MenuItemLenexResultsClick;

            this.exportOthersClubsToCsvMenuItem.Click += this.exportEvents.OnMenuItemExportClubsToCsvClick;
            this.exportOthersCompetitorsToCsvMenuItem.Click += this.exportEvents.OnMenuItemExportCompetitorsToCsvClick;
            this.exportOthersPlav09ScheduleMenuItem.Click += this.exportEvents.MenuItemPlav09ScheduleClick;
            this.exportOthersCompetitionXmlMenuItem.Click += this.exportEvents.MenuItemCompetitionXmlExportClick;
            this.exportOthersClubPointsResultsMenuItem.Click += this.exportEvents.MenuItemExportClubPointsResultsClick;
            // These three export methods take no arguments, so lambdas discard the sender and
            // event args.
            this.exportOthersEventResultsMenuItem.Click += (s, e) => this.exportEvents.EportEventResults();
            this.exportCsvScheduleMenuItem.Click += (s, e) => this.exportEvents.ExportScheduleToCsv();
            this.exportCsvEventsSeedingMenuItem.Click += (s, e) => this.exportEvents.ExportEventsSeedingToCsv();

            this.exportExcelSummaryMenuItem.Click += this.exportEvents.OnMenuItemExcelSummaryExportClick;
            this.exportExcelResultsMenuItem.Click += this.exportEvents.OnMenuItemExcelResultsExportClick;
            this.exportExcelClubResultsMenuItem.Click += this.exportEvents.OnMenuItemExcelClubResultsExportClick;
            this.exportExcelClubStartListMenuItem.Click += this.exportEvents.OnMenuItemExcelClubStartListExport;
            this.exportExcelEventStartListMenuItem.Click += this.exportEvents.OnMenuItemExcelEventStartListExport;
            this.exportExcelClubPointsMenuItem.Click += this.exportEvents.OnMenuItemExcelClubPointsClick;

            this.exportQuantumSeedingMenuItem.Click += this.exportEvents.OnMenuItemExportQuantumSeedingClick;

            // The print handlers are split the same way as the exports: method groups where the
            // signature fits, lambdas for parameterless calls.
            this.printCountsMenu.Click += this.printEvents.PrintCountsMenuClick;
            this.printPlacedSummaryMenu.Click += this.printEvents.PrintPlacedSummaryClick;
            this.printRefereesMenu.Click += this.printEvents.PrintRefereesMenuClick;
            this.printScheduleMenu.Click += this.printEvents.PrintScheduleMenuClick;
            this.printClubListMenu.Click += this.printEvents.ShowClubsMenuItemClick;
            this.printEntriesMenuItem.Click += this.printEvents.PrintEventEntriesMenuItemClick;
            this.printEntriesByCategoryMenuItem.Click += this.printEvents.PrintEntriesByCategoryMenuItemClick;
            this.printClubEntriesMenuItem.Click += this.printEvents.PrintClubEntriesMenuItemClick;
            this.printEntryCardsMenuItem.Click += this.printEvents.PrintEntryCardsMenuItemClick;
            this.printSeedingMenuItem.Click += this.printEvents.PrintSeedingMenuItemClick;
            this.printResultsMenuItem.Click += this.printEvents.PrintEventResultsMenuItemClick;
            this.printClubResultsMenuItem.Click += this.printEvents.PrintClubResultsMenuItemClick;
            this.printIndividualPointsMenuItem.Click += this.printEvents.PrintIndividualPointsMenuItemClick;
            this.printClubPointsMenuItem.Click += this.printEvents.PrintClubPointsMenuItemClick;
            this.printSettingsMenuItem.Click += this.printEvents.PrintSettingsMenuItemClick;

            this.printParticipantsLetterMenuItem.Click += this.printEvents.PrintParticipantLetterClick;
            this.printAccreditationCardsMenuItem.Click += (s, e) => this.printEvents.PrintAccreditationCardsClick();
            this.printDisqualificationsMenuItem.Click += (s, e) => this.printEvents.PrintDisqualificationsClick();
            this.printClubCompetitorsMenuItem.Click += (s, e) => this.printEvents.PrintClubCompetitorsClick();
            this.printLateEntriesMenuItem.Click += this.printEvents.PrintLateEntriesClick;

            this.finaPointsMenuItem.Click += async (s, e) => await this.customDialogs.ShowPointsSettingsForm();
            this.pointsCalcMenuItem.Click += (s, e) => this.customDialogs.ShowFinaPointsCalculator();
            this.mastersPointsCalcMenuItem.Click += (s, e) => this.customDialogs.ShowMastersPointsCalculatorView();
            this.menuItemResultClassSettings.Click += (s, e) => this.customDialogs.ShowResultsClassForm();

            // The disqualifications list opened from Settings passes canEdit: true.
            this.disqualificationsMenuItem.Click += (s, e) => this.customDialogs.ShowDisqualificationsForm(canEdit: true);
            this.menuItemClubsList.Click += (s, e) => this.customDialogs.ShowClubsCounterForm();
            this.menuItemStrokes.Click += (s, e) => this.customDialogs.ShowStrokesForm();
            this.menuItemDistances.Click += (s, e) => this.customDialogs.ShowDistancesForm();
            this.menuItemOmegaSettings.Click += (s, e) => this.customDialogs.ShowOmegaSourceForm();

            // The clicked menu item is passed on as the sender.
            this.menuItemOmegaOnline.Click += (s, e) => this.customDialogs.ShowOnlineResultsForm(s);

            this.menuItemNews.Click += async (s, e) => await this.customDialogs.ShowNewsForm();
            this.menuItemWebNews.Click += async (s, e) => await this.customDialogs.ShowWebNewsView(fromLastDate: false);
            this.menuItemAbout.Click += (s, e) => this.customDialogs.ShowAboutForm();
            this.menuItemManual.Click += (s, e) => this.customDialogs.ShowUserManual();
            // A manual check passes true, so the user is told when no newer version exists.
            this.menuItemCheckUpdate.Click += async (s, e) => await this.CheckUpdate(true);

            // Runs the first refresh, for the tab selected by the designer's SelectedIndex = 0.
            this.InitCompetition();
        }

        /// <summary>
        /// A path already set on the form takes priority over settings.App.LastCompetitionPath.
        /// FinaPointsName becomes "-" when no FINA points table or name is set.
        /// </summary>
        private async Task InitConfig()
        {
            this.CurrentCompetitionPath = string.IsNullOrEmpty(this.CurrentCompetitionPath) ? this.settings.App.LastCompetitionPath : this.CurrentCompetitionPath;
            this.Competition.FinaPointsName = this.settings.FinaPoints?.Name ?? "-";
            // Automatic reopening happens only with a valid license, so a demo install always
            // starts empty, with no path that a save would overwrite.
            if (!string.IsNullOrEmpty(this.CurrentCompetitionPath) && this.licenseManager.Valid)
                await this.CompetitionLoaderService.LoadCompetition(this.CurrentCompetitionPath, closeCompetition: false);
            else
                this.CurrentCompetitionPath = string.Empty;
        }

        /// <summary>
        /// Refreshes only the visible tab; the other tabs refresh when they are selected through
        /// SelectedIndexChanged. The elapsed time is written to debug output.
        /// </summary>
        internal void InitCompetition()
        {
            var sw = System.Diagnostics.Stopwatch.StartNew();
            this.RefreshSelectedTab();
            sw.Stop();
            System.Diagnostics.Debug.WriteLine($"InitCompetition total: {sw.ElapsedMilliseconds} ms");
        }

        /// <summary>
        /// Runs after a competition is loaded: it refreshes the visible tab, schedules the
        /// automatic XML export, saves the current path as the one to reopen, and reports club,
        /// competitor and entry counts. If any step throws, the later steps are skipped, so a
        /// failed refresh does not record the path, and only the exception message is shown.
        /// </summary>
        internal void InvokeInitCompetition()
        {
            try
            {
                var sw = System.Diagnostics.Stopwatch.StartNew();
                this.InitCompetition();
                this.autoXmlExportService.ScheduleExport();

                this.settings.App.LastCompetitionPath = this.CurrentCompetitionPath;
                this.settings.Save();

                sw.Stop();
                var clubsCount = this.context.Clubs.Count;
                var competitorsCount = this.context.Competitors.Count;
                var entriesCount = this.context.IndividualEntries.Count;
                this.NotifyInfo($"Závod {Competition.Title} byl načten ze souboru.\r\nPočet klubů: {clubsCount}\r\nPočet závodníků: {competitorsCount}\r\nPočet přihlášek: {entriesCount}");
            }
            catch (Exception ex)
            {
                this.NotifyError($"Nepodařilo inicializovat načtený závod. Chyba: {ex.Message}");
            }
        }

        #endregion

        #region Menu commands

        /// <summary>
        /// Returns true after showing an info dialog when the license is not valid; callers return
        /// at once on true. For example, with an invalid license, opening a competition shows the
        /// message and the file dialog never appears.
        /// </summary>
        internal bool CheckDemoVersion()
        {
            bool isDemo = !this.licenseManager.Valid;
            if (isDemo)
                this.dialogService.ShowInfo($"Tato funkce není v demo verzi k dispozici.");
            return isDemo;
        }

        /// <summary>
        /// Does nothing when no tab is selected or the page has no child. Otherwise it works only
        /// if the first child implements IUserControl, calling InitData before RefreshAll.
        /// </summary>
        internal void RefreshSelectedTab()
        {
            if (this.tabControlMain.SelectedTab == null || this.tabControlMain.SelectedTab.Controls.Count == 0)
                return;

            if (this.tabControlMain.SelectedTab.Controls[0] is IUserControl userControl)
            {
                var sw = System.Diagnostics.Stopwatch.StartNew();
                userControl.InitData();
                userControl.RefreshAll();
                sw.Stop();
                System.Diagnostics.Debug.WriteLine($"RefreshSelectedTab took: {sw.ElapsedMilliseconds} ms");
            }
        }

        /// <summary>
        /// Stops when the service returns no data or the remote version is not newer; the "no
        /// update" message appears only for manual checks. A remote version that fails to parse
        /// falls back to the current version, so it compares equal and counts as no update.
        /// Example: current 2.3.0 and remote "2.4" compare as newer; remote "2.3" is lower than
        /// 2.3.0 because its missing build part counts as lower.
        /// </summary>
        private async Task CheckUpdate(bool showNoUpdate)
        {
            VersionUpdateData? data = await this.updateService.GetUpdateDataAsync();

            FormattableString noNewUpdate = $"Není k dispozici novější aktualizace";
            if (data == null)
            {
                if (showNoUpdate)
                    this.dialogService.ShowInfo(noNewUpdate);
                return;
            }

            var currentVersion = new Version(this.settings.AssemblyVersion);
            var newVersion = Version.TryParse(data.Version, out Version? outVersion) ? outVersion : currentVersion;
            if (newVersion <= currentVersion)
            {
                if (showNoUpdate)
                    this.dialogService.ShowInfo(noNewUpdate);
                return;
            }

            if (data != null)
            {
                // Zobrazíme dialog s verzí a poznámkami
                UpdateData updateData = await this.updateService.GetReleaseNotesAsync(data);
                await this.CheckApplicationUpdate(updateData, data);
            }
        }

        /// <summary>
        /// ShowReleaseNotesForm returning true starts the download. StartUpdateProcess is set
        /// before Close so that OnFormClosing skips the confirmation and keeps the temp folder.
        /// </summary>
        private async Task CheckApplicationUpdate(UpdateData updateData, VersionUpdateData data)
        {
            if (updateData == null || data == null)
                return;

            if (this.updateService.ShowReleaseNotesForm(updateData))
            {
                // Uživatel zvolil stažení aktualizace
                if (await this.updateService.DownloadUpdateAsync(data))
                {
                    this.UpdateFileLocation = this.updateService.UpdateFileLocation;
                    this.StartUpdateProcess = true;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// A null path means the file dialog was cancelled; otherwise the file loads and the
        /// current competition is closed first.
        /// </summary>
        private async Task OnOpenCompetitionClick()
        {
            if (this.CheckDemoVersion())
                return;

            string? filePath = this.dialogService.ShowOpenFile(FileFilters.AllCompetitionsFiles, FileFilters.AllFiles);
            if (filePath != null)
                await this.CompetitionLoaderService.LoadCompetition(filePath, true);
        }

        /// <summary>
        /// Blocked in demo mode. A null result means no backup was chosen; any failure while
        /// loading is shown in an error dialog.
        /// </summary>
        private async Task OnShowBackupsClick()
        {
            if (this.CheckDemoVersion())
                return;

            try
            {
                BackupInfo? info = await this.customDialogs.ShowBackupsForm(this.AutoBackupService);
                if (info != default(BackupInfo))
                {
                    await this.CompetitionLoaderService.LoadCompetition(info.BackupPath, closeCompetition: true);
                    // Both paths are cleared so the loaded backup is tied to no file and
                    // InitConfig will not reopen anything at the next start.
                    this.CurrentCompetitionPath = string.Empty;
                    this.settings.App.LastCompetitionPath = string.Empty;
                    this.settings.Save();
                }
            }
            catch (Exception ex)
            {
                this.dialogService.ShowError(ex, "Nepodařilo se načíst zálohu závodu ze souboru");
            }
        }

        /// <summary>
        /// Only an explicit yes (true) continues; false or null leaves everything unchanged.
        /// </summary>
        private void OnCloseCompetitionClick()
        {
            if (this.dialogService.ShowQuestion($"Opravdu chcete zavřít aktuální závod? Všechna neuložená data budou smazána!") == true)
            {
                // The title is read before the context is cleared, so the final notice can still
                // name the closed competition.
                var competitionTitle = this.Competition.Title;

                this.UseWaitCursor = true;

                // The path is cleared first, so the caption that Clear rewrites names no file.
                this.CurrentCompetitionPath = string.Empty;
                this.context.Clear();
                this.settings.App.LastCompetitionPath = string.Empty;
                // The competition token and id are cleared along with the path, so nothing from
                // the closed competition stays in the saved settings.
                this.settings.App.CompetitionToken = string.Empty;
                this.settings.App.CompetitionId = string.Empty;
                this.settings.Save();
                this.ClearUserControls();

                this.UseWaitCursor = false;
                this.NotifyInfo("Závod " + competitionTitle + " byl zavřen.");
            }
        }

        /// <summary>
        /// Clears all four tabs, not only the visible one, so a later tab switch does not show
        /// leftover data.
        /// </summary>
        private void ClearUserControls()
        {
            this.competitionUserControl.ClearAll();
            this.entriesUserControl.ClearAll();
            this.seedingUserControl.ClearAll();
            this.resultsUserControl.ClearAll();
        }

        /// <summary>
        /// While a save is running, closing is cancelled with an info message. Otherwise, a release
        /// build that is not starting an update asks for confirmation, and any answer but yes
        /// cancels. Debug builds and the update path close without asking. base.OnFormClosing runs
        /// last, so FormClosing subscribers see the final Cancel value.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!this.StartUpdateProcess)
                TempFile.Value.DeleteTempFolder();

            if (this.CompetitionLoaderService.CompetitionSaving)
            {
                this.dialogService.ShowInfo($"Závod se momentálně ukládá, zkuste to za okamžik.");
                e.Cancel = true;
            }
            else if (!Env.IsDebug && !this.StartUpdateProcess)
            {
                e.Cancel = this.dialogService.ShowQuestion($"Neuložené změny budou ztraceny. Opravdu chcete ukončit program?") != true;
            }

            base.OnFormClosing(e);
        }

        /// <summary>
        /// components holds the tray icon, because it was created with that container, so disposing
        /// it also removes the icon.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
