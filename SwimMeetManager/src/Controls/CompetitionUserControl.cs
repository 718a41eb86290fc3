/*
 * Loads the competition's sessions, events, categories and points settings from the data context,
 * and the record sets from the program settings, into lists of row view models, then binds those
 * lists to five grids. Every grid menu item and toolbar button runs an edit dialog that reports
 * whether anything changed. On a change the control rebuilds every list and rebinds every grid,
 * and record changes also save the settings first. InitData only fills the lists and RefreshAll
 * only binds them, so the two always run in that order.
 */
using DataModel;
using DataModel.Stream.Import;
using SwimMeetManager.Controls.SyncfusionEx;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Data;
using SwimMeetManager.Forms;
using SwimMeetManager.ViewModels.Competition;
using Syncfusion.WinForms.DataGrid.Enums;

namespace SwimMeetManager.Controls
{
    /// <summary>
    /// The Závod tab: the competition's own fields (BasicSettings), the schedule of sessions with
    /// their events and pauses, the categories, the individual and club points settings and the
    /// record sets of the settings, each changed through the edit dialogs.
    /// </summary>
    public partial class CompetitionUserControl : UserControlBase, IUserControl
    {
        /// <summary>
        /// Source of the sessions, events, categories and both kinds of points settings; it is read
        /// again on every reload.
        /// </summary>
        private readonly DataContext context;
        /// <summary>
        /// Holds the record sets, the online records URL and the splitter positions, and is saved
        /// whenever the record sets change.
        /// </summary>
        private readonly Settings settings;
        private readonly EditDialogs editDialogs;
        private readonly IDialogService dialogService;
        private readonly RecordsReader recordsReader;
        /// <summary>
        /// Shown in the left panel of the main splitter and refreshed together with the grids.
        /// </summary>
        private readonly BasicSettings basicSettings;

        /// <summary>
        /// Each of these lists is replaced, not changed in place, by InitData, so a grid shows the
        /// new rows only after RefreshAll binds it again.
        /// </summary>
        private List<EventViewModelBase> schedule = new();
        private List<CategoryViewModel> categories = new();
        private List<IndividualPointsViewModel> individualPoints = new();
        private List<ClubPointsViewModel> clubPoints = new();
        private List<RecordViewModel> records = new();

        public CompetitionUserControl(DataContext context, Settings settings, EditDialogs editDialogs, IDialogService dialogService,
            RecordsReader recordsReader, BasicSettings basicSettings)
        {
            this.context = context;
            this.settings = settings;
            this.editDialogs = editDialogs;
            this.dialogService = dialogService;
            this.recordsReader = recordsReader;
            this.basicSettings = basicSettings;
            this.InitializeComponent();
            this.InitControls();
        }

        protected override void InitDataGrids()
        {
            // Rows of a session without events stand for the session; the event actions pass no
            // event for them and do nothing.
            this.dataGridSchedule
                .AddImageColumn("", nameof(EventViewModelBase.GenderImage))
                .AddTextColumn("Půlden", nameof(EventViewModelBase.SessionName))
                .AddTextColumn("Číslo", nameof(EventViewModelBase.Number), horizontalAlignment: HorizontalAlignment.Right, width: 60)
                .AddTextColumn("Disciplína", nameof(EventViewModelBase.Name), bold: true, width: 250)
                .AddTextColumn("Kategorie", nameof(EventViewModelBase.Categories), width: 200)
                .AddTextColumn("Typ", nameof(EventViewModelBase.EventType), autoSizeMode: AutoSizeColumnsMode.LastColumnFill)
                .AddMenuItem("Upravit", shortcut: Shortcut.F2, onClickAction: x => this.OnSchedule(this.editDialogs.OnScheduleEditClick, EventOf(x)),
                    enabledFunc: x => x is EventViewModel)
                .AddMenuItem("Smazat", shortcut: Shortcut.Del, onClickAction: x => this.OnSchedule(this.editDialogs.OnScheduleRemoveClick, EventOf(x)),
                    enabledFunc: x => x is EventViewModel)
                .AddMenuItem("Posunout nahoru", shortcut: Shortcut.AltUpArrow, onClickAction: x => this.OnSchedule(this.editDialogs.OnScheduleMoveUpClick, EventOf(x)),
                    enabledFunc: x => x is EventViewModel)
                .AddMenuItem("Posunout dolů", shortcut: Shortcut.AltDownArrow, onClickAction: x => this.OnSchedule(this.editDialogs.OnScheduleMoveDownClick, EventOf(x)),
                    enabledFunc: x => x is EventViewModel)
                .AddMenuSeparator()
                .AddMainMenuItem("Půlden")
                .AddChildMenuItem(this.dataGridSchedule, "Upravit", onClickAction: x => this.OnSchedule(this.editDialogs.OnScheduleEditClick, x.Session))
                .AddChildMenuItem(this.dataGridSchedule, "Smazat", onClickAction: x => this.OnSchedule(this.editDialogs.OnScheduleRemoveClick, x.Session))
                .AddChildMenuItem(this.dataGridSchedule, "Posunout nahoru", onClickAction: x => this.OnSchedule(this.editDialogs.OnScheduleMoveUpClick, x.Session))
                .AddChildMenuItem(this.dataGridSchedule, "Posunout dolů", onClickAction: x => this.OnSchedule(this.editDialogs.OnScheduleMoveDownClick, x.Session));

            // Edit and delete reload only when the dialog reports a change.
            this.dataGridCategories
                .AddImageColumn("", nameof(CategoryViewModel.GenderImage))
                .AddTextColumn("Pořadí", nameof(CategoryViewModel.Order), horizontalAlignment: HorizontalAlignment.Right, width: 60)
                .AddTextColumn("Zkratka", nameof(CategoryViewModel.ShortName))
                .AddTextColumn("Název", nameof(CategoryViewModel.Name), bold: true, width: 250)
                .AddTextColumn("Ročníky", nameof(CategoryViewModel.LimitText), width: 150)
                .AddTextColumn("Region", nameof(CategoryViewModel.Region))
                .AddTextColumn("Tisk po ročnících", nameof(CategoryViewModel.PrintByBirthYear), autoSizeMode: AutoSizeColumnsMode.LastColumnFill)
                .AddMenuItem("Upravit", shortcut: Shortcut.F2, onClickAction: x => this.Reload(this.editDialogs.EditCategory(x.Category)))
                .AddMenuItem("Smazat", shortcut: Shortcut.Del, onClickAction: x => this.Reload(this.editDialogs.RemoveCategory(x.Category)));

            // The edit's result is not used, so the grid reloads after every edit, even a
            // cancelled one.
            this.dataGridIndividualPoints
                .AddImageColumn("", nameof(IndividualPointsViewModel.GenderImage))
                .AddTextColumn("Název", nameof(IndividualPointsViewModel.Name), bold: true, width: 250)
                .AddTextColumn("Kategorie", nameof(IndividualPointsViewModel.Category), width: 150)
                .AddTextColumn("Disciplíny", nameof(IndividualPointsViewModel.Events))
                .AddTextColumn("Výpočet", nameof(IndividualPointsViewModel.Limit), width: 180)
                .AddTextColumn("Závodníci", nameof(IndividualPointsViewModel.CompetitorsLimit), autoSizeMode: AutoSizeColumnsMode.LastColumnFill)
                .AddMenuItem("Upravit", shortcut: Shortcut.F2, onClickAction: x => { this.editDialogs.EditIndividualPointsSetting(x.Settings); this.Reload(true); })
                .AddMenuItem("Smazat", shortcut: Shortcut.Del, onClickAction: x => this.Reload(this.editDialogs.RemoveIndividualPointsSetting(x.Settings)));

            this.dataGridClubPoints
                .AddImageColumn("", nameof(ClubPointsViewModel.GenderImage))
                .AddTextColumn("Název", nameof(ClubPointsViewModel.Name), bold: true, width: 250)
                .AddTextColumn("Kategorie", nameof(ClubPointsViewModel.Category), width: 150)
                .AddTextColumn("Disciplíny", nameof(ClubPointsViewModel.Events))
                .AddTextColumn("Body", nameof(ClubPointsViewModel.PointsTypeText))
                .AddTextColumn("Závodníků v disciplíně", nameof(ClubPointsViewModel.EventEntriesLimit))
                .AddTextColumn("Kluby", nameof(ClubPointsViewModel.ClubsLimit), autoSizeMode: AutoSizeColumnsMode.LastColumnFill)
                .AddMenuItem("Upravit", shortcut: Shortcut.F2, onClickAction: x => { this.editDialogs.EditClubPointsSetting(x.Settings); this.Reload(true); })
                .AddMenuItem("Smazat", shortcut: Shortcut.Del, onClickAction: x => this.Reload(this.editDialogs.RemoveClubPointsSetting(x.Settings)));

            // The && runs the list removal only when the dialog confirmed it, and the settings are
            // saved only when both steps succeeded.
            this.dataGridRecords
                .AddTextColumn("Zkratka", nameof(RecordViewModel.ShortName))
                .AddTextColumn("Název", nameof(RecordViewModel.Name), bold: true, width: 250)
                .AddTextColumn("Bazén", nameof(RecordViewModel.PoolLength), horizontalAlignment: HorizontalAlignment.Right, width: 60)
                .AddTextColumn("Věk", nameof(RecordViewModel.Category))
                .AddTextColumn("Hlídat překonání", nameof(RecordViewModel.CheckRecordBroken))
                .AddTextColumn("Tisk", nameof(RecordViewModel.Print), autoSizeMode: AutoSizeColumnsMode.LastColumnFill)
                .AddMenuItem("Upravit", shortcut: Shortcut.F2, onClickAction: x => this.SaveRecords(this.editDialogs.EditRecords(x.Records)))
                .AddMenuItem("Smazat", shortcut: Shortcut.Del, onClickAction: x => this.SaveRecords(this.editDialogs.RemoveRecords(x.Records) && this.settings.Records.Remove(x.Records)));
        }

        protected override void InitCustomComponents()
        {
            // Docked to fill the panel, so it resizes with the splitter.
            this.basicSettings.Dock = DockStyle.Fill;
            this.splitContainerMain.Panel1.Controls.Add(this.basicSettings);
        }

        protected override void InitEvents()
        {
            // A new event or pause goes to the session of the selected row.
            this.toolStripButtonAddSession.Click += (s, e) => this.Reload(this.editDialogs.AddSession().Any());
            // With no row selected the session is null and is passed to the dialog as it is.
            this.toolStripButtonAddEvent.Click += (s, e) => this.Reload(this.editDialogs.AddEvent(this.dataGridSchedule.SelectedItem?.Session).Any());
            this.toolStripButtonAddPause.Click += (s, e) => this.Reload(this.editDialogs.AddPause(this.dataGridSchedule.SelectedItem?.Session).Any());
            this.toolStripButtonAddCategory.Click += (s, e) => this.Reload(this.editDialogs.AddCategory().Any());
            this.toolStripButtonAddIndividualPoints.Click += (s, e) => this.Reload(this.editDialogs.AddIndividualPointsSetting().Any());
            this.toolStripButtonAddClubPoints.Click += (s, e) => this.Reload(this.editDialogs.AddClubPointsSetting().Any());
            this.toolStripMenuItemNewRecords.Click += (s, e) => this.AddRecords(this.editDialogs.AddRecords());
            // A cancelled file dialog gives an empty list, so AddRecords then neither saves nor
            // reloads.
            this.toolStripMenuItemRecordsFromFile.Click += async (s, e) => await this.LoadRecordsAsync(() =>
            {
                var path = this.dialogService.ShowOpenFile(FileFilters.TextTableFiles, FileFilters.TextFiles, FileFilters.AllFiles);
                return path is null ? Task.FromResult(new List<Records>()) : this.recordsReader.LoadRecordsFromPathAsync(path);
            });
            // No token is passed, so the download cannot be cancelled here, and its errors reach
            // the user through LoadRecordsAsync.
            this.toolStripMenuItemOnlineRecords.Click += async (s, e) => await this.LoadRecordsAsync(
                () => this.recordsReader.LoadRecordsFromUrlAsync(this.settings.App.OnlineRecordsUrl, CancellationToken.None));

            // Each move writes the new position to the settings.
            this.splitContainerMain.SplitterMoved += (s, e) => this.UpdateSplitterSettings(this.settings, this.splitContainerMain);
            this.splitContainerSchedule.SplitterMoved += (s, e) => this.UpdateSplitterSettings(this.settings, this.splitContainerSchedule);
        }

        protected override void InitSplitters()
        {
            this.SetSplitterDistance(this.splitContainerMain, 0.3);
            this.SetSplitterDistance(this.splitContainerSchedule, 0.6);
        }

        /// <summary>
        /// Sessions and events are matched by session Id, so an event whose session is not in the
        /// context gets no row. For example, a session A with two events followed by an empty
        /// session B gives three rows: A's two events, then one EmptyEventViewModel for B.
        /// </summary>
        public void InitData()
        {
            // The schedule lists the sessions in their order, each with its events and pauses in
            // theirs, or one empty row.
            this.schedule = this.context.Sessions
                .SelectMany(s => this.context.Events.Where(e => e.Session.Id == s.Id)
                    .Select(e => (EventViewModelBase)new EventViewModel(e))
                    .DefaultIfEmpty(new EmptyEventViewModel(s)))
                .ToList();
            // Categories and both points lists keep the order in which the context returns them.
            this.categories = this.context.Categories.Select(x => new CategoryViewModel(x)).ToList();
            this.individualPoints = this.context.IndividualPointsSettings.Select(x => new IndividualPointsViewModel(x)).ToList();
            this.clubPoints = this.context.ClubPointsSettings.Select(x => new ClubPointsViewModel(x)).ToList();
            this.records = this.settings.Records.Select(x => new RecordViewModel(x)).ToList();
        }

        public void RefreshAll()
        {
            // Assigning the lists rebinds the grids, so the previous selection is lost. OnSchedule
            // restores it afterwards.
            this.dataGridSchedule.DataSource = this.schedule;
            this.dataGridCategories.DataSource = this.categories;
            this.dataGridIndividualPoints.DataSource = this.individualPoints;
            this.dataGridClubPoints.DataSource = this.clubPoints;
            this.dataGridRecords.DataSource = this.records;
            this.basicSettings.RefreshAll();
        }

        public void ClearAll()
        {
            // Rebuilds and rebinds everything without asking any dialog first, the same as
            // Reload(true).
            this.InitData();
            this.RefreshAll();
        }

        /// <summary>
        /// Empty session rows give null, and OnSchedule then does nothing.
        /// </summary>
        private static Event? EventOf(EventViewModelBase row) => row is EventViewModel ? row.Event : null;

        /// <summary>
        /// Runs a schedule action on a session or an event and, when it changed the schedule, shows
        /// it again with the same item selected, so that it can be moved on.
        /// </summary>
        private void OnSchedule(Func<object, bool> action, object? item)
        {
            // The item is either an Event or a Session, and the dialog's bool result decides
            // whether anything is reloaded.
            if (item is null || !action(item))
                return;
            this.Reload(true);
            // The rebuilt rows are new objects, so the selection is found again by the model they
            // wrap. An event is matched by its Event. A session matches no Event, so the fallback
            // selects its first row. For example, after moving session B up, the first row of B is
            // selected again.
            this.dataGridSchedule.SelectedItem = this.schedule.FirstOrDefault(x => x.Event == item)
                ?? this.schedule.FirstOrDefault(x => x.Session == item);
        }

        private void Reload(bool changed)
        {
            // An unchanged result leaves the lists, the binding and the selection as they are.
            if (!changed)
                return;
            this.InitData();
            this.RefreshAll();
        }

        /// <summary>
        /// Record sets are kept in the program's settings, not in the competition.
        /// </summary>
        private void SaveRecords(bool changed)
        {
            if (!changed)
                return;
            // Saving writes the changed record sets to the settings before the grids are rebuilt
            // from them.
            this.settings.Save();
            this.Reload(true);
        }

        private void AddRecords(params Records?[] newRecords)
        {
            // Null entries are dropped before adding. For example, AddRecords(null) after a
            // cancelled dialog adds nothing and passes false to SaveRecords.
            this.settings.Records.AddRange(newRecords.OfType<Records>());
            this.SaveRecords(newRecords.OfType<Records>().Any());
        }

        private async Task LoadRecordsAsync(Func<Task<List<Records>>> load)
        {
            try
            {
                // Any exception from loading, adding or saving is shown as an error, and records
                // added before a failed save stay in the list.
                this.AddRecords((await load()).ToArray());
            }
            catch (Exception ex)
            {
                this.dialogService.ShowError(ex);
            }
        }
    }
}
