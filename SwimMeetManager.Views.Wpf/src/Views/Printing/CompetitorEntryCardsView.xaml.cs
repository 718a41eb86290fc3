/*
 * Window that prints competitor entry cards; the constructor only loads the XAML, and the view
 * model is exposed through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for CompetitorEntryCardsView.xaml
    /// </summary>
    public partial class CompetitorEntryCardsView : Window
    {
        /// <summary>
        /// Expression-bodied, so every access calls the extension again and nothing is stored on
        /// the window.
        /// </summary>
        public CompetitorEntryCardsViewModel ViewModel => this.GetViewModel<CompetitorEntryCardsViewModel>();

        public CompetitorEntryCardsView()
        {
            InitializeComponent();
        }
    }
}
