/*
 * Code-behind for the disqualifications window, binding closing and keyboard shortcuts to its view
 * model.
 */
using System.Windows;
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using SwimMeetManager.Views.Wpf.Extensions;

namespace SwimMeetManager.Views.Wpf.Views.Other
{
    public partial class DisqualificationsView : Window
    {
        public DisqualificationsViewModel ViewModel => this.GetViewModel<DisqualificationsViewModel>();

        public DisqualificationsView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
            // ViewModel is looked up again here, since the property calls GetViewModel on every
            // read.
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
