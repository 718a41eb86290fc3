/*
 * Window over FinaPointsCalculatorViewModel; the constructor routes the view model's RequestClose
 * event to the window's Close, with no key shortcuts registered.
 */
using System.Windows;
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using SwimMeetManager.Views.Wpf.Extensions;

namespace SwimMeetManager.Views.Wpf.Views.Other
{
    public partial class FinaPointsCalculatorView : Window
    {
        public FinaPointsCalculatorViewModel ViewModel => this.GetViewModel<FinaPointsCalculatorViewModel>();

        public FinaPointsCalculatorView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
        }
    }
}
