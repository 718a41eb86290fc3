/*
 * Opens the print dialogs for the competition reports. Each handler creates a WPF view and fills
 * the view model it exposes from the DataContext, often through BaseMapper. It then passes that
 * model to ShowPrint with a printer service built on it, and ShowPrint adds the matching page
 * templates and shows the view. The start list and results handlers keep their last view model and
 * map it into the next one, so those two dialogs reopen with the previous options. The other
 * dialogs start fresh each time.
 */
using System.Collections.ObjectModel;
using DataModel;
using DataModel.Extensions;
using DataModel.Services;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Mappers.Other;
using SwimMeetManager.Mappers.Printing;
using SwimMeetManager.Services.Printing;
using SwimMeetManager.Views.Wpf.Services;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using SwimMeetManager.Views.Wpf.Views.Printing;
using CategoryItem = SwimMeetManager.Views.Wpf.ViewModels.ClubPointsViewModel.CategoryItem;
using Gender = SwimMeetManager.Views.Wpf.Enums.Gender;

namespace SwimMeetManager.Forms;

/// <summary>
/// Handlers of the print menu. Each opens its print dialog with the view model filled from the
/// competition and the printer service that previews, saves or prints the report. The start list
/// and results dialogs start from the options of their last print.
/// </summary>
public class PrintEvents
{
    /// <summary>
    /// Supplies the competition, categories, point settings and print templates.
    /// </summary>
    private readonly DataContext context;
    private readonly PrintPageLayoutFactory printPageLayoutFactory;
    private readonly ClubResultsManager clubResultsManager;
    private readonly SummaryCalculator summaryCalculator;
    /// <summary>
    /// The models of the last start list and results dialogs. Each is null until its dialog is
    /// first opened, and afterwards it is only replaced, never cleared.
    /// </summary>
    private SeedingViewModel? seedingSettings;
    private EventResultsViewModel? resultsSettings;

    public PrintEvents(DataContext context, PrintPageLayoutFactory printPageLayoutFactory, ClubResultsManager clubResultsManager, SummaryCalculator summaryCalculator)
    {
        this.context = context;
        this.printPageLayoutFactory = printPageLayoutFactory;
        this.clubResultsManager = clubResultsManager;
        this.summaryCalculator = summaryCalculator;
    }

    public void PrintCountsMenuClick(object sender, EventArgs e)
    {
        // Fees are recalculated on the context before the counts report is set up from it.
        this.context.CalculateFees();
        var view = new CountsView();
        var model = view.ViewModel;
        model.Title = "Počty přihlášek";
        // Every category is offered in the report's category list.
        this.InitCategories(model.Categories);
        this.ShowPrint(view, model, new CountsPrinterService(model, this.context, this.summaryCalculator));
    }

    public void PrintPlacedSummaryClick(object sender, EventArgs e)
    {
        var view = new PlacedSummaryView();
        var model = view.ViewModel;
        model.Title = "Umístění podle klubů";
        // Placings default to the total position.
        model.PositionType = Views.Wpf.Enums.FinalPosition.Total;
        this.ShowPrint(view, model, new PlacedSummaryPrinterService(model, this.context, this.clubResultsManager));
    }

    public void PrintRefereesMenuClick(object sender, EventArgs e)
    {
        var view = new RefereesView();
        var model = view.ViewModel;
        model.PageTitle = "Rozhodčí";
        // Four visible columns in this order, each with its own title and width.
        InitColumn(model.ColumnFunction, 1, "Funkce", 150);
        InitColumn(model.ColumnName, 2, "Jméno", 150);
        InitColumn(model.ColumnClub, 3, "Klub", 80);
        InitColumn(model.ColumnQualification, 4, "Kvalifikace", 60);
        this.ShowPrint(view, model, new RefereesPrinterService(model));
    }

    /// <summary>
    /// The empty session first stands for the whole competition.
    /// </summary>
    public void PrintScheduleMenuClick(object sender, EventArgs e)
    {
        var view = new ScheduleView();
        var model = view.ViewModel;
        model.Title = "Program závodu";
        // Builds the same session list that InitEvents gives, without the events.
        new BaseMapper().InitSessions(model.Sessions, true);
        this.ShowPrint(view, model, new SchedulePrinterService(model));
    }

    public void ShowClubsMenuItemClick(object sender, EventArgs e)
    {
        var view = new ClubsView();
        var model = view.ViewModel;
        model.Title = "Seznam klubů";
        // Both the short and the full club name are printed by default.
        model.PrintShortName = true;
        model.PrintName = true;
        this.ShowPrint(view, model, new ClubsPrinterService(model));
    }

    public void PrintEventEntriesMenuItemClick(object sender, EventArgs e)
    {
        var view = new EventEntriesView();
        var model = view.ViewModel;
        InitEvents(model.Sessions, model.Events);
        this.ShowPrint(view, model, new EventEntriesPrinterService(model));
    }

    public void PrintEntriesByCategoryMenuItemClick(object sender, EventArgs e)
    {
        var view = new EntriesByCategoryView();
        var model = view.ViewModel;
        InitEvents(model.Sessions, model.Events);
        this.InitCategories(model.Categories);
        this.ShowPrint(view, model, new EntriesByCategoryPrinterService(model));
    }

    public void PrintClubEntriesMenuItemClick(object sender, EventArgs e)
    {
        var view = new ClubEntriesView();
        var model = view.ViewModel;
        // Club entries are sorted by gender by default.
        model.EntriesSort = ClubEntriesViewModel.EntriesSortType.ByGender;
        new BaseMapper().InitClubs(model.Clubs);
        this.ShowPrint(view, model, new ClubEntriesPrinterService(model));
    }

    public void PrintEntryCardsMenuItemClick(object sender, EventArgs e)
    {
        var view = new EventEntryCardsView();
        var model = view.ViewModel;
        // Entry cards are ordered by event, heat and lane by default.
        model.SortBy = EventEntryCardsViewModel.EntryCardSort.SortByEventHeatLane;
        InitEvents(model.Sessions, model.Events);
        this.ShowPrint(view, model, new EventEntryCardsPrinterService(model));
    }

    /// <summary>
    /// From the menu, no session is preselected.
    /// </summary>
    public void PrintSeedingMenuItemClick(object sender, EventArgs e) => this.PrintSeeding(null);

    /// <summary>
    /// The start list dialog, with the session chosen when the seeding tab shows one.
    /// </summary>
    public void PrintSeeding(long? selectedSessionId)
    {
        var view = new SeedingView();
        var model = view.ViewModel;
        // On the first print, the previous model is null. Afterwards, the previous dialog's
        // options are mapped into the new model, together with the session passed from the seeding
        // tab.
        new PrintSeedingMapper().Map(this.seedingSettings, model, selectedSessionId);
        // Stored by reference and before the dialog is shown, so the options changed in the dialog
        // are what the next start list dialog starts from.
        this.seedingSettings = model;
        this.ShowPrint(view, model, new SeedingPrinterService(model));
    }

    public void PrintEventResultsMenuItemClick(object sender, EventArgs e)
    {
        var view = new EventResultsView();
        var model = view.ViewModel;
        // Works as for the start list, but never with a preselected session.
        new PrintEventResultsMapper().Map(this.resultsSettings, model, null);
        this.resultsSettings = model;
        this.ShowPrint(view, model, new EventResultsPrinterService(model));
    }

    public void PrintClubResultsMenuItemClick(object sender, EventArgs e)
    {
        var view = new ClubResultsView();
        var model = view.ViewModel;
        model.PositionType = Views.Wpf.Enums.FinalPosition.Total;
        // InitClubs takes an AccreditationCardViewModel, so this model is one; the same holds for
        // the letter and club competitor models.
        InitClubs(model);
        this.ShowPrint(view, model, new ClubResultsPrinterService(model, this.context, this.clubResultsManager));
    }

    public void PrintIndividualPointsMenuItemClick(object sender, EventArgs e)
    {
        var view = new IndividualPointsView();
        var model = view.ViewModel;
        model.PageTitle = "Bodování jednotlivců";
        // The individual point settings, in context order, become the rankings to choose from.
        this.InitIndividualPoints(model.IndividualPoints);
        this.ShowPrint(view, model, new IndividualPointsPrinterService(model, this.context));
    }

    /// <summary>
    /// Diplomas of the individual points rankings, on the diploma templates.
    /// </summary>
    public void PrintIndividualPointsDiplomaClick()
    {
        var view = new IndividualPointsDiplomaView();
        var model = view.ViewModel;
        this.InitIndividualPoints(model.IndividualPoints);
        this.ShowPrint(view, model, new IndividualPointsDiplomaPrinterService(model, this.context), diploma: true);
    }

    public void PrintClubPointsMenuItemClick(object sender, EventArgs e)
    {
        var view = new ClubPointsView();
        var model = view.ViewModel;
        model.PageTitle = "Body družstev";
        // The cast keeps the gender's numeric value, so the data model's Gender and the view's
        // Gender must number their members alike. The same holds in InitCategories and
        // InitIndividualPoints.
        this.context.ClubPointsSettings.ForEach(x => model.ClubPoints.Add(new ClubPointsViewModel.ClubPointsItemViewModel(x.Id, (Gender)x.Gender, x.Name)));
        this.ShowPrint(view, model, new ClubPointsPrinterService(model, this.context));
    }

    public void PrintSettingsMenuItemClick(object sender, EventArgs e)
    {
        // Opens only the page layout settings; no report is built.
        this.printPageLayoutFactory.ShowPrintSettings();
    }

    public void PrintParticipantLetterClick(object sender, EventArgs e)
    {
        var view = new ParticipantLettersView();
        var model = view.ViewModel;
        InitClubs(model);
        // Letters are printed on diploma templates.
        this.ShowPrint(view, model, new ParticipantLetterPrinterService(model, this.context), diploma: true);
    }

    public void PrintAccreditationCardsClick()
    {
        var view = new AccreditationCardView();
        var model = view.ViewModel;
        InitClubs(model);
        this.ShowPrint(view, model, new AccreditationCardPrinterService(model, this.context), diploma: true);
    }

    public void PrintDisqualificationsClick()
    {
        var view = new DisqualificationsView();
        var model = view.ViewModel;
        InitEvents(model.Sessions, model.Events);
        this.ShowPrint(view, model, new DisqualificationsPrinterService(model, this.context));
    }

    public void PrintClubCompetitorsClick()
    {
        var view = new ClubCompetitorsView();
        var model = view.ViewModel;
        // The gender filter starts at Mix.
        model.Gender = Gender.Mix;
        InitClubs(model);
        this.ShowPrint(view, model, new ClubCompetitorsPrinterService(model, this.context), diploma: true);
    }

    public void PrintLateEntriesClick(object sender, EventArgs e)
    {
        var view = new LateEntriesView();
        var model = view.ViewModel;
        InitEvents(model.Sessions, model.Events);
        this.ShowPrint(view, model, new LateEntriesPrinterService(model));
    }

    /// <summary>
    /// Every column set here is visible with a right margin of 2, and its position orders the
    /// columns.
    /// </summary>
    private static void InitColumn(ColumnViewModel column, int position, string title, double width)
    {
        column.Position = position;
        column.Title = title;
        column.Width = width;
        column.MarginRight = 2;
        column.Visible = true;
    }

    /// <summary>
    /// The sessions, an empty one first, and every event of the competition.
    /// </summary>
    private static void InitEvents(Collection<SessionsItemViewModel> sessions, Collection<EventItemViewModel> events)
    {
        var mapper = new BaseMapper();
        // The true argument asks for the leading empty session.
        mapper.InitSessions(sessions, true);
        mapper.InitEvents(events);
    }

    /// <summary>
    /// Every club, and the regions, an empty one first, that check all their clubs at once.
    /// </summary>
    private static void InitClubs(AccreditationCardViewModel model)
    {
        var mapper = new BaseMapper();
        mapper.InitClubs(model.Clubs);
        // The true argument asks for the leading empty region.
        mapper.InitRegions(model.Regions, true);
    }

    private void InitCategories(Collection<CategoryItem> target)
    {
        // Categories are appended in the context's order into a list that starts empty, since
        // every handler builds a new view.
        this.context.Categories.ForEach(x => target.Add(new CategoryItem(x.Id, x.ShortName, x.Name, (Gender)x.Gender)));
    }

    private void InitIndividualPoints(Collection<IndividualPointsItemViewModel> target)
    {
        this.context.IndividualPointsSettings.ForEach(x => target.Add(new IndividualPointsItemViewModel(x.Id, (Gender)x.Gender, x.Name)));
    }

    /// <summary>
    /// Hands the report to its printer service and offers the page templates: the diploma
    /// templates for reports laid out on them (diplomas, letters, cards, team rosters), the others
    /// for the rest. The first one is selected.
    /// </summary>
    public void ShowPrint(System.Windows.Window view, PrintViewModel model, IPrinterService printerService, bool diploma = false)
    {
        // The service is attached before the dialog opens, because preview, save and print go
        // through it.
        model.PrinterService = printerService;
        // Only templates whose IsDiploma equals the flag are offered, in stored order. For
        // example, with templates A (diploma), B and C, a results report offers B and C, and a
        // diploma report offers only A.
        this.context.Competition.PrintSettings.Templates.Where(x => x.IsDiploma == diploma).ForEach(x => model.PrintTemplates.Add(x.Name));
        // The first offered template is selected, or null when none matches.
        model.SelectedPrintTemplate = model.PrintTemplates.FirstOrDefault();
        // Every handler passes a new view, so the template list does not grow from one print to
        // the next.
        view.ShowDialogCentered();
    }
}
