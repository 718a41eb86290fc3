/*
 * Download progress window that registers no key shortcuts; it closes when its view model raises
 * RequestClose, which the constructor routes to Close.
 */
using System.Windows;
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using SwimMeetManager.Views.Wpf.Extensions;

namespace SwimMeetManager.Views.Wpf.Views.Other
{
    public partial class DownloadProgressView : Window
    {
        public DownloadProgressViewModel ViewModel => this.GetViewModel<DownloadProgressViewModel>();

        public DownloadProgressView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
        }
    }
}
