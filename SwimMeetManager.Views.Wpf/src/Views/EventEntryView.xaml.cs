/*
 * Code-behind for the event entry window. After the XAML loads, the view model's close request
 * closes the window and its key shortcuts are registered.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for EventEntryView.xaml
    /// </summary>
    public partial class EventEntryView : Window
    {
        /// <summary>
        /// Looked up through the extension method on each access, not cached.
        /// </summary>
        public EventEntryViewModel ViewModel => this.GetViewModel<EventEntryViewModel>();

        public EventEntryView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
