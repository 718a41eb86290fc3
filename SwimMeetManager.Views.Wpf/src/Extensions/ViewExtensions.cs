/*
 * Window helpers for hosting WPF windows from a Windows Forms application. They provide keyboard
 * shortcuts tied to a view model, fetch the view model from the window's resources, and show the
 * window centered, either modally under a Form owner or modelessly.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using SwimMeetManager.Views.Wpf.ViewModels;

namespace SwimMeetManager.Views.Wpf.Extensions
{
    public static class ViewExtensions
    {
        public static void RegisterKeyShortcuts(this Window window, ViewModelBase viewModel)
        {
            // PreviewKeyDown sees keys before focused child controls do, so Escape and Enter work
            // from any field.
            window.PreviewKeyDown += (sender, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    window.Close();
                }
                else if (e.Key == Key.Return && viewModel.IsValid)
                {
                    // Save is set before Close so that code reading it after the window closes
                    // sees the confirmation. When the view model is invalid, Enter does nothing
                    // here.
                    viewModel.Save = true;
                    window.Close();
                }
            };
        }

        public static TViewModel GetViewModel<TViewModel>(this Window window)
        {
            // Expects a resource keyed ViewModel; a value of another type throws at the cast.
            return (TViewModel) window.Resources["ViewModel"];
        }

        public static bool? ShowDialogCentered(this Window window, System.Windows.Forms.Form form)
        {
            var interopHelper = new WindowInteropHelper(window);

            // Setting the Forms handle as owner keeps the dialog above that form.
            interopHelper.Owner = form.Handle;
            window.ShowInTaskbar = false;
            window.WindowStyle = WindowStyle.ToolWindow;
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            return window.ShowDialog();
        }

        public static void ShowAsyncCentered(this Window window)
        {
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // EnableModelessKeyboardInterop forwards keyboard messages from the Windows Forms
            // message loop to this modeless WPF window.
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(window);
            window.Show();
        }
    }
}
