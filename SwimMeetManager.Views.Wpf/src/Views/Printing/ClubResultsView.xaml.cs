/*
 * Window that prints club results; the constructor only loads the XAML, and the view model is read
 * through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for ClubResultsView.xaml
    /// </summary>
    public partial class ClubResultsView : Window
    {
        /// <summary>
        /// Each read calls the extension again; no reference is kept in the window.
        /// </summary>
        public ClubResultsViewModel ViewModel => this.GetViewModel<ClubResultsViewModel>();

        public ClubResultsView()
        {
            InitializeComponent();
        }
    }
}
