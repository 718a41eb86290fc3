/*
 * Code-behind for the club points window. It loads the XAML, then hooks the view model's
 * RequestClose to Close and registers key shortcuts.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for ClubPointsView.xaml
    /// </summary>
    public partial class ClubPointsView : Window
    {
        /// <summary>
        /// Re-evaluated on each read; the constructor reads it twice, once per hookup.
        /// </summary>
        public ClubPointsViewModel ViewModel => this.GetViewModel<ClubPointsViewModel>();

        public ClubPointsView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
