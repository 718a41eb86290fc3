/*
 * Window that prints individual points diplomas; the constructor only loads the XAML markup, and
 * the matching view model is exposed through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for IndividualPointsDiplomaView.xaml
    /// </summary>
    public partial class IndividualPointsDiplomaView : Window
    {
        /// <summary>
        /// Expression-bodied, so each read calls the extension again and nothing is stored on the
        /// window.
        /// </summary>
        public IndividualPointsDiplomaViewModel ViewModel => this.GetViewModel<IndividualPointsDiplomaViewModel>();

        public IndividualPointsDiplomaView()
        {
            InitializeComponent();
        }
    }
}
