/*
 * Code-behind for the relay window. It loads the XAML, subscribes Close to the view model's
 * RequestClose event and registers key shortcuts.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for RelayView.xaml
    /// </summary>
    public partial class RelayView : Window
    {
        public RelayViewModel ViewModel => this.GetViewModel<RelayViewModel>();

        public RelayView()
        {
            // Runs first, so the XAML is loaded before the view model is read.
            InitializeComponent();
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
