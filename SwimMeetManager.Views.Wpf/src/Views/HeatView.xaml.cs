/*
 * Code-behind for the heat window. After InitializeComponent, the view model's RequestClose event
 * is bound to Close and its key shortcuts are registered.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for HeatView.xaml
    /// </summary>
    public partial class HeatView : Window
    {
        public HeatViewModel ViewModel => this.GetViewModel<HeatViewModel>();

        public HeatView()
        {
            InitializeComponent();
            // Raising RequestClose in the view model closes this window.
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
