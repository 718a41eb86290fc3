/*
 * Window that prints individual points; its code-behind only loads the XAML and exposes the
 * matching view model through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for IndividualPointsView.xaml
    /// </summary>
    public partial class IndividualPointsView : Window
    {
        /// <summary>
        /// Each read calls the extension again instead of using a stored reference.
        /// </summary>
        public IndividualPointsViewModel ViewModel => this.GetViewModel<IndividualPointsViewModel>();

        public IndividualPointsView()
        {
            InitializeComponent();
        }
    }
}
