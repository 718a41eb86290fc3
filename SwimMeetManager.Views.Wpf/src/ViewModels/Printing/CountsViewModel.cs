/*
 * Print options for entry counts: a title, club fee and page-break flags, and a list of categories
 * of the type used for club points, each with its own IsChecked. Setting SelectAll pushes its
 * value to every category in Categories; checking categories singly leaves SelectAll unchanged.
 */
using System.Collections.ObjectModel;
using SwimMeetManager.Core.Extensions;
using CategoryItem = SwimMeetManager.Views.Wpf.ViewModels.ClubPointsViewModel.CategoryItem;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// Entry counts of the checked categories, optionally with the fee of each club.
    /// </summary>
    public class CountsViewModel : PrintViewModel
    {
        public ObservableCollection<CategoryItem> Categories { get; } = new ObservableCollection<CategoryItem>();

        public bool SelectAll
        {
            get => GetValue(() => SelectAll);
            set
            {
                SetValue(() => SelectAll, value);
                // Only categories already in the list are changed; ones added later keep their own
                // state.
                Categories.ForEach(x => x.IsChecked = value);
            }
        }

        public string Title
        {
            get => GetValue(() => Title);
            set => SetValue(() => Title, value);
        }

        public bool PrintClubFee
        {
            get => GetValue(() => PrintClubFee);
            set => SetValue(() => PrintClubFee, value);
        }

        public bool SeparatePages
        {
            get => GetValue(() => SeparatePages);
            set => SetValue(() => SeparatePages, value);
        }
    }
}
