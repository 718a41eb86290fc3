/*
 * Window that prints diplomas; the constructor only loads the XAML, and callers get the view model
 * through a typed property.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Printing
{
    /// <summary>
    /// Interaction logic for DiplomaView.xaml
    /// </summary>
    public partial class DiplomaView : Window
    {
        /// <summary>
        /// No backing field, so each read calls the extension again.
        /// </summary>
        public DiplomaViewModel ViewModel => this.GetViewModel<DiplomaViewModel>();

        public DiplomaView()
        {
            InitializeComponent();
        }
    }
}
