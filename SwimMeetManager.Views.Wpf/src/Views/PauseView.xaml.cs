/*
 * Code-behind for the pause window. Once the XAML loads, it connects the view model's RequestClose
 * to Close and registers key shortcuts.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for PauseView.xaml
    /// </summary>
    public partial class PauseView : Window
    {
        public PauseViewModel ViewModel => this.GetViewModel<PauseViewModel>();

        public PauseView()
        {
            InitializeComponent();
            // Raising RequestClose in the view model closes this window.
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
