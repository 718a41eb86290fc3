/*
 * Window that prints participant letters; the constructor only loads the XAML, and the matching
 * view model is read through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for ParticipantLettersView.xaml
    /// </summary>
    public partial class ParticipantLettersView : Window
    {
        /// <summary>
        /// Expression-bodied, so each read calls the extension again rather than returning a cached
        /// value.
        /// </summary>
        public ParticipantLettersViewModel ViewModel => this.GetViewModel<ParticipantLettersViewModel>();

        public ParticipantLettersView()
        {
            InitializeComponent();
        }
    }
}
