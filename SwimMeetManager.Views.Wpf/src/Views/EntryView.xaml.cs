/*
 * Code-behind for the entry window. It loads the XAML, connects the view model's RequestClose
 * event to Close, then registers key shortcuts.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for EntryView.xaml
    /// </summary>
    public partial class EntryView : Window
    {
        public EntryViewModel ViewModel => this.GetViewModel<EntryViewModel>();

        public EntryView()
        {
            // Runs first, so the XAML is loaded before the view model is read.
            InitializeComponent();
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
