/*
 * Shows and drives the seeding of a meet's events in four linked grids. The session chosen in the
 * combo filters the events grid. Selecting an event fills the heats and reserves grids, and
 * selecting a heat fills the lanes grid; each level is rebuilt from the data model rather than
 * patched. Tool strip buttons and context menus hand the selected events or heat to SeedingEvents
 * or EditDialogs, then redraw through RefreshEvents, which keeps the chosen heat selected.
 * Dragging a reserve onto a free lane seeds it, and the redraw after that comes from the
 * EntrySeeded event. InitData must run before RefreshAll, which rebuilds the combo from the lists
 * InitData loads.
 */
using DataModel;
using DataModel.Extensions;
using SwimMeetManager.Controls.DataGrids;
using SwimMeetManager.Controls.SyncfusionEx;
using SwimMeetManager.Forms;
using SwimMeetManager.Services;
using SwimMeetManager.ViewModels.Seeding;
using Syncfusion.WinForms.DataGrid.Enums;

namespace SwimMeetManager.Controls
{
    /// <summary>
    /// The seeding tab (Rozlosování): the events of the chosen session, the heats of the selected
    /// event with one row per lane, empty lanes included, and its reserves, which are dragged onto
    /// a free lane. The checked events, or the selected one when none is checked, are seeded,
    /// unseeded or given their reserves together.
    /// </summary>
    public partial class SeedingUserControl : UserControlBase, IUserControl
    {
        /// <summary>
        /// The data model that supplies the sessions, events, heats and the competition's lane
        /// range.
        /// </summary>
        private readonly DataContext context;
        /// <summary>
        /// Receives the splitter positions whenever a splitter is moved.
        /// </summary>
        private readonly Settings settings;
        /// <summary>
        /// Seeding, unseeding, reserve seeding and dropping a single entry all go through this
        /// object, and its EntrySeeded event triggers the redraw after a drop.
        /// </summary>
        private readonly SeedingEvents seedingEvents;
        private readonly OmegaEvents omegaEvents;
        private readonly EditDialogs editDialogs;
        private readonly PrintEvents printEvents;
        /// <summary>
        /// Both lists start empty, so RefreshAll and ShowEvents work before InitData; only InitData
        /// and ClearAll replace them. The event view models persist between redraws, which keeps
        /// their checkbox state.
        /// </summary>
        private List<SessionViewModel> sessions = new();
        private List<EventViewModel> events = new();

        public SeedingUserControl(DataContext context, Settings settings, SeedingEvents seedingEvents, OmegaEvents omegaEvents, EditDialogs editDialogs, PrintEvents printEvents)
        {
            this.context = context;
            this.settings = settings;
            this.seedingEvents = seedingEvents;
            this.omegaEvents = omegaEvents;
            this.editDialogs = editDialogs;
            this.printEvents = printEvents;
            // InitializeComponent creates the grids, buttons and split containers, and
            // InitControls is called after it so that they already exist.
            this.InitializeComponent();
            this.InitControls();
        }

        /// <summary>
        /// Null both when nothing is selected and when the leading empty entry is selected; the
        /// rest of the control reads that as every session.
        /// </summary>
        private Session? SelectedSession => (this.toolStripComboBoxSession.SelectedItem as SessionViewModel)?.Session;

        private Event? SelectedEvent => this.dataGridEvents.SelectedItem?.Event;

        /// <summary>
        /// Null when the selected event has no heats, which ShowLanes turns into an empty lanes
        /// grid.
        /// </summary>
        private Heat? SelectedHeat => this.dataGridHeats.SelectedItem?.Heat;

        private List<Event> SelectedEvents
        {
            get
            {
                // Only events in the grid's current data count, so events of another session that
                // are still checked in this.events are left out. A null DataSource, as after
                // ClearAll, gives no events.
                var checkedEvents = ((this.dataGridEvents.DataSource as List<EventViewModel>) ?? new()).Where(e => e.Checked).Select(e => e.Event).ToList();
                // With events 3 and 5 checked and event 7 selected, 3 and 5 are returned. With
                // none checked and 7 selected, only 7 is returned. With none checked and none
                // selected, the list is empty.
                return checkedEvents.Count > 0 || this.SelectedEvent == null ? checkedEvents : new List<Event> { this.SelectedEvent };
            }
        }

        public void InitData()
        {
            // Sessions come in their Order, preceded by an entry without a session that stands for
            // all of them. The view models are new each time, so RefreshAll has to find the
            // previous choice again by Id.
            this.sessions = this.context.Sessions.OrderBy(s => s.Order).Select(s => new SessionViewModel(s)).Prepend(new SessionViewModel(null)).ToList();
            // Pauses, with their negative numbers, are no events to seed.
            this.events = this.context.Events.GetEventsSorted().Where(e => e.EventNumber > 0).Select(e => new EventViewModel(e)).ToList();
        }

        public void RefreshAll()
        {
            // Read before Items.Clear drops the selection; it is null when the empty entry was
            // selected.
            var sessionId = this.SelectedSession?.Id;
            this.toolStripComboBoxSession.Items.Clear();
            this.toolStripComboBoxSession.Items.AddRange(this.sessions.ToArray());
            // Matched by Id because the view models are new, and a null id matches the empty
            // entry. If the session is gone, the first entry (the empty one) is taken. With no
            // sessions at all, nothing is selected.
            this.toolStripComboBoxSession.SelectedItem = this.sessions.FirstOrDefault(s => s.Session?.Id == sessionId) ?? this.sessions.FirstOrDefault();
            // Runs even when the selected index did not change, in which case the combo's
            // SelectedIndexChanged handler would not redraw.
            this.RefreshEvents();
        }

        public void ClearAll()
        {
            this.sessions = new();
            this.events = new();
            this.toolStripComboBoxSession.Items.Clear();
            this.dataGridEvents.DataSource = null;
            // With no event selected, this empties the heats and lanes grids and sets the reserves
            // grid to null.
            this.ShowEvent();
        }

        protected override void InitDataGrids()
        {
            // The mapping names bind each column to a view model property. Adding a heat selects
            // the last heat that AddHeat returns, or the first heat when it returns none.
            this.dataGridEvents
                .AddCheckboxColumn("", nameof(EventViewModel.Checked), autoSizeMode: AutoSizeColumnsMode.None)
                .AddImageColumn("", nameof(EventViewModel.GenderImage))
                .AddTextColumn("Č.", nameof(EventViewModel.EventNumber), width: 40)
                .AddTextColumn("Disciplína", nameof(EventViewModel.Name), width: 180)
                .AddTextColumn("Typ", nameof(EventViewModel.EventType))
                .AddTextColumn("Kategorie", nameof(EventViewModel.Categories))
                .AddTextColumn("Přihlášky", nameof(EventViewModel.EntriesCount), width: 70)
                .AddTextColumn("Rozplavby", nameof(EventViewModel.HeatsCount), width: 70)
                .AddImageColumn("", nameof(EventViewModel.Status))
                .AddTextColumn("Půlden", nameof(EventViewModel.SessionName), autoSizeMode: AutoSizeColumnsMode.LastColumnFill)
                .AddMenuItem("Přidat rozplavbu", onClickAction: e => this.RefreshEvents(this.editDialogs.AddHeat(e.Event).LastOrDefault()))
                .AddMenuItem("Export do Omegy", onClickAction: e => this.omegaEvents.ExportEvent(e.Event));

            this.dataGridHeats
                .AddImageColumn("", nameof(HeatViewModel.HeatStateImage))
                .AddTextColumn("Č.", nameof(HeatViewModel.NumberText), width: 40)
                .AddTextColumn("Rozplavba", nameof(HeatViewModel.Name), width: 120)
                .AddTextColumn("Plavci", nameof(HeatViewModel.Entries), autoSizeMode: AutoSizeColumnsMode.LastColumnFill)
                .AddMenuItem("Upravit", onClickAction: h =>
                {
                    // The grids are redrawn only when the dialog reports a change, and the edited
                    // heat stays selected.
                    if (this.editDialogs.EditHeat(h.Heat))
                        this.RefreshEvents(h.Heat);
                })
                .AddMenuItem("Smazat", onClickAction: h =>
                {
                    // After a removal, the first heat of the event is selected.
                    if (this.editDialogs.RemoveHeat(h.Heat))
                        this.RefreshEvents();
                })
                .AddMenuSeparator()
                .AddMenuItem("Posunout nahoru", onClickAction: h =>
                {
                    // A move is always followed by a redraw that keeps the moved heat selected at
                    // its new row.
                    this.editDialogs.MoveUpHeat(h.Heat);
                    this.RefreshEvents(h.Heat);
                })
                .AddMenuItem("Posunout dolů", onClickAction: h =>
                {
                    this.editDialogs.MoveDownHeat(h.Heat);
                    this.RefreshEvents(h.Heat);
                })
                .AddMenuSeparator()
                .AddMenuItem("Export do Omegy", onClickAction: h => this.omegaEvents.ExportHeat(h.Heat));

            // The late entry item shows only on a free lane, and its handler receives the selected
            // heat and that lane's number. DataGridSf applies the visibility rule as the menu
            // opens, and only while a row is selected.
            this.dataGridLanes
                .AddTextColumn("Dráha", nameof(HeatEntryViewModel.Lane), width: 50)
                .AddTextColumn("Jméno", nameof(HeatEntryViewModel.Name), width: 180)
                .AddTextColumn("Ročník", nameof(HeatEntryViewModel.BirthYear), width: 60)
                .AddTextColumn("Klub", nameof(HeatEntryViewModel.ClubShortName))
                .AddTextColumn("Čas", nameof(HeatEntryViewModel.EntryTime))
                .AddTextColumn("", nameof(HeatEntryViewModel.OutOfCompetition), autoSizeMode: AutoSizeColumnsMode.LastColumnFill)
                .AddMenuItem("Pozdní přihláška", onClickAction: l => this.seedingEvents.OnDelayedEntry(this, new DelayedEntryEventArgs(this.SelectedHeat, l.Lane)), visibleFunc: l => l.Entry == null);

            // Position holds the text that ShowEvent builds from GetReservePosition.
            this.dataGridReserves
                .AddTextColumn("Pořadí", nameof(ReserveEntryViewModel.Position), width: 50)
                .AddImageColumn("", nameof(ReserveEntryViewModel.GenderImage))
                .AddTextColumn("Jméno", nameof(ReserveEntryViewModel.Name), width: 180)
                .AddTextColumn("Ročník", nameof(ReserveEntryViewModel.BirthYear), width: 60)
                .AddTextColumn("Klub", nameof(ReserveEntryViewModel.ClubShortName))
                .AddTextColumn("Čas", nameof(ReserveEntryViewModel.EntryTime), autoSizeMode: AutoSizeColumnsMode.LastColumnFill);
        }

        protected override void InitEvents()
        {
            // A new session only refills the events grid here.
            this.toolStripComboBoxSession.SelectedIndexChanged += (s, e) => this.ShowEvents();
            // Each selection fills the next level: an event fills its heats, lanes and reserves,
            // and a heat fills its lanes.
            this.dataGridEvents.SelectionChanged += (s, e) => this.ShowEvent();
            this.dataGridHeats.SelectionChanged += (s, e) => this.ShowLanes();

            this.toolStripButtonSeed.Click += async (s, e) =>
            {
                // The redraw waits for seeding to finish. The handler returns to the message loop
                // meanwhile, so the grids keep their old data until then.
                await this.seedingEvents.SeedEventsAsync(this.SelectedEvents);
                this.RefreshEvents();
            };
            this.toolStripButtonUnseed.Click += (s, e) =>
            {
                // The grids are redrawn only when unseeding reports that it changed something.
                if (this.seedingEvents.UnseedEvents(this.SelectedEvents))
                    this.RefreshEvents();
            };
            this.toolStripButtonSeedReserves.Click += (s, e) =>
            {
                // The grids are always redrawn, whatever SeedReserves did.
                this.seedingEvents.SeedReserves(this.SelectedEvents);
                this.RefreshEvents();
            };
            // The selected session's id, or null for the empty entry, is handed to the start list
            // dialog.
            this.toolStripButtonPrint.Click += (s, e) => this.printEvents.PrintSeeding(this.SelectedSession?.Id);

            // A reserve is dragged from its grid and dropped onto a free lane of the selected heat.
            var reserves = (DataGridView)this.dataGridReserves.Controls[0];
            // Dragging starts on any mouse move with the left button down while a reserve is
            // selected. DoDragDrop does not return until the drop ends.
            reserves.MouseMove += (s, e) =>
            {
                if (e.Button == MouseButtons.Left && this.dataGridReserves.SelectedItem is ReserveEntryViewModel reserve)
                    reserves.DoDragDrop(new DragData(reserve), DragDropEffects.Move);
            };
            // The lanes grid's inner DataGridView is the drop target. It must allow drops, or
            // DragOver and DragDrop are never raised.
            var lanes = (DataGridView)this.dataGridLanes.Controls[0];
            lanes.AllowDrop = true;
            // The cursor shows a move only over a free lane, and this is checked again on each
            // DragOver.
            lanes.DragOver += (s, e) => e.Effect = this.GetDropLane(e) != null ? DragDropEffects.Move : DragDropEffects.None;
            lanes.DragDrop += (s, e) =>
            {
                var lane = this.GetDropLane(e);
                // A non-null lane also means the data is a DragData holding a reserve, which the
                // casts below rely on. Nothing here redraws the grids; that is left to the
                // EntrySeeded handler subscribed below.
                if (lane != null && this.SelectedHeat != null)
                    this.seedingEvents.SeedEntry(((ReserveEntryViewModel)((DragData)e.Data.GetData(typeof(DragData))).Item).Entry, this.SelectedHeat, lane.Lane);
            };

            // The handler is removed on dispose, so later seedings no longer redraw a disposed
            // control.
            this.seedingEvents.EntrySeeded += this.OnEntrySeeded;
            this.Disposed += (s, e) => this.seedingEvents.EntrySeeded -= this.OnEntrySeeded;
        }

        protected override void InitSplitters()
        {
            // Each container is paired with a fallback fraction for SetSplitterDistance. The
            // foreach variable is fresh on each iteration, so each SplitterMoved handler saves its
            // own container.
            foreach (var (splitContainer, fallback) in new[] { (this.splitContainerMain, 0.5), (this.splitContainerHeats, 0.6), (this.splitContainerLanes, 0.35) })
            {
                this.SetSplitterDistance(splitContainer, fallback);
                splitContainer.SplitterMoved += (s, e) => this.UpdateSplitterSettings(this.settings, splitContainer);
            }
        }

        /// <summary>
        /// Redraws with the seeded heat selected, so its lanes show the entry just placed.
        /// </summary>
        private void OnEntrySeeded(object? sender, EntrySeededEventArgs e) => this.RefreshEvents(e.Heat);

        /// <summary>
        /// The free lane under the dragged reserve, or null.
        /// </summary>
        private HeatEntryViewModel? GetDropLane(DragEventArgs e)
        {
            // Anything else dragged in, such as files or text, yields no lane.
            if (e.Data.GetData(typeof(DragData)) is not DragData { Item: ReserveEntryViewModel })
                return null;

            var lanes = (DataGridView)this.dataGridLanes.Controls[0];
            // Drag coordinates are in screen pixels, and HitTest needs them relative to the grid.
            var point = lanes.PointToClient(new Point(e.X, e.Y));
            // RowIndex is -1 over the headers or over the empty area below the last row.
            var row = lanes.HitTest(point.X, point.Y).RowIndex;
            // The lane rows are neither filtered nor sorted, so a row stands at its index.
            return row >= 0 && this.dataGridLanes.DataSource is List<HeatEntryViewModel> rows && rows[row].Entry == null ? rows[row] : null;
        }

        /// <summary>
        /// Shows the events again with their counts, and the selected event's heats with the given
        /// heat selected, or the first.
        /// </summary>
        private void RefreshEvents(Heat? heat = null)
        {
            // ShowEvents replaces the events grid's data first, so that ShowEvent then reads the
            // selected event from the new list.
            this.ShowEvents();
            this.ShowEvent(heat);
        }

        private void ShowEvents()
        {
            var session = this.SelectedSession;
            foreach (var evt in this.events)
            {
                // Counts are recomputed for every event, including those the session filter hides,
                // so they are current whenever the filter changes.
                evt.EntriesCount = evt.Event.GetEntriesCount();
                evt.HeatsCount = evt.Event.GetHeats().Count;
            }

            // With session 2 selected, only events whose Session.Id is 2 are listed; events
            // without a session appear only under the empty entry. A new list is built each time.
            this.dataGridEvents.DataSource = this.events.Where(e => session == null || e.Event.Session?.Id == session.Id).ToList();
        }

        private void ShowEvent(Heat? heat = null)
        {
            var evt = this.SelectedEvent;
            // The Entries column of each heat holds its entry count; without an event, the list is
            // empty.
            var heats = evt?.GetHeats().Select(h => new HeatViewModel(h) { Entries = h.GetEntries().Count }).ToList() ?? new();
            this.dataGridHeats.DataSource = heats;
            // The heat is matched by reference. If it is not among the new heats, or none was
            // given, the first heat is selected, and null when there are no heats.
            this.dataGridHeats.SelectedItem = heats.FirstOrDefault(h => h.Heat == heat) ?? heats.FirstOrDefault();
            // Called explicitly so the lanes always match the heat just selected.
            this.ShowLanes();
            // Reserves come in GetReservesSorted order, each showing its GetReservePosition as
            // text. Without an event, the grid gets null.
            this.dataGridReserves.DataSource = evt?.GetReservesSorted().Select(e => new ReserveEntryViewModel(e, e.GetReservePosition().ToString())).ToList();
        }

        private void ShowLanes()
        {
            var heat = this.SelectedHeat;
            // A heat yields its entries and no heat yields an empty list, though the grid is
            // cleared in that case anyway.
            var entries = heat?.GetEntries() ?? new();
            this.dataGridLanes.DataSource = heat == null ? null : Enumerable.Range(this.context.Competition.FirstLine, this.context.Competition.Lines)
                .Select(lane => new HeatEntryViewModel(entries.FirstOrDefault(e => e.LineNumber == lane), lane))
                .ToList();
        }
    }
}
