/*
 * News window: after InitializeComponent, the view model's RequestClose is wired to Close and
 * RegisterKeyShortcuts is given both the window and its view model.
 */
using System.Windows;
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using SwimMeetManager.Views.Wpf.Extensions;

namespace SwimMeetManager.Views.Wpf.Views.Other
{
    public partial class NewsView : Window
    {
        public NewsViewModel ViewModel => this.GetViewModel<NewsViewModel>();

        public NewsView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
