/*
 * Window for MastersPointsCalculatorViewModel whose constructor only loads the markup, attaching
 * neither a RequestClose handler nor key shortcuts.
 */
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using SwimMeetManager.Views.Wpf.Extensions;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Other
{
    public partial class MastersPointsCalculatorView : Window
    {
        public MastersPointsCalculatorViewModel ViewModel => this.GetViewModel<MastersPointsCalculatorViewModel>();

        public MastersPointsCalculatorView()
        {
            InitializeComponent();
        }
    }
}
