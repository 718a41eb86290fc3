/*
 * Code-behind for the individual points window. It loads the XAML, routes the view model's close
 * request to Close, and registers the view model's key shortcuts.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for IndividualPointsView.xaml
    /// </summary>
    public partial class IndividualPointsView : Window
    {
        /// <summary>
        /// Expression-bodied, so each read repeats the lookup.
        /// </summary>
        public IndividualPointsViewModel ViewModel => this.GetViewModel<IndividualPointsViewModel>();

        public IndividualPointsView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
