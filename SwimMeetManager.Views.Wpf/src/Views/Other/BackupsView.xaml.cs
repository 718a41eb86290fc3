/*
 * Backups window: once InitializeComponent has loaded the markup, the constructor subscribes Close
 * to the view model's RequestClose and passes the view model to RegisterKeyShortcuts.
 */
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using SwimMeetManager.Views.Wpf.Extensions;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Other
{
    public partial class BackupsView : Window
    {
        public BackupsViewModel ViewModel => this.GetViewModel<BackupsViewModel>();

        public BackupsView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
