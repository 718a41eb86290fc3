/*
 * Printing window whose code-behind only loads its markup; PlacedSummaryViewModel is exposed
 * through a property that calls GetViewModel on every read.
 */
using System.Windows;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using SwimMeetManager.Views.Wpf.Extensions;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for PlacedSummaryView.xaml
    /// </summary>
    public partial class PlacedSummaryView : Window
    {
        public PlacedSummaryViewModel ViewModel => this.GetViewModel<PlacedSummaryViewModel>();

        public PlacedSummaryView()
        {
            InitializeComponent();
        }
    }
}
