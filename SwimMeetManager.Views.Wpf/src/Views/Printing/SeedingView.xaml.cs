/*
 * Seeding printing window that only loads its markup and subscribes to no view model events.
 */
using System.Windows;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using SwimMeetManager.Views.Wpf.Extensions;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for SeedingView.xaml
    /// </summary>
    public partial class SeedingView : Window
    {
        /// <summary>
        /// Read through GetViewModel each time, so no field holds the view model.
        /// </summary>
        public SeedingViewModel ViewModel => this.GetViewModel<SeedingViewModel>();

        public SeedingView()
        {
            InitializeComponent();
        }
    }
}
