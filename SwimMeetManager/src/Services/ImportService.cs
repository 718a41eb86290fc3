using DataModel;
using DataModel.Lenex;
using DataModel.Services;
using DataModel.Stream;
using DataModel.Stream.Import;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Data;
using SwimMeetManager.Forms;
using SwimMeetManager.Mappers.Other;
using SwimMeetManager.Views.Wpf.Views.Other;

namespace SwimMeetManager.Services;

/// <summary>
/// The Import menu: entries and a competition from results from a CSV or Lenex file,
/// deregistrations and the schedule from a CSV file. Each job asks for the file, reads it, shows
/// what the reader reported and refreshes the main form.
/// </summary>
public class ImportService
{
    private readonly DataContext context;
    private readonly IDialogService dialogService;
    private readonly IServiceLogger logger;
    private readonly EntriesReader entriesReader;
    private readonly DeregistrationsReader deregistrationsReader;
    private readonly CompetitionReader competitionReader;
    private readonly ScheduleReader scheduleReader;
    private readonly LenexImporter lenexImporter;
    private MainForm form;

    public ImportService(
        DataContext context,
        IDialogService dialogService,
        IServiceLogger logger,
        EntriesReader entriesReader,
        DeregistrationsReader deregistrationsReader,
        CompetitionReader competitionReader,
        ScheduleReader scheduleReader,
        LenexImporter lenexImporter)
    {
        this.context = context;
        this.dialogService = dialogService;
        this.logger = logger;
        this.entriesReader = entriesReader;
        this.deregistrationsReader = deregistrationsReader;
        this.competitionReader = competitionReader;
        this.scheduleReader = scheduleReader;
        this.lenexImporter = lenexImporter;
    }

    /// <summary>
    /// Resolved on first use, as the main form itself takes this service.
    /// </summary>
    private MainForm Form => this.form ??= Repository.Resolve<MainForm>();

    /// <summary>
    /// What the file can't give is reported before anything is shown; the log of what was read
    /// follows the refreshed tab.
    /// </summary>
    public async Task ImportEntriesAsync()
    {
        var path = this.dialogService.ShowOpenFile(FileFilters.TextTableFiles, FileFilters.LenexFiles, FileFilters.AllFiles);
        if (path == null)
            return;

        List<LoadEntryLineResult>? log;
        try
        {
            log = IsLenex(path) ? ToLog(await this.lenexImporter.ImportEntriesAsync(path)) : await this.LoadEntriesAsync(path);
        }
        catch (Exception ex)
        {
            await this.logger.LogErrorAsync(ex);
            this.dialogService.ShowError(ex, "Přihlášky se nepodařilo načíst ze souboru.");
            return;
        }

        if (log == null)
            return;
        this.Form.RefreshSelectedTab();
        this.ShowLog(log);
    }

    public async Task ImportDeregistrationsAsync()
    {
        var path = this.dialogService.ShowOpenFile(FileFilters.TextTableFiles, FileFilters.AllFiles);
        if (path == null)
            return;

        LoadDeregistrationResult deregistrations;
        try
        {
            deregistrations = await this.deregistrationsReader.LoadDeregistrationsAsync(path);
            new DeregistrationService(this.context).Deregistrate(deregistrations);
        }
        catch (Exception ex)
        {
            await this.logger.LogErrorAsync(ex);
            this.dialogService.ShowError(ex, "Odhlášky se nepodařilo načíst ze souboru.");
            return;
        }

        this.Form.RefreshSelectedTab();
        this.ShowLog(deregistrations.Messages);
    }

    /// <summary>
    /// A new competition: the open one is cleared, as when a competition is opened, and the new
    /// one, or the cleared one when the file is refused, has no file until it is saved.
    /// </summary>
    public async Task ImportCompetition()
    {
        var path = this.dialogService.ShowOpenFile(FileFilters.TextTableFiles, FileFilters.LenexFiles, FileFilters.AllFiles);
        if (path == null)
            return;

        List<LoadEntryLineResult>? log = null;
        try
        {
            this.context.Clear();
            if (IsLenex(path))
                log = ToLog(await this.lenexImporter.ImportResultsAsync(path));
            else
                await Task.Run(() => this.competitionReader.LoadCompetition(path));
        }
        catch (Exception ex)
        {
            await this.logger.LogErrorAsync(ex);
            this.dialogService.ShowError(ex, "Závod se nepodařilo vytvořit z výsledků.");
        }

        this.Form.CurrentCompetitionPath = string.Empty;
        this.Form.InvokeInitCompetition();
        if (log != null)
            this.ShowLog(log);
    }

    public void ImportSchedule()
    {
        var path = this.dialogService.ShowOpenFile(FileFilters.TextTableFiles, FileFilters.AllFiles);
        if (path == null)
            return;

        try
        {
            this.scheduleReader.LoadSchedule(path);
            this.Form.RefreshSelectedTab();
        }
        catch (Exception ex)
        {
            this.dialogService.ShowError(ex, "Rozpis se nepodařilo načíst ze souboru.");
        }
    }

    /// <summary>
    /// Null when the user stops at the warnings.
    /// </summary>
    private async Task<List<LoadEntryLineResult>?> LoadEntriesAsync(string path)
    {
        var entries = await this.entriesReader.ParseEntriesAsync(path);
        var warnings = entries.Where(e => e.State == EntriesReader.EntryState.Warn).Select(e => $"{e.Line} - {e.ErrorMessage}").ToList();
        if (warnings.Count > 0 && !this.ShowWarnings(warnings))
            return null;
        return this.entriesReader.LoadEntries(entries);
    }

    private static bool IsLenex(string path)
    {
        var extension = Path.GetExtension(path);
        return string.Equals(extension, ".lef", StringComparison.OrdinalIgnoreCase) || string.Equals(extension, ".lxf", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The Lenex severities have the numbers of the import log's codes.
    /// </summary>
    private static List<LoadEntryLineResult> ToLog(List<LogItem> items)
    {
        return items.Select(x => new LoadEntryLineResult((int)x.Severity, null, x.Message)).ToList();
    }

    private bool ShowWarnings(List<string> warnings)
    {
        var view = new ImportEntriesWarningsView();
        view.ViewModel.Message = "Následující přihlášky nebudou importovány. Chcete pokračovat v importu ostatních přihlášek?";
        warnings.ForEach(view.ViewModel.Errors.Add);
        view.ShowDialogCentered();
        return view.ViewModel.Save;
    }

    private void ShowLog(List<LoadEntryLineResult> log)
    {
        var view = new LogView();
        new LogMapper().MapToViewModel(view.ViewModel, log);
        view.ShowDialogCentered();
    }
}
