/*
 * Code-behind for assorted dialogs, each resolving its view model through GetViewModel on every
 * read of ViewModel. Most wire the view model's RequestClose to Close, and several also register
 * key shortcuts. The news window stops its embedded browser from following links and opens the
 * target outside the window instead, then runs a view model callback when it closes. The support
 * warning window only loads its XAML.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels;
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace SwimMeetManager.Views.Wpf.Views.Other
{
    /// <summary>
    /// Interaction logic for PointsSelectionView.xaml
    /// </summary>
    public partial class PointsSelectionView : Window
    {
        public PointsSelectionViewModel ViewModel => this.GetViewModel<PointsSelectionViewModel>();

        public PointsSelectionView()
        {
            InitializeComponent();
            // RequestClose is wired before shortcuts are registered; the settings, strokes, result
            // class and remove reserves windows repeat the same pattern.
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }

    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : Window
    {
        public SettingsViewModel ViewModel => this.GetViewModel<SettingsViewModel>();

        public SettingsView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }

    /// <summary>
    /// Interaction logic for StrokesView.xaml
    /// </summary>
    public partial class StrokesView : Window
    {
        public StrokesViewModel ViewModel => this.GetViewModel<StrokesViewModel>();

        public StrokesView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }

    /// <summary>
    /// Interaction logic for ReleaseNotesView.xaml
    /// </summary>
    public partial class ReleaseNotesView : Window
    {
        public ReleaseNotesViewModel ViewModel => this.GetViewModel<ReleaseNotesViewModel>();

        public ReleaseNotesView()
        {
            InitializeComponent();
            // No key shortcuts here, unlike most dialogs in this group; the license window below
            // follows the same pattern.
            ViewModel.RequestClose += Close;
        }
    }

    /// <summary>
    /// Interaction logic for ResultClassView.xaml
    /// </summary>
    public partial class ResultClassView : Window
    {
        public ResultsClassViewModel ViewModel => this.GetViewModel<ResultsClassViewModel>();

        public ResultClassView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }

    /// <summary>
    /// Interaction logic for RemoveReservesView.xaml
    /// </summary>
    public partial class RemoveReservesView : Window
    {
        public RemoveReservesViewModel ViewModel => this.GetViewModel<RemoveReservesViewModel>();

        public RemoveReservesView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }
    }

    public partial class RegisterLicenseView : Window
    {
        public RegisterLicenseViewModel ViewModel => this.GetViewModel<RegisterLicenseViewModel>();

        public RegisterLicenseView()
        {
            InitializeComponent();
            ViewModel.RequestClose += Close;
        }
    }

    public partial class WebNewsView : Window
    {
        public WebNewsViewModel ViewModel => this.GetViewModel<WebNewsViewModel>();

        public WebNewsView()
        {
            // No RequestClose subscription or key shortcuts are set up for the news window.
            InitializeComponent();
        }

        private void OnWebBrowserNavigating(object sender, NavigatingCancelEventArgs e)
        {
            // A null Uri or "about:blank" is the window's own content loading, which is allowed.
            if (e.Uri == null || e.Uri.OriginalString == "about:blank")
                return;
            // Every other navigation is cancelled, so the embedded browser never leaves its own
            // content, and the link is opened externally instead.
            e.Cancel = true;
            // Relative links come through with an "about:" prefix and leading dots or slashes, so
            // both are removed; for example "about:../story" becomes "story".
            var uri = e.Uri.ToString().Replace("about:", "").TrimStart('.', '\\', '/');
            string arg;
            if (System.Uri.TryCreate(uri, System.UriKind.Absolute, out var target)
                && (target.Scheme == System.Uri.UriSchemeHttp || target.Scheme == System.Uri.UriSchemeHttps))
                arg = target.AbsoluteUri;
            else
                arg = "https://news.example/" + uri;
            // The chosen address is passed to Process.Start so it opens outside this application
            // window.
            System.Diagnostics.Process.Start(arg);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The base call raises Closing first; the callback below still runs even if a handler
            // set e.Cancel, because the flag is not checked.
            base.OnClosing(e);
            // The update is skipped when the view model has no callback assigned.
            ViewModel.UpdateLastDateAction?.Invoke();
        }
    }

    public partial class SupportWarningView : Window
    {
        /// <summary>
        /// Unlike the other dialogs, this window has no view model property and wires no close or
        /// shortcut handling.
        /// </summary>
        public SupportWarningView()
        {
            InitializeComponent();
        }
    }
}
