/*
 * Backs a form that defines a club points evaluation. The form holds a name, a gender, a points
 * type, limits on competitors and clubs, and checkable lists of categories and events. Categories
 * are shown through a filtered view that hides those whose gender does not fit the chosen Gender.
 * Events are shown through a view grouped by session name. Changing Gender refreshes the category
 * view, and that refresh runs FilterCategories, which also unchecks every category it hides. The
 * two commands toggle the check mark of whichever item is currently selected.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Data;
using System.Windows.Input;
using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels
{
    public class ClubPointsViewModel : ViewModelBase
    {
        public ObservableCollection<CategoryItem> Categories { get; } = new ObservableCollection<CategoryItem>();
        public ObservableCollection<EventItem> Events { get; } = new ObservableCollection<EventItem>();
        public ICommand CheckCategoryCommand { get; }
        public ICommand CheckEventCommand { get; }

        public ClubPointsViewModel()
        {
            // The filter is attached once here and is only re-evaluated when the view is
            // refreshed, which the Gender setter does.
            CategoriesSource = new ListCollectionView(Categories);
            CategoriesSource.Filter = FilterCategories;

            EventsSource = new ListCollectionView(Events);
            // Grouping by SessionName puts the events under one group per session in the bound
            // view; events are grouped only, never filtered.
            EventsSource.GroupDescriptions.Add(new PropertyGroupDescription(nameof(EventItem.SessionName)));

            // CanExecute requires a selection, so the toggle never runs while SelectedCategory is
            // null.
            CheckCategoryCommand = new RelayCommand(
                o => { SelectedCategory.IsChecked = !SelectedCategory.IsChecked; },
                o => SelectedCategory != null);

            CheckEventCommand = new RelayCommand(
                o => { SelectedEvent.IsChecked = !SelectedEvent.IsChecked; },
                o => SelectedEvent != null);
        }

        public ListCollectionView EventsSource { get; }
        public ListCollectionView CategoriesSource { get; }

        public EventItem SelectedEvent
        {
            get => GetValue(() => SelectedEvent);
            set => SetValue(() => SelectedEvent, value);
        }

        public CategoryItem SelectedCategory
        {
            get => GetValue(() => SelectedCategory);
            set => SetValue(() => SelectedCategory, value);
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public string Name
        {
            get => GetValue(() => Name);
            set => SetValue(() => Name, value);
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public Gender Gender
        {
            get => GetValue(() => Gender);
            set
            {
                SetValue(() => Gender, value);
                // Refresh must follow SetValue so that FilterCategories reads the new Gender. As a
                // side effect, categories hidden by the new gender lose their check mark.
                CategoriesSource.Refresh();
            }
        }

        public bool AllEvents
        {
            get => GetValue(() => AllEvents);
            set => SetValue(() => AllEvents, value);
        }

        public PointsTypeEnum PointsType
        {
            get => GetValue(() => PointsType);
            set => SetValue(() => PointsType, value);
        }

        public CompetitorsLimitType CompetitorsLimit
        {
            get => GetValue(() => CompetitorsLimit);
            set => SetValue(() => CompetitorsLimit, value);
        }

        public ClubsLimitType ClubsLimit
        {
            get => GetValue(() => ClubsLimit);
            set => SetValue(() => ClubsLimit, value);
        }

        public int CompetitorsLimitValue
        {
            get => GetValue(() => CompetitorsLimitValue);
            set => SetValue(() => CompetitorsLimitValue, value);
        }

        public int ClubsLimitValue
        {
            get => GetValue(() => ClubsLimitValue);
            set => SetValue(() => ClubsLimitValue, value);
        }

        public enum PointsTypeEnum
        {
            Fina = 10,
            Position = 20
        }

        public enum CompetitorsLimitType
        {
            All = 10,
            Best = 20
        }

        public enum ClubsLimitType
        {
            All = 10,
            Best = 20
        }

        private bool FilterCategories(object item)
        {
            if (item is CategoryItem category)
            {
                // A category passes when either gender is Mix or the two genders match. With
                // Gender set to a single gender, Mix categories and categories of that gender stay
                // and the rest are hidden. With Gender set to Mix, every category stays.
                if (category.Gender == Gender.Mix || category.Gender == Gender || Gender == Gender.Mix)
                {
                    return true;
                }
                // Unchecking here means a category that drops out of the view does not stay
                // checked while hidden.
                category.IsChecked = false;
            }
            // Items that are not a CategoryItem are hidden as well.
            return false;

        }

        /// <summary>
        /// Event row with a check mark; hash and equality both depend only on Id.
        /// </summary>
        public class EventItem : ListItemBase<EventItem>
        {
            private bool _isChecked;

            public EventItem(long id, int eventNumber, string eventName, string sessionName, Gender gender)
            {
                Id = id;
                EventNumber = eventNumber;
                EventName = eventName;
                SessionName = sessionName;
                Gender = gender;
            }

            public long Id { get; }

            public int EventNumber { get; }

            public string EventName { get; }

            public string SessionName { get; }

            public Gender Gender { get; }

            public bool IsChecked
            {
                get => _isChecked;
                set
                {
                    // Notification is raised only on a real change, so assigning the current value
                    // is silent.
                    if (value != _isChecked)
                    {
                        _isChecked = value;
                        NotifyPropertyChanged(nameof(IsChecked));
                    }
                }
            }

            public override string ToString()
            {
                // Displays as number and name; event 5 named Freestyle shows as "5) Freestyle".
                return $"{EventNumber}) {EventName}";
            }

            public override int GetHashCode()
            {
                return (int)Id;
            }

            protected override bool Equals(EventItem obj)
            {
                return Id == obj.Id;
            }
        }

        /// <summary>
        /// Category row; its Gender is what FilterCategories compares against the view model's
        /// Gender.
        /// </summary>
        public class CategoryItem : ListItemBase<CategoryItem>
        {
            private bool _isChecked;

            public CategoryItem(long id, string shortName, string name, Gender gender)
            {
                Id = id;
                ShortName = shortName;
                Name = name;
                Gender = gender;
            }

            public long Id { get; }

            public string ShortName { get; }

            public string Name { get; }

            public Gender Gender { get; }

            public bool IsChecked
            {
                get => _isChecked;
                set
                {
                    if (value != _isChecked)
                    {
                        _isChecked = value;
                        NotifyPropertyChanged(nameof(IsChecked));
                    }
                }
            }

            public override int GetHashCode()
            {
                return (int)Id;
            }

            protected override bool Equals(CategoryItem obj)
            {
                return Id == obj.Id;
            }
        }
    }
}
