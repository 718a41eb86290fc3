/*
 * Exports results of the checked events to Excel while a progress window is shown. Results are
 * computed before the save dialog opens, so the calculation runs even if the user then cancels.
 * The export itself is started as a fire-and-forget task whose failures go to an error dialog, and
 * the modal progress view is shown afterwards. Exceptions thrown while setting up the mapper,
 * exporter or view are caught by the surrounding handler.
 */
using DataModel;
using DataModel.Excel;
using DataModel.Extensions;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Data;
using SwimMeetManager.Forms;
using SwimMeetManager.Mappers.Export;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.Services.Export;
using SwimMeetManager.Views.Wpf.ViewModels.Export;
using SwimMeetManager.Views.Wpf.Views.Export;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SwimMeetManager.Services.Export
{
    public class EventResultsExportService : IExportService<ExportEventResultsViewModel>
    {
        private readonly IDialogService dialogService;
        private readonly DataContext context;
        private readonly ResultsManager resultsManager;

        public EventResultsExportService(IDialogService dialogService, DataContext context, ResultsManager resultsManager)
        {
            this.dialogService = dialogService;
            this.context = context;
            this.resultsManager = resultsManager;
        }

        public void ExportToFile(ExportEventResultsViewModel viewModel)
        {
            var events = context.Events.GetItemsById(viewModel.Events.Where(x => x.IsChecked).Select(x => x.Id));
            // A grouping chosen in the view model is honoured only for the GenericDocx print
            // settings. Any other settings type passes Default, which keeps each event's own
            // grouping.
            var resultsList = GetResultsList(events, viewModel.PrintSettingsType == PrintSettingsType.GenericDocx ? viewModel.ResultsGrouping : ResultsGrouping.Default);

            var filename = dialogService.ShowSaveFile(FileFilters.ExcelFiles);
            if (filename != null)
            {
                try
                {
                    var mapper = new ExportEventResultsMapper();
                    var settings = mapper.MapToModel(mapper.GetDefaultModel(), viewModel);

                    var isGenericDocx = viewModel.PrintSettingsType == PrintSettingsType.GenericDocx;
                    var exporter = new ResultsExcelExport(filename, context, resultsList, settings, isGenericDocx);
                    var view = new ExportProgressView()
                    {
                        ViewModel = { Exporter = exporter, ExportTitle = "Export výsledků" }
                    };

                    // The task is started before the modal dialog call, and nothing awaits it. Its
                    // errors therefore reach the user only through this callback.
                    Core.Extensions.TaskExtensions.SafeFireAndForget(view.ViewModel.StartExportAsync(), true, ex =>
                    {
                        dialogService.ShowError(ex);
                    });
                    view.ShowDialogCentered();
                }
                catch (Exception ex)
                {
                    dialogService.ShowError(ex);
                }
            }
        }

        private List<Results> GetResultsList(List<Event> events, ResultsGrouping resultsGroup)
        {
            var list = new List<Results>();
            foreach (var item in events)
            {
                var group = item.ResultsGrouping;
                // Default keeps the grouping stored on the event. Any other value overrides it for
                // every event, and the cast maps it to ResultsGroup by its underlying numeric
                // value.
                if (resultsGroup != ResultsGrouping.Default)
                    group = (ResultsGroup)resultsGroup;

                var results = resultsManager.GetResults(item, group);
                list.Add(results);
            }

            return list;
        }
    }
}
