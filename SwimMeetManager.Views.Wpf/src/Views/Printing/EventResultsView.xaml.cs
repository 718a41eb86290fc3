/*
 * Window that prints event results; the constructor only loads the XAML, and the view model is
 * reached through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for EventResultsView.xaml
    /// </summary>
    public partial class EventResultsView : Window
    {
        /// <summary>
        /// Each access calls the extension anew, since no field stores it.
        /// </summary>
        public EventResultsViewModel ViewModel => this.GetViewModel<EventResultsViewModel>();

        public EventResultsView()
        {
            InitializeComponent();
        }
    }
}
