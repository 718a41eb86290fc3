/*
 * Code-behind for the club window. It wires the view model's RequestClose event to Close and
 * registers key shortcuts after InitializeComponent.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for ClubView.xaml
    /// </summary>
    public partial class ClubView : Window
    {
        public ClubViewModel ViewModel => this.GetViewModel<ClubViewModel>();

        public ClubView()
        {
            InitializeComponent();
            // Raising RequestClose in the view model closes this window.
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
