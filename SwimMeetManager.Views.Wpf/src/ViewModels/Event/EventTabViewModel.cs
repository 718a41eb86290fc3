/*
 * Backs the event edit tab. It holds lookup collections filled from outside, the current
 * selections, and two filtered views over events and categories. The gender, stroke, distance,
 * event type and auto-name setters rebuild EventName while auto naming is on. The gender setter
 * also reapplies both filters, so the lists show only items of that gender, or everything for Mix.
 * The event type setter shows the parent-event picker and revalidates EventParent, which is
 * required for every type except Heat. The seeding setter toggles which heat-count field is
 * visible.
 */
using SwimMeetManager.Views.Wpf.Enums;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Data;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels.Event
{
    public class EventTabViewModel : PropertyChangedNotification
    {
        public ObservableCollection<SessionsItemViewModel> Sessions { get; } = new ObservableCollection<SessionsItemViewModel>();

        public ObservableCollection<ListItem<long>> Strokes { get; } = new ObservableCollection<ListItem<long>>();

        public ObservableCollection<DistanceListItem> Distances { get; } = new ObservableCollection<DistanceListItem>();

        public ObservableCollection<EventParentItemViewModel> Events { get; } = new ObservableCollection<EventParentItemViewModel>();

        public ObservableCollection<ResultsGroupingItemViewModel> ResultsGroupings { get; } = new ObservableCollection<ResultsGroupingItemViewModel>();

        public ObservableCollection<CategoryItemViewModel> Categories { get; } = new ObservableCollection<CategoryItemViewModel>();

        public Gender GenderMale { get; } = Gender.Male;

        /// <summary>
        /// Each gender and round suffix starts with a space because GetEventName appends it
        /// directly after the stroke title.
        /// </summary>
        public string GenderMaleName { get; } = " Muži";

        public Gender GenderFemale { get; } = Gender.Female;

        public string GenderFemaleName { get; } = " Ženy";

        public Gender GenderMix { get; } = Gender.Mix;

        public string GenderMixName { get; } = " Mix";

        public string SemifinalName { get; } = " Semifinále";

        public string FinalName { get; } = " Finále";

        public EventTabViewModel()
        {
            // The views wrap the collections, so filtering and grouping never change Events or
            // Categories themselves. The group property is given by name and must match
            // EventParentItemViewModel.SessionName.
            EventsSource = new ListCollectionView(Events);
            EventsSource.Filter = FilterEvents;
            EventsSource.GroupDescriptions.Add(new PropertyGroupDescription("SessionName"));

            CategoriesSource = new ListCollectionView(Categories);
            CategoriesSource.Filter = FilterCategories;

            // Toggles the highlighted category's Checked flag and does nothing when no category is
            // selected.
            CheckCategoryCommand = new RelayCommand(s =>
            {
                if (SelectedCategory != null)
                    SelectedCategory.Checked = !SelectedCategory.Checked;
            });
        }

        public RelayCommand CheckCategoryCommand { get; }

        public ListCollectionView EventsSource { get; }

        public ListCollectionView CategoriesSource { get; }

        public int EventNumber
        {
            get => GetValue(() => EventNumber );
            set => SetValue(() => EventNumber, value);
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public string EventName
        {
            get => GetValue(() => EventName );
            set => SetValue(() => EventName, value);
        }

        public bool AutoEventName
        {
            get => GetValue(() => AutoEventName);
            set
            {
                SetValue(() => AutoEventName, value);
                // Rebuilding here means that switching auto naming on replaces the current name at
                // once, provided distance and stroke are already chosen.
                SetEventName();
            }
        }

        public SessionsItemViewModel Session
        {
            get => GetValue(() => Session );
            set => SetValue(() => Session, value);
        }

        public Gender Gender
        {
            get => GetValue(() => Gender );
            set 
            {
                SetValue(() => Gender, value);
                SetEventName();
                // Assigning Filter again makes each view re-run its predicate, which reads the new
                // Gender. Without this, the lists would keep showing the previous gender's items.
                EventsSource.Filter = FilterEvents;
                CategoriesSource.Filter = FilterCategories;
            }
        }

        public ListItem<long> Stroke
        {
            get => GetValue(() => Stroke );
            set 
            { 
                SetValue(() => Stroke, value);
                SetEventName();
            }
        }

        public DistanceListItem Distance
        {
            get => GetValue(() => Distance );
            set 
            {
                SetValue(() => Distance, value);
                SetEventName();
            }
        }

        public SeedingType Seeding
        {
            get => GetValue(() => Seeding);
            set
            {
                SetValue(() => Seeding, value);
                // Only the Fina and Blocks seeding types show a count field, and any other type
                // hides both.
                FinaHeatsCountVisible = Seeding == SeedingType.Fina;
                BlocksCountVisible = Seeding == SeedingType.Blocks;
            }
        }

        public int FinaHeatsCount
        {
            get => GetValue(() => FinaHeatsCount );
            set => SetValue(() => FinaHeatsCount, value);
        }

        public bool BlocksEnabled
        {
            get => GetValue(() => BlocksEnabled);
            set => SetValue(() => BlocksEnabled, value);
        }

        public int FinalBlockHeatsCount
        {
            get => GetValue(() => FinalBlockHeatsCount);
            set => SetValue(() => FinalBlockHeatsCount, value);
        }

        public EventType EventType
        {
            get => GetValue(() => EventType );
            set
            {
                SetValue(() => EventType, value);
                // Semifinals, finals and any other non-heat type get a visible parent-event
                // picker, because they must follow an earlier event.
                EventsVisible = EventType != EventType.Heat;
                SetEventName();
                // EventParent is revalidated because its validity depends on EventType. Without
                // this call, a stale error or a missing error would remain until EventParent
                // itself changed.
                OnValidate(nameof(EventParent));
            }
        }

        [CustomValidation(typeof(EventTabViewModel), nameof(ValidateEventParent), ErrorMessage = "Pole je povinné")]
        public EventParentItemViewModel EventParent
        {
            get => GetValue(() => EventParent );
            set => SetValue(() => EventParent, value);
        }

        public ResultsGroupingItemViewModel ResultsGrouping
        {
            get => GetValue(() => ResultsGrouping );
            set => SetValue(() => ResultsGrouping, value);
        }

        public bool EventsVisible
        {
            get => GetValue(() => EventsVisible );
            set => SetValue(() => EventsVisible, value);
        }

        public bool FinaHeatsCountVisible
        {
            get => GetValue(() => FinaHeatsCountVisible );
            set => SetValue(() => FinaHeatsCountVisible, value);
        }

        public bool BlocksCountVisible
        {
            get => GetValue(() => BlocksCountVisible );
            set => SetValue(() => BlocksCountVisible, value);
        }

        public CategoryItemViewModel SelectedCategory
        {
            get => GetValue(() => SelectedCategory );
            set => SetValue(() => SelectedCategory, value);
        }

        public bool CheckAllCategories
        {
            get => GetValue(() => CheckAllCategories );
            set
            {
                SetValue(() => CheckAllCategories, value);
                // Sets every category to the new value, so clearing this box unchecks all
                // categories, including ones hidden by the gender filter.
                Categories.ForEach(c => c.Checked = value);
            }
        }

        private void SetEventName()
        {
            // A manually typed name is left untouched unless auto naming is on and both distance
            // and stroke are selected.
            if (AutoEventName && Distance != null && Stroke != null)
            {
                EventName = GetEventName();
            }
        }

        private string GetEventName()
        {
            var eventName = "";
            if (Distance != null && Stroke != null)
            {
                // For example, titles "100" and "Free" with Female and Final give "100 Free Ženy
                // Finále". If either selection is missing, the result stays empty.
                eventName = Distance.Title + " " + Stroke.Title + GetGenderName(Gender) + GetTypeName(EventType);
            }
            return eventName;
        }

        private string GetGenderName(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male: return GenderMaleName;
                case Gender.Female: return GenderFemaleName;
                // Any gender other than Male or Female gets the Mix suffix.
                default: return GenderMixName;
            }
        }

        private string GetTypeName(EventType type)
        {
            switch (type)
            {
                case EventType.Semifinal: return SemifinalName;
                case EventType.Final: return FinalName;
                // Heat, and any type other than Semifinal or Final, adds no suffix.
                default: return string.Empty;
            }
        }

        private bool FilterEvents(object item)
        {
            var parentEvent = (EventParentItemViewModel)item;
            // The cast assumes the view holds only EventParentItemViewModel items, which holds
            // because it wraps Events. Mix lets every event through.
            return Gender == Gender.Mix ? true : parentEvent.Gender == Gender;
        }

        private bool FilterCategories(object item)
        {
            var category = (CategoryItemViewModel)item;
            return Gender == Gender.Mix ? true : category.Gender == Gender;
        }

        /// <summary>
        /// Uses an ordinal, case-sensitive comparison against the name auto naming would build now.
        /// When distance or stroke is missing, only an empty or null name matches.
        /// </summary>
        public bool IsAutoEventName(string eventName)
        {
            var autoEventName = GetEventName();
            return string.Equals(eventName, autoEventName);
        }

        /// <summary>
        /// Called through the CustomValidation attribute, where ObjectInstance is the tab being
        /// validated. A null parent is accepted only when the event type is Heat.
        /// </summary>
        public static ValidationResult ValidateEventParent(EventParentItemViewModel eventParent, ValidationContext context)
        {
            var eventTab = (EventTabViewModel)context.ObjectInstance;
            if (eventTab.EventType != EventType.Heat && eventParent == null)
                return new ValidationResult("Pole je povinné");
            return ValidationResult.Success;
        }
    }
}
