/*
 * Window for ImportEntriesWarningsViewModel; raising RequestClose on the view model closes it,
 * since the constructor subscribes Close after InitializeComponent.
 */
using System.Windows;
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using SwimMeetManager.Views.Wpf.Extensions;

namespace SwimMeetManager.Views.Wpf.Views.Other
{
    public partial class ImportEntriesWarningsView : Window
    {
        public ImportEntriesWarningsViewModel ViewModel => this.GetViewModel<ImportEntriesWarningsViewModel>();

        public ImportEntriesWarningsView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
        }
    }
}
