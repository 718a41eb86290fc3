/*
 * Window for the entries-by-category print options; its ViewModel property returns whatever the
 * GetViewModel extension yields, typed as EntriesByCategoryViewModel, on each read, without a
 * field of its own.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for EntriesByCategoryView.xaml
    /// </summary>
    public partial class EntriesByCategoryView : Window
    {
        public EntriesByCategoryViewModel ViewModel => this.GetViewModel<EntriesByCategoryViewModel>();

        public EntriesByCategoryView()
        {
            InitializeComponent();
        }
    }
}
