/*
 * Window that prints club points; its code-behind only loads the XAML and exposes the matching
 * view model through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for ClubPointsView.xaml
    /// </summary>
    public partial class ClubPointsView : Window
    {
        /// <summary>
        /// Each access calls the extension again, since the property has no backing field.
        /// </summary>
        public ClubPointsViewModel ViewModel => this.GetViewModel<ClubPointsViewModel>();

        public ClubPointsView()
        {
            InitializeComponent();
        }
    }
}
