/*
 * Code-behind for the event window, using the view model from the Event namespace. It wires
 * RequestClose to Close and registers key shortcuts.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Event;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for EventView.xaml
    /// </summary>
    public partial class EventView : Window
    {
        public EventViewModel ViewModel => this.GetViewModel<EventViewModel>();

        public EventView()
        {
            InitializeComponent();
            // Lets the view model close this window without holding a reference to it.
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
