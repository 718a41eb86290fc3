/*
 * Window that prints counts; the constructor only loads the XAML markup, and the matching view
 * model is read through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for CountsView.xaml
    /// </summary>
    public partial class CountsView : Window
    {
        /// <summary>
        /// Each access runs the extension again, since no field holds the result.
        /// </summary>
        public CountsViewModel ViewModel => this.GetViewModel<CountsViewModel>();

        public CountsView()
        {
            InitializeComponent();
        }
    }
}
