/*
 * Window that prints late entries; the constructor only loads the XAML, and callers get the view
 * model through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for LateEntriesView.xaml
    /// </summary>
    public partial class LateEntriesView : Window
    {
        /// <summary>
        /// Has no backing field, so every access runs the extension again.
        /// </summary>
        public LateEntriesViewModel ViewModel => this.GetViewModel<LateEntriesViewModel>();

        public LateEntriesView()
        {
            InitializeComponent();
        }
    }
}
