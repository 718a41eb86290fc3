/*
 * Holds the club list and region list used when printing accreditation cards, and turns the
 * "select all" and region choices into ticks on the individual club items. Each setter stores its
 * value first and then pushes it to the items in Clubs. Clubs is wrapped once in a sorted view for
 * display.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    public class AccreditationCardViewModel : PrintViewModel
    {
        public ObservableCollection<ClubItemViewModel> Clubs { get; } = new ObservableCollection<ClubItemViewModel>();
        public ObservableCollection<string> Regions { get; } = new ObservableCollection<string>();

        public AccreditationCardViewModel()
        {
            // The view wraps Clubs itself, so clubs added later appear in it too. They are sorted
            // by ShortName, and null items or names sort first.
            ClubsSource = new ListCollectionView(Clubs)
            {
                CustomSort = Comparer<ClubItemViewModel>.Create((x, y) => string.Compare(x?.ShortName, y?.ShortName))
            };
        }

        public ListCollectionView ClubsSource { get; }

        public bool SelectAll
        {
            get => GetValue(() => SelectAll);
            set
            {
                SetValue(() => SelectAll, value);
                SelectAllClubs(value);
            }
        }
        public string SelectedRegion
        {
            get => GetValue(() => SelectedRegion);
            set
            {
                SetValue(() => SelectedRegion, value);
                // CheckRegion is only ever called with true here. Picking a region adds ticks, and
                // clubs ticked earlier from another region stay ticked.
                CheckRegion(true, value);
            }
        }

        private void SelectAllClubs(bool isChecked)
        {
            Clubs.ForEach(x => x.IsChecked = isChecked);
        }
        private void CheckRegion(bool isChecked, string region)
        {
            // A null or empty region, such as a cleared selection, leaves every tick as it is.
            if(string.IsNullOrEmpty(region))
                return; 

            foreach (var club in Clubs.Where(x => string.Equals(x.Region, region)))
            {
                club.IsChecked = isChecked;
            }
        }
    }
}
