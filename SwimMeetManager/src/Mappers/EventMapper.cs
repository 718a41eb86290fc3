/*
 * Converts swim meet events between the stored Event model and a four-tab edit view model (event,
 * limits, print, others), and creates the starting model for a new event. Each direction runs the
 * four tab mappers in turn, and every tab mapper reads or writes its own group of model fields.
 * Lookups go through a DataContext and Settings that are resolved once in the constructor. The
 * pickers for sessions, distances, strokes and categories are filled from them, and chosen ids are
 * resolved back to model objects. Optional numeric fields use -1 in the model to mean "not set",
 * and the view model shows this as a cleared checkbox.
 */
using System.Collections.Generic;
using System.Linq;
using SwimMeetManager.Core.Extensions;
using DataModel;
using DataModel.Extensions;
using SwimMeetManager.Forms;
using SwimMeetManager.Views.Wpf.Models;
using SwimMeetManager.Views.Wpf.Mappers;
using SwimMeetManager.Views.Wpf.ViewModels;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
using SwimMeetManager.Views.Wpf.ViewModels.Event;
using SwimMeetManager.Views.Wpf.Views;
using Enums = SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Mappers
{
    /// <summary>
    /// Binds one Event to an EventViewModel for editing; the session passed in and an optional
    /// previous event decide how a new empty event is prefilled.
    /// </summary>
    public class EventMapper : MapperBase<Event, EventViewModel>
    {
        /// <summary>
        /// Holds the competition's events, sessions and categories; it is used both to fill the
        /// pickers and to resolve ids back to model objects on save.
        /// </summary>
        private readonly DataContext context;

        /// <summary>
        /// Reads through to the context, so it reflects whatever competition the resolved
        /// DataContext holds at call time.
        /// </summary>
        public CompetitionInfo Competition => context.Competition;

        /// <summary>
        /// When non-null, new events copy its distance and stroke and take the opposite gender
        /// instead of using the defaults.
        /// </summary>
        public Event LastEvent { get; }

        /// <summary>
        /// Every event created here is attached to this session; on save the session chosen in the
        /// view replaces it only when its id resolves.
        /// </summary>
        public Session Session { get; }

        public Settings Settings { get; }

        public EventMapper(Session session) : this(null, session)
        {
        }

        /// <summary>
        /// Settings and DataContext are resolved once here, so a mapper keeps the instances that
        /// were registered when it was constructed.
        /// </summary>
        public EventMapper(Event lastEvent, Session session)
        {
            LastEvent = lastEvent;
            Session = session;
            Settings = Core.Repository.Resolve<Settings>();
            context = Core.Repository.Resolve<DataContext>();
        }

        /// <summary>
        /// Branches on LastEvent so that adding events one after another follows the previous one,
        /// while the first event in a session falls back to the configured defaults.
        /// </summary>
        protected override Event CreateEmptyModel()
        {
            if (LastEvent != null)
            {
                return CreateEventFromLastEvent(LastEvent);
            }

            return CreateDefaultEvent();
        }

        protected override EventViewModel MapFromModel(Event model, EventViewModel viewModel)
        {
            MapToEventTab(model, viewModel.EventTab);
            MapToLimitsTab(model, viewModel.LimitsTab);
            MapToPrintTab(model, viewModel.PrintTab);
            MapToOthersTab(model, viewModel.OthersTab);

            return viewModel;
        }

        protected override Event MapFromViewModel(Event model, EventViewModel viewModel)
        {
            MapFromEventTab(model, viewModel.EventTab);
            MapFromLimitsTab(model, viewModel.LimitsTab);
            MapFromPrintTab(model, viewModel.PrintTab);
            MapFromOthersTab(model, viewModel.OthersTab);

            return model;
        }

        /// <summary>
        /// The new event gets the next free number in the lowest band that still has room, plus the
        /// previous event's distance and stroke with the gender swapped; every other setting starts
        /// blank or at its default.
        /// </summary>
        private Event CreateEventFromLastEvent(Event lastEvent)
        {
            // Numbers fill bands below 100, then below 200, then above. Example: events 1..99 and
            // 101 exist, so the max under 100 is 99, the max under 200 is 101, and the result is
            // 102. With events 1, 2, 3 the result is 4.
            int GetEventNumber()
            {
                var eventNumbers = context.Events.Select(e => e.EventNumber).ToList();
                var maxEventNumber = eventNumbers.Where(i => i < 100).Max();

                if (maxEventNumber == 99)
                {
                    maxEventNumber = eventNumbers.Where(i => i < 200).Max();
                }

                if (maxEventNumber == 199)
                {
                    maxEventNumber = eventNumbers.Max();
                }

                return maxEventNumber + 1;
            }

            var eventNumber = GetEventNumber();
            // A male previous event gives a female one; any other gender, mixed included, gives a
            // male event.
            var gender = lastEvent.Gender == Gender.Male ? Gender.Female : Gender.Male;
            return new Event(string.Empty, eventNumber, [], Seeding.Default, EventType.Heat, null, lastEvent.Distance, lastEvent.Stroke, gender, LimitType.NoLimit, decimal.Zero, 0)
            {
                PrintSettings = new EventPrintSettings(true),
                Categories = Settings.App.SelectAllCategories ? context.Categories.ToArray() : [],
                CursortStartPosition = 1,
                Session = Session,
            };
        }

        /// <summary>
        /// Chooses the first configured distance and stroke whose name matches one of the preferred
        /// names, otherwise the first entry in each list, and starts numbering at 1 with male
        /// gender.
        /// </summary>
        private Event CreateDefaultEvent()
        {
            // Matching follows the order of Settings.Distances, not the order of these cases, so
            // the first listed distance that matches any name wins.
            bool CheckDistance(Distance d) => d.Name switch
            {
                _ when d.Name == StylesConst.DefaultDistance => true,
                _ when d.Name == "100M" => true,
                _ => false,
            };

            bool CheckStroke(Stroke s) => s.Name switch
            {
                _ when s.Name == StylesConst.DefaultStroke => true,
                _ when s.Name == "GRIUL" => true,
                _ when s.Name == "BRUST" => true,
                _ => false,
            };

            // The fallback expects both settings lists to hold at least one entry.
            var distance = Settings.Distances.FirstOrDefault(CheckDistance) ?? Settings.Distances.First();
            var stroke = Settings.Strokes.FirstOrDefault(CheckStroke) ?? Settings.Strokes.First();

            return new Event(string.Empty, 1, [], Seeding.Default, EventType.Heat, null, distance, stroke, Gender.Male, LimitType.NoLimit, decimal.Zero, 0)
            {
                PrintSettings = new EventPrintSettings(true),
                Categories = Settings.App.SelectAllCategories ? context.Categories.ToArray() : [],
                CursortStartPosition = 1,
                Session = Session,
            };
        }

        /// <summary>
        /// Fills the option lists first and then sets the selections, because marking categories
        /// checked needs viewModel.Categories to be filled already. Each call adds to the lists, so
        /// it expects a fresh tab view model.
        /// </summary>
        private void MapToEventTab(Event model, EventTabViewModel viewModel)
        {
            context.Categories.ForEach(x => viewModel.Categories.Add(MapCategoryToViewModel(x)));
            context.Sessions.ForEach(x => viewModel.Sessions.Add(new SessionsItemViewModel(x.Id, x.SessionNumber, x.Name, x.Order, x.Date)));
            // Events numbered 0 or lower are left out of the parent picker; the rest are added in
            // GetEventsSorted order.
            context.Events.GetEventsSorted().Where(x => x.EventNumber > 0).ForEach(x => viewModel.Events.Add(new EventParentItemViewModel(x.Id, x.EventNumber, x.Name, (Enums.Gender)x.Gender, x.Session.Name, x.Distance.SectionCount)));
            Settings.Distances.ForEach(x => viewModel.Distances.Add(new DistanceListItem(x.Id, x.Name, x.SectionCount)));
            Settings.Strokes.ForEach(x => viewModel.Strokes.Add(new ListItem<long>(x.Id, x.Name)));
            ResultsGroupingItemViewModel.GetList().ForEach(x => viewModel.ResultsGroupings.Add(x));

            // A category is ticked when the event's category array holds one with the same id, so
            // matching is by id and not by reference.
            viewModel.Categories.ForEach(x => x.Checked = model.Categories.Any(c => c.Id == x.Id));
           
            var session = model.Session;
            // Expects model.Session to be set; events created by this mapper always carry the
            // constructor's session.
            viewModel.Session = new SessionsItemViewModel(session.Id, session.SessionNumber, session.Name, session.Order, session.Date);
            viewModel.Distance = new DistanceListItem(model.Distance.Id, model.Distance.Name, model.Distance.SectionCount);
            viewModel.Stroke = new ListItem<long>(model.Stroke.Id, model.Stroke.Name);
            viewModel.Gender = (Enums.Gender)model.Gender;
            viewModel.ResultsGrouping = ResultsGroupingItemViewModel.Create((Enums.ResultsGrouping)model.ResultsGrouping);
            viewModel.Seeding = (Enums.SeedingType)model.Seeding;
            // Blocks show as enabled for block seeding, or for any other seeding once final
            // block heats have been stored.
            viewModel.BlocksEnabled = model.Seeding == Seeding.Blocks || model.FinalBlockHeatsCount > 0;
            viewModel.EventName = model.Name;
            viewModel.EventNumber = model.EventNumber;
            viewModel.EventType = (Enums.EventType)model.EventType;
            // Without a parent, the picker still gets a selection: the first listed event, or an
            // empty placeholder with id 0 when no numbered events exist.
            viewModel.EventParent = model.EventParent == null 
                ? viewModel.Events.FirstOrDefault() ?? new EventParentItemViewModel(0L, 0, string.Empty, Enums.Gender.Mix, string.Empty, 0)
                : new EventParentItemViewModel(model.EventParent.Id, model.EventParent.EventNumber, model.EventParent.Name, (Enums.Gender)model.EventParent.Gender, model.EventParent.Session.Name, model.EventParent.Distance.SectionCount);
            viewModel.FinaHeatsCount = model.FinaHeatsCount;
            viewModel.FinalBlockHeatsCount = model.FinalBlockHeatsCount;
            // An empty name, or one the view model recognises as generated, keeps automatic naming
            // on so later choices can rebuild the name.
            viewModel.AutoEventName = string.IsNullOrEmpty(model.Name) || viewModel.IsAutoEventName(model.Name);
        }

        private void MapToLimitsTab(Event model, LimitsTabViewModel viewModel)
        {
            // The event-level list offers the four limit types that category limits offer too.
            viewModel.EventLimits.Add(GetEventLimitItem(LimitType.NoLimit));
            viewModel.EventLimits.Add(GetEventLimitItem(LimitType.TimeLimit));
            viewModel.EventLimits.Add(GetEventLimitItem(LimitType.HeatsLimit));
            viewModel.EventLimits.Add(GetEventLimitItem(LimitType.CompetitorsLimit));
            
            // A value of -1 means the reserve limit is off; the field then shows 0 rather than -1.
            viewModel.ReservesLimitEnabled = model.ReservesLimit != -1;
            viewModel.ReservesLimit = viewModel.ReservesLimitEnabled ? model.ReservesLimit : 0;
            viewModel.ReservesPrintLimitEnabled = model.ReservesPrintLimit != -1;
            viewModel.ReservesPrintLimit = viewModel.ReservesPrintLimitEnabled ? model.ReservesPrintLimit : 0;
            viewModel.EventLimitType = GetEventLimitItem(model.EventLimit.LimitType);
            // Count limits are shown as whole numbers, and casting the stored decimal to int drops
            // any fraction. Time limits go through SwimTime for display instead, and the unused
            // field gets a neutral value.
            viewModel.NumericLimitValue = model.EventLimit.LimitType != LimitType.TimeLimit ? (int)model.EventLimit.LimitValue : 0;
            viewModel.TimeLimitValue = model.EventLimit.LimitType == LimitType.TimeLimit ? SwimTime.FromDecimal(model.EventLimit.LimitValue).ToString() : SwimTime.Default.ToString();
            
            // Each stored per-category limit becomes its own row view model, built the same way as
            // in the add dialog.
            foreach (var categoryLimit in model.EventLimits)
            {
                var vm = new CategoryLimitViewModel();
                MapToCategoryLimitViewModel(categoryLimit, vm);
                viewModel.CategoryLimits.Add(vm);
            }

            // Runs when the user adds a row. It opens a modal dialog primed with no model and
            // returns the dialog's view model only when saved, otherwise null.
            viewModel.AddCategoryLimitFunc = () =>
            {
                var view = new CategoryLimitView();
                MapToCategoryLimitViewModel(null, view.ViewModel);
                view.ShowDialogCentered();

                return view.ViewModel.Save ? view.ViewModel : null;
            };

            // Editing works on a copy: the row's option lists and values go into a fresh dialog,
            // values are copied back only when the dialog is saved, and the save flag tells the
            // caller whether anything changed.
            viewModel.EditCategoryLimitFunc = vm =>
            {
                var view = new CategoryLimitView();
                var categoryLimitViewModel = view.ViewModel;
                vm.Categories.ForEach(categoryLimitViewModel.Categories.Add);
                vm.CategoryLimits.ForEach(categoryLimitViewModel.CategoryLimits.Add);
                Map(vm, categoryLimitViewModel);
                view.ShowDialogCentered();

                if (categoryLimitViewModel.Save)
                {
                    Map(categoryLimitViewModel, vm);
                }
                
                return categoryLimitViewModel.Save;
            };
        }

        /// <summary>
        /// Category and full club name on seeding printouts only apply to the one-column layout;
        /// with two columns they are shown as off, whatever is stored.
        /// </summary>
        private void MapToPrintTab(Event model, PrintTabViewModel viewModel)
        {
            viewModel.Seeding.OneColumn = model.PrintSettings.PrintSeedingSettings.OneColumn;
            viewModel.Seeding.SeparatePages = model.PrintSettings.PrintSeedingSettings.SeparatePages;
            viewModel.Seeding.PrintRecords = model.PrintSettings.PrintSeedingSettings.PrintRecords;
            viewModel.Seeding.PrintBirthYear = model.PrintSettings.PrintSeedingSettings.PrintBirthYear;
            viewModel.Seeding.PrintEntryTime = model.PrintSettings.PrintSeedingSettings.PrintEntryTime;
            viewModel.Seeding.PrintCategory = model.PrintSettings.PrintSeedingSettings.OneColumn ? model.PrintSettings.PrintSeedingSettings.PrintCategory : false;
            viewModel.Seeding.PrintClubFullName = model.PrintSettings.PrintSeedingSettings.OneColumn ? model.PrintSettings.PrintSeedingSettings.PrintClubFullName : false;
            viewModel.Seeding.PrintReserves = model.PrintSettings.PrintSeedingSettings.PrintReserves;

            viewModel.Results.SeparatePages = model.PrintSettings.PrintResultsSettings.SeparatePages;
            viewModel.Results.PrintRecords = model.PrintSettings.PrintResultsSettings.PrintRecords;
            viewModel.Results.PrintBirthYear = model.PrintSettings.PrintResultsSettings.PrintBirthYear;
            viewModel.Results.PrintFinaPoints = model.PrintSettings.PrintResultsSettings.PrintFinaPoints;
            viewModel.Results.PrintMastersPoints = model.PrintSettings.PrintResultsSettings.PrintMastersPoints;
            viewModel.Results.PrintResultClass = model.PrintSettings.PrintResultsSettings.PrintResultClass;
            viewModel.Results.PrintPositionPoints = model.PrintSettings.PrintResultsSettings.PrintPositionPoints;
            viewModel.Results.PrintDelay = model.PrintSettings.PrintResultsSettings.PrintDelay;
            viewModel.Results.PrintHeat = model.PrintSettings.PrintResultsSettings.PrintHeat;
            viewModel.Results.PrintCategories = model.PrintSettings.PrintResultsSettings.PrintCategories;
            viewModel.Results.PrintDisqualification = model.PrintSettings.PrintResultsSettings.PrintDisqualification;
            viewModel.Results.PrintSplits = model.PrintSettings.PrintResultsSettings.PrintSplits;
            viewModel.Results.PrintSplitPosition = model.PrintSettings.PrintResultsSettings.PrintSplitPosition;
        }

        /// <summary>
        /// The split length and duration checkboxes are on only when the model holds a value.
        /// Otherwise the fields show 50 and 10, which are written back only if the user ticks the
        /// box.
        /// </summary>
        private void MapToOthersTab(Event model, OthersTabViewModel viewModel)
        {
            viewModel.CursorPosition = model.CursortStartPosition;
            viewModel.EditSplitLength = model.OriginalSplitLength > 0;
            viewModel.SplitLength = viewModel.EditSplitLength ? model.OriginalSplitLength : 50;
            viewModel.EditDuration = model.Duration != -1;
            viewModel.Duration = viewModel.EditDuration ? model.Duration : 10;
            viewModel.JackpotEnabled = model.JackpotEnabled;
            // The gap is stored as decimal seconds and shown as a SwimTime; MapFromOthersTab does
            // the reverse.
            viewModel.JackpotGap = SwimTime.FromDecimal(model.JackpotGap);
        }

        /// <summary>
        /// Session, distance and stroke are replaced only when the picked id resolves. An id that
        /// is not found leaves the model's previous value in place instead of setting null.
        /// </summary>
        private void MapFromEventTab(Event model, EventTabViewModel viewModel)
        {
            var session = context.Sessions.TryFind(viewModel.Session.Id);
            if (session != null)
            {
                model.Session = session;
            }
            // Only events that are not heats keep a parent; a heats event always gets null here,
            // whatever was picked.
            model.EventParent = viewModel.EventType != Enums.EventType.Heat && viewModel.EventParent != null ? context.Events.TryFind(viewModel.EventParent.Id) : null;

            var distance = Settings.Distances.TryFind(viewModel.Distance.Id);
            if (distance != null)
            {
                model.Distance = distance;
            }

            var stroke = Settings.Strokes.TryFind(viewModel.Stroke.Id);
            if (stroke != null)
            {
                model.Stroke = stroke;
            }

            model.Gender = (Gender)viewModel.Gender;
            model.ResultsGrouping = (ResultsGroup)viewModel.ResultsGrouping.ResultsGrouping;
            model.Seeding = (Seeding)viewModel.Seeding;
            
            model.Name = viewModel.EventName;
            model.EventNumber = viewModel.EventNumber;
            model.EventType = (EventType)viewModel.EventType;

            // Heat counts apply only to matching seeding: FINA heats only with FINA seeding,
            // final block heats with block seeding or when blocks are ticked. Otherwise they are stored
            // as 0.
            model.FinaHeatsCount = model.Seeding == Seeding.Fina ? viewModel.FinaHeatsCount : 0;
            model.FinalBlockHeatsCount = model.Seeding == Seeding.Blocks || viewModel.BlocksEnabled ? viewModel.FinalBlockHeatsCount : 0;

            var categories = new List<Category>();
            // Keeps only ticked categories whose gender matches the event, or every ticked one for
            // a mixed event. Example: a female event with a ticked male category drops that
            // category when saving.
            var gendorCategories = viewModel.Categories.Where(c => (viewModel.Gender == Enums.Gender.Mix || c.Gender == viewModel.Gender) && c.Checked);
            foreach (var c in gendorCategories)
            {
                var category = context.Categories.TryFind(c.Id);
                if (category != null)
                {
                    categories.Add(category);
                }
            }

            model.Categories = categories.ToArray();
        }

        /// <summary>
        /// Turns disabled reserve fields back into -1, then rebuilds the event limit and the
        /// per-category limits from the tab.
        /// </summary>
        private void MapFromLimitsTab(Event model, LimitsTabViewModel viewModel)
        {
            model.ReservesLimit = viewModel.ReservesLimitEnabled ? viewModel.ReservesLimit : -1;
            model.ReservesPrintLimit = viewModel.ReservesPrintLimitEnabled ? viewModel.ReservesPrintLimit : -1;

            // The limit type id is the enum's integer value, set by GetEventLimitItem.
            var limit = (LimitType)viewModel.EventLimitType.Id;
            var limitValue = decimal.Zero;
            // Which input supplies the value follows the view's visibility flags, not the limit
            // type. The time branch runs last, so it wins if several flags are set, and when none
            // is set the value stays 0.
            if(viewModel.HeatsLimitVisible || viewModel.CompetitorsLimitVisible)
            {
                limitValue = viewModel.NumericLimitValue;
            }

            if (viewModel.TimeLimitVisible)
            {
                limitValue = TimePeriod.ParseExact(viewModel.TimeLimitValue).Time;
            }

            model.EventLimit = new EventLimit(limit, limitValue, false);

            // Clearing first and adding every row again means rows deleted in the view disappear
            // from the model and edited rows replace their old versions.
            model.EventLimits.Clear();
            viewModel.CategoryLimits.ForEach(m => model.EventLimits.Add(MapFromCategoryLimitViewModel(m)));
        }

        private void MapFromPrintTab(Event model, PrintTabViewModel viewModel)
        {
            // The print settings are built new on every save, so only the fields listed here
            // survive; the one-column rule from MapToPrintTab is applied again here.
            var seedingSettings = new EventPrintSeedingSettings
            {
                OneColumn = viewModel.Seeding.OneColumn,
                SeparatePages = viewModel.Seeding.SeparatePages,
                PrintRecords = viewModel.Seeding.PrintRecords,
                PrintBirthYear = viewModel.Seeding.PrintBirthYear,
                PrintEntryTime = viewModel.Seeding.PrintEntryTime,
                PrintCategory = viewModel.Seeding.OneColumn ? viewModel.Seeding.PrintCategory : false,
                PrintClubFullName = viewModel.Seeding.OneColumn ? viewModel.Seeding.PrintClubFullName : false,
                PrintReserves = viewModel.Seeding.PrintReserves,
            };

            var resultsSettings = new EventPrintResultsSettings
            {
                SeparatePages = viewModel.Results.SeparatePages,
                PrintRecords = viewModel.Results.PrintRecords,
                PrintBirthYear = viewModel.Results.PrintBirthYear,
                PrintFinaPoints = viewModel.Results.PrintFinaPoints,
                PrintMastersPoints = viewModel.Results.PrintMastersPoints,
                PrintResultClass = viewModel.Results.PrintResultClass,
                PrintPositionPoints = viewModel.Results.PrintPositionPoints,
                PrintDelay = viewModel.Results.PrintDelay,
                PrintHeat = viewModel.Results.PrintHeat,
                PrintCategories = viewModel.Results.PrintCategories,
                PrintDisqualification = viewModel.Results.PrintDisqualification,
                PrintSplits = viewModel.Results.PrintSplits,
                PrintSplitPosition = viewModel.Results.PrintSplitPosition,
            };

            model.PrintSettings = new EventPrintSettings
            {
                PrintSeedingSettings = seedingSettings,
                PrintResultsSettings = resultsSettings,
            };
        }

        private void MapFromOthersTab(Event model, OthersTabViewModel viewModel)
        {
            model.CursortStartPosition = viewModel.CursorPosition;
            // Unticked split length and duration are stored as -1, the same "not set" value the
            // load side checks for.
            model.SplitLength = viewModel.EditSplitLength ? viewModel.SplitLength : -1;
            model.Duration = viewModel.EditDuration ? viewModel.Duration : -1;
            model.JackpotEnabled = viewModel.JackpotEnabled;
            // Converts the gap to seconds as minutes times 60 plus seconds plus hundredths over
            // 100. Example: 1:05.30 gives 60 + 5 + 0.30 = 65.30. A disabled jackpot stores zero.
            model.JackpotGap = viewModel.JackpotEnabled ? (viewModel.JackpotGap.Minutes * 60.0M + viewModel.JackpotGap.Seconds + viewModel.JackpotGap.Hundreds / 100.0M) : decimal.Zero;
        }

        /// <summary>
        /// Fills one category-limit row or dialog: the four limit choices, every category, and then
        /// either the stored values or defaults when model is null, which is how a new row starts.
        /// </summary>
        private void MapToCategoryLimitViewModel(CategoryLimit model, CategoryLimitViewModel viewModel)
        {
            viewModel.CategoryLimits.Add(GetEventLimitItem(LimitType.NoLimit));
            viewModel.CategoryLimits.Add(GetEventLimitItem(LimitType.TimeLimit));
            viewModel.CategoryLimits.Add(GetEventLimitItem(LimitType.HeatsLimit));
            viewModel.CategoryLimits.Add(GetEventLimitItem(LimitType.CompetitorsLimit));
            context.Categories.ForEach(c => viewModel.Categories.Add(MapCategoryToViewModel(c)));

            // For a new row the first category is preselected, which expects the competition to
            // hold at least one category.
            viewModel.Category = model != null ? MapCategoryToViewModel(model.Category) : viewModel.Categories.First();
            
            if (model != null)
            {
                viewModel.CategoryLimitType = GetEventLimitItem(model.Limit.LimitType);
                viewModel.KeepTogether = model.KeepTogether;
                viewModel.HeatLast = model.HeatLast;
                // Only competitor limits and heat counts are read as whole numbers here.
                viewModel.NumericLimitValue = model.Limit.LimitType is LimitType.CompetitorsLimit or LimitType.HeatsLimit ? (int)model.Limit.LimitValue : 0;
                viewModel.TimeLimitValue = model.Limit.LimitType == LimitType.TimeLimit ? SwimTime.FromDecimal(model.Limit.LimitValue).ToString() : SwimTime.Default.ToString();
            }
            else
            {
                // A new row starts with no limit and a neutral time; the numeric value and flags
                // keep the view model's own initial values.
                viewModel.CategoryLimitType = GetEventLimitItem(LimitType.NoLimit);
                viewModel.TimeLimitValue = SwimTime.Default.ToString();
            }
        }

        /// <summary>
        /// Builds a stored category limit from a row, choosing the value the same way as
        /// MapFromLimitsTab.
        /// </summary>
        private CategoryLimit MapFromCategoryLimitViewModel(CategoryLimitViewModel viewModel)
        {
            // A missing selection or an id that no longer resolves falls back to the competition's
            // first category, so a saved row always names one.
            var category = context.Categories.TryFind(viewModel.Category?.Id ?? context.Categories.First().Id) ?? context.Categories.First();
            
            var limitValue = decimal.Zero;
            if(viewModel.HeatsLimitVisible || viewModel.CompetitorsLimitVisible)
            {
                limitValue = viewModel.NumericLimitValue;
            }

            if (viewModel.TimeLimitVisible)
            {
                limitValue = TimePeriod.ParseExact(viewModel.TimeLimitValue).Time;
            }

            var eventLimit = new EventLimit((LimitType)viewModel.CategoryLimitType.Id, limitValue, false);

            return new CategoryLimit(category, eventLimit) { KeepTogether = viewModel.KeepTogether, HeatLast = viewModel.HeatLast };
        }

        /// <summary>
        /// Creates a new item each time; selections are later compared through MapToEventTab's id
        /// check, not by identity.
        /// </summary>
        private CategoryItemViewModel MapCategoryToViewModel(Category category) => new CategoryItemViewModel(category.Id, category.ShortName, category.Name, (Enums.Gender)category.Gender, category.LimitText, category.Region);

        /// <summary>
        /// Item ids carry the enum's integer value and labels come from its description; the save
        /// side casts the id back to LimitType.
        /// </summary>
        private ListItem<int> GetEventLimitItem(LimitType limit)
        {
            return new ListItem<int>((int)limit, limit.GetDescription());
        }

        /// <summary>
        /// Copies the visibility flags too, because MapFromCategoryLimitViewModel chooses which
        /// value to read from those flags; without them a copied row could save the wrong limit
        /// value.
        /// </summary>
        internal static void Map(CategoryLimitViewModel source, CategoryLimitViewModel target)
        {
            target.Category = source.Category;
            target.CategoryLimitType = source.CategoryLimitType;
            target.CompetitorsLimitVisible = source.CompetitorsLimitVisible;
            target.HeatsLimitVisible = source.HeatsLimitVisible;
            target.KeepTogether = source.KeepTogether;
            target.HeatLast = source.HeatLast;
            target.NumericLimitValue = source.NumericLimitValue;
            target.TimeLimitValue = source.TimeLimitValue;
            target.TimeLimitVisible = source.TimeLimitVisible;
        }
    }
}
