/*
 * User-facing dialog abstraction: messages take FormattableString so the implementation controls
 * formatting, ShowQuestion can return null beside true and false, and file dialogs take FileFilter
 * lists and return paths as strings.
 */
using System;
using SwimMeetManager.Core.Data;

namespace SwimMeetManager.Core.Services {
    public interface IDialogService {
        // Zprávy a otázky
        void ShowInfo(FormattableString message);
        void ShowWarning(FormattableString message);
        void ShowError(FormattableString message);
        void ShowError(Exception ex, string message = null);
        bool? ShowQuestion(FormattableString message);

        // Souborové dialogy
        string ShowOpenFile(params FileFilter[] filters);
        string[] ShowOpenFiles(params FileFilter[] filters);
        string ShowSaveFile(params FileFilter[] filters);
        string ShowSaveFile(string fileName, params FileFilter[] filters);
        string ShowOpenDirectory(string selectedPath = null);
    }
}
