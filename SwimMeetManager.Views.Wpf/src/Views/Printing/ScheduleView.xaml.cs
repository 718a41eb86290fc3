/*
 * Printing window for ScheduleViewModel with no constructor logic beyond InitializeComponent; the
 * ViewModel property resolves the view model anew on each access.
 */
using System.Windows;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using SwimMeetManager.Views.Wpf.Extensions;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for ScheduleView.xaml
    /// </summary>
    public partial class ScheduleView : Window
    {
        public ScheduleViewModel ViewModel => this.GetViewModel<ScheduleViewModel>();

        public ScheduleView()
        {
            InitializeComponent();
        }
    }
}
