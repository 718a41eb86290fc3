/*
 * Printing window for RefereesViewModel; the constructor loads the markup and subscribes to no
 * view model events, so nothing here closes the window.
 */
using System.Windows;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using SwimMeetManager.Views.Wpf.Extensions;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for RefereesView.xaml
    /// </summary>
    public partial class RefereesView : Window
    {
        public RefereesViewModel ViewModel => this.GetViewModel<RefereesViewModel>();

        public RefereesView()
        {
            InitializeComponent();
        }
    }
}
