/*
 * Holds the options for printing club points: a page title, whether each club goes on a separate
 * page, flags choosing which figures appear (club name, FINA points, position points, entry count,
 * competitor count, average age), and a checkable list of club entries. The list is shown through
 * a view with no sort or filter, so items appear in insertion order. Setting SelectAll stores the
 * flag and then writes it to every item, so turning it off unticks all items, including ones
 * ticked by hand.
 */
using System.Collections.ObjectModel;
using System.Windows.Data;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    public class ClubPointsViewModel : PrintViewModel
    {
        public ObservableCollection<ClubPointsItemViewModel> ClubPoints { get; } = new ObservableCollection<ClubPointsItemViewModel>();

        public ClubPointsViewModel()
        {
            // The view wraps ClubPoints directly, so items added later show up without rebuilding
            // it.
            ClubPointsSource = new ListCollectionView(ClubPoints);
        }

        public ListCollectionView ClubPointsSource { get; }

        public bool SelectAll
        {
            get => GetValue(() => SelectAll);
            set
            {
                SetValue(() => SelectAll, value);
                SelectAllClubs(value);
            }
        }
        public string PageTitle
        {
            get => GetValue(() => PageTitle);
            set => SetValue(() => PageTitle, value);
        }
        public bool SeparatePages
        {
            get => GetValue(() => SeparatePages);
            set => SetValue(() => SeparatePages, value);
        }
        public bool PrintClubName
        {
            get => GetValue(() => PrintClubName);
            set => SetValue(() => PrintClubName, value);
        }
        public bool PrintFinaPoints
        {
            get => GetValue(() => PrintFinaPoints);
            set => SetValue(() => PrintFinaPoints, value);
        }
        public bool PrintPositionPoints
        {
            get => GetValue(() => PrintPositionPoints);
            set => SetValue(() => PrintPositionPoints, value);
        }
        public bool PrintEntryCount
        {
            get => GetValue(() => PrintEntryCount);
            set => SetValue(() => PrintEntryCount, value);
        }
        public bool PrintCompetitorsCount
        {
            get => GetValue(() => PrintCompetitorsCount);
            set => SetValue(() => PrintCompetitorsCount, value);
        }
        public bool PrintAverageAge
        {
            get => GetValue(() => PrintAverageAge);
            set => SetValue(() => PrintAverageAge, value);
        }

        private void SelectAllClubs(bool isChecked)
        {
            ClubPoints.ForEach(x => x.IsChecked = isChecked);
        }

        /// <summary>
        /// One printable row, identified by Id, with a Gender and Name fixed at construction. Only
        /// IsChecked changes after that.
        /// </summary>
        public class ClubPointsItemViewModel : ListItemBase<ClubPointsItemViewModel>
        {
            private bool isChecked;

            public ClubPointsItemViewModel(long id, Gender gender, string name)
            {
                Id = id;
                Gender = gender;
                Name = name;
            }

            public bool IsChecked
            {
                get => isChecked;
                // PropertyChanged is raised on every assignment, even when the value is unchanged.
                // This way a bound checkbox always reflects what SelectAllClubs wrote.
                set
                {
                    isChecked = value;
                    NotifyPropertyChanged(nameof(IsChecked));
                }
            }
            public long Id { get; }
            public Gender Gender { get; }
            public string Name { get; }

            /// <summary>
            /// Only Id is compared, so Gender and Name play no part in this equality check.
            /// </summary>
            protected override bool Equals(ClubPointsItemViewModel obj)
            {
                return obj.Id == Id;
            }
        }
    }
}
