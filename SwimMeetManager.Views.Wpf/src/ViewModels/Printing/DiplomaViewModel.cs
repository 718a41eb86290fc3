using System.Collections.ObjectModel;
using SwimMeetManager.Views.Wpf.Enums;
using CategoryItem = SwimMeetManager.Views.Wpf.ViewModels.ClubPointsViewModel.CategoryItem;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// Diplomas of an event for the first DiplomaCount places: per checked birth year when the
    /// birth years are shown, else per checked category when the categories are shown, else
    /// overall.
    /// </summary>
    public class DiplomaViewModel : PrintViewModel
    {
        public ObservableCollection<BirthYearItem> BirthYears { get; } = new ObservableCollection<BirthYearItem>();

        public ObservableCollection<CategoryItem> Categories { get; } = new ObservableCollection<CategoryItem>();

        public int DiplomaCount
        {
            get => GetValue(() => DiplomaCount);
            set => SetValue(() => DiplomaCount, value);
        }

        public Gender Gender
        {
            get => GetValue(() => Gender);
            set => SetValue(() => Gender, value);
        }

        public bool BirthYearsVisible
        {
            get => GetValue(() => BirthYearsVisible);
            set => SetValue(() => BirthYearsVisible, value);
        }

        public bool CategoriesVisible
        {
            get => GetValue(() => CategoriesVisible);
            set => SetValue(() => CategoriesVisible, value);
        }

        public class BirthYearItem : ListItemBase<BirthYearItem>
        {
            private bool isChecked;

            public BirthYearItem(int id)
            {
                Id = id;
            }

            /// <summary>
            /// The birth year itself.
            /// </summary>
            public int Id { get; }

            public bool IsChecked
            {
                get => isChecked;
                set
                {
                    isChecked = value;
                    NotifyPropertyChanged(nameof(IsChecked));
                }
            }
        }
    }
}
