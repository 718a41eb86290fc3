/*
 * Window that prints club entries; the constructor only loads the XAML markup, and the view model
 * is reached through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for ClubEntriesView.xaml
    /// </summary>
    public partial class ClubEntriesView : Window
    {
        /// <summary>
        /// Nothing is cached here; each read of this property calls the extension anew.
        /// </summary>
        public ClubEntriesViewModel ViewModel => this.GetViewModel<ClubEntriesViewModel>();

        public ClubEntriesView()
        {
            InitializeComponent();
        }
    }
}
