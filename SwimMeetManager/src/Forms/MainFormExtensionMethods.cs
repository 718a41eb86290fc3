/*
 * Lets code on any thread drive MainForm's UI. Each helper runs its work on the form's UI thread
 * through InvokeAction. ShowWaitForm and HideWaitForm pair up around the shared WaitForm property
 * and the wait cursor, and the notify helpers pass messages to the form's tray icon.
 */
using System;

namespace SwimMeetManager.Forms
{
    public static class MainFormExtensionMethods
    {
        internal static void InvokeAction(this MainForm form, Action action)
        {
            // Control.Invoke blocks the caller until the action has run on the UI thread, so
            // callers see its effects once this returns.
            form.Invoke(new EventHandler(delegate (object s, EventArgs e)
            {
                action.Invoke();
            }));
        }

        internal static void ShowWaitForm(this MainForm form, string message)
        {
            form.InvokeAction(() =>
            {
                form.UseWaitCursor = true;
                form.WaitForm = new WaitForm(message);
                form.WaitForm.Show();
            });
        }

        internal static void HideWaitForm(this MainForm form)
        {
            form.InvokeAction(() =>
            {
                // The null check lets HideWaitForm run even when no wait form was shown, and the
                // cursor is still reset.
                if (form.WaitForm is not null)
                {
                    form.WaitForm.Close();
                    form.WaitForm = null;
                }

                form.UseWaitCursor = false;
            });
        }

        internal static void NotifyError(this MainForm form, string message)
        {
            form.InvokeAction(() =>
            {
                form.NotifyIcon.NotifyError(message);
            });
        }

        internal static void NotifyInfo(this MainForm form, string message)
        {
            form.InvokeAction(() =>
            {
                form.NotifyIcon.Notify(message);
            });
        }
    }
}
