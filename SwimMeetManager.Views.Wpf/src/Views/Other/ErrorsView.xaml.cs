/*
 * Errors window whose constructor only loads its markup; no RequestClose handler or key shortcuts
 * are attached to ErrorsViewModel.
 */
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using SwimMeetManager.Views.Wpf.Extensions;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Other
{
    public partial class ErrorsView : Window
    {
        public ErrorsViewModel ViewModel => this.GetViewModel<ErrorsViewModel>();

        public ErrorsView()
        {
            InitializeComponent();
        }
    }
}
