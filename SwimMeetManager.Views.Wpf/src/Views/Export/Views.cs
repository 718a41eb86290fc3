/*
 * Code-behind for the export dialogs; each window loads its XAML and exposes its view model
 * through GetViewModel, which runs again on every read of ViewModel. Several windows subscribe
 * Close to the view model's RequestClose so the view model can shut its own window. The text
 * results window also registers keyboard shortcuts, and the progress window forwards its Closing
 * event to the view model. The other windows do nothing beyond InitializeComponent.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Export;
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Views.Export
{
    /// <summary>
    /// Interaction logic for ResultsTextExportView.xaml
    /// </summary>
    public partial class ResultsTextExportView : Window
    {
        public ExportResultsViewModel ViewModel => this.GetViewModel<ExportResultsViewModel>();

        public ResultsTextExportView()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, so the view model is looked up once the XAML
            // has loaded; raising RequestClose then closes this window.
            ViewModel.RequestClose += Close;
            // Only this export window registers key shortcuts; the other export windows here do
            // not.
            this.RegisterKeyShortcuts(ViewModel);
        }
    }

    /// <summary>
    /// Interaction logic for ExportCsvEventResultsView.xaml
    /// </summary>
    public partial class ExportCsvEventResultsView : Window
    {
        public ExportCsvEventResultsViewModel ViewModel => this.GetViewModel<ExportCsvEventResultsViewModel>();

        public ExportCsvEventResultsView()
        {
            InitializeComponent();
            // Unlike the text results window, only the close request is wired here and no key
            // shortcuts are registered.
            ViewModel.RequestClose += Close;
        }
    }

    /// <summary>
    /// Interaction logic for ExportEventResultsView.xaml
    /// </summary>
    public partial class ExportEventResultsView : Window
    {
        public ExportEventResultsViewModel ViewModel => this.GetViewModel<ExportEventResultsViewModel>();

        /// <summary>
        /// No RequestClose subscription, so the view model cannot close this window through that
        /// event.
        /// </summary>
        public ExportEventResultsView()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for ExportQuantumSeedingView.xaml
    /// </summary>
    public partial class ExportQuantumSeedingView : Window
    {
        public ExportQuantumSeedingViewModel ViewModel => this.GetViewModel<ExportQuantumSeedingViewModel>();

        public ExportQuantumSeedingView()
        {
            InitializeComponent();
        }
    }

    public partial class ExportClubResultsView : Window
    {
        public ExportClubResultsViewModel ViewModel => this.GetViewModel<ExportClubResultsViewModel>();

        public ExportClubResultsView()
        {
            InitializeComponent();
        }
    }

    public partial class ExportClubStartListView : Window
    {
        public ExportClubStartListViewModel ViewModel => this.GetViewModel<ExportClubStartListViewModel>();

        public ExportClubStartListView()
        {
            InitializeComponent();
        }
    }

    public partial class ExportEventStartListView : Window
    {
        public ExportEventStartListViewModel ViewModel => this.GetViewModel<ExportEventStartListViewModel>();

        public ExportEventStartListView()
        {
            InitializeComponent();
        }
    }

    public partial class ExportClubPointsView : Window
    {
        public ExportClubPointsViewModel ViewModel => this.GetViewModel<ExportClubPointsViewModel>();

        public ExportClubPointsView()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for ExportProgressView.xaml
    /// </summary>
    public partial class ExportProgressView : Window
    {
        public ExportProgressViewModel ViewModel => this.GetViewModel<ExportProgressViewModel>();

        public ExportProgressView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
            // Closing supplies CancelEventArgs, so the view model receives the Cancel flag and can
            // act before the window goes away; this runs on every close, including one triggered
            // by RequestClose.
            Closing += (sender, args) => ViewModel.OnClosing(args);
        }
    }
}
