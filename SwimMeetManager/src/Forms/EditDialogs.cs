/*
 * Runs the add, edit and remove dialogs of the meet editor against one shared DataContext. Each
 * public method checks its selection, opens a WPF window, moves data between the model and the
 * window's view model through a mapper, and applies the result to the context's collections. Adds
 * go through AddItem, which maps a null model into the view model, shows the window modally and,
 * when the user saves with Next, calls the same public Add method again so the results accumulate
 * into one list. Edits go through EditItem, which maps an existing model both ways in place, and
 * removals go through RemoveItem, which asks for confirmation first. When the license is not
 * valid, CheckDemoVersion caps how many events, clubs, competitors and entries can be added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DataModel;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Data;
using SwimMeetManager.Mappers;
using SwimMeetManager.Views.Wpf.Mappers;
using SwimMeetManager.Views.Wpf.ViewModels;
using SwimMeetManager.Views.Wpf.ViewModels.Event;
using SwimMeetManager.Views.Wpf.Views;

namespace SwimMeetManager.Forms;

public class EditDialogs
{
    /// <summary>
    /// Caps that apply only in demo mode. A check such as Events.Count &gt;= 10 blocks the add once
    /// ten events exist, and each Next round re-checks it, so at most ten events can be created
    /// through these dialogs.
    /// </summary>
    private const int EventsDemoLimit = 10;
    private const int ClubsDemoLimit = 5;
    private const int CompetitorsDemoLimit = 20;
    private const int IndividualEntriesDemoLimit = 50;
    private const int ReplayEntriesDemoLimit = 10;
    
    private readonly IDialogService dialogService;
    private readonly DataContext context;
    private readonly LicenseManager licenseManager;
    /// <summary>
    /// The category and club mappers are injected and reused across calls, while every other mapper
    /// is created fresh for each dialog.
    /// </summary>
    private readonly CategoryMapper categoryMapper;
    private readonly ClubMapper clubMapper;
    
    public EditDialogs(IDialogService dialogService, DataContext context, LicenseManager licenseManager, CategoryMapper categoryMapper, ClubMapper clubMapper)
    {
        this.dialogService = dialogService;
        this.context = context;
        this.licenseManager = licenseManager;
        this.categoryMapper = categoryMapper;
        this.clubMapper = clubMapper;
    }
    
    public CompetitionInfo Competition
    {
        get => context.Competition;
    }
    
    /// <summary>
    /// Gets the application enviroment, is it demo version.
    /// </summary>
    /// <value>
    ///   <c>true</c> if demo version; otherwise, <c>false</c>.
    /// </value>
    public bool IsDemoVersion => !licenseManager.Valid;
    
    /// <summary>
    /// Shows the dialog for adding session to context.
    /// </summary>
    /// <returns>The next sessions entered in dialog.</returns>
    public List<Session> AddSession()
    {
        // Passing AddSession itself as the next action reopens an empty dialog each time the user
        // saves with Next.
        return AddItem(new SessionMapper(), new SessionView(), context.Sessions.Add, AddSession);
    }

    /// <summary>
    /// Shows the dialog for adding event to context.
    /// </summary>
    /// <param name="session">The session where to add event.</param>
    /// <returns>The next events entered in dialog</returns>
    public List<Event> AddEvent(Session session)
    {
        if (CheckDemoVersion(context.Events.Count >= EventsDemoLimit) || session is null)
            return new List<Event>();

        // The new event is prefilled from the last event of the same session, or from the last
        // event of any session when this one has none yet; with no events at all, null is passed.
        var mapper = new EventMapper(context.Events.LastOrDefault(e => e.Session.Id == session.Id) ?? context.Events.LastOrDefault(), session);
        var view = new EventView();
        void Add(Event evt)
        {
            // A duplicate event number only raises a warning; the event is still added to the
            // context.
            if (context.Events.Any(e => e.EventNumber == evt.EventNumber))
                dialogService.ShowWarning($"Číslo disciplíny {evt.EventNumber} již existuje.");
            context.Events.Add(evt);
        }
        return AddItem(mapper, view, Add, () => AddEvent(session));
    }
    
    public List<Competitor> AddCompetitor(Club club)
    {
        if (club is null)
        {
            dialogService.ShowInfo($"Neprve vyberte klub do kterého chcete závodníka přidat!");
            return new List<Competitor>();
        }

        // The club check comes first, so without a club the user sees the selection hint and not
        // the demo-limit error.
        if (CheckDemoVersion(context.Competitors.Count >= CompetitorsDemoLimit))
            return new List<Competitor>();

        return AddItem(new CompetitorMapper(club), new CompetitorView(), context.Competitors.Add, () => AddCompetitor(club));
    }

    public List<EntryIndividual> AddEntry(Competitor competitor)
    {
        if (competitor is null)
            return new List<EntryIndividual>();

        if (CheckDemoVersion(context.IndividualEntries.Count >= IndividualEntriesDemoLimit))
            return new List<EntryIndividual>();
        
        // The mapper flag is true here and false in EditEntry; that flag is the only difference
        // between the add and edit mappings of an entry.
        return AddItem(new EntryMapper(competitor, true), new EntryView(), context.IndividualEntries.Add, () => AddEntry(competitor));
    }

    public EntryBase AddDelayedEntry(Heat heat, int laneNumber)
    {
        // The demo limit is checked before the heat, so in demo mode the limit error can appear
        // even when no heat was given. Delayed entries count against the same individual-entry
        // limit.
        if (CheckDemoVersion(context.IndividualEntries.Count >= IndividualEntriesDemoLimit))
            return null;
        
        if (heat is null)
            return null;
        
        var mapper = new EventEntryMapper(heat.Event, heat, laneNumber);
        var view = new EventEntryView();
        var viewModel = view.ViewModel;
        viewModel.IsValid = true;        
        // Mapping from null fills the dialog for a new entry in the given event, heat and lane.
        mapper.MapToViewModel(null, viewModel);
        
        view.ShowDialogCentered();
        
        if (viewModel.Save)
        {
            var model = mapper.MapToModel(null, viewModel);
            context.IndividualEntries.Add(model);
            // The entry is placed into the heat and lane only after it has been added to the
            // context. Unlike AddItem, this dialog has no Next loop and returns a single entry or
            // null.
            model.Seed(heat, laneNumber);
            return model;
        }

        return null;
    }
    
    public List<EntryRelay> AddRelay(Event evt)
    {
        if (evt is null)
        {
            dialogService.ShowInfo($"Nejprve vyberte disciplínu, do které se přidá štafeta!");
            return new List<EntryRelay>();
        }

        if (!evt.IsRelay)
        {
            dialogService.ShowInfo($"Disciplína '{evt}' není určena pro štafetové přihlášky! Pravděpodobně se jedná o individuální disciplínu.");
            return new List<EntryRelay>();
        }

        // Relay entries have their own demo cap of ten, separate from the individual entries.
        if (CheckDemoVersion(context.RelayEntries.Count >= ReplayEntriesDemoLimit))
            return new List<EntryRelay>();

        return AddItem(new RelayMapper(evt), new RelayView(), context.RelayEntries.Add, () => AddRelay(evt));
    }
    
    public List<Heat> AddHeat(Event evt)
    {
        if (evt is null)
        {
            dialogService.ShowInfo($"Nejprve vyberte disciplínu, do které chcete přidat rozplavbu.");
            return new List<Heat>();
        }
        
        // Heats have no demo limit.
        return AddItem(new HeatMapper(evt), new HeatView(), context.Heats.Add, () => AddHeat(evt));
    }
    
    public List<Event> AddPause(Session session)
    {
        if (CheckDemoVersion(context.Events.Count >= EventsDemoLimit) || session is null)
            return new List<Event>();
        
        // Pauses go into the Events collection and count against the same demo limit as events.
        return AddItem(new PauseMapper(session), new PauseView(), context.Events.Add, () => AddPause(session));
    }
    
    public List<Category> AddCategory()
    {
        return AddItem(categoryMapper, new CategoryView(), context.Categories.Add, AddCategory);
    }
    
    public List<Club> AddClub()
    {
        if (CheckDemoVersion(context.Clubs.Count >= ClubsDemoLimit))
            return new List<Club>();

        return AddItem(clubMapper, new ClubView(), context.Clubs.Add, AddClub);
    }
    
    public List<PointsIndividualSettings> AddIndividualPointsSetting()
    {
        return AddItem(new IndividualPointsMapper(), new IndividualPointsView(), context.IndividualPointsSettings.Add, AddIndividualPointsSetting);
    }
    
    public List<PointsClubSettings> AddClubPointsSetting()
    {
        return AddItem(new ClubPointsMapper(), new ClubPointsView(), context.ClubPointsSettings.Add, AddClubPointsSetting);
    }
    
    /// <summary>
    /// Shows the dialog for adding records to context.
    /// </summary>
    /// <returns>The records entered in dialog.</returns>
    public Records AddRecords()
    {
        // The records are only built and returned here, not added to the context; cancelling
        // returns null.
        var mapper = new RecordsMapper();
        var view = new RecordsView();
        var viewModel = view.ViewModel;
        InitRecordsViewModel(viewModel, mapper);
        mapper.MapToViewModel(null, viewModel);
        view.ShowDialogCentered();
        return viewModel.Save ? mapper.MapToModel(null, viewModel) : null;
    }
    
    public void AddRecord(RecordsViewModel records)
    {
        var mapper = new RecordMapper();
        var view = new RecordView();
        var viewModel = view.ViewModel;
        mapper.MapToViewModel(null, viewModel);
        // Gender is copied from the parent records after mapping, so the mapping of a null model
        // cannot overwrite it.
        viewModel.Gender = records.Gender;
        view.ShowDialogCentered();

        // The new record goes into the parent view model's list; it reaches a Records model only
        // when that parent dialog is mapped back.
        if (viewModel.Save)
            records.Records.Add(viewModel);
    }
    
    public bool RemoveSession(Session session)
    {
        if (session is null)
            return false;
        return RemoveItem(session, $"Opravdu chcete smazat půlden {session}?", context.Sessions.Remove);
    }

    public bool RemoveEvent(Event evt)
    {
        if (evt is null)
            return false;
        return RemoveItem(evt, $"Opravdu chcete smazat disciplínu {evt}?", context.Events.Remove);
    }

    public bool RemoveCategory(Category category)
    {
        if (category is null)
            return false;
        
        // The category is detached from the other items only after the user confirms and the
        // removal succeeds.
        var res = RemoveItem(category, $"Opravdu chcete smazat disciplínu {category?.Name}?", context.Categories.Remove);
        if (res)
        {
            // Categories arrays are rebuilt instead of changed in place, and the property is
            // reassigned only when the category was actually in the array. Event limits are
            // matched by category Id, not by reference.
            foreach (var e in context.Events.Where(e => e.Categories.Contains(category)))
            {
                var tmp = e.Categories.ToList();
                if (tmp.Remove(category))
                    e.Categories = tmp.ToArray();
                e.EventLimits.RemoveAll(l=>l.Category?.Id == category.Id);
            }

            // The individual and club points settings drop the category in the same way as events.
            foreach (var s in context.IndividualPointsSettings)
            {
                var tmp = s.Categories.ToList();
                if (tmp.Remove(category))
                    s.Categories = tmp.ToArray();
            }
            foreach (var s in context.ClubPointsSettings)
            {
                var tmp = s.Categories.ToList();
                if (tmp.Remove(category))
                    s.Categories = tmp.ToArray();
            }
        }
        return res;
    }
    
    public bool RemoveClub(Club club)
    {
        if (club is null)
        {
            dialogService.ShowInfo($"Nejprve vyberte klub, který si přejete smazat.");
            return false;
        }
        return RemoveItem(club, $"Opravdu chcete smazat klub {club?.Name}?", context.Clubs.Remove);
    }

    public bool RemoveAllClubs()
    {
        if (!dialogService.ShowQuestion($"Opravdu chcete smazat všechny kluby včetně všech přihlášek závodníků a štafet?").GetValueOrDefault())
            return false;
        
        // The ToList snapshot lets clubs be removed from the collection while looping over them.
        foreach (var club in context.Clubs.ToList()) 
            context.Clubs.Remove(club);

        return true;
    }

    public bool RemoveCompetitor(Competitor competitor)
    {
        if (competitor is null)
            return false;
        
        FormattableString question = $"Opravdu chcete smazat závodníka {competitor.FullName} ({competitor.Club})?";
        // Removal needs both the confirmation and a club on the competitor; a competitor without a
        // club returns false even after the user confirms.
        if (competitor is not null && (dialogService.ShowQuestion(question).GetValueOrDefault() && competitor.Club is not null))
        {
            var res = context.Competitors.Remove(competitor);
            // The removed competitor is also taken out of every relay roster that lists it, by
            // rebuilding that relay's Competitors array.
            foreach (var e in context.RelayEntries.Where(r => r.Competitors.Contains(competitor)))
            {
                var tmp = e.Competitors.ToList();
                tmp.Remove(competitor);
                e.Competitors = tmp.ToArray();
            }
            // The result of the collection removal is returned no matter how many relays were
            // updated.
            return res;
        }
        return false;
    }

    public bool RemoveEntry(EntryBase entry)
    {
        if (entry is null)
        {
            dialogService.ShowInfo($"Vyberte přihlášku, kterou chcete smazat.");
            return false;
        }
        
        if (entry is EntryIndividual ei)
        {
            FormattableString question = $"Opravdu chcete smazat přihlášku závodníka {ei.Competitor.FullName} na {ei.Event.Name}?";
            if (dialogService.ShowQuestion(question).GetValueOrDefault())
            {
                // The parent entry's Qualified flag is cleared only once the user confirms.
                if (entry.ParentEntry?.Qualified == true)
                    entry.ParentEntry.Qualified = false;
                // GoToNexRound on the parent is cleared only when this entry was accepted.
                if (ei.ParentEntry is not null && ei.IsAccepted)
                    ei.ParentEntry.GoToNexRound = false;
                // The parent is marked as deregistered unless this entry is in a final.
                if (ei.ParentEntry is not null && ei.Event.EventType != EventType.Final)
                    ei.ParentEntry.Deregistrated = true;
                return context.IndividualEntries.Remove(ei);
            }
        }
        else if (entry is EntryRelay er)
        {
            // Relay entries get the same treatment of the parent entry as individual entries, but
            // are removed from RelayEntries.
            if (dialogService.ShowQuestion($"Opravdu chcete smazat přihlášku štafety {er.Name} na {er.Event.Name}?").GetValueOrDefault())
            {
                if (entry.ParentEntry?.Qualified == true)
                    entry.ParentEntry.Qualified = false;
                if (er.ParentEntry is not null && er.IsAccepted)
                    er.ParentEntry.GoToNexRound = false;
                if (er.ParentEntry is not null && er.Event.EventType != EventType.Final)
                    er.ParentEntry.Deregistrated = true;
                return context.RelayEntries.Remove(er);
            }
        }
        // Reached on cancel, or when the entry is neither an individual nor a relay entry.
        return false;
    }

    public bool RemoveRelay(EntryRelay relay)
    {
        if (relay is null)
        {
            dialogService.ShowInfo($"Nejprve vyberte štafetu, kterou si přejete smazat.");
            return false;
        }
        return RemoveItem(relay, $"Opravdu chcete smazat přihlášku štafety {relay.Name} do disciplíny {relay.Event}?", context.RelayEntries.Remove);
    }

    public bool RemoveHeat(Heat heat)
    {
        if (heat is null)
            return false;
        return RemoveItem(heat, $"Opravdu chcete smazat rozplavbu '{heat?.Name}' z disciplíny '{heat?.Event}'?", context.Heats.Remove);
    }

    public bool RemoveIndividualPointsSetting(PointsIndividualSettings pointsSettings)
    {
        if (pointsSettings is null)
            return false;
        return RemoveItem(pointsSettings, $"Opravdu chcete odstranit bodování jednotlivců {pointsSettings}?", context.IndividualPointsSettings.Remove);
    }

    public bool RemoveClubPointsSetting(PointsClubSettings pointsSettings)
    {
        if (pointsSettings is null)
            return false;
        return RemoveItem(pointsSettings, $"Opravdu chcete odstranit bodování klubů {pointsSettings}?", context.ClubPointsSettings.Remove);
    }
    
    public bool RemoveRecords(Records records)
    {
        if (records is null)
            return false;
        // With no delete action, RemoveItem returns true as soon as the user confirms. The caller
        // then has to remove the records itself, because they are not held in a context collection
        // here.
        return RemoveItem(records, $"Opravdu chcete smazat rekordy {records.Name}?", null);
    }
    
    public bool EditSession(Session session) 
        => EditItem(session, new SessionMapper(), new SessionView(), () => AddSession()) is not null;
    
    public bool EditEvent(Event evt)
    {
        if (evt is null)
            return false;
        
        // A negative event number marks a pause, which is edited with the pause dialog instead.
        if (evt.EventNumber < 0) // is pause
            return EditPause(evt);
        
        var session = evt.Session;
        var mapper = new EventMapper(session);
        var view = new EventView();
        var result = EditItem(evt, mapper, view, () => AddEvent(evt.Session));
        
        // If the dialog moved the event to another session, the event is removed while it still
        // carries its original session and is then re-added with the new one.
        if (result is not null && session.Id != result.Session.Id)
        {
            var newSession = result.Session;
            result.Session = session;
            // RemoveSubitems is switched off only around this single removal. Afterwards it is set
            // to true, not to whatever value it had before.
            context.RemoveSubitems = false;
            context.Events.Remove(result);
            context.RemoveSubitems = true;
            result.Session = newSession;
            context.Events.Add(result);
        }
        
        return result is not null;
    }
    
    public bool EditCategory(Category category) 
        => EditItem(category, categoryMapper, new CategoryView(), () => AddCategory()) is not null;
    
    public bool EditClub(Club club) 
        => EditItem(club, clubMapper, new ClubView(), () => AddClub()) is not null;
    
    public bool EditCompetitor(Competitor competitor)
    {
        var club = competitor?.Club;
        // A competitor without a club, or a null competitor, is not edited and returns false.
        return club is not null && EditItem(competitor, new CompetitorMapper(club), new CompetitorView(), () => AddCompetitor(club)) is not null;
    }
    
    public bool EditEntry(EntryBase entry)
        => entry is EntryIndividual individualEntry && EditItem(individualEntry, new EntryMapper(individualEntry.Competitor, false), new EntryView(),() => AddEntry(individualEntry.Competitor)) is not null;
    
    public bool EditRelay(EntryRelay relay)
    {
        if (relay is null)
        {
            dialogService.ShowInfo($"Nejprve vyberte štafetu, kterou si přejete upravit.");
            return false;
        }
        
        return EditItem(relay, new RelayMapper(relay.Event), new RelayView(), () => AddRelay(relay.Event)) is not null;
    }
    
    public bool EditHeat(Heat heat)
    {
        if (heat is null)
        {
            dialogService.ShowInfo($"Nejprve vyberte rozplavbu, kterou chcete upravit.");
            return false;
        }
        
        return EditItem(heat, new HeatMapper(heat.Event), new HeatView(), () => AddHeat(heat.Event)) is not null;
    }
    
    public bool EditPause(Event evt)
    {
        if (evt is null)
            return false;
        var session = evt.Session;
        var result = EditItem(evt, new PauseMapper(session), new PauseView(), () => AddPause(session));
        // The session is compared after the dialog closes. On cancel it is unchanged, so no move
        // happens. Unlike EditEvent, RemoveSubitems is left as it is during the removal.
        if (session.Id != evt.Session.Id)
        {
            var newSession = evt.Session;
            evt.Session = session;
            context.Events.Remove(evt);
            evt.Session = newSession;
            context.Events.Add(evt);
        }
        return result is not null;
    }
    
    public void EditIndividualPointsSetting(PointsIndividualSettings pointsSettig)
    {
        var view = new IndividualPointsView();
        var viewModel = view.ViewModel;
        var mapper = new IndividualPointsMapper();
        // The settings are mapped in place, with no null check and no return value. A Next request
        // opens the add dialog, which adds its own items to the context.
        mapper.MapToViewModel(pointsSettig, viewModel);
        view.ShowDialogCentered();
        if (viewModel.Save)
        {
            mapper.MapToModel(pointsSettig, viewModel);
            if (viewModel.Next)
                AddIndividualPointsSetting();
        }
    }    
    
    public void EditClubPointsSetting(PointsClubSettings pointsSettig)
    {
        var view = new ClubPointsView();
        var viewModel = view.ViewModel;
        var mapper = new ClubPointsMapper();
        mapper.MapToViewModel(pointsSettig, viewModel);
        view.ShowDialogCentered();
        if (viewModel.Save)
        {
            mapper.MapToModel(pointsSettig, viewModel);
            if (viewModel.Next)
                AddClubPointsSetting();
        }
    }
    
    public bool EditRecords(Records records)
    {
        var mapper = new RecordsMapper();
        var view = new RecordsView();
        var viewModel = view.ViewModel;
        InitRecordsViewModel(viewModel, mapper);
        // The callbacks are wired before mapping, so loading a file from inside the dialog maps
        // onto this same view model.
        mapper.MapToViewModel(records, viewModel);
        view.ShowDialogCentered();
        if (viewModel.Save)
        {
            // The given records object is updated in place; nothing is added to or removed from
            // the context.
            mapper.MapToModel(records, viewModel);
            return true;
        }

        return false;
    }
    
    public void EditRecord(RecordViewModel record)
    {
        // The record's fields are copied between view models. Gender and the stroke and distance
        // choices are not among them.
        void CopyRecord(RecordViewModel from, RecordViewModel to)
        {
            to.BirthYear = from.BirthYear;
            to.Club = from.Club;
            to.Distance = from.Distance;
            to.FirstName = from.FirstName;
            to.LastName = from.LastName;
            to.Place = from.Place;
            to.RecordYear = from.RecordYear;
            to.Stroke = from.Stroke;
            to.SwimTime = from.SwimTime;
        }
        
        var view = new RecordView();
        var viewModel = view.ViewModel;
        // The stroke and distance choices are copied into the new dialog so it offers the same
        // options as the record being edited.
        foreach (var item in record.Strokes)
            viewModel.Strokes.Add(item);
        foreach (var item in record.Distances)
            viewModel.Distances.Add(item);
        // The dialog works on a copy, so cancelling leaves the original record untouched. Only on
        // Save are the values copied back.
        CopyRecord(record, viewModel);
        view.ShowDialogCentered();
        
        if (viewModel.Save)
            CopyRecord(viewModel, record);
    }

    /// <summary>
    /// Moves the heat up in its event.
    /// </summary>
    /// <param name="heat">The heat.</param>
    public void MoveUpHeat(Heat heat)
    {
        // A null heat is ignored. Ordering is handled by the context's Heats collection.
        if (heat is not null)
            context.Heats.MoveItemUp(heat);
    }
    
    /// <summary>
    /// Moves the heat down in its event.
    /// </summary>
    /// <param name="heat">The heat.</param>
    public void MoveDownHeat(Heat heat)
    {
        if (heat is not null)
            context.Heats.MoveItemDown(heat);
    }
    
    /// <summary>
    /// Logs off the entry.
    /// </summary>
    /// <param name="entry">The entry which to deregistrate.</param>
    public bool LogOffEntry(EntryBase entry)
    {
        // Only accepted entries can be logged off. Anything else, including null, returns false
        // and changes nothing.
        if (entry is not null && entry.IsAccepted)
        {
            entry.Deregistrate();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Edits the selected item in control.
    /// </summary>
    /// <param name="selectedItem">The selected item to edit.</param>
    /// <returns>True if item was edited, false when not.</returns>
    public bool OnScheduleEditClick(object selectedItem)
    {
        // Schedule items are dispatched by their runtime type; any other selection returns false.
        if (selectedItem is Session s)
            return EditSession(s);
        if (selectedItem is Event evt)
            return EditEvent(evt);
        return false;
    }
    
    public bool OnScheduleRemoveClick(object selectedItem)
    {
        if (selectedItem is Session s)
            return RemoveSession(s);
        if (selectedItem is Event evt)
            return RemoveEvent(evt);
        return false;
    }

    public bool OnScheduleMoveUpClick(object selectedItem)
    {
        if (selectedItem is Session s)
        {
            context.Sessions.MoveItemUp(s);
            return true;
        }
        if (selectedItem is Event evt)
        {
            // An event is only moved when it belongs to a session; a session is always moved and
            // reports true.
            if (evt?.Session is not null)
            {
                context.Events.MoveItemUp(evt);
                return true;
            }           
        }
        
        return false;
    }

    public bool OnScheduleMoveDownClick(object selectedItem)
    {
        if (selectedItem is Session s)
        {
            context.Sessions.MoveItemDown(s);
            return true;
        }

        if (selectedItem is Event evt)
        {
            if (evt?.Session is not null)
            {
                context.Events.MoveItemDown(evt);
                return true;
            }           
        }

        return false;
    }

    #region Private methods

    /// <summary>
    /// Maps a null model into the window's view model and shows the window modally. On Save, it
    /// builds a model, applies addAction and collects the model. On Next, it calls addNextAction,
    /// which is the caller's own Add method. For example, saving three dialogs with Next on the
    /// first two returns a list of three, and all three are already in the context. Cancel returns
    /// an empty list.
    /// </summary>
    private List<TModel> AddItem<TModel, TViewModel>(MapperBase<TModel, TViewModel> mapper, Window window, Action<TModel> addAction, Func<List<TModel>> addNextAction)
        where TModel : class
        where TViewModel : ViewModelBase, new()
    {
        var viewModel = GetViewModel<TViewModel>(window);
        mapper.MapToViewModel(null, viewModel);
        window.ShowDialogCentered();
        var result = new List<TModel>();
        if (viewModel.Save)
        {
            var model = mapper.MapToModel(null, viewModel);
            addAction(model);
            result.Add(model);
            if (viewModel.Next)
            {
                // Each follow-up call goes back through the public Add method, so its null and
                // demo-limit checks run again before the next dialog opens.
                var models = addNextAction();
                result.AddRange(models);
            }
        }

        return result;
    }
    
    /// <summary>
    /// Maps the existing model into the view model, shows the dialog and, on Save, writes the
    /// values back into the same instance and returns it. Cancel or a null model returns null,
    /// which callers turn into false.
    /// </summary>
    private TModel EditItem<TModel, TViewModel>(TModel model, MapperBase<TModel, TViewModel> mapper, Window window, Action addNextAction)
        where TModel : class
        where TViewModel : ViewModelBase, new()
    {
        if (model is not null)
        {
            var viewModel = GetViewModel<TViewModel>(window);
            // The Next button is hidden for edits, but a Next flag that is still set afterwards
            // triggers the follow-up add.
            viewModel.HideNext = true;
            mapper.MapToViewModel(model, viewModel);
            window.ShowDialogCentered();
            if (viewModel.Save)
            {
                mapper.MapToModel(model, viewModel);
                if (viewModel.Next)
                    addNextAction();
                return model;
            }
        }

        return default;
    }
    
    /// <summary>
    /// Asks the question and, on confirmation, runs the delete action. A null model or a cancelled
    /// question returns false. A null delete action counts as success, which RemoveRecords relies
    /// on.
    /// </summary>
    private bool RemoveItem<TModel>(TModel model, FormattableString question, Func<TModel, bool> deleteAction)
    {
        if (model is not null)
        {
            if (dialogService.ShowQuestion(question).GetValueOrDefault())
                return deleteAction?.Invoke(model) ?? true;
        }

        return false;
    }

    private TViewModel GetViewModel<TViewModel>(Window window)
    {
        // Each dialog window exposes its view model as the resource keyed "ViewModel". The cast
        // fails if that resource has a different type.
        return (TViewModel)window.Resources["ViewModel"];
    }
    
    private void InitRecordsViewModel(RecordsViewModel viewModel, RecordsMapper mapper)
    {
        // Each callback captures this dialog's view model and mapper, so actions inside the
        // records window work on the same instance the caller later reads.
        viewModel.AddRecordAction = () => AddRecord(viewModel);
        viewModel.EditRecordAction = record => EditRecord(record);
        viewModel.SaveRecordsAction = vm => SaveRecords(vm, mapper);
        viewModel.OpenRecordsAction = vm => OpenRecords(vm, mapper);
        // The deleted record is removed from the outer records view model that the callback
        // captured.
        viewModel.DeleteRecordAction = vm => DeleteRecord(viewModel, vm);
    }
    
    private void SaveRecords(RecordsViewModel model, RecordsMapper mapper)
    {
        // A null path is taken as a cancelled file dialog, and then nothing is written.
        var path = dialogService.ShowSaveFile(FileFilters.XmlFiles, FileFilters.AllFiles);
        if (path != null)
            SaveRecord(path, model, mapper);
    }
    
    private void OpenRecords(RecordsViewModel model, RecordsMapper mapper)
    {
        var path = dialogService.ShowOpenFile(FileFilters.XmlFiles, FileFilters.AllFiles);
        if (path != null)
            OpenRecord(path, model, mapper);
    }
    
    private void SaveRecord(string path, RecordsViewModel model, RecordsMapper mapper)
    {
        try
        {
            // The view model is mapped into a fresh Records object just for serialization, so the
            // records being edited are not changed. Any failure is shown to the user and not
            // rethrown.
            mapper.MapToModel(new Records(), model).Serialize(path);
        }
        catch (Exception ex)
        {
            dialogService.ShowError(ex);
        }
    }
    
    private void OpenRecord(string path, RecordsViewModel model, RecordsMapper mapper)
    {
        try
        {
            // The loaded file is mapped onto the open view model; a read or parse error is shown
            // to the user and leaves the dialog open.
            var records = Records.Deserialize(path);
            mapper.MapToViewModel(records, model);
        }
        catch (Exception ex)
        {
            dialogService.ShowError(ex);
        }
    }
    
    private void DeleteRecord(RecordsViewModel viewModel, RecordViewModel record)
    {
        // The result is ignored because the record list is the view model's own and needs no
        // further update.
        RemoveItem(record, $"Opravdu chcete smazat vybraný rekord?", viewModel.Records.Remove);
    }
    
    /// <summary>
    /// Checks the demo version whether the some requirements are satisfied.
    /// </summary>
    /// <param name="condition">The condition where to check.</param>
    /// <returns><c>true</c> if demo version and some condition is satisfied, otherwise <c>false</c>.</returns>
    private bool CheckDemoVersion(bool condition)
    {
        // The non-short-circuit & evaluates both operands, but since both are plain bools the
        // result is the same as with &&. The error is shown only when the app is in demo mode and
        // the limit is reached.
        if (IsDemoVersion & condition)
        {
            dialogService.ShowError($"Dosažen limit pro demo verzi.");
            return true;
        }

        return false;
    }
    
    #endregion
}
