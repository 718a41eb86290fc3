/*
 * Window that prints disqualifications; its code-behind only loads the XAML and exposes the
 * matching view model through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for DisqualificationsView.xaml
    /// </summary>
    public partial class DisqualificationsView : Window
    {
        /// <summary>
        /// Each access calls the extension again; the window itself keeps no reference.
        /// </summary>
        public DisqualificationsViewModel ViewModel => this.GetViewModel<DisqualificationsViewModel>();

        public DisqualificationsView()
        {
            InitializeComponent();
        }
    }
}
