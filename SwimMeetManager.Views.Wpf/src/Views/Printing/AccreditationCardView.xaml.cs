/*
 * Window that prints accreditation cards; the constructor only loads the XAML, and callers get the
 * view model through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for AccreditationCardView.xaml
    /// </summary>
    public partial class AccreditationCardView : Window
    {
        /// <summary>
        /// Expression-bodied, so every read runs the extension lookup again instead of reading a
        /// stored field.
        /// </summary>
        public AccreditationCardViewModel ViewModel => this.GetViewModel<AccreditationCardViewModel>();

        public AccreditationCardView()
        {
            InitializeComponent();
        }
    }
}
