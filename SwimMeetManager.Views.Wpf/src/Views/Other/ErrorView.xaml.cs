/*
 * Error window with no constructor wiring beyond InitializeComponent; its view model is reached
 * through the ViewModel property, which calls GetViewModel each time.
 */
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using SwimMeetManager.Views.Wpf.Extensions;
using System.Windows;
using System.Windows.Controls;

namespace SwimMeetManager.Views.Wpf.Views.Other
{
    public partial class ErrorView : Window
    {
        public ErrorViewModel ViewModel => this.GetViewModel<ErrorViewModel>();

        public ErrorView()
        {
            InitializeComponent();
        }
    }
}
