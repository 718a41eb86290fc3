/*
 * Code-behind for the category window. After the XAML loads, it subscribes Close to the view
 * model's close request and registers key shortcuts.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for CategoryView.xaml
    /// </summary>
    public partial class CategoryView : Window
    {
        public CategoryViewModel ViewModel => this.GetViewModel<CategoryViewModel>();

        public CategoryView()
        {
            InitializeComponent();
            // Lets the view model close this window without holding a reference to it.
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
