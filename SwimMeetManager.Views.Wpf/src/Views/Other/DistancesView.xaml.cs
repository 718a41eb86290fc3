/*
 * Distances window: its view model can close it through RequestClose, and is passed with the
 * window to RegisterKeyShortcuts.
 */
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using SwimMeetManager.Views.Wpf.Extensions;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Other
{
    public partial class DistancesView : Window
    {
        public DistancesViewModel ViewModel => this.GetViewModel<DistancesViewModel>();

        public DistancesView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
