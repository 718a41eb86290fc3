/*
 * Code-behind for the category limit window. It initialises the XAML, then links the view model's
 * close request and key shortcuts to this window.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for CategoryLimitView.xaml
    /// </summary>
    public partial class CategoryLimitView : Window
    {
        /// <summary>
        /// Expression-bodied, so the view model is looked up again on every access rather than
        /// stored in a field.
        /// </summary>
        public CategoryLimitViewModel ViewModel => this.GetViewModel<CategoryLimitViewModel>();

        public CategoryLimitView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
