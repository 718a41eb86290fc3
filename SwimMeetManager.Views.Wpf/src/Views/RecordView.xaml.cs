/*
 * Code-behind for the single record window. It hooks the view model's close request to Close and
 * registers key shortcuts after InitializeComponent.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for RecordView.xaml
    /// </summary>
    public partial class RecordView : Window
    {
        public RecordViewModel ViewModel => this.GetViewModel<RecordViewModel>();

        public RecordView()
        {
            InitializeComponent();
            // Lets the view model close this window without holding a reference to it.
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
