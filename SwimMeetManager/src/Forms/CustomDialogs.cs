/*
 * Opens the application's modal and tool dialogs and writes the user's choices back into shared
 * state. Most methods follow one pattern: create a view, fill its view model from settings or a
 * mapper, show it centered, and, only when the view model's Save flag is set, map the values back
 * and call settings.Save(). The settings object, data context, license manager and backup and
 * export services are injected once and shared by every dialog. The online results window is the
 * only non-modal one; two fields keep it to one open window at a time and carry its display
 * settings from one opening to the next.
 */
using DataModel;
using DataModel.Data;
using DataModel.Services;
using DataModel.RalteVik;
using DataModel.RalteVik.Api.News.GetNews;
using DataModel.RalteVik.Api.ReleaseNotes.Get;
using DataModel.RalteVik.Models;
using Microsoft.Kiota.Abstractions;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Mappers;
using SwimMeetManager.Mappers.Other;
using SwimMeetManager.Services;
using SwimMeetManager.Services.Export;
using SwimMeetManager.Views.Wpf.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using SwimMeetManager.Views.Wpf.ViewModels.OnlineResults;
using SwimMeetManager.Views.Wpf.Views;
using SwimMeetManager.Views.Wpf.Views.Other;
using System.Diagnostics;
using System.Drawing;
using System.Windows;
using ClubCounterViewModel = SwimMeetManager.Views.Wpf.ViewModels.Other.ClubCounterViewModel;

namespace SwimMeetManager.Forms;

public class CustomDialogs
{
    readonly Settings settings;
    readonly IDialogService dialogService;
    readonly DataContext context;
    private readonly LicenseManager licenseManager;
    private readonly IServiceLogger logger;
    private readonly DistancesMapper distancesMapper;
    private readonly ApplicationDirectory applicationDirectory;
    private readonly AutoXmlExportService autoXmlExportService;
    /// <summary>
    /// True while the online results window is open. It is set after the window is shown and
    /// cleared by its Closed handler, so a second request opens nothing.
    /// </summary>
    private bool onlineOmegaFormShown;
    /// <summary>
    /// View model of the most recently opened online results window. Its display settings are
    /// copied into the next window's view model, so theme and similar choices persist across
    /// reopenings within this instance.
    /// </summary>
    private OnlineResultsViewModel onlineResults;

    /// <summary>
    /// File name only; ShowUserManual resolves it against the application directory.
    /// </summary>
    private static readonly string UserManualFileName = "SwimMeetManager_dokumentace.pdf";

    public CustomDialogs(Settings settings, IDialogService dialogService, DataContext context, LicenseManager licenseManager, IServiceLogger logger, DistancesMapper distancesMapper, ApplicationDirectory applicationDirectory, AutoXmlExportService autoXmlExportService)
    {
        this.settings = settings;
        this.dialogService = dialogService;
        this.context = context;
        this.licenseManager = licenseManager;
        this.logger = logger;
        this.distancesMapper = distancesMapper;
        this.applicationDirectory = applicationDirectory;
        this.autoXmlExportService = autoXmlExportService;
    }

    public CompetitionInfo Competition => context.Competition;

    /// <summary>
    /// Any license state that the manager does not report as valid counts as demo, not only a
    /// missing license.
    /// </summary>
    public bool IsDemoVersion => !licenseManager.Valid;

    /// <summary>
    /// The About dialog opens when 30 or fewer days remain, which includes zero and negative counts
    /// for an already expired license.
    /// </summary>
    public void CheckExpiration()
    {
        if (licenseManager.DaysToExpiration <= 30)
        {
            ShowAboutForm();
        }
    }

    public void ShowAboutForm()
    {
        var view = new AboutView();
        var vm = view.ViewModel;
        var mapper = new AboutMapper();

        // After registration the view model is initialized again, so the license details shown in
        // the open About dialog reflect the new registration.
        vm.RegisterAction = _ =>
        {
            ShowRegisterForm();
            mapper.InitAboutViewModel(vm);
        };
        mapper.InitAboutViewModel(vm);
        view.ShowDialogCentered();
    }

    public void CheckSupporedSystem(SystemVersionInfo systemVersionInfo)
    {
        if (!systemVersionInfo.IsSupported)
        {
            new SupportWarningView().ShowDialogCentered();
        }
    }

    public void ShowRegisterForm()
    {

        // RegisterLicense returns true on success and false after reporting and logging the error,
        // so the view can tell whether registration worked.
        new RegisterLicenseView
        {
            ViewModel =
            {
                RegisterAction = RegisterLicense
            }
        }.ShowDialogCentered();
    }

    public void ShowFinaPointsCalculator()
    {
        var view = new FinaPointsCalculatorView();
        var model = view.ViewModel;
        var mapper = new FinaPointsCalculatorMapper();

        mapper.InitViewModel(model);
        // The view calls these delegates in both directions, time to points and points to time,
        // and both look up the same points table in settings.
        model.CalculatePointsFunc = CalculateFinaPoints;
        model.CalculateTimeFunc = CalculateFinaTime;
        view.ShowDialogCentered();
    }

    public async Task ShowNewsForm()
    {
        // Release notes are requested for the running assembly version and rendered as HTML for
        // the same version. Exceptions from the request are not caught here and reach the caller.
        var releaseNotes = await Repository.Resolve<RalteVikClient>().Api.ReleaseNotes.GetPath.GetAsync(c =>
        {
            c.QueryParameters.Version = settings.AssemblyVersion;
        });

        // A null response is treated as nothing to show, and no dialog is opened.
        if (releaseNotes == null)
        {
            return;
        }

        var html = new HtmlFormatter().GetReleaseNotesHtml(releaseNotes, settings.AssemblyVersion);

        new NewsView
        {
            ViewModel =
            {
                Html = html
            }
        }.ShowDialogCentered();
    }

    public void ShowOmegaSourceForm()
    {
        var view = new OmegaSourceView();
        var model = view.ViewModel;
        model.FolderPath = settings.App.OmegaFolderPath;
        model.BackupFolderPath = settings.App.OmegaBackupFolderPath;
        model.FileNamePattern = settings.App.OmegaFileNamePattern;
        // Any load type other than Quantum is shown as OmegaCore, so saving can change another
        // load type to InfoTab.
        model.OmegaType = context.Competition.ResultLoadType == ResultLoadType.Quantum ? Views.Wpf.Enums.OmegaType.OmegaBackup : Views.Wpf.Enums.OmegaType.OmegaCore;
        view.ShowDialogCentered();

        // Folder paths and the file pattern are written to settings and saved. The load type is
        // changed on the competition held in the data context and is not saved by this method.
        if (model.Save)
        {
            settings.App.OmegaFolderPath = model.FolderPath;
            settings.App.OmegaBackupFolderPath = model.BackupFolderPath;
            settings.App.OmegaFileNamePattern = model.FileNamePattern;
            settings.Save();
            context.Competition.ResultLoadType = model.OmegaType == Views.Wpf.Enums.OmegaType.OmegaCore ? ResultLoadType.InfoTab : ResultLoadType.Quantum;
        }
    }

    public void ShowResultsClassForm()
    {
        var view = new ResultClassView();
        var model = view.ViewModel;
        var mapper = new ResultClassMapper();

        mapper.MapFromSettings(model, settings);
        view.ShowDialogCentered();

        if (model.Save)
        {
            mapper.MapToSettings(model, settings);
            settings.Save();
        }
    }

    /// <summary>
    /// Returns whether the user saved, so the caller can react to changed settings.
    /// </summary>
    public bool ShowSettingsForm(AutoBackupService backupService, string competitionFilePath)
    {
        var view = new SettingsView();
        var model = view.ViewModel;
        var mapper = new SettingsMapper();

        mapper.MapFromSettings(model, settings, competitionFilePath);
        view.ShowDialogCentered();

        if (model.Save)
        {
            mapper.MapToSettings(model, settings);
            settings.Save();
            // The backup service is restarted and the XML export rescheduled after saving, so that
            // new backup and export settings take effect without restarting the application.
            backupService.Restart();
            autoXmlExportService.ScheduleExport();
        }

        return model.Save;
    }

    public async Task ShowPointsSettingsForm()
    {
        var view = new PointsSelectionView();
        var model = view.ViewModel;
        // The points tables are loaded before the dialog opens. The same instance is passed to
        // both mapping calls, so changes the user makes are applied to it on save.
        var points = await Repository.Resolve<FinaPointsService>().LoadFinaPointsAsync();
        var mapper = new PointsSelectionMapper(context.Competition);

        mapper.MapToViewModel(points, settings, model);
        view.ShowDialogCentered();

        if (model.Save)
        {
            mapper.MapFromViewModel(points, settings, model);
            settings.Save();
        }
    }

    public void ShowClubsCounterForm()
    {
        var mapper = new ClubCountersMapper();
        var view = new ClubsCounterView();
        var model = view.ViewModel;

        mapper.Map(model);
        view.ShowDialogCentered();

        if (model.Save)
        {
            // The club list in settings is replaced as a whole by the dialog's list, so clubs
            // removed in the dialog are gone after saving.
            settings.Clubs.Clear();
            settings.Clubs.AddRange(model.Clubs.Select(mapper.MapFromViewModelItem));
            settings.Save();
        }
    }

    public void ShowStrokesForm()
    {
        var mapper = new StrokesMapper();
        var view = new StrokesView();
        var model = view.ViewModel;

        mapper.MapToViewModel(model);
        view.ShowDialogCentered();

        if (model.Save)
        {
            mapper.MapFromViewModel(model);
            settings.Save();
        }
    }

    public void ShowDistancesForm()
    {
        var view = new DistancesView();
        var model = view.ViewModel;

        distancesMapper.Map(model);
        view.ShowDialogCentered();

        if (model.Save)
        {
            // Only user-defined distances are replaced. System distances stay in settings
            // untouched, and system items from the view model are filtered out so they are not
            // added twice.
            settings.Distances.RemoveWhere(x => !x.IsSystemObject);
            settings.Distances.AddRange(
                model.Distances
                    .Where(x => !x.IsSystem)
                    .Select(distancesMapper.MapFromViewModelItem));
            settings.Save();
        }
    }

    /// <summary>
    /// With canEdit false the dialog only selects a rule and reason, and nothing is written to
    /// settings. The returned value is default when the user cancels.
    /// </summary>
    public Disqualification ShowDisqualificationsForm(bool canEdit)
    {
        var mapper = Repository.Resolve<DisqualificationsMapper>();
        var view = new DisqualificationsView();
        var model = view.ViewModel;

        mapper.MapToViewModel(model, canEdit);
        view.ShowDialogCentered();

        if (model.Save)
        {
            if (canEdit)
            {
                mapper.MapToSettings(model);
                settings.Save();
            }

            // The code assumes the view model has a rule and reason selected whenever Save is set.
            return new Disqualification(model.SelectedRule!, model.SelectedReason!);

        }

        // Callers such as EntryDisqualification test this default value with IsEmpty to detect a
        // cancelled dialog.
        return default;
    }

    public void ShowOnlineResultsForm(object sender)
    {
        if (!onlineOmegaFormShown)
        {
            var view = new OnlineResultsView();
            view.Topmost = !settings.App.OnlineResultsCanDisappear;

            // Brushes are created once per window and captured by the theme handlers below, so
            // switching themes reuses the same instances.
            var dark = CreateBrush(22, 22, 22);
            var light = CreateBrush(255, 255, 255);
            var hoverLight = CreateBrush(189, 189, 189);
            var hoverDark = CreateBrush(66, 66, 66);
            var titleBarLight = CreateBrush(222, 222, 222);
            var titleBarDark = CreateBrush(0, 0, 0);

            var model = view.ViewModel;
            model.OnTopChanged = onTop =>
            {
                view.Topmost = onTop;
            };
            model.LightThemeAction = () =>
            {
                // A transparent background wins over the theme. Otherwise light theme gives a
                // white background with dark text, and dark theme the reverse.
                view.Resources["BackgroundBrush"] = model.Transparent ? System.Windows.Media.Brushes.Transparent : model.LightTheme ? light : dark;
                view.Resources["ForegroundBrush"] = model.LightTheme ? dark : light;
                view.Resources["HoverBrush"] = model.LightTheme ? hoverLight : hoverDark;
                view.Resources["TitleBarBrush"] = model.LightTheme ? titleBarLight : titleBarDark;
            };
            model.OnTransparentChanged = isTransparent =>
            {
                // Leaving transparent mode restores the background brush of the current theme.
                view.Resources["BackgroundBrush"] = isTransparent ? System.Windows.Media.Brushes.Transparent : model.LightTheme ? light : dark;
            };

            // The menu item is needed to show connection state. Without it the method returns
            // before the window is shown, and the open flag stays false.
            if (sender is not System.Windows.Forms.ToolStripMenuItem menuItem)
            {
                return;
            }

            var mapper = new OnlineResultsMapper();
            mapper.MapConnectionSettings(model);
            // On the first opening there is no previous view model, so only connection settings
            // are mapped.
            if (onlineResults is not null)
            {
                mapper.MapGuiSettings(onlineResults, model);
            }
            onlineResults = model;

            view.Closed += (o, e) =>
            {
                // On close, connection settings are saved to disk and the menu item color is
                // reset.
                OnOnlineResultsViewClosed(model, mapper, menuItem);
            };

            model.Connected += (o, e) =>
            {
                menuItem.ForeColor = Color.Green;
            };

            model.Disconnected += (o, e) =>
            {
                menuItem.ForeColor = Color.Red;
            };

            // Menu item colors mean: red after opening until connected, green while connected, red
            // after a disconnect, black once the window is closed.
            view.ShowAsyncCentered();
            onlineOmegaFormShown = true;
            menuItem.ForeColor = Color.Red;
        }
    }

    private void OnOnlineResultsViewClosed(OnlineResultsViewModel model, OnlineResultsMapper mapper, System.Windows.Forms.ToolStripMenuItem menuItem)
    {
        onlineOmegaFormShown = false;
        // Only the connection settings section is written back. Display settings live on in the
        // onlineResults field and are not persisted by this call.
        mapper.MapToSettings(model, settings.App.OnlineResultsSettings);
        settings.Save();
        menuItem.ForeColor = Color.Black;
    }

    public void ShowRemoveReserves()
    {
        var service = Repository.Resolve<RemoveReservesService>();
        var view = new RemoveReservesView();
        var model = view.ViewModel;

        // The dialog starts with a limit of 1 entry. The chosen limit is applied by the service's
        // RemoveEntries through the action set below.
        model.EntriesLimit = 1;
        model.RemoveReservesAction = service.RemoveEntries;

        view.ShowDialogCentered();
    }

    public void ShowMastersPointsCalculatorView()
    {
        // An error message is shown instead of the calculator when settings hold no masters points
        // tables.
        if (settings.MastersPoints.Count == 0)
        {
            dialogService.ShowError($"Nenalezeny žádné bodové tabulky pro masters.");
            return;
        }
        var view = new MastersPointsCalculatorView();
        var model = view.ViewModel;
        var mapper = new MastersPointsCalculatorMapper();
        mapper.MapToViewModel(model);

        view.ShowDialogCentered();
    }

    public async Task ShowWebNewsView(bool fromLastDate)
    {
        try
        {
            var news = await Repository.Resolve<RalteVikClient>().Api.News.GetNews.GetAsync(c =>
            {
                // At most six news items are requested from the web service.
                c.QueryParameters.Count = 6;
            });

            // When fromLastDate is false, from is DateTime.MinValue, so every dated item passes
            // the filter.
            var from = fromLastDate ? settings.App.LastNewsDate : default;
            var view = new WebNewsView();
            var model = view.ViewModel;
            // The view calls this action to record today as the last news date, so a later call
            // with fromLastDate true shows only items created on or after that day.
            model.UpdateLastDateAction = () =>
            {
                settings.App.LastNewsDate = DateTime.Today;
                settings.Save();
            };

            news ??= new List<NewsItemViewModel>();

            // Items without a creation time compare as DateTime.MinValue. They pass the filter
            // only when from is MinValue and are then skipped by the null check below. For
            // example, with LastNewsDate on the 10th, an item created on the 9th is dropped and
            // one from the 10th is kept.
            foreach (var n in news.Where(x => (x.CreationTime?.LocalDateTime ?? default) >= from))
            {
                if (n.CreationTime is not null)
                {
                    model.Items.Add(new WebNewsViewModel.WebNewsItem
                    {
                        Id = n.Id ?? 0,
                        CreationTime = n.CreationTime.Value.LocalDateTime,
                        Title = n.Title ?? string.Empty,
                        Text = $"<meta http-equiv='Content-Type' content='text/html;charset=UTF-8'>\r\n{n.Text ?? string.Empty}"
                    });
                }
            }

            // The dialog is shown only when at least one item passed the filter, so an empty
            // result shows nothing.
            if (model.Items.Count > 0)
            {
                view.ShowDialogCentered();
            }
        }
        catch (Exception)
        {
            //Nepotřebujeme nic řešit
        }
    }

    /// <summary>
    /// Returns true only when an entry was given and the user saved. The note is then already
    /// updated on the entry.
    /// </summary>
    public bool ShowResultNoteForm(EntryBase? entry)
    {
        if (entry is not null)
        {
            var view = new ResultNoteView();
            var model = view.ViewModel;
            model.Note = entry.Note;
            view.ShowDialogCentered();

            if (model.Save)
            {
                entry.Note = model.Note;
                return true;
            }
        }

        return false;
    }

    public int? ShowSubPositionForm(int subPosition)
    {
        var view = new SubPositionView();
        var model = view.ViewModel;
        model.SubPosition = subPosition;
        view.ShowDialogCentered();

        // Returns null when the user cancels, otherwise the edited value.
        return model.Save ? model.SubPosition : null;
    }

    public void ShowUserManual()
    {
        try
        {
            var filePath = applicationDirectory.GetFilePath(UserManualFileName);

            if (File.Exists(filePath))
            {
                // UseShellExecute opens the PDF with the program the system associates with that
                // file type.
                Process.Start(new ProcessStartInfo(filePath) { UseShellExecute = true });
            }
            else
            {
                dialogService.ShowError($"Uživatelská dokumentace nenalezena");
            }
        }
        catch (Exception ex)
        {
            dialogService.ShowError(ex);
        }
    }

    /// <summary>
    /// Toggles disqualification. A disqualified entry is cleared without a dialog; otherwise the
    /// user picks a reason from the non-editable dialog. Returns true when the entry was changed
    /// and false when the dialog was cancelled.
    /// </summary>
    public bool EntryDisqualification(EntryBase entry)
    {
        if (entry.IsDisqualified)
        {
            entry.DisqualificationReason = string.Empty;
            entry.DisqualificationRule = string.Empty;
            return true;
        }

        var reason = ShowDisqualificationsForm(false);
        if (!reason.IsEmpty)
        {
            entry.DisqualificationReason = reason.Reason;
            entry.DisqualificationRule = reason.Rule;
            return true;
        }

        return false;
    }

    public void ShowFinalTimeEqualWarning(EntryBase[] entry)
    {
        // Lane numbers are joined with commas, so entries in lanes 3 and 5 produce "3,5" in the
        // warning.
        dialogService.ShowWarning($"Shoda času na drahách: {entry.Join(e => e.LineNumber.ToString(), ',')}.");
    }

    public async Task<AutoBackupService.BackupInfo?> ShowBackupsForm(AutoBackupService backupService)
    {
        var list = await backupService.GetBackupsList();

        // The comparison result is negated, so the list is sorted newest backup first.
        list.Sort(Comparer<AutoBackupService.BackupInfo>.Create((x, y) => -1 * x.BackupCreationTime.CompareTo(y.BackupCreationTime)));

        var view = new BackupsView();
        var model = view.ViewModel;
        foreach (var item in list)
        {
            // Service records are copied into view model records, and on save the selected one is
            // copied back into the service type.
            model.Backups.Add(new Views.Wpf.ViewModels.Other.BackupInfo(item.CompetitionName, item.CompetitionDate, item.BackupPath, item.BackupCreationTime));
        }

        view.ShowDialogCentered();

        // Null means the dialog was cancelled or saved with no backup selected.
        if (model.Save && model.SelectedBackup is not null)
        {
            return new AutoBackupService.BackupInfo(model.SelectedBackup.CompetitionName, model.SelectedBackup.CompetitionDate, model.SelectedBackup.BackupPath, model.SelectedBackup.BackupCreationTime);
        }

        return null;
    }

    private async Task<bool> RegisterLicense(RegisterLicenseViewModel model)
    {
        try
        {
            await licenseManager.RegisterLicenseAsync(model.LicenseId, model.UserName);
            return true;
        }
        catch (Exception ex)
        {
            // For one specific server message the error shown gets an extra line telling the user
            // where to manage registered licenses. Every other error is shown as the exception.
            if (ex.Message.Contains("dosáhl maximálního počtu"))
            {
                dialogService.ShowError($"{ex.Message}\r\nRegistrované licence můžete spravovat v klientské sekci na webu https://vendor.example");
            }
            else
            {
                dialogService.ShowError(ex);
            }

            // Every failure is logged after the user has been told, whichever message was shown.
            await logger.LogErrorAsync(ex);
        }

        return false;
    }

    /// <summary>
    /// Returns 0 when the distance or stroke id is unknown or no points table matches the distance,
    /// stroke, pool length and gender. Otherwise the time text is parsed and scored against that
    /// table.
    /// </summary>
    private int CalculateFinaPoints(string time, long strokeId, long distanceId, int genderId, int poolLength)
    {
        var d = settings.Distances.TryFind(distanceId);
        var s = settings.Strokes.TryFind(strokeId);
        if (d is null || s is null)
            return 0;

        var points = settings.FinaPoints.GetPoints(d, s, poolLength, (Gender)genderId);
        if (points is not null)
        {
            return points.GetPoints(TimePeriod.ParseExact(time));
        }

        return 0;
    }

    /// <summary>
    /// The reverse of CalculateFinaPoints. When no table is found it returns the text of a default
    /// time period instead of failing.
    /// </summary>
    private string CalculateFinaTime(int points, long strokeId, long distanceId, int genderId, int poolLength)
    {
        var d = settings.Distances.TryFind(distanceId);
        var s = settings.Strokes.TryFind(strokeId);
        if (d is null || s is null)
            return default(TimePeriod).ToString();

        var pointsTable = settings.FinaPoints.GetPoints(d, s, poolLength, (Gender)genderId);
        if (pointsTable is not null)
        {
            return pointsTable.GetTime(points).ToString();
        }

        return default(TimePeriod).ToString();
    }

    internal static System.Windows.Media.SolidColorBrush CreateBrush(byte r, byte g, byte b)
    {
        // FromRgb gives a fully opaque color.
        return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(r, g, b));
    }
}
