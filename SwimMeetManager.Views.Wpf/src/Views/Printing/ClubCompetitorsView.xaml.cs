/*
 * Window for the club competitors print options; its ViewModel property returns whatever the
 * GetViewModel extension yields, typed as ClubCompetitorsViewModel, on each read, without a field
 * of its own.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for ClubCompetitorsView.xaml
    /// </summary>
    public partial class ClubCompetitorsView : Window
    {
        public ClubCompetitorsViewModel ViewModel => this.GetViewModel<ClubCompetitorsViewModel>();

        public ClubCompetitorsView()
        {
            InitializeComponent();
        }
    }
}
