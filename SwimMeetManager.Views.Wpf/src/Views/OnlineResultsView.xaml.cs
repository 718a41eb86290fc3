/*
 * Window for online results with its own minimise, maximise and close buttons, a draggable grid
 * and an F11 toggle for the toolbar grid. The constructor gives the view model this window's
 * Dispatcher and calls OnCloseRequested on every Closing event. The state and mouse handlers share
 * one rule: Normal becomes Maximized, and anything else becomes Normal.
 */
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.OnlineResults;
using System.Windows;
using System.Windows.Input;

namespace SwimMeetManager.Views.Wpf.Views
{
    /// <summary>
    /// Interaction logic for OnlineResultsView.xaml
    /// </summary>
    public partial class OnlineResultsView : Window
    {
        public OnlineResultsViewModel ViewModel => this.GetViewModel<OnlineResultsViewModel>();

        public OnlineResultsView()
        {
            InitializeComponent();
            // Set before the close wiring, so the view model has this window's dispatcher from
            // construction on.
            ViewModel.Dispatcher = this.Dispatcher;
            // Closing fires on every close path, including RequestClose, the close button and
            // system close, so OnCloseRequested runs each time.
            this.Closing += (s, e) => { ViewModel.OnCloseRequested(); };

            ViewModel.RequestClose += Close;
            this.RegisterKeyShortcuts(ViewModel);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Key == Key.F11)
            {
                // The current visibility is captured before it flips, so the maximise check below
                // uses the old value.
                bool wasVisible = this.toolBarGrid.Visibility == Visibility.Visible;

                this.toolBarGrid.Visibility = wasVisible
                    ? Visibility.Collapsed
                    : Visibility.Visible;

                // Only hiding the toolbar maximises the window. Pressing F11 again shows the
                // toolbar but leaves the window state alone.
                if (wasVisible)
                    this.WindowState = WindowState.Maximized;
            }
        }


        /// <summary>
        /// Runs on every state change, including changes from the buttons, F11 or double-click, so
        /// the button label stays in sync with the state.
        /// </summary>
        protected override void OnStateChanged(System.EventArgs e)
        {
            base.OnStateChanged(e);

            // Přepni ikonu podle stavu okna
            maximizeButton.Content = WindowState == WindowState.Maximized ? "🗗" : "🗖";
            maximizeButton.ToolTip = WindowState == WindowState.Maximized ? "Obnovit" : "Maximalizovat";
        }

        private void OnMinimizeClicked(object sender, RoutedEventArgs e) => WindowState = WindowState.Minimized;

        /// <summary>
        /// From Minimized this goes to Normal, not Maximized, because only Normal maps to
        /// Maximized.
        /// </summary>
        private void OnMaximizeClicked(object sender, RoutedEventArgs e) => WindowState = WindowState == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;

        private void OnCloseClicked(object sender, RoutedEventArgs e) => Close();

        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // On a double-click, the first click has ClickCount 1 and starts a drag. The second
            // click, with ClickCount 2, toggles Normal and Maximized.
            if (e.LeftButton == MouseButtonState.Pressed && e.ClickCount == 2)
            {
                WindowState = WindowState == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;
            }
            else
            {
                // Lets the user move the window by dragging this grid.
                this.DragMove();
            }
        }
    }
}
