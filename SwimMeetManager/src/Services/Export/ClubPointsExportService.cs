/*
 * Exports the club-points scorings ticked in the view model to an Excel file. It first checks that
 * at least one scoring is ticked, then asks for a save path and looks up the matching scoring
 * settings in the data context by id. It configures an Excel exporter from the view model's column
 * flags. The export starts in the background on a progress window's view model before that window
 * is shown. Errors thrown in this method, and those reported by the background task, go to the
 * dialog service.
 */
using System.Runtime.CompilerServices;
using DataModel;
using DataModel.Excel;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Data;
using static SwimMeetManager.Extensions;
using SwimMeetManager.Forms;
using SwimMeetManager.Views.Wpf.Services.Export;
using SwimMeetManager.Views.Wpf.ViewModels.Export;
using SwimMeetManager.Views.Wpf.Views.Export;

namespace SwimMeetManager.Services.Export;

public class ClubPointsExportService(IDialogService dialogService, DataContext context, ClubPointsManager clubPointsManager) : IExportService<ExportClubPointsViewModel>
{
    public void ExportToFile(ExportClubPointsViewModel viewModel)
    {
        try
        {
            // With nothing ticked the method returns here, before any save dialog opens.
            if (viewModel.ClubPoints.Count(c => c.IsChecked) == 0)
            {
                dialogService.ShowInfo(FormattableStringFactory.Create("Je potřeba vybrat alespoň jedno bodování k exportu"));
                return;
            }

            var filename = dialogService.ShowSaveFile(FileFilters.ExcelFiles);

            // A null name means the save dialog was cancelled, so nothing is exported.
            if (filename == null)
                return;

            var selectedPointIds = viewModel.ClubPoints.Where(c => c.IsChecked).Select(c => c.Id).ToList();
            var pointsData = context.ClubPointsSettings.Where(s => selectedPointIds.Contains(s.Id)).ToList();

            IExcelExport exporter = new ClubPointsExcelExport(filename, clubPointsManager, pointsData)
            {
                ExportClubName = viewModel.ExportClubName,
                ExportFinaPoints = viewModel.ExportFinaPoints,
                ExportPositionPoints = viewModel.ExportPositionPoints,
                ExportEntriesCount = viewModel.ExportEntryCount,
                ExportCompetitorsCount = viewModel.ExportCompetitorsCount,
                ExportAgeAverage = viewModel.ExportAverageAge
            };

            ExportProgressView view = new ExportProgressView
            {
                ViewModel =
                {
                    Exporter = exporter,
                    ExportTitle = "Bodové výkony družstev",
                }
            };

            // The background export is started before the window is shown, and its failures reach
            // the dialog service through this callback, not through the catch below.
            view.ViewModel.StartExportAsync().SafeFireAndForget(true, ex => dialogService.ShowError(ex));

            view.ShowDialogCentered();
        }
        catch (Exception e)
        {
            dialogService.ShowError(e);
        }
    }
}
