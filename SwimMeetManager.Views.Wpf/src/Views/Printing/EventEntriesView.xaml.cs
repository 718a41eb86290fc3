/*
 * Window that prints event entries; the constructor only loads the XAML, and the view model is
 * read through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for EventEntriesView.xaml
    /// </summary>
    public partial class EventEntriesView : Window
    {
        /// <summary>
        /// Each read runs the extension again rather than returning a cached value.
        /// </summary>
        public EventEntriesViewModel ViewModel => this.GetViewModel<EventEntriesViewModel>();

        public EventEntriesView()
        {
            InitializeComponent();
        }
    }
}
