/*
 * Shows the entries tab of the open competition in five grids. Clubs filter competitors,
 * competitors filter their individual entries, and relay events filter their relays. InitData
 * rebuilds all five view-model lists from the DataContext, and RefreshAll binds them and restores
 * each selection by the model object the view model wraps. Every menu item and toolbar button
 * opens a dialog. OnChanged then repeats InitData and RefreshAll only when that dialog reports a
 * change.
 */
using DataModel;
using DataModel.Extensions;
using SwimMeetManager.Controls.SyncfusionEx;
using SwimMeetManager.Forms;
using SwimMeetManager.Mappers.Printing;
using SwimMeetManager.Services.Printing;
using SwimMeetManager.ViewModels.Entries;
using SwimMeetManager.Views.Wpf.Views.Printing;
using Syncfusion.WinForms.DataGrid.Enums;

namespace SwimMeetManager.Controls
{
    /// <summary>
    /// The entries tab: the clubs, the competitors of the selected club and the entries of the
    /// selected competitor; the relay events and the relays of the selected event. Every change
    /// goes through the edit dialogs, after which the grids are read again from the competition.
    /// </summary>
    public partial class EntriesUserControl : UserControlBase, IUserControl
    {
        private readonly DataContext context;
        private readonly Settings settings;
        private readonly EditDialogs editDialogs;
        private readonly CustomDialogs customDialogs;
        /// <summary>
        /// The lists start empty rather than null, so RefreshAll and the FirstOrDefault lookups
        /// work before InitData has ever run.
        /// </summary>
        private List<ClubViewModel> clubs = new();
        private List<CompetitorViewModel> competitors = new();
        private List<IndividualEntryViewModel> entries = new();
        private List<RelayEventViewModel> relayEvents = new();
        private List<RelayViewModel> relays = new();

        /// <summary>
        /// The services are stored before InitializeComponent and InitControls run, so they are set
        /// by the time the grids, buttons and splitters are wired to them.
        /// </summary>
        public EntriesUserControl(DataContext context, Settings settings, EditDialogs editDialogs, CustomDialogs customDialogs)
        {
            this.context = context;
            this.settings = settings;
            this.editDialogs = editDialogs;
            this.customDialogs = customDialogs;
            this.InitializeComponent();
            this.InitControls();
        }

        public void InitData()
        {
            // Fees are recalculated on the competition before any view model is created from it.
            this.context.CalculateFees();
            // Every call creates new view-model objects. For that reason, RefreshAll matches
            // selections through the wrapped models, not the view models.
            this.clubs = this.context.Clubs.Select(x => new ClubViewModel(x)).ToList();
            this.competitors = this.context.Competitors.Select(x => new CompetitorViewModel(x)).ToList();
            this.entries = this.context.IndividualEntries.Select(x => new IndividualEntryViewModel(x)).ToList();
            // Only relay events are kept, in the order GetEventsSorted returns them.
            this.relayEvents = this.context.Events.GetEventsSorted().Where(x => x.IsRelay).Select(x => new RelayEventViewModel(x)).ToList();
            this.relays = this.context.RelayEntries.Select(x => new RelayViewModel(x)).ToList();
        }

        /// <summary>
        /// Shows the data read by InitData, keeping the club, competitor, entry, event and relay
        /// that were selected, and filters each child grid by its parent's selection.
        /// </summary>
        public void RefreshAll()
        {
            // These selections are read while the grids still hold the previous view models. Only
            // the wrapped models are kept, to be looked up in the new lists below.
            var club = this.dataGridClubs.SelectedItem?.Club;
            var competitor = this.dataGridCompetitors.SelectedItem?.Competitor;
            var entry = this.dataGridEntries.SelectedItem?.Entry;
            var evt = this.dataGridRelayEvents.SelectedItem?.Evt;
            var relay = this.dataGridRelays.SelectedItem?.Relay;

            this.dataGridClubs.DataSource = this.clubs;
            this.dataGridCompetitors.DataSource = this.competitors;
            this.dataGridEntries.DataSource = this.entries;
            this.dataGridRelayEvents.DataSource = this.relayEvents;
            this.dataGridRelays.DataSource = this.relays;

            // A model that is no longer in the competition, such as a just-removed club, is not
            // found. In that case the selection becomes null.
            this.dataGridClubs.SelectedItem = this.clubs.FirstOrDefault(x => x.Club == club);
            // The competitor filter is applied after the club is reselected and before the
            // competitor is looked up. This holds the club–competitor–entry chain in order, even
            // if setting SelectedItem raises no SelectionChanged.
            this.UpdateCompetitorsFilter();
            this.dataGridCompetitors.SelectedItem = this.competitors.FirstOrDefault(x => x.Competitor == competitor);
            this.UpdateEntriesFilter();
            this.dataGridEntries.SelectedItem = this.entries.FirstOrDefault(x => x.Entry == entry);
            // Relay events do not depend on the club chain, so their selection is restored
            // separately, followed by the relay filter.
            this.dataGridRelayEvents.SelectedItem = this.relayEvents.FirstOrDefault(x => x.Evt == evt);
            this.UpdateRelaysFilter();
            this.dataGridRelays.SelectedItem = this.relays.FirstOrDefault(x => x.Relay == relay);
        }

        public void ClearAll()
        {
            // Fresh empty lists are bound through RefreshAll. Every lookup then yields null, and
            // every filter gets a null parent value.
            this.clubs = new();
            this.competitors = new();
            this.entries = new();
            this.relayEvents = new();
            this.relays = new();
            this.RefreshAll();
        }

        protected override void InitDataGrids()
        {
            // Each edit or remove menu item passes its dialog's boolean result to OnChanged, so
            // the grids reload only when the dialog changed something.
            this.dataGridClubs
                .AddTextColumn("Zkratka", nameof(ClubViewModel.ShortName), bold: true)
                .AddTextColumn("Název", nameof(ClubViewModel.Name), width: 200)
                .AddTextColumn("Země", nameof(ClubViewModel.Country))
                .AddTextColumn("Oblast", nameof(ClubViewModel.Region))
                .AddTextColumn("Závodníci", nameof(ClubViewModel.CompetitorsCount), horizontalAlignment: HorizontalAlignment.Right)
                .AddTextColumn("Startovné", nameof(ClubViewModel.Fee), autoSizeMode: AutoSizeColumnsMode.LastColumnFill, horizontalAlignment: HorizontalAlignment.Right)
                .AddMenuItem("Upravit klub", onClickAction: x => this.OnChanged(this.editDialogs.EditClub(x.Club)))
                .AddMenuItem("Smazat klub", shortcut: Shortcut.Del, onClickAction: x => this.OnChanged(this.editDialogs.RemoveClub(x.Club)))
                .UpdateSorting(nameof(ClubViewModel.ShortName));

            // The hidden ClubShortName column is bound to the property that
            // UpdateCompetitorsFilter matches against the selected club.
            this.dataGridCompetitors
                .AddImageColumn("", nameof(CompetitorViewModel.GenderImage))
                .AddTextColumn("Jméno", nameof(CompetitorViewModel.FullName), bold: true, width: 180)
                .AddTextColumn("Ročník", nameof(CompetitorViewModel.BirthYear))
                .AddTextColumn("Věk", nameof(CompetitorViewModel.Age))
                .AddTextColumn("Klub", nameof(CompetitorViewModel.ClubShortName), visible: false)
                .AddTextColumn("Přihlášky", nameof(CompetitorViewModel.EntriesCount), horizontalAlignment: HorizontalAlignment.Right)
                .AddTextColumn("Reg. číslo", nameof(CompetitorViewModel.RegistrationId), autoSizeMode: AutoSizeColumnsMode.LastColumnFill)
                .AddMenuItem("Upravit závodníka", onClickAction: x => this.OnChanged(this.editDialogs.EditCompetitor(x.Competitor)))
                .AddMenuItem("Smazat závodníka", shortcut: Shortcut.Del, onClickAction: x => this.OnChanged(this.editDialogs.RemoveCompetitor(x.Competitor)))
                .AddMenuSeparator()
                .AddMenuItem("Startovní lístky...", onClickAction: x => this.PrintEntryCards(x.Competitor))
                .UpdateSorting(nameof(CompetitorViewModel.FullName));

            // The hidden CompetitorId column carries the value that UpdateEntriesFilter filters
            // on.
            this.dataGridEntries
                .AddImageColumn("", nameof(IndividualEntryViewModel.EntryStatusImage))
                .AddTextColumn("Půlden", nameof(IndividualEntryViewModel.SessionName))
                .AddTextColumn("Č.", nameof(IndividualEntryViewModel.EventNumber), horizontalAlignment: HorizontalAlignment.Right)
                .AddTextColumn("Disciplína", nameof(IndividualEntryViewModel.EventName), width: 180)
                .AddTextColumn("Typ", nameof(IndividualEntryViewModel.EventType))
                .AddTextColumn("Přihl. čas", nameof(IndividualEntryViewModel.EntryTime), horizontalAlignment: HorizontalAlignment.Right)
                .AddTextColumn("Rozpl./dráha", nameof(IndividualEntryViewModel.HeatLane))
                .AddTextColumn("Čas", nameof(IndividualEntryViewModel.FinalTime), horizontalAlignment: HorizontalAlignment.Right)
                .AddTextColumn("Závodník", nameof(IndividualEntryViewModel.CompetitorId), visible: false)
                .AddCheckboxColumn("MS", nameof(IndividualEntryViewModel.OutOfCompetition))
                .AddMenuItem("Upravit přihlášku", onClickAction: x => this.OnChanged(this.editDialogs.EditEntry(x.Entry)))
                .AddMenuItem("Smazat přihlášku", shortcut: Shortcut.Del, onClickAction: x => this.OnChanged(this.editDialogs.RemoveEntry(x.Entry)))
                .AddMenuItem("Odhlásit přihlášku", onClickAction: x => this.OnChanged(this.editDialogs.LogOffEntry(x.Entry)), enabledFunc: x => x.Entry.IsAccepted)
                .UpdateSorting(nameof(IndividualEntryViewModel.EventNumber));

            // This grid has no menu items, and no sorting is set here.
            this.dataGridRelayEvents
                .AddImageColumn("", nameof(RelayEventViewModel.GenderImage))
                .AddTextColumn("Půlden", nameof(RelayEventViewModel.SessionName))
                .AddTextColumn("Č.", nameof(RelayEventViewModel.EventNumber), horizontalAlignment: HorizontalAlignment.Right)
                .AddTextColumn("Disciplína", nameof(RelayEventViewModel.Name), width: 200)
                .AddTextColumn("Štafety", nameof(RelayEventViewModel.EntriesCount), autoSizeMode: AutoSizeColumnsMode.LastColumnFill, horizontalAlignment: HorizontalAlignment.Right);

            // The hidden EventId column is the key that UpdateRelaysFilter compares with the
            // selected relay event.
            this.dataGridRelays
                .AddImageColumn("", nameof(RelayViewModel.GenderImage))
                .AddTextColumn("Štafeta", nameof(RelayViewModel.Name), bold: true, width: 150)
                .AddTextColumn("Klub", nameof(RelayViewModel.ClubShortName))
                .AddTextColumn("Závodníci", nameof(RelayViewModel.Competitors), wrapLines: true, width: 250)
                .AddTextColumn("Přihl. čas", nameof(RelayViewModel.EntryTime), horizontalAlignment: HorizontalAlignment.Right)
                .AddTextColumn("Rozpl./dráha", nameof(RelayViewModel.HeatLane))
                .AddTextColumn("Čas", nameof(RelayViewModel.FinalTime), horizontalAlignment: HorizontalAlignment.Right)
                .AddTextColumn("Disciplína", nameof(RelayViewModel.EventId), visible: false)
                .AddTextColumn("MS", nameof(RelayViewModel.OutOfCompetition), autoSizeMode: AutoSizeColumnsMode.LastColumnFill)
                .AddMenuItem("Upravit štafetu", onClickAction: x => this.OnChanged(this.editDialogs.EditRelay(x.Relay)))
                .AddMenuItem("Smazat štafetu", shortcut: Shortcut.Del, onClickAction: x => this.OnChanged(this.editDialogs.RemoveRelay(x.Relay)));
        }

        protected override void InitEvents()
        {
            // Changing the selected club, competitor or relay event re-filters only the grid
            // directly below it. Entries follow a club change only once the competitor selection
            // changes.
            this.dataGridClubs.SelectionChanged += (s, e) => this.UpdateCompetitorsFilter();
            this.dataGridCompetitors.SelectionChanged += (s, e) => this.UpdateEntriesFilter();
            this.dataGridRelayEvents.SelectionChanged += (s, e) => this.UpdateRelaysFilter();

            // The add dialogs return a collection. A count above zero means something was added
            // and triggers a reload.
            this.toolStripButtonAddClub.Click += (s, e) => this.OnChanged(this.editDialogs.AddClub().Count > 0);
            this.toolStripButtonRemoveAllClubs.Click += (s, e) => this.OnChanged(this.editDialogs.RemoveAllClubs());
            // The selected club is passed in, or null when no club is selected. The same pattern
            // applies to the competitor for AddEntry and the relay event for AddRelay.
            this.toolStripButtonAddCompetitor.Click += (s, e) => this.OnChanged(this.editDialogs.AddCompetitor(this.dataGridClubs.SelectedItem?.Club).Count > 0);
            this.toolStripButtonAddEntry.Click += (s, e) => this.OnChanged(this.editDialogs.AddEntry(this.dataGridCompetitors.SelectedItem?.Competitor).Count > 0);
            this.toolStripButtonAddRelay.Click += (s, e) => this.OnChanged(this.editDialogs.AddRelay(this.dataGridRelayEvents.SelectedItem?.Evt).Count > 0);
            this.toolStripButtonRemoveReserves.Click += (s, e) =>
            {
                // ShowRemoveReserves returns nothing to test, so the grids are always reloaded
                // afterwards.
                this.customDialogs.ShowRemoveReserves();
                this.OnChanged(true);
            };
        }

        /// <summary>
        /// The splitters start at their saved distances and save each move.
        /// </summary>
        protected override void InitSplitters()
        {
            // Each container receives its own fraction in SetSplitterDistance: 0.65 for the main
            // splitter, 0.33 for clubs and relays, 0.43 for competitors.
            this.SetSplitterDistance(this.splitContainerMain, 0.65);
            this.SetSplitterDistance(this.splitContainerClubs, 0.33);
            this.SetSplitterDistance(this.splitContainerCompetitors, 0.43);
            this.SetSplitterDistance(this.splitContainerRelays, 0.33);
            // The foreach variable is a new variable on each pass. Each SplitterMoved handler
            // therefore saves the container it was attached to, not the last one in the array.
            foreach (var splitContainer in new[] { this.splitContainerMain, this.splitContainerClubs, this.splitContainerCompetitors, this.splitContainerRelays })
                splitContainer.SplitterMoved += (s, e) => this.UpdateSplitterSettings(this.settings, splitContainer);
        }

        /// <summary>
        /// The competitors are those whose club's short name is that of the selected club; none
        /// are shown without a selected club.
        /// </summary>
        private void UpdateCompetitorsFilter()
            => this.dataGridCompetitors.UpdateFilter(nameof(CompetitorViewModel.ClubShortName), this.dataGridClubs.SelectedItem?.ShortName);

        /// <summary>
        /// Entries are matched by the Id of the selected competitor. With no competitor selected,
        /// the filter value is null.
        /// </summary>
        private void UpdateEntriesFilter()
            => this.dataGridEntries.UpdateFilter(nameof(IndividualEntryViewModel.CompetitorId), this.dataGridCompetitors.SelectedItem?.Competitor.Id);

        /// <summary>
        /// Relays are matched by the Id of the selected relay event, or by null when none is
        /// selected.
        /// </summary>
        private void UpdateRelaysFilter()
            => this.dataGridRelays.UpdateFilter(nameof(RelayViewModel.EventId), this.dataGridRelayEvents.SelectedItem?.Evt.Id);

        /// <summary>
        /// Reads the grids again after a dialog changed the competition.
        /// </summary>
        private void OnChanged(bool changed)
        {
            // A cancelled or unchanged dialog leaves the current lists and selections untouched.
            if (!changed)
                return;
            // InitData must run first so that RefreshAll binds the new lists. RefreshAll then
            // keeps the edited item selected unless it was removed.
            this.InitData();
            this.RefreshAll();
        }

        /// <summary>
        /// The start cards of the competitor's accepted entries, all of them checked.
        /// </summary>
        private void PrintEntryCards(Competitor competitor)
        {
            var view = new CompetitorEntryCardsView();
            var model = view.ViewModel;
            // The mapper fills the view's own view model from the competitor before the printer
            // service is created over that model.
            new CompetitorEntryCardsMapper().MapFromCompetitor(model, competitor);
            model.PrinterService = new CompetitorEntryCardsPrinterService(model);
            // The dialog is shown modally, so this menu action returns only after the dialog
            // closes.
            view.ShowDialogCentered();
        }
    }
}
