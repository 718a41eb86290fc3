/*
 * Exports the results of the clubs ticked in the view model to an Excel file. A fixed default
 * configuration, with the final position set to Total, is mapped together with the view model into
 * the export configuration. After a save path is chosen, the results manager gets the configured
 * position type, and each selected club's results are gathered and sorted by short name. The
 * export runs in the background behind a progress window, and errors go to the dialog service.
 */
using DataModel;
using DataModel.Data;
using DataModel.Excel;
using DataModel.Extensions;
using DataModel.Localizations;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Data;
using static SwimMeetManager.Extensions;
using SwimMeetManager.Forms;
using SwimMeetManager.Mappers.Export;
using SwimMeetManager.Views.Wpf.Services.Export;
using SwimMeetManager.Views.Wpf.ViewModels.Export;
using SwimMeetManager.Views.Wpf.Views.Export;

namespace SwimMeetManager.Services.Export;

public class ClubResultsExportService(IDialogService dialogService, DataContext context, ILocalizationManager localizationManager,
    ClubResultsManager clubResultsManager) : IExportService<ExportClubResultsViewModel>
{
    public void ExportToFile(ExportClubResultsViewModel viewModel)
    {
        // Mapping happens outside the try block, so an exception here is not shown by the dialog
        // service and passes to the caller.
        var config = new ExportClubResultsMapper().MapToModel(new ExportClubResultsConfiguration(
            false, true, true, true, true,
            true, false, true, true,
            FinalPosition.Total, true), viewModel);
        try
        {
            var filename = dialogService.ShowSaveFile(FileFilters.ExcelFiles);

            if (filename != null)
            {
                // The position type is set on the manager before any club's results are gathered
                // below.
                clubResultsManager.SetPositions(config.FinalPosition);
                var results = context.Clubs.GetItemsById(viewModel.Clubs.Where(x => x.IsChecked).Select(x => x.Id).ToList())
                    .Select(clubResultsManager.GetResults).OrderBy(r => r.Club.ShortName).ToList();

                IExcelExport export = new ClubResultsExcelExport(filename, localizationManager, config, results);
                var exportView = new ExportProgressView
                {
                    ViewModel =
                    {
                        Exporter = export,
                        ExportTitle = "Export výsledků",
                    }
                };

                exportView.ViewModel.StartExportAsync().SafeFireAndForget(true, ex => dialogService.ShowError(ex));

                exportView.ShowDialogCentered();
            }
        }
        catch (Exception e)
        {
            dialogService.ShowError(e);
        }
    }
}
