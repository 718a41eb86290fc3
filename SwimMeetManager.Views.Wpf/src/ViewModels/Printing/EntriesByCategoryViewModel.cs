using System.Collections.ObjectModel;
using CategoryItem = SwimMeetManager.Views.Wpf.ViewModels.ClubPointsViewModel.CategoryItem;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// Event entries printed per category; with no category checked, all categories are printed.
    /// </summary>
    public class EntriesByCategoryViewModel : EventEntriesViewModel
    {
        public ObservableCollection<CategoryItem> Categories { get; } = new ObservableCollection<CategoryItem>();
    }
}
