/*
 * Code-behind for the records window. After the XAML loads, RequestClose on the view model closes
 * the window and its key shortcuts are registered.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for RecordsView.xaml
    /// </summary>
    public partial class RecordsView : Window
    {
        public RecordsViewModel ViewModel => this.GetViewModel<RecordsViewModel>();

        public RecordsView()
        {
            InitializeComponent();
            // Raising RequestClose in the view model closes this window.
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
