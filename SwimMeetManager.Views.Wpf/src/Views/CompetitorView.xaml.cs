/*
 * Code-behind for the competitor window. After InitializeComponent, it routes the view model's
 * close request to Close and registers key shortcuts against it.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for CompetitorView.xaml
    /// </summary>
    public partial class CompetitorView : Window
    {
        public CompetitorViewModel ViewModel => this.GetViewModel<CompetitorViewModel>();

        public CompetitorView()
        {
            InitializeComponent();
            // Raising RequestClose in the view model closes this window.
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
