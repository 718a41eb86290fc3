/*
 * Gathers the main window's export handlers, with their services taken from the primary
 * constructor. Most handlers hand a notification text and an Action<string> writer to
 * ExportToFile. It asks for the target path, runs the writer, reports the file name through
 * NotifyIcon and turns any exception into an error dialog. Exports with options open a WPF dialog
 * whose session, event, club and region lists are filled through BaseMapper first. The CSV writers
 * share WriteCsv and the semicolon separator; the Quantum seeding builds its own lines in the
 * competition's default encoding. NotifyIcon must be set before the first export succeeds.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using DataModel;
using DataModel.Excel;
using DataModel.Extensions;
using DataModel.Services;
using DataModel.Stream;
using DataModel.Stream.Export;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Data;
using SwimMeetManager.Forms;
using SwimMeetManager.Mappers.Export;
using SwimMeetManager.Mappers.Other;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
using SwimMeetManager.Views.Wpf.ViewModels.Export;
using SwimMeetManager.Views.Wpf.Views.Export;
using ClubPointsItemViewModel = SwimMeetManager.Views.Wpf.ViewModels.Printing.ClubPointsViewModel.ClubPointsItemViewModel;
using FinalPosition = SwimMeetManager.Views.Wpf.Enums.FinalPosition;

namespace SwimMeetManager.Services.Export;

/// <summary>
/// Handlers of the Export menu. Each one asks for the target file, writes it and tells the user
/// through the tray icon; the dialogs with options hand the export to their service.
/// </summary>
public class ExportEvents(DataContext context, Settings settings, IDialogService dialogService, LicenseManager licenseManager,
    OmegaCsvExporter omegaCsvExporter, OldPeldetroWebExporter oldPeldetroWebExporter, ClubPointsManager clubPointsManager,
    SummaryCalculator summaryCalculator, TextResultsOldService textResultsOldService)
{
    /// <summary>
    /// Used by both WriteCsv and the Quantum seeding lines, so every CSV written here splits
    /// columns on a semicolon.
    /// </summary>
    private const char ColumnSeparator = ';';

    /// <summary>
    /// Set by MainForm once its components exist.
    /// </summary>
    public NotifyIcon NotifyIcon { get; set; }

    /// <summary>
    /// Each menu click only picks the notification text, the writer and the file filter; choosing
    /// the path, error handling and notifying are left to ExportToFile.
    /// </summary>
    public void ExportOmegaEntriesClick(object sender, EventArgs e)
        => ExportToFile("Přihlášky pro Omegu exportovány do souboru {0}", omegaCsvExporter.ExportOmegaEntries, FileFilters.TextTableFiles);

    public void ExportOmegaSeedingClick(object sender, EventArgs e)
        => ExportToFile("Rozlosování pro Omegu exportováno do souboru {0}", omegaCsvExporter.ExportOmegaSeeding, FileFilters.TextTableFiles);

    public void ExportPeldetroEntriesClick(object sender, EventArgs e)
        => ExportToFile("Přihlášky exportovány do souboru {0}", oldPeldetroWebExporter.ExportPeldetroEntries, FileFilters.TextTableFiles);

    public void ExportPeldetroSeedingClick(object sender, EventArgs e)
        => ExportToFile("Rozlosování exportováno do souboru {0}", oldPeldetroWebExporter.ExportPeldetroSeeding, FileFilters.TextTableFiles);

    public void ExportPeldetroResultsClick(object sender, EventArgs e)
        => ExportToFile("Výsledky exportovány do souboru {0}", oldPeldetroWebExporter.ExportPeldetroResults, FileFilters.TextTableFiles);

    public void ExportScheduleClick(object sender, EventArgs e)
        => ExportToFile("Program disciplín exportován do souboru {0}", oldPeldetroWebExporter.ExportSchedule, FileFilters.TextTableFiles);

    /// <summary>
    /// Runs the same exporter method as ExportPeldetroSeedingClick, so both menu items write the
    /// same file.
    /// </summary>
    public void ExportSeedingClick(object sender, EventArgs e)
        => ExportToFile("Rozlosování exportováno do souboru {0}", oldPeldetroWebExporter.ExportPeldetroSeeding, FileFilters.TextTableFiles);

    /// <summary>
    /// The new text results service is created per click, while the old one is the injected
    /// instance.
    /// </summary>
    public void ExportResultsClick(object sender, EventArgs e) => ShowResultsTextExport(new TextResultsNewService());

    public void ExportResultsOldClick(object sender, EventArgs e) => ShowResultsTextExport(textResultsOldService);

    /// <summary>
    /// The three flags select schedule, entries and results; each later menu item also includes
    /// what the earlier ones write.
    /// </summary>
    public void MenuItemLenexScheduleExportClick(object sender, EventArgs e) => ExportLenex("Program závodu exportován do souboru {0}", true, false, false);

    public void MenuItemLenexEntriesClick(object sender, EventArgs e) => ExportLenex("Přihlášky exportovány do souboru {0}", true, true, false);

    public void MenuItemLenexResultsClick(object sender, EventArgs e) => ExportLenex("Výsledky exportovány do souboru {0}", true, true, true);

    public void OnMenuItemExportClubsToCsvClick(object sender, EventArgs e)
        => ExportToFile("Kluby exportovány do souboru {0}", ExportClubsToCsv, FileFilters.TextTableFiles);

    public void OnMenuItemExportCompetitorsToCsvClick(object sender, EventArgs e)
        => ExportToFile("Závodníci exportováni do souboru {0}", ExportCompetitorsToCsv, FileFilters.TextTableFiles);

    public void MenuItemPlav09ScheduleClick(object sender, EventArgs e)
        => ExportToFile("Program disciplín exportován do souboru {0}", new OtherExporter(context).ExportSchedulePlav09, FileFilters.DataFiles);

    public void MenuItemCompetitionXmlExportClick(object sender, EventArgs e)
        => ExportToFile("Závod exportován do souboru {0}", path => new CompetitionXmlExporter(context, settings).Export(path), FileFilters.XmlFiles);

    /// <summary>
    /// One dictionary entry per club points settings, keyed by its name; two settings with the same
    /// name make ToDictionary throw, which ExportToFile shows as an error.
    /// </summary>
    public void MenuItemExportClubPointsResultsClick(object sender, EventArgs e)
        => ExportToFile("Bodování družstev exportováno do souboru {0}",
            path => new ExportClubPoints(context.ClubPointsSettings.ToDictionary(s => s.Name, clubPointsManager.GetResults)).Export(path),
            FileFilters.TextTableFiles);

    /// <summary>
    /// Sessions are listed with the flag set, and only finished events are offered; the dialog
    /// itself runs the CSV export service, which receives the tray icon for its own notice.
    /// </summary>
    public void EportEventResults()
    {
        var view = new ExportCsvEventResultsView();
        var mapper = new BaseMapper();
        mapper.InitSessions(view.ViewModel.Sessions, true);
        mapper.InitEvents(view.ViewModel.Events, EventStatus.Finished);
        view.ViewModel.ExportAction = new CsvEventResultsExportService(NotifyIcon, new ExportCsvEventResultsMapper(context)).Export;
        view.ShowDialogCentered();
    }

    public void ExportScheduleToCsv()
        => ExportToFile("Program disciplín exportován do souboru {0}", ExportScheduleToCsv, FileFilters.TextTableFiles);

    public void ExportEventsSeedingToCsv()
        => ExportToFile("Rozlosování exportováno do souboru {0}", ExportEventsSeedingToCsv, FileFilters.TextTableFiles);

    /// <summary>
    /// The fee column is the user's choice, as in the printed counts.
    /// </summary>
    public void OnMenuItemExcelSummaryExportClick(object sender, EventArgs e)
    {
        // The question returns a nullable answer, so only an explicit yes adds the fees.
        var printFee = dialogService.ShowQuestion($"Exportovat také startovné klubů?") == true;
        // Fees are recalculated before the path is asked, so the export sees current values; this
        // also happens when the save dialog is then cancelled.
        context.CalculateFees();
        ExportToFile("Počty exportovány do souboru {0}", new EntriesSumaryExport(printFee, summaryCalculator).Export, FileFilters.ExcelFiles);
    }

    public void OnMenuItemExcelResultsExportClick(object sender, EventArgs e)
    {
        var view = new ExportEventResultsView();
        var mapper = new BaseMapper();
        mapper.InitSessions(view.ViewModel.Sessions, true);
        mapper.InitEvents(view.ViewModel.Events, EventStatus.Finished);
        // Custom enables the column options.
        view.ViewModel.PrintSettingsType = PrintSettingsType.Custom;
        view.ShowDialogCentered();
    }

    public void OnMenuItemExcelClubResultsExportClick(object sender, EventArgs e)
    {
        var view = new ExportClubResultsView();
        InitClubs(view.ViewModel.Clubs, view.ViewModel.Regions);
        // Total is preselected as the position shown in the club results.
        view.ViewModel.PositionType = FinalPosition.Total;
        view.ShowDialogCentered();
    }

    public void OnMenuItemExcelClubStartListExport(object sender, EventArgs e)
    {
        var view = new ExportClubStartListView();
        InitClubs(view.ViewModel.Clubs, view.ViewModel.Regions);
        view.ShowDialogCentered();
    }

    public void OnMenuItemExcelEventStartListExport(object sender, EventArgs e)
    {
        var view = new ExportEventStartListView();
        var mapper = new BaseMapper();
        mapper.InitSessions(view.ViewModel.Sessions, true);
        mapper.InitEvents(view.ViewModel.Events);
        view.ShowDialogCentered();
    }

    public void OnMenuItemExcelClubPointsClick(object sender, EventArgs e)
    {
        var view = new ExportClubPointsView();
        // One row per club points settings, carrying its id, its gender cast to the view enum by
        // value, and its name.
        foreach (var points in context.ClubPointsSettings)
        {
            view.ViewModel.ClubPoints.Add(new ClubPointsItemViewModel(points.Id, (Views.Wpf.Enums.Gender)points.Gender, points.Name));
        }
        view.ShowDialogCentered();
    }

    public void OnMenuItemExportQuantumSeedingClick(object sender, EventArgs e)
    {
        var view = new ExportQuantumSeedingView();
        // The dialog gathers the options and calls ExportQuantumSeeding with its own view model.
        view.ViewModel.ExportAction = ExportQuantumSeeding;
        view.ShowDialogCentered();
    }

    /// <summary>
    /// One line per seeded lane, keyed as the timing's results file that QuantumParser reads:
    /// event number, round, heat from zero, lap 0 and lane, then the swimmer. The options put the
    /// club in place of the country and name the clubs of swimmers and relays.
    /// </summary>
    public void ExportQuantumSeeding(ExportQuantumSeedingViewModel viewModel)
        => ExportToFile("Rozlosování pro Quantum exportováno do souboru {0}", path =>
        {
            var builder = new StringBuilder();
            // Only events in the Seeded state are written, unlike the CSV seeding export, which
            // also takes finished events.
            foreach (var heat in context.Events.GetEventsSorted().Where(x => x.EventStatus == EventStatus.Seeded)
                .SelectMany(evt => evt.GetHeats()))
            {
                foreach (var entry in heat.GetEntries().OrderBy(x => x.LineNumber))
                {
                    var individual = entry as EntryIndividual;
                    var row = new CsvRow();
                    row.Add(heat.Event.EventNumber);
                    // The round column is the event type's numeric value divided by 10 with
                    // integer division: values 20 to 29 all write 2.
                    row.Add((int)heat.Event.EventType / 10);
                    // Heats are numbered from 1 in the model and from 0 in the file: heat 1 writes
                    // 0.
                    row.Add(heat.HeatNumber - 1);
                    row.Add(0);
                    row.Add(entry.LineNumber);
                    // For a relay the cast to EntryIndividual yields null, so the last-name column
                    // takes the relay's name and first name and birth year stay empty.
                    row.AddText(individual?.Competitor.LastName ?? ((EntryRelay)entry).Name);
                    row.AddText(individual?.Competitor.FirstName ?? string.Empty);
                    row.AddText(individual?.Competitor.BirthYear.ToString() ?? string.Empty);
                    row.AddText(viewModel.ReplaceCountry ? entry.Club.ShortName : entry.Club.Country);
                    // Individuals follow the competitor-club option and relays the relay-clubs
                    // option; unticked, the column is written empty.
                    row.AddText((individual != null ? viewModel.ExportCompetitorClub : viewModel.ExportRelayClubs) ? entry.Club.ShortName : string.Empty);
                    builder.AppendLine(row.GetLine(ColumnSeparator));
                }
            }
            // Written in the competition's default encoding, not the UTF-8 that WriteCsv uses.
            File.WriteAllBytes(path, context.DefaultEncoding.GetBytes(builder.ToString()));
        }, FileFilters.TextFiles);

    /// <summary>
    /// The competition id and token typed in the dialog are kept for the competition's next
    /// upload.
    /// </summary>
    private void ShowResultsTextExport(TextResultsExportService exportService)
    {
        var view = new ResultsTextExportView();
        var viewModel = view.ViewModel;
        viewModel.ExportService = exportService;
        InitClubs(viewModel.Clubs, viewModel.Regions);
        // The nation list holds each non-empty club country once, sorted alphabetically.
        context.Clubs.Select(x => x.Country).Where(x => !string.IsNullOrEmpty(x)).Distinct().OrderBy(x => x).ForEach(viewModel.Nations.Add);
        viewModel.CompetitionId = settings.App.CompetitionId;
        viewModel.CompetitionToken = settings.App.CompetitionToken;
        view.ShowDialogCentered();

        // Copied back after the dialog closes however it was closed, then saved with the rest of
        // the settings.
        settings.App.CompetitionId = viewModel.CompetitionId;
        settings.App.CompetitionToken = viewModel.CompetitionToken;
        settings.Save();
    }

    /// <summary>
    /// The compressed LENEX filter comes first, followed by the plain data filter.
    /// </summary>
    private void ExportLenex(string message, bool schedule, bool entries, bool results)
        => ExportToFile(message, new LenexExporter(schedule, entries, results, settings, context, licenseManager).Export,
            FileFilters.LenexCompresedFiles, FileFilters.LenexDataFiles);

    /// <summary>
    /// Fills the club rows and the region list for the club-based dialogs; the flag passed with the
    /// regions is set for every caller here.
    /// </summary>
    private static void InitClubs(Collection<ClubItemViewModel> clubs, Collection<string> regions)
    {
        var mapper = new BaseMapper();
        mapper.InitClubs(clubs);
        mapper.InitRegions(regions, true);
    }

    /// <summary>
    /// A null path means the save dialog was cancelled and nothing is written. The notification
    /// follows only a writer that returned without throwing.
    /// </summary>
    private void ExportToFile(string message, Action<string> export, params FileFilter[] filters)
    {
        var filePath = dialogService.ShowSaveFile(filters);
        if (filePath == null)
            return;

        try
        {
            export(filePath);
            NotifyIcon.Notify(message, Path.GetFileName(filePath));
        }
        catch (Exception ex)
        {
            dialogService.ShowError(ex, "Export se nezdařil");
        }
    }

    /// <summary>
    /// Clubs are ordered by short name; the header names match the cells in the same order.
    /// </summary>
    private void ExportClubsToCsv(string filePath)
        => WriteCsv(filePath, ["ShortName", "Name", "Country", "Region", "Address", "Contact", "Phone", "Email"],
            context.Clubs.OrderBy(x => x.ShortName).Select(x => new object[] { x.ShortName, x.Name, x.Country, x.Region, x.Address, x.Contact, x.Phone, x.Email }));

    /// <summary>
    /// Competitors are sorted by last name, then first name; gender uses its invariant short name
    /// and the club its short name.
    /// </summary>
    private void ExportCompetitorsToCsv(string filePath)
        => WriteCsv(filePath, ["LastName", "FirstName", "BirthYear", "Gender", "RegistrationId", "Club"],
            context.Competitors.OrderBy(x => x.LastName).ThenBy(x => x.FirstName)
                .Select(x => new object[] { x.LastName, x.FirstName, x.BirthYear, x.Gender.GetShortNameInvariant(), x.RegistrationId, x.Club.ShortName }));

    /// <summary>
    /// One row per event in schedule order, repeating its session's number, name, ISO date
    /// (yyyy-MM-dd) and times on every row.
    /// </summary>
    private void ExportScheduleToCsv(string filePath)
        => WriteCsv(filePath, ["SessionNumber", "SessionName", "Date", "WarmUpBegin", "SessionBegin", "EventNumber", "EventName", "Distance", "Stroke", "Gender", "EventType", "Categories"],
            context.Events.GetEventsSorted().Select(x => new object[] { x.Session.SessionNumber, x.Session.Name, x.Session.Date.ToString("yyyy-MM-dd"),
                x.Session.WarmUpBegin.TimeValue, x.Session.SessionBegin.TimeValue, x.EventNumber, x.Name, x.Distance.Name, x.Stroke.ShortName,
                x.Gender.GetShortNameInvariant(), x.EventType.GetShortName(), x.CategoriesShortText }));

    /// <summary>
    /// The lanes of the seeded events, heat by heat; a relay takes its name in the last-name column
    /// as in the results export.
    /// </summary>
    private void ExportEventsSeedingToCsv(string filePath)
        => WriteCsv(filePath, ["EventNumber", "EventName", "Heat", "Lane", "LastName", "FirstName", "BirthYear", "Club", "EntryTime"],
            context.Events.GetEventsSorted().Where(x => x.EventStatus == EventStatus.Seeded || x.EventStatus == EventStatus.Finished)
                .SelectMany(evt => evt.GetHeats())
                .SelectMany(heat => heat.GetEntries().OrderBy(x => x.LineNumber))
                .Select(x => x is EntryIndividual individual
                    ? new object[] { x.Event.EventNumber, x.Event.Name, x.Heat.HeatNumberText, x.LineNumber, individual.Competitor.LastName, individual.Competitor.FirstName, individual.Competitor.BirthYear, x.Club.ShortName, x.EntryTime }
                    : new object[] { x.Event.EventNumber, x.Event.Name, x.Heat.HeatNumberText, x.LineNumber, ((EntryRelay)x).Name, "", "", x.Club.ShortName, x.EntryTime }));

    /// <summary>
    /// A header line, then one line a row, in UTF-8 like the other CSV exports.
    /// </summary>
    private static void WriteCsv(string filePath, string[] header, IEnumerable<object[]> rows)
    {
        // The file is overwritten, not appended to; Encoding.UTF8 makes StreamWriter start the
        // file with a byte order mark.
        using var writer = new StreamWriter(filePath, false, Encoding.UTF8);
        // Prepending the header lets it go through the same CsvRow formatting as the data rows.
        foreach (var cells in rows.Prepend(header))
        {
            var row = new CsvRow();
            foreach (var cell in cells)
                row.Add(cell?.ToString());
            writer.WriteLine(row.GetLine(ColumnSeparator));
        }
    }
}
