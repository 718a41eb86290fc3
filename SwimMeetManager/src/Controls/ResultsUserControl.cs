/*
 * Drives the results tab as a cascade of grids running from session to event, heat, lane and
 * splits. Times are typed into the splits or loaded from the timing files, and the event's
 * rankings, records and points standings are rebuilt after each change. ShowEvents picks an event
 * and calls ShowEvent, which fills the filters, heats, results and records and calls ShowHeat;
 * that builds one row per lane and calls ShowEntry to build the split rows. The shared loading
 * flag is raised around every fill or selection done in code, so that the grid and combo box
 * events it fires do not start the cascade again. The current event, heat and entry fields keep
 * the selection across refreshes, and RefreshResults is the common step after an edit, a dialog or
 * a timing console message.
 */
using DataModel;
using DataModel.Data.Print;
using DataModel.Extensions;
using DataModel.Stream;
using SwimMeetManager.Controls.DataGrids;
using SwimMeetManager.Controls.SyncfusionEx;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Forms;
using SwimMeetManager.Mappers.Printing;
using SwimMeetManager.Services;
using SwimMeetManager.Services.Printing;
using SwimMeetManager.ViewModels.Results;
using SwimMeetManager.Views.Wpf.Views.Printing;
using Syncfusion.WinForms.DataGrid.Enums;
using CategoryItem = SwimMeetManager.Views.Wpf.ViewModels.ClubPointsViewModel.CategoryItem;
using DiplomaViewModel = SwimMeetManager.Views.Wpf.ViewModels.Printing.DiplomaViewModel;
using EventResultsViewModel = SwimMeetManager.Views.Wpf.ViewModels.Printing.EventResultsViewModel;

namespace SwimMeetManager.Controls
{
    /// <summary>
    /// The results tab: the seeded events of a session, their heats and each heat's lanes, the
    /// splits and final time of the selected entry typed in the editing grid, the event's results
    /// by gender, category or birth year, its records, and the club and individual points
    /// standings. Times are loaded from the timing system's files as the competition's result load
    /// type says; those the timing console writes are shown as they come.
    /// </summary>
    public partial class ResultsUserControl : UserControlBase, IUserControl
    {
        /// <summary>
        /// Index of the editable time column in the splits grid, the second of the three columns
        /// added in InitDataGrids. MoveToEntry opens this cell for typing, so the value must follow
        /// that column order.
        /// </summary>
        private const int TimeColumn = 1;

        private readonly DataContext context;
        private readonly Settings settings;
        private readonly CustomDialogs customDialogs;
        private readonly PrintEvents printEvents;
        private readonly IDialogService dialogService;
        private readonly ClubPointsManager clubPointsManager;
        private readonly IndividualPointsManager individualPointsManager;
        /// <summary>
        /// Its ResultReceived event is hooked in InitEvents to RefreshResults, so the views are
        /// rebuilt whenever the timing console delivers a time.
        /// </summary>
        private readonly OnlineResultsHeatService heatService;

        private DataGridSf<EventViewModel> eventsGrid;
        private DataGridSf<HeatViewModel> heatsGrid;
        private DataGridSf<HeatEntryViewModel> heatEntriesGrid;
        private DataGridEditing<SplitViewModel> splitsGrid;
        private DataGridSf<ResultViewModel> resultsGrid;
        private DataGridSf<RecordViewModel> recordsGrid;
        private DataGridSf<ClubPointsViewModel> clubPointsGrid;
        private DataGridSf<IndividualPointsViewModel> individualPointsGrid;

        /// <summary>
        /// Backing lists bound to the heats, lanes and splits grids. Each show replaces them with
        /// new lists rather than clearing them, and helpers such as EntryRows, SetDeltas and
        /// MoveToEntry read them directly.
        /// </summary>
        private List<HeatViewModel> heats = new();
        private List<HeatEntryViewModel> heatEntries = new();
        private List<SplitViewModel> splits = new();
        /// <summary>
        /// The selection the cascade last showed. The selection handlers compare against these, so
        /// a grid reporting the same item again does nothing, and refreshes use them to find the
        /// same event, heat and entry again.
        /// </summary>
        private Event? currentEvent;
        private Heat? currentHeat;
        private EntryBase? currentEntry;
        /// <summary>
        /// Options of the last results print, handed to the mapper on the next print so the dialog
        /// opens as it was left; it is null until the first print.
        /// </summary>
        private EventResultsViewModel? resultsPrintSettings;

        /// <summary>
        /// Set while the control fills its lists, so the selection events it causes are ignored.
        /// </summary>
        private bool loading;

        public ResultsUserControl(DataContext context, Settings settings, CustomDialogs customDialogs, PrintEvents printEvents, IDialogService dialogService, ClubPointsManager clubPointsManager, IndividualPointsManager individualPointsManager, OnlineResultsHeatService heatService)
        {
            this.context = context;
            this.settings = settings;
            this.customDialogs = customDialogs;
            this.printEvents = printEvents;
            this.dialogService = dialogService;
            this.clubPointsManager = clubPointsManager;
            this.individualPointsManager = individualPointsManager;
            this.heatService = heatService;

            this.InitializeComponent();
            this.InitControls();
        }

        #region IUserControl

        /// <summary>
        /// Reads the sessions and points settings into the filters, keeping the selected ones.
        /// </summary>
        public void InitData()
        {
            // Loading stays set through all three fills, since each Fill sets SelectedItem and
            // would otherwise run ShowEvents or a points view while the other filters are half
            // filled.
            this.loading = true;
            // The leading SessionViewModel wrapping null stands for all sessions: ShowEvents then
            // skips the session test. Because both Ids are null, the match by Id keeps it selected
            // when it was the previous choice.
            var sessions = new[] { new SessionViewModel(null) }
                .Concat(this.context.Sessions.OrderBy(x => x.Order).Select(x => new SessionViewModel(x)));
            var session = (this.sessionComboBox.SelectedItem as SessionViewModel)?.Session;
            Fill(this.sessionComboBox, sessions.ToList(), x => x.Session?.Id == session?.Id);
            // Each points setting is matched by Id, so the same setting stays selected after the
            // list is reread; a setting that is no longer present falls back to the first one.
            var clubPoints = this.clubPointsComboBox.SelectedItem as PointsClubSettings;
            Fill(this.clubPointsComboBox, this.context.ClubPointsSettings.ToList(), x => x.Id == clubPoints?.Id);
            var individualPoints = this.individualPointsComboBox.SelectedItem as PointsIndividualSettings;
            Fill(this.individualPointsComboBox, this.context.IndividualPointsSettings.ToList(), x => x.Id == individualPoints?.Id);
            this.loading = false;
        }

        /// <summary>
        /// Shows the events of the selected session and everything below the selected event.
        /// </summary>
        public void RefreshAll()
        {
            // ShowEvents cascades down through ShowEvent, ShowHeat and ShowEntry, so this one call
            // rebuilds heats, lanes, splits, results and records. The two points views are rebuilt
            // separately, as the cascade does not reach them.
            this.ShowEvents();
            this.ShowClubPoints();
            this.ShowIndividualPoints();
        }

        public void ClearAll()
        {
            // Loading is set before EndEdit, so a cell edit committed here makes
            // OnSplitTimeChanged return at once instead of storing the split and refreshing
            // results for an entry that is being dropped.
            this.loading = true;
            this.splitsGrid.EndEdit();
            this.currentEvent = null;
            this.currentHeat = null;
            this.currentEntry = null;
            // New empty lists are bound rather than the old ones cleared, which is the same
            // pattern the Show methods use.
            this.heats = new();
            this.heatEntries = new();
            this.splits = new();
            this.eventsGrid.DataSource = new List<EventViewModel>();
            this.heatsGrid.DataSource = this.heats;
            this.heatEntriesGrid.DataSource = this.heatEntries;
            this.splitsGrid.DataSource = this.splits;
            this.resultsGrid.DataSource = new List<ResultViewModel>();
            this.recordsGrid.DataSource = new List<RecordViewModel>();
            this.clubPointsGrid.DataSource = new List<ClubPointsViewModel>();
            this.individualPointsGrid.DataSource = new List<IndividualPointsViewModel>();
            // The filter combo boxes are emptied while loading is set, which leaves their
            // SelectedIndexChanged handlers idle; InitData and ShowFilters fill them again.
            new[] { this.sessionComboBox, this.genderComboBox, this.categoryComboBox, this.birthYearComboBox, this.clubPointsComboBox, this.individualPointsComboBox }
                .ForEach(x => x.Items.Clear());
            this.loading = false;
        }

        #endregion

        #region Init

        protected override void InitDataGrids()
        {
            this.eventsGrid = new DataGridSf<EventViewModel>()
                .AddImageColumn("", nameof(EventViewModel.GenderImage))
                .AddTextColumn("Č.", nameof(EventViewModel.EventNumber), width: 40)
                .AddTextColumn("Disciplína", nameof(EventViewModel.Name))
                .AddTextColumn("Kategorie", nameof(EventViewModel.Categories), wrapLines: true)
                .AddTextColumn("Rozpl.", nameof(EventViewModel.HeatsCount), width: 50)
                .AddTextColumn("Přihl.", nameof(EventViewModel.EntriesCount), width: 50, autoSizeMode: AutoSizeColumnsMode.LastColumnFill)
                .AddImageColumn("", nameof(EventViewModel.Status));

            // The heat menu loads the times of just that heat through LoadResults, whereas the
            // toolbar button passes null to load the whole event.
            this.heatsGrid = new DataGridSf<HeatViewModel>()
                .AddImageColumn("", nameof(HeatViewModel.HeatStateImage))
                .AddTextColumn("Rozplavba", nameof(HeatViewModel.Name))
                .AddTextColumn("Přihl.", nameof(HeatViewModel.Entries), autoSizeMode: AutoSizeColumnsMode.LastColumnFill)
                .AddMenuItem("Načíst časy rozplavby", onClickAction: x => this.LoadResults(x.Heat));

            // Lanes without an entry still appear as rows, so each menu item is enabled only when
            // the row has an entry, and the disqualification and subposition actions then receive
            // a non-null entry.
            this.heatEntriesGrid = new DataGridSf<HeatEntryViewModel>()
                .AddTextColumn("Dráha", nameof(HeatEntryViewModel.Lane), width: 50)
                .AddTextColumn("Jméno", nameof(HeatEntryViewModel.Name), bold: true)
                .AddTextColumn("RN", nameof(HeatEntryViewModel.BirthYear), width: 50)
                .AddTextColumn("Klub", nameof(HeatEntryViewModel.ClubShortName))
                .AddTextColumn("Přihl. čas", nameof(HeatEntryViewModel.EntryTime))
                .AddTextColumn("Čas", nameof(HeatEntryViewModel.SwimTime), bold: true)
                .AddTextColumn("Reakce", nameof(HeatEntryViewModel.Reaction))
                .AddTextColumn("Poř.", nameof(HeatEntryViewModel.HeatPosition), width: 50)
                .AddTextColumn("Body", nameof(HeatEntryViewModel.FinaPoints), width: 50)
                .AddTextColumn("Masters", nameof(HeatEntryViewModel.MastersPoints), width: 60)
                .AddTextColumn("Pozn.", nameof(HeatEntryViewModel.Note), autoSizeMode: AutoSizeColumnsMode.LastColumnFill)
                .AddMenuItem("Poznámka", onClickAction: x => this.EditNote(x.Entry), enabledFunc: x => x.Entry != null)
                .AddMenuItem("Pořadí při shodě", onClickAction: x => this.EditSubPosition(x.Entry!), enabledFunc: x => x.Entry != null)
                .AddMenuItem("Diskvalifikace", onClickAction: x => this.Disqualify(x.Entry!), enabledFunc: x => x.Entry != null);

            // The splits grid is a plain editing grid rather than a DataGridSf, because times are
            // typed in it. Only the time column is writable and uses TimeEditingCell, while
            // distance and delta are computed and read-only.
            this.splitsGrid = new DataGridEditing<SplitViewModel>();
            this.splitsGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Úsek", DataPropertyName = nameof(SplitViewModel.Distance), ReadOnly = true });
            this.splitsGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Čas", DataPropertyName = nameof(SplitViewModel.Time), CellTemplate = new TimeEditingCell() });
            this.splitsGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Rozdíl", DataPropertyName = nameof(SplitViewModel.Delta), ReadOnly = true });

            // The result menus act on the ranked entry behind the row; Diplom prints a diploma
            // named after the current filter through PrintResultDiploma.
            this.resultsGrid = new DataGridSf<ResultViewModel>()
                .AddTextColumn("Poř.", nameof(ResultViewModel.Position), width: 50)
                .AddTextColumn("Jméno", nameof(ResultViewModel.Name), bold: true)
                .AddTextColumn("RN", nameof(ResultViewModel.BirthYear), width: 50)
                .AddTextColumn("Klub", nameof(ResultViewModel.Club))
                .AddTextColumn("R/D", nameof(ResultViewModel.HeatLane), width: 50)
                .AddTextColumn("Čas", nameof(ResultViewModel.SwimTime), bold: true)
                .AddTextColumn("Body", nameof(ResultViewModel.FinaPoints), width: 50)
                .AddTextColumn("Masters", nameof(ResultViewModel.MastersPoints), width: 60)
                .AddTextColumn("Pozn.", nameof(ResultViewModel.Note), wrapLines: true)
                .AddCheckboxColumn("Odhl.", nameof(ResultViewModel.Deregistrated))
                .AddMenuItem("Poznámka", onClickAction: x => this.EditNote(x.Result))
                .AddMenuItem("Pořadí při shodě", onClickAction: x => this.EditSubPosition(x.Result))
                .AddMenuItem("Diplom", onClickAction: this.PrintResultDiploma);

            this.recordsGrid = new DataGridSf<RecordViewModel>()
                .AddTextColumn("Rekordy", nameof(RecordViewModel.RecordsName))
                .AddTextColumn("Jméno", nameof(RecordViewModel.FullName), wrapLines: true)
                .AddTextColumn("RN", nameof(RecordViewModel.BirthYear), width: 50)
                .AddTextColumn("Klub", nameof(RecordViewModel.Club))
                .AddTextColumn("Čas", nameof(RecordViewModel.SwimTime), bold: true)
                .AddTextColumn("Místo", nameof(RecordViewModel.Place))
                .AddTextColumn("Rok", nameof(RecordViewModel.SwimYear), autoSizeMode: AutoSizeColumnsMode.LastColumnFill);

            this.clubPointsGrid = new DataGridSf<ClubPointsViewModel>()
                .AddTextColumn("Poř.", nameof(ClubPointsViewModel.Position), width: 50)
                .AddTextColumn("Klub", nameof(ClubPointsViewModel.Club), bold: true)
                .AddTextColumn("Výsledky", nameof(ClubPointsViewModel.Results))
                .AddTextColumn("Body FINA", nameof(ClubPointsViewModel.FinaPoints))
                .AddTextColumn("Body za umístění", nameof(ClubPointsViewModel.PositionPoints), autoSizeMode: AutoSizeColumnsMode.LastColumnFill);

            this.individualPointsGrid = new DataGridSf<IndividualPointsViewModel>()
                .AddTextColumn("Poř.", nameof(IndividualPointsViewModel.Position), width: 50)
                .AddTextColumn("Jméno", nameof(IndividualPointsViewModel.Competitor), bold: true)
                .AddTextColumn("RN", nameof(IndividualPointsViewModel.BirthYear), width: 50)
                .AddTextColumn("Klub", nameof(IndividualPointsViewModel.Club))
                .AddTextColumn("Body", nameof(IndividualPointsViewModel.TotalPointsText))
                .AddTextColumn("Čas", nameof(IndividualPointsViewModel.TimeSummary))
                .AddTextColumn("Disciplíny", nameof(IndividualPointsViewModel.Events), wrapLines: true);

            // The events and heats grids share one split container and the lanes and splits
            // another, matching the splitters restored in InitSplitters.
            AddGrid(this.splitContainerEvents.Panel1, this.eventsGrid);
            AddGrid(this.splitContainerEvents.Panel2, this.heatsGrid);
            AddGrid(this.splitContainerEntries.Panel1, this.heatEntriesGrid);
            AddGrid(this.splitContainerEntries.Panel2, this.splitsGrid);
            AddGrid(this.tabPageResults, this.resultsGrid);
            AddGrid(this.tabPageRecords, this.recordsGrid);
            AddGrid(this.tabPageClubPoints, this.clubPointsGrid);
            AddGrid(this.tabPageIndividualPoints, this.individualPointsGrid);
        }

        protected override void InitEvents()
        {
            // Each handler goes through RunUnlessLoading, so fills done in code never cascade. A
            // session change rebuilds everything from the events down, a gender, category or birth
            // year change rebuilds only the results list, and a points combo rebuilds only its own
            // standings.
            this.sessionComboBox.SelectedIndexChanged += (s, e) => this.RunUnlessLoading(this.ShowEvents);
            this.genderComboBox.SelectedIndexChanged += (s, e) => this.RunUnlessLoading(this.ShowResults);
            this.categoryComboBox.SelectedIndexChanged += (s, e) => this.RunUnlessLoading(this.ShowResults);
            this.birthYearComboBox.SelectedIndexChanged += (s, e) => this.RunUnlessLoading(this.ShowResults);
            this.clubPointsComboBox.SelectedIndexChanged += (s, e) => this.RunUnlessLoading(this.ShowClubPoints);
            this.individualPointsComboBox.SelectedIndexChanged += (s, e) => this.RunUnlessLoading(this.ShowIndividualPoints);

            // These handlers cascade only when the selected object differs from the current one,
            // which avoids rebuilding the lower grids when a grid repeats its selection.
            this.eventsGrid.SelectionChanged += (s, e) => this.RunUnlessLoading(() =>
            {
                if (this.eventsGrid.SelectedItem?.Event != this.currentEvent)
                    this.ShowEvent(this.eventsGrid.SelectedItem?.Event);
            });
            this.heatsGrid.SelectionChanged += (s, e) => this.RunUnlessLoading(() =>
            {
                if (this.heatsGrid.SelectedItem?.Heat != this.currentHeat)
                    this.ShowHeat(this.heatsGrid.SelectedItem?.Heat);
            });
            this.heatEntriesGrid.SelectionChanged += (s, e) => this.RunUnlessLoading(() =>
            {
                if (this.heatEntriesGrid.SelectedItem?.Entry != this.currentEntry)
                    this.ShowEntry(this.heatEntriesGrid.SelectedItem?.Entry);
            });

            // A committed time is stored and ranked by OnSplitTimeChanged, and the editor keys are
            // wired in OnEditingControlShowing each time an editor appears.
            this.splitsGrid.CellValueChanged += this.OnSplitTimeChanged;
            this.splitsGrid.EditingControlShowing += this.OnEditingControlShowing;
            // Moving past the last split row goes to the next entry at its first split. Moving
            // above the first row goes to the previous entry at its last row, which is the final
            // time; MoveToEntry clamps that row to the other entry's rows.
            this.splitsGrid.MoveNextRow += (s, e) => this.MoveToEntry(this.EntryIndex() + 1, 0);
            this.splitsGrid.MovePrevRow += (s, e) => this.MoveToEntry(this.EntryIndex() - 1, this.splits.Count - 1);
            // Times from the timing console are written on its listener's thread.
            this.heatService.ResultReceived += (s, e) => this.Invoke(new Action(this.RefreshResults));

            // The toolbar button loads the whole selected event, as LoadResults treats a null heat
            // that way.
            this.loadResultsButton.Click += (s, e) => this.LoadResults(null);
            this.printResultsButton.Click += (s, e) => this.PrintResults();
            this.printDiplomasButton.Click += (s, e) => this.PrintDiplomas();
            this.printPointsDiplomasButton.Click += (s, e) => this.printEvents.PrintIndividualPointsDiplomaClick();
        }

        /// <summary>
        /// The splitters take their saved places and save each move.
        /// </summary>
        protected override void InitSplitters()
        {
            this.SetSplitterDistance(this.splitContainerMain, 0.3);
            this.SetSplitterDistance(this.splitContainerEvents, 0.6);
            this.SetSplitterDistance(this.splitContainerHeat, 0.55);
            this.SetSplitterDistance(this.splitContainerEntries, 0.7);
            // Every splitter move is written back to the settings, so the saved places follow the
            // user's last moves.
            new[] { this.splitContainerMain, this.splitContainerEvents, this.splitContainerHeat, this.splitContainerEntries }
                .ForEach(x => x.SplitterMoved += (s, e) => this.UpdateSplitterSettings(this.settings, x));
        }

        private static void AddGrid(Control parent, Control grid)
        {
            grid.Dock = DockStyle.Fill;
            parent.Controls.Add(grid);
            // In front of the tool strip of its page, so it fills what the strip leaves.
            grid.BringToFront();
        }

        /// <summary>
        /// Fills a filter and selects the first item that the rule picks, else the first one.
        /// </summary>
        private static void Fill<T>(ToolStripComboBox comboBox, List<T> items, Func<T, bool> selected)
        {
            comboBox.Items.Clear();
            items.ForEach(x => comboBox.Items.Add(x));
            // A rule of x => false always selects the first item, which ShowFilters uses to reset
            // a filter to its leading all item. An empty list leaves nothing selected.
            comboBox.SelectedItem = items.FirstOrDefault(selected) ?? items.FirstOrDefault();
        }

        private void RunUnlessLoading(Action action)
        {
            // The flag is a plain field read and written by the fills and handlers on the UI
            // thread, and the action runs only while it is false.
            if (!this.loading)
                action();
        }

        #endregion

        #region Events, heats and entries

        private void ShowEvents()
        {
            // A null session, which is the all sessions item, shows the events of every session.
            // Events still in Created status are left out.
            var session = (this.sessionComboBox.SelectedItem as SessionViewModel)?.Session;
            var events = this.context.Events.GetEventsSorted()
                .Where(x => x.EventStatus != EventStatus.Created && (session == null || x.Session.Id == session.Id))
                .Select(x => new EventViewModel(x, x.GetHeats().Count, x.GetEntriesCount()))
                .ToList();
            // The previous event is found again by Id, because the list holds new view models, and
            // the first event is the fallback. ShowEvent is then called directly because the
            // selection change was silenced.
            this.loading = true;
            this.eventsGrid.DataSource = events;
            this.eventsGrid.SelectedItem = events.FirstOrDefault(x => x.Event.Id == this.currentEvent?.Id) ?? events.FirstOrDefault();
            this.loading = false;
            this.ShowEvent(this.eventsGrid.SelectedItem?.Event);
        }

        private void ShowEvent(Event? evt)
        {
            // Clearing currentHeat only when the event changes lets a refresh of the same event
            // keep its heat, while a newly chosen event starts at its first heat.
            if (evt?.Id != this.currentEvent?.Id)
                this.currentHeat = null;
            this.currentEvent = evt;
            // The filters are filled first, since ShowResults below reads them.
            this.ShowFilters();
            this.heats = evt?.GetHeats().Select(x => new HeatViewModel(x, x.GetEntries().Count)).ToList() ?? new();
            this.loading = true;
            this.heatsGrid.DataSource = this.heats;
            this.heatsGrid.SelectedItem = this.heats.FirstOrDefault(x => x.Heat.Id == this.currentHeat?.Id) ?? this.heats.FirstOrDefault();
            this.loading = false;
            this.ShowHeat(this.heatsGrid.SelectedItem?.Heat);
            this.ShowResults();
            // Each record comes as a pair of its records list, shown by name, and the record
            // itself; with no event the records grid is emptied.
            this.recordsGrid.DataSource = evt?.GetRecords().Select(x => new RecordViewModel(x.Item1.Name, x.Item2, evt.IsRelay)).ToList()
                ?? new List<RecordViewModel>();
        }

        /// <summary>
        /// One row per lane of the pool, empty lanes included.
        /// </summary>
        private void ShowHeat(Heat? heat)
        {
            this.currentHeat = heat;
            var entries = heat?.GetEntries() ?? new List<EntryBase>();
            var competition = this.context.Competition;
            this.heatEntries = heat == null
                ? new()
                : Enumerable.Range(competition.FirstLine, competition.Lines)
                    .Select(lane => new HeatEntryViewModel(entries.FirstOrDefault(x => x.LineNumber == lane), lane))
                    .ToList();
            // Positions are set before the rows are bound, so the grid shows them on its first
            // paint.
            this.SetHeatPositions();
            this.loading = true;
            this.heatEntriesGrid.DataSource = this.heatEntries;
            // The current entry is kept by reference when it is in this heat; otherwise the first
            // occupied lane is chosen. An empty heat selects nothing, so ShowEntry gets null and
            // shows no splits.
            this.heatEntriesGrid.SelectedItem = this.heatEntries.FirstOrDefault(x => x.Entry != null && x.Entry == this.currentEntry)
                ?? this.heatEntries.FirstOrDefault(x => x.Entry != null);
            this.loading = false;
            this.ShowEntry(this.heatEntriesGrid.SelectedItem?.Entry);
        }

        /// <summary>
        /// The splits at each split length below the event's distance, then the final time.
        /// </summary>
        private void ShowEntry(EntryBase? entry)
        {
            // EndEdit commits any pending cell edit while currentEntry still points to the entry
            // being edited, so OnSplitTimeChanged stores it with the right entry before the
            // selection moves on.
            this.splitsGrid.EndEdit();
            this.currentEntry = entry;
            this.splits = new();
            if (entry != null)
            {
                var distance = entry.Event.Distance.Length;
                // The loop adds one row per split length below the distance. For example, 100 m
                // with 25 m splits gives rows at 25, 50 and 75, and the final row at 100 is added
                // after the loop, four rows in all. A split not yet recorded shows as a zero time
                // at its distance.
                for (var length = entry.Event.GetSplitLength(); length < distance; length += entry.Event.GetSplitLength())
                {
                    this.splits.Add(new SplitViewModel(entry.SplitTimes[length] ?? new Split(length, 0m)));
                }

                // Unlike the split rows, the final row is built with the entry. OnSplitTimeChanged
                // tells it apart because its distance reaches the event's length.
                this.splits.Add(new SplitViewModel(new Split(distance, entry.FinalTime), entry));
            }

            this.SetDeltas();
            this.loading = true;
            this.splitsGrid.DataSource = this.splits;
            this.loading = false;
        }

        /// <summary>
        /// Places within the heat by final time; equal times share a place.
        /// </summary>
        private void SetHeatPositions()
        {
            // Only finished entries that are not disqualified are ranked. A place is one more than
            // the count of strictly faster times, so times of 30.10, 30.10 and 31.00 get places
            // 1., 1. and 3.; all other rows get an empty place.
            var times = this.heatEntries.Where(x => x.Entry is { HasFinished: true, IsDisqualified: false }).Select(x => x.Entry!.FinalTime.Time).ToList();
            foreach (var row in this.heatEntries)
            {
                row.HeatPosition = row.Entry is { HasFinished: true, IsDisqualified: false } entry
                    ? $"{times.Count(x => x < entry.FinalTime.Time) + 1}."
                    : string.Empty;
            }
        }

        /// <summary>
        /// The time swum since the previous split.
        /// </summary>
        private void SetDeltas()
        {
            // Each row from the second one on compares with the row above, and the first row gets
            // no delta. A delta appears only when the previous time is positive and the current
            // one is larger. For example, 15.20 then 31.00 shows 15.80, while an untyped zero
            // split or a smaller time leaves the cell empty.
            for (var i = 1; i < this.splits.Count; i++)
            {
                var (previous, time) = (this.splits[i - 1].Split.Time, this.splits[i].Split.Time);
                this.splits[i].Delta = previous.Time > 0 && time.Time > previous.Time ? (time - previous).ToString() : string.Empty;
            }
        }

        #endregion

        #region Typing times

        private void OnEditingControlShowing(object? sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid can reuse one editing control for later edits, so each handler is removed
            // before it is added, which keeps a single subscription per control.
            if (e.Control is TimeEditingControl editor)
            {
                editor.KeyNextKeyPressed -= this.OnKeyNext;
                editor.KeyNextKeyPressed += this.OnKeyNext;
                editor.KeyPrewKeyPressed -= this.OnKeyPrevious;
                editor.KeyPrewKeyPressed += this.OnKeyPrevious;
                editor.KeyFirstEntryKeyPressed -= this.OnKeyFirst;
                editor.KeyFirstEntryKeyPressed += this.OnKeyFirst;
                editor.KeyLastEntryKeyPressed -= this.OnKeyLast;
                editor.KeyLastEntryKeyPressed += this.OnKeyLast;
                // The caret starts at the event's cursor start position, or at 0 when no event is
                // selected.
                editor.SelectionStart = this.currentEvent?.CursortStartPosition ?? 0;
            }
        }

        // The editor passes the row being edited, so the next entry is edited at the same split.
        private void OnKeyNext(object sender, EventArgs e) => this.MoveToEntry(this.EntryIndex() + 1, (int)sender);

        private void OnKeyPrevious(object sender, EventArgs e) => this.MoveToEntry(this.EntryIndex() - 1, (int)sender);

        /// <summary>
        /// The first and last keys jump to the first and last occupied lane of the heat at the same
        /// split row.
        /// </summary>
        private void OnKeyFirst(object sender, EventArgs e) => this.MoveToEntry(0, (int)sender);

        private void OnKeyLast(object sender, EventArgs e) => this.MoveToEntry(this.EntryRows().Count - 1, (int)sender);

        /// <summary>
        /// Only rows with an entry are kept, in lane order, so key navigation skips empty lanes.
        /// </summary>
        private List<HeatEntryViewModel> EntryRows() => this.heatEntries.Where(x => x.Entry != null).ToList();

        /// <summary>
        /// Returns -1 when the current entry is not among the rows. Next then goes to index 0, and
        /// previous gives -2, which MoveToEntry ignores.
        /// </summary>
        private int EntryIndex() => this.EntryRows().FindIndex(x => x.Entry == this.currentEntry);

        /// <summary>
        /// Edits the given entry of the heat at the given split. Past the last entry the first one
        /// of the next heat follows when the settings say so.
        /// </summary>
        private void MoveToEntry(int index, int splitRow)
        {
            var rows = this.EntryRows();
            // Only a move past the last entry can change heats; a move before the first entry
            // simply stops.
            if (index >= rows.Count && this.settings.App.MoveCursorToNextHeat)
            {
                // nextHeat is 0 when the current heat is not in the list. The bound check also
                // stops at the last heat, where the index check below then returns without moving.
                var nextHeat = this.heats.FindIndex(x => x.Heat == this.currentHeat) + 1;
                if (nextHeat > 0 && nextHeat < this.heats.Count)
                {
                    this.splitsGrid.EndEdit();
                    // The next heat is selected while loading is set and shown directly, and it
                    // starts at its first entry and first split.
                    this.loading = true;
                    this.heatsGrid.SelectedItem = this.heats[nextHeat];
                    this.loading = false;
                    this.ShowHeat(this.heats[nextHeat].Heat);
                    (rows, index, splitRow) = (this.EntryRows(), 0, 0);
                }
            }

            if (index < 0 || index >= rows.Count)
                return;

            this.loading = true;
            this.heatEntriesGrid.SelectedItem = rows[index];
            this.loading = false;
            this.ShowEntry(rows[index].Entry);
            if (this.splits.Count > 0)
            {
                // The split row is clamped to the new entry's rows; for example, row 5 with four
                // rows becomes row 3. The time cell of that row is then opened for editing.
                this.splitsGrid.CurrentCell = this.splitsGrid.Rows[Math.Max(0, Math.Min(splitRow, this.splits.Count - 1))].Cells[TimeColumn];
                this.splitsGrid.BeginEdit(false);
            }
        }

        /// <summary>
        /// A split typed is kept with the entry; a final time that equals another one in the heat
        /// is reported. The final time reaches DataContext.EntryFinishedChanged through the entry.
        /// </summary>
        private void OnSplitTimeChanged(object? sender, DataGridViewCellEventArgs e)
        {
            // Nothing is stored during fills, without a current entry, or for a row index outside
            // the splits list.
            if (this.loading || this.currentEntry is not { } entry || e.RowIndex < 0 || e.RowIndex >= this.splits.Count)
                return;

            var split = this.splits[e.RowIndex].Split;
            // Rows below the event's distance are intermediate splits. They are written into the
            // entry's split times, replacing any split at the same distance.
            if (split.Distance < entry.Event.Distance.Length)
            {
                entry.SplitTimes.AddOrReplace(split);
            }
            else if (entry.FinalTime.Time > 0)
            {
                // Disqualified entries are left out, and the rest are compared by final time. Two
                // or more equal times bring the warning, listed by lane, and the typed time is
                // still kept. A zero final time is not checked.
                var equal = entry.Heat.GetEntries().Where(x => !x.IsDisqualified && x.FinalTime == entry.FinalTime).OrderBy(x => x.LineNumber).ToArray();
                if (equal.Length > 1)
                    this.customDialogs.ShowFinalTimeEqualWarning(equal);
            }

            // Deltas and heat positions change with any typed time, and RefreshResults then ranks
            // the event and both standings again.
            this.SetDeltas();
            this.splitsGrid.Invalidate();
            this.RefreshResults();
        }

        /// <summary>
        /// Shows the changed times and statuses and ranks the event and the points again.
        /// </summary>
        private void RefreshResults()
        {
            this.SetHeatPositions();
            this.heatEntriesGrid.Refresh();
            this.heatsGrid.Refresh();
            this.eventsGrid.Refresh();
            this.ShowResults();
            this.ShowClubPoints();
            this.ShowIndividualPoints();
        }

        /// <summary>
        /// Loads the times of the heat, or of the selected event when no heat is given, from the
        /// timing system: its heat files in the Omega folder, or the Quantum results file in the
        /// backup folder.
        /// </summary>
        private void LoadResults(Heat? heat)
        {
            // Nothing is loaded without a selected event, even for a heat chosen from the heats
            // menu.
            if (this.currentEvent is not { } evt)
                return;

            try
            {
                // With the Quantum load type, the file is read without reference to the event or
                // heat passed in. Otherwise the Omega folder is read either for the one heat,
                // against the event's entries, or for the whole event.
                if (this.context.Competition.ResultLoadType == ResultLoadType.Quantum)
                    new QuantumParser(this.context).LoadResults(this.settings.App.OmegaBackupFolderPath);
                else if (heat != null)
                    new OmegaStream(this.settings.App.OmegaFolderPath, this.settings).LoadHeatResults(heat, evt.GetEntries());
                else
                    new OmegaStream(this.settings.App.OmegaFolderPath, this.settings).LoadResults(evt);
            }
            catch (Exception ex)
            {
                // A failed load is shown as an error, and the views below are still rebuilt.
                this.dialogService.ShowError(ex);
            }

            // RefreshAll rebuilds from the events down and keeps the selected event and heat
            // through the current fields.
            this.RefreshAll();
        }

        #endregion

        #region Results and points

        /// <summary>
        /// Fills the gender, category and birth year filters of the event; the gender stays when
        /// the event has it.
        /// </summary>
        private void ShowFilters()
        {
            var evt = this.currentEvent;
            // A mixed event offers mixed, male and female results; any other event offers only its
            // own gender.
            var genders = evt == null ? new List<ResultsGenderViewModel>()
                : evt.Gender == Gender.Mix ? new[] { Gender.Mix, Gender.Male, Gender.Female }.Select(x => new ResultsGenderViewModel(x)).ToList()
                : new List<ResultsGenderViewModel> { new(evt.Gender) };
            // The previous gender item is kept when an equal one is in the new list, which relies
            // on the view model's Equals; otherwise the first gender is taken.
            var gender = this.genderComboBox.SelectedItem;
            this.loading = true;
            Fill(this.genderComboBox, genders, x => x.Equals(gender));
            // Category and birth year go back to their leading all item, which wraps null, each
            // time an event is shown.
            Fill(this.categoryComboBox, new[] { new ResultsCategoryViewModel(null) }.Concat(evt?.Categories.Select(x => new ResultsCategoryViewModel(x)) ?? []).ToList(), x => false);
            Fill(this.birthYearComboBox, new[] { new ResultsBirthYearViewModel(null) }.Concat(evt?.CompetitorsBirthYears().Select(x => new ResultsBirthYearViewModel(x)) ?? []).ToList(), x => false);
            this.loading = false;
        }

        /// <summary>
        /// With nothing selected, this falls back to the event's gender, then to Mix.
        /// </summary>
        private Gender SelectedGender => (this.genderComboBox.SelectedItem as ResultsGenderViewModel)?.Gender ?? this.currentEvent?.Gender ?? Gender.Mix;

        private Category? SelectedCategory => (this.categoryComboBox.SelectedItem as ResultsCategoryViewModel)?.Category;

        private int? SelectedBirthYear => (this.birthYearComboBox.SelectedItem as ResultsBirthYearViewModel)?.BirthYear;

        /// <summary>
        /// The event's results of the selected gender, ranked by birth year when one is chosen,
        /// else by category when one is chosen, else all together.
        /// </summary>
        private void ShowResults()
        {
            var evt = this.currentEvent;
            // A chosen birth year takes precedence over a chosen category, and either one over the
            // plain gender list; with no event the list is empty.
            var results = evt == null ? Enumerable.Empty<EntryBase>()
                : this.SelectedBirthYear is int year ? evt.GetResultsByYear(this.SelectedGender, string.Empty, year)
                : this.SelectedCategory is { } category ? evt.GetResultsByCategory(this.SelectedGender, category)
                : evt.GetResultsByGender(this.SelectedGender);
            // Positions are shown with a trailing dot, as in 3.
            this.resultsGrid.DataSource = results.Select(x => new ResultViewModel(x, $"{x.Position}.")).ToList();
        }

        private void ShowClubPoints()
        {
            // With no points setting selected, the standings are emptied.
            this.clubPointsGrid.DataSource = this.clubPointsComboBox.SelectedItem is PointsClubSettings points
                ? this.clubPointsManager.GetResults(points).Select(x => new ClubPointsViewModel(x)).ToList()
                : new List<ClubPointsViewModel>();
        }

        private void ShowIndividualPoints()
        {
            this.individualPointsGrid.DataSource = this.individualPointsComboBox.SelectedItem is PointsIndividualSettings points
                ? this.individualPointsManager.GetResults(points).Select(x => new IndividualPointsViewModel(x)).ToList()
                : new List<IndividualPointsViewModel>();
        }

        #endregion

        #region Actions

        private void EditNote(EntryBase? entry)
        {
            // The results are refreshed only when the dialog reports a change.
            if (this.customDialogs.ShowResultNoteForm(entry))
                this.RefreshResults();
        }

        private void EditSubPosition(EntryBase entry)
        {
            // Nothing changes when the dialog gives back no number; otherwise the new subposition
            // is set and the views are rebuilt.
            if (this.customDialogs.ShowSubPositionForm(entry.SubPosition) is int subPosition)
            {
                entry.SubPosition = subPosition;
                this.RefreshResults();
            }
        }

        private void Disqualify(EntryBase entry)
        {
            // As with the note, the views are rebuilt only when the dialog reports a change.
            if (this.customDialogs.EntryDisqualification(entry))
                this.RefreshResults();
        }

        /// <summary>
        /// The results of the selected event, with the options of the last print.
        /// </summary>
        private void PrintResults()
        {
            if (this.currentEvent is not { } evt)
                return;

            // A fresh view and model are made for each print. The mapper copies the saved options
            // into the model, which is then kept as the saved options for the next print.
            var view = new EventResultsView();
            var model = view.ViewModel;
            new PrintEventResultsMapper().Map(this.resultsPrintSettings, model, null);
            this.resultsPrintSettings = model;
            // Only the selected event is checked among the events the model offers.
            model.Events.Where(x => x.Id == evt.Id).ForEach(x => x.IsChecked = true);
            this.printEvents.ShowPrint(view, model, new EventResultsPrinterService(model));
        }

        /// <summary>
        /// Diplomas of the selected event for the places of the birth year, the category or the
        /// gender chosen in the filters.
        /// </summary>
        private void PrintDiplomas()
        {
            if (this.currentEvent is not { } evt)
                return;

            var view = new DiplomaView();
            var model = view.ViewModel;
            // Three diplomas are preset, and the gender follows the results filter.
            model.DiplomaCount = 3;
            // The cast maps by numeric value, so the data model's Gender enum and the view's
            // Gender enum must keep matching values; the same holds for the category genders
            // below.
            model.Gender = (Views.Wpf.Enums.Gender)this.SelectedGender;
            // Every birth year and category of the event is offered, checked only when it is the
            // filter's current choice, and each list is shown only when its filter is set.
            evt.CompetitorsBirthYears().ForEach(x => model.BirthYears.Add(new DiplomaViewModel.BirthYearItem(x) { IsChecked = x == this.SelectedBirthYear }));
            evt.Categories.ForEach(x => model.Categories.Add(new CategoryItem(x.Id, x.ShortName, x.Name, (Views.Wpf.Enums.Gender)x.Gender) { IsChecked = x == this.SelectedCategory }));
            model.BirthYearsVisible = this.SelectedBirthYear != null;
            model.CategoriesVisible = this.SelectedCategory != null;
            this.printEvents.ShowPrint(view, model, new DiplomaPrinterService(model, evt), diploma: true);
        }

        /// <summary>
        /// The diploma of one result, named after the filter it was ranked in.
        /// </summary>
        private void PrintResultDiploma(ResultViewModel result)
        {
            // The name follows the same order as ShowResults: birth year first, then category,
            // then gender.
            var (name, shortName) = this.SelectedBirthYear is int year ? (DiplomaPrinterService.GetBirthYearName(year), DiplomaPrinterService.GetBirthYearShortName(year))
                : this.SelectedCategory is { } category ? (DiplomaPrinterService.GetCategoryName(category), DiplomaPrinterService.GetCategoryShortName(category))
                : (DiplomaPrinterService.GetGenderName(this.SelectedGender), DiplomaPrinterService.GetGenderShortName(this.SelectedGender));
            var view = new DiplomaView();
            var model = view.ViewModel;
            // The single result is wrapped with the chosen names into a DiplomaResult and printed
            // on its own.
            this.printEvents.ShowPrint(view, model, new DiplomaPrinterService(model, new DiplomaResult(result.Result, name, shortName)), diploma: true);
        }

        #endregion
    }
}
