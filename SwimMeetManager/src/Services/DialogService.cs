/*
 * Implements IDialogService with WinForms message boxes, the file and folder dialogs, and
 * ErrorView. Each method blocks until its dialog closes. A cancelled file or folder dialog returns
 * null, except ShowOpenFiles, which returns an empty array. GetFilter builds the filter text that
 * every file dialog uses.
 */
using System.Windows.Forms;
using SwimMeetManager.Core.Exceptions;
using SwimMeetManager.Core.Services;
using SwimMeetManager.ViewModels;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Forms;
using SwimMeetManager.Views.Wpf.Views.Other;

namespace SwimMeetManager.Services;

public class DialogService : IDialogService
{
    public void ShowInfo(FormattableString message)
    {
        MessageBox.Show(message?.ToString(), "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    public void ShowWarning(FormattableString message)
    {
        MessageBox.Show(message?.ToString(), "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }
    public void ShowError(FormattableString message)
    {
        MessageBox.Show(message?.ToString(), "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
    /// <summary>display error details ex= exception, message = if message is null we get the message from ex</summary>
    public void ShowError(Exception ex, string message = null)
    {
        // A UIException shows only its message in a plain box. Any other exception opens ErrorView
        // with the given message, or ex.Message when it is null, and the full ex.ToString() as the
        // detail.
        if (ex is UIException)
        {
            MessageBox.Show(ex.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);            
            return;
        }
        var view = new ErrorView()
        {
            ViewModel = 
            {
                Message = message ?? ex.Message,
                Detail = ex.ToString(),
            }
        };
        view.ShowDialogCentered();
    }

    public bool? ShowQuestion(FormattableString message)
    {
        var result = MessageBox.Show(message?.ToString(), "Potvrzení", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);        
        // Yes maps to true and No to false. Cancel or closing the box gives null.
        return result == DialogResult.Yes
            ? true
            : result == DialogResult.No ? false : default(bool?);
    }

    public string ShowOpenFile(params FileFilter[] filters)
    {
        var openFileDialog = new OpenFileDialog();
        openFileDialog.Filter= GetFilter(filters);
        if (openFileDialog.ShowDialog() == DialogResult.OK)
            return openFileDialog.FileName;
        return null;
    }

    public string[] ShowOpenFiles(params FileFilter[] filters)
    {
        var openFileDialog = new OpenFileDialog();
        openFileDialog.Filter = GetFilter(filters); 
        openFileDialog.Multiselect = true;
        if (openFileDialog.ShowDialog() == DialogResult.OK)
            return openFileDialog.FileNames;
        // Cancelling returns an empty array rather than null, so callers can iterate the result
        // directly.
        return [];
    }

    public string ShowSaveFile(params FileFilter[] filters)
    {
        return ShowSaveFile(null, filters);
    }

    public string ShowSaveFile(string fileName, params FileFilter[] filters)
    {
        var saveFileDialog = new SaveFileDialog();
        saveFileDialog.Filter = GetFilter(filters);
        // A null name is treated as empty. If the name has a directory part, for example
        // C:\meets\a.xml, the dialog opens in C:\meets with a.xml prefilled. A bare a.xml equals
        // its own file name, so InitialDirectory is left unset.
        var fileNameFullPath = fileName ?? string.Empty;
        var currentFileName = Path.GetFileName(fileNameFullPath);
        if (currentFileName != fileNameFullPath)
        {
            saveFileDialog.InitialDirectory = Path.GetDirectoryName(fileNameFullPath);
        }
        saveFileDialog.FileName = currentFileName;
        if (saveFileDialog.ShowDialog() == DialogResult.OK)
            return saveFileDialog.FileName;
        return null;
    }

    public string ShowOpenDirectory(string selectedPath = null)
    {
        var folderDialog = new FolderBrowserDialog();
        // Browsing is rooted at My Computer, and selectedPath, when given, is preselected.
        folderDialog.RootFolder = Environment.SpecialFolder.MyComputer;
        folderDialog.SelectedPath = selectedPath;
        if (folderDialog.ShowDialog() == DialogResult.OK)
            return folderDialog.SelectedPath;
        return null;
    }
    string GetFilter(params FileFilter[] filters)
    {
        // Each FileFilter's ToString output is joined with "|", the separator the Filter property
        // expects between entries. A null array gives an empty filter.
        return filters != null ? String.Join("|", filters.Select(x => x.ToString())) : string.Empty;
    }
}
