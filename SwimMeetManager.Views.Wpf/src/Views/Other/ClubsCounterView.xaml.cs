/*
 * Window for ClubsCounterViewModel whose view model can close it and whose key shortcuts are
 * registered at construction.
 */
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using SwimMeetManager.Views.Wpf.Extensions;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Other
{
    public partial class ClubsCounterView : Window
    {
        /// <summary>
        /// Resolved through GetViewModel on every access rather than cached in a field.
        /// </summary>
        public ClubsCounterViewModel ViewModel => this.GetViewModel<ClubsCounterViewModel>();

        public ClubsCounterView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
