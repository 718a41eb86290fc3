/*
 * Shows a WPF window modally as a tool window owned by the main form.
 */
using System.Windows;
using System.Windows.Interop;

namespace SwimMeetManager.Forms;

public static class ViewExtensions
{
    public static bool? ShowDialogCentered( this Window window )
    {
        var owner = Core.Repository.Resolve<MainForm>();

        // Setting the Win32 owner keeps the dialog above the main form.
        new WindowInteropHelper( window ).Owner = owner.Handle;

        window.ShowInTaskbar = false;
        window.WindowStyle = WindowStyle.ToolWindow;
        window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        
        // Blocks until the window closes.
        return window.ShowDialog();
    }
}
