/*
 * Window backed by an AboutViewModel; the view model closes it by raising RequestClose, which the
 * constructor wires to Close.
 */
using System.Windows;
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using SwimMeetManager.Views.Wpf.Extensions;

namespace SwimMeetManager.Views.Wpf.Views.Other
{
    public partial class AboutView : Window
    {
        public AboutViewModel ViewModel => this.GetViewModel<AboutViewModel>();

        public AboutView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
        }
    }
}
