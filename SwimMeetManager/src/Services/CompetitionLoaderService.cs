/*
 * Loads and saves competition files through CompetitionSerializer, running the serializer on a
 * thread pool thread while keeping the main form and app settings in step. Loading starts in
 * LoadCompetition, which may clear the DataContext, shows the wait form and marks the competition
 * as loading. LoadCompetitionAsync then finishes in OnLoaded or OnLoadingError, and both of those
 * hide the wait form and reset Loading. Saving goes from SaveCompetitionAsAsync, which asks for a
 * path, into SaveCompetitionAsync, which validates before writing. CompetitionSaving is true while
 * a save attempt runs.
 */
using DataModel;
using DataModel.Serialization.Competition;
using DataModel.Services;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Data;
using SwimMeetManager.Forms;
using SwimMeetManager.Views.Wpf.Views.Other;

namespace SwimMeetManager.Services;

public class CompetitionLoaderService
{
    private readonly Settings settings;
    private readonly IDialogService dialogService;
    private readonly DataContext context;
    private readonly CompetitionSerializer competitionSerializer;
    private readonly IServiceLogger logger;
    private MainForm form;
    public CompetitionInfo Competition => context.Competition;
    /// <summary>
    /// The form is resolved from Repository on the first access and cached in the field, so every
    /// later access returns that same instance.
    /// </summary>
    public MainForm Form
    {
        get
        {
            form ??= Repository.Resolve<MainForm>();
            return form;
        }
    }
    /// <summary>
    /// Set only after a target path is known and reset in the finally block, so it returns to false
    /// after a success, a validation failure or an exception.
    /// </summary>
    public bool CompetitionSaving { get; private set; }

    public CompetitionLoaderService(Settings settings, IDialogService dialogService, DataContext context, CompetitionSerializer competitionSerializer, IServiceLogger logger)
    {
        this.settings = settings;
        this.dialogService = dialogService;
        this.context = context;
        this.competitionSerializer = competitionSerializer;
        this.logger = logger;
    }

    /// <summary>
    /// Loading is set before the await and stays true until OnLoaded or OnLoadingError clears it,
    /// so awaiting this task covers the whole load, including the error dialogs.
    /// </summary>
    public async Task LoadCompetition(string path, bool closeCompetition)
    {
        if (closeCompetition)
            context.Clear();
        Form.ShowWaitForm("Čekejte prosím. Probíhá načítání závodu...");
        Competition.Loading = true;
        await LoadCompetitionAsync(path, closeCompetition);
    }

    public async Task SaveCompetitionAsAsync(string filePath)
    {
        // A non-empty path prefills the dialog with that name and folder. A null result means the
        // dialog was cancelled and nothing is saved. Passing changePath true makes a successful
        // write also become the current and last-used path.
        filePath = string.IsNullOrEmpty(filePath)
            ? dialogService.ShowSaveFile(FileFilters.CompetitionFiles, FileFilters.AllFiles)
            : dialogService.ShowSaveFile(filePath, FileFilters.CompetitionFiles, FileFilters.AllFiles);
        if (filePath is null)
            return;
        await SaveCompetitionAsync(filePath, true);
    }

    public async Task SaveCompetitionAsync(string filePath, bool changePath = false)
    {
        try
        {
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = dialogService.ShowSaveFile(FileFilters.CompetitionFiles, FileFilters.AllFiles);
                if (filePath is null)
                    return; //cancel save file            
            }
            CompetitionSaving = true;
            // Any validation error stops the save before anything is written and lists the errors
            // in a dialog shown through Form.InvokeAction. The early return still passes through
            // finally, so CompetitionSaving is reset.
            var errors = Competition.Validate();
            if (errors.Count > 0)
            {
                Form.InvokeAction(() =>
                {
                    var view = new ErrorsView();
                    view.ViewModel.Message = "Závod nelze uložit s následujícíma chybama.";
                    errors.ForEach(view.ViewModel.Errors.Add);
                    view.ShowDialogCentered();
                });
                return;
            }
            // An exception thrown by Serialize inside Task.Run is rethrown at this await, so the
            // catch below logs it and shows it.
            await Task.Run(() => competitionSerializer.Serialize(filePath));
            // Only Save As passes changePath, so a plain save to the current path leaves the
            // stored paths unchanged.
            if (changePath)
            {
                Form.CurrentCompetitionPath = filePath;
                settings.App.LastCompetitionPath = filePath;
                settings.Save();
            }
            Form.NotifyInfo($"Závod {Competition.Title} byl uložen.");
        }
        catch (Exception ex)
        {
            await logger.LogErrorAsync(ex);
            dialogService.ShowError(ex);
        }
        finally
        {
            CompetitionSaving = false;
        }
    }

    /// <summary>
    /// Runs after a successful deserialize. When the stored online competition id differs from the
    /// loaded competition's OnlineId, the id is replaced and the stored token is emptied before
    /// settings are saved, so the old token is not kept with the new id.
    /// </summary>
    void OnLoaded(string path)
    {
        Form.CurrentCompetitionPath = path;
        Form.InvokeInitCompetition();
        Form.Text = settings.GetFormTitle(settings, Competition.Title, path);
        if (settings.App.CompetitionId != Competition.OnlineId)
        {
            settings.App.CompetitionId = Competition.OnlineId;
            settings.App.CompetitionToken = string.Empty;
            settings.Save();
        }
        Form.HideWaitForm();
        Competition.Loading = false;
    }

    /// <summary>
    /// Empties the current path so the form does not point at the file that failed to load, then
    /// undoes the wait state that LoadCompetition set.
    /// </summary>
    void OnLoadingError()
    {
        Form.CurrentCompetitionPath = string.Empty;
        Form.HideWaitForm();
        Competition.Loading = false;
    }

    async Task LoadCompetitionAsync(string path, bool closeCompetition)
    {
        try
        {
            // A missing file gets a short message with the path and is not logged. Every other
            // exception is logged and shown with its details. Both paths end in OnLoadingError.
            await Task.Run(() => competitionSerializer.Deserialize(path));
            OnLoaded(path);
        }
        catch (FileNotFoundException)
        {
            dialogService.ShowError($"Soubor se závodem nenalezen.\r\nCesta k souboru: {path}");
            OnLoadingError();
        }
        catch (Exception ex)
        {
            await logger.LogErrorAsync(ex);
            dialogService.ShowError(ex);
            OnLoadingError();
        }
    }
}
