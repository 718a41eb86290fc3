/*
 * Window that prints clubs; its only code loads the XAML and exposes the matching view model
 * through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for ClubsView.xaml
    /// </summary>
    public partial class ClubsView : Window
    {
        /// <summary>
        /// Each read calls the extension again rather than using a stored reference.
        /// </summary>
        public ClubsViewModel ViewModel => this.GetViewModel<ClubsViewModel>();

        public ClubsView()
        {
            InitializeComponent();
        }
    }
}
