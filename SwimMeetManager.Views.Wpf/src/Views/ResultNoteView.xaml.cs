/*
 * Code-behind for the result note window. After InitializeComponent, the view model's close
 * request is routed to Close and its key shortcuts are registered.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for ResultNoteView.xaml
    /// </summary>
    public partial class ResultNoteView : Window
    {
        public ResultNoteViewModel ViewModel => this.GetViewModel<ResultNoteViewModel>();

        public ResultNoteView()
        {
            InitializeComponent();
            // Raising RequestClose in the view model closes this window.
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }
}
