/*
 * Window that prints event entry cards; its only code loads the XAML and exposes the matching view
 * model through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for EventEntryCardsView.xaml
    /// </summary>
    public partial class EventEntryCardsView : Window
    {
        /// <summary>
        /// Expression-bodied, so the extension is called again on every read.
        /// </summary>
        public EventEntryCardsViewModel ViewModel => this.GetViewModel<EventEntryCardsViewModel>();

        public EventEntryCardsView()
        {
            InitializeComponent();
        }
    }
}
