/*
 * Window for a sub position that loads its XAML, then subscribes to its view model's close request
 * and registers that view model's keyboard shortcuts.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for SubPositionView.xaml
    /// </summary>
    public partial class SubPositionView : Window
    {
        public SubPositionViewModel ViewModel => this.GetViewModel<SubPositionViewModel>();

        public SubPositionView()
        {
            InitializeComponent();

            // Raising RequestClose in the view model closes this window; Close must fit the
            // event's delegate type.
            ViewModel.RequestClose += Close;

            // Runs after the XAML has loaded and the close handler is attached, handing the view
            // model to the shortcut extension.
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
