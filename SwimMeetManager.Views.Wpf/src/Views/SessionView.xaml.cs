/*
 * Window for a session that loads its XAML, then lets its view model close it and registers the
 * view model's keyboard shortcuts.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for SessionView.xaml
    /// </summary>
    public partial class SessionView : Window
    {
        public SessionViewModel ViewModel => this.GetViewModel<SessionViewModel>();

        public SessionView()
        {
            InitializeComponent();

            // Raising RequestClose in the view model closes this window; nothing shown here ever
            // detaches the handler.
            ViewModel.RequestClose += Close;

            // Runs after InitializeComponent, so the window's loaded content exists when the view
            // model is handed to the shortcut extension.
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
