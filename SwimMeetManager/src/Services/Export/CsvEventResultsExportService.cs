/*
 * Writes results for the events selected in the view model to a CSV file and reports success
 * through a tray notification. The mapper turns the view model into events, ResultsManager
 * computes the results of each event over the shared data context, and EventResultsExporter writes
 * them asynchronously. Cancelling the save dialog does nothing. Errors while mapping, computing or
 * writing are shown as an error dialog.
 */
using DataModel;
using DataModel.Stream.Export;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Mappers.Export;
using SwimMeetManager.Views.Wpf.ViewModels.Export;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SwimMeetManager.Services.Export
{
    public class CsvEventResultsExportService
    {
        private readonly DataContext context;
        private readonly IDialogService dialogService;
        private readonly NotifyIcon notifyIcon;
        private readonly ExportCsvEventResultsMapper mapper;

        public CsvEventResultsExportService(
            NotifyIcon notifyIcon, 
            ExportCsvEventResultsMapper mapper)
        {
            context = Repository.Resolve<DataContext>();
            dialogService = Repository.Resolve<IDialogService>();
            this.notifyIcon = notifyIcon;
            this.mapper = mapper;
        }

        public async Task Export(ExportCsvEventResultsViewModel viewModel)
        {
            var filePath = dialogService.ShowSaveFile([new(@"*.csv")]);

            if (filePath != null)
            {
                try
                {
                    var exporter = new EventResultsExporter();
                    var resultsList = this.GetResultsList(mapper.MapFromViewModel(viewModel));
                    // The export is awaited before notifying, so the tray message appears only
                    // after writing has finished without an exception.
                    await exporter.ExportAsync(resultsList, filePath);

                    Extensions.Notify(notifyIcon, "Výsledky disciplín exportovány do souboru {0}", Path.GetFileName(filePath));
                }
                catch (Exception ex)
                {
                    dialogService.ShowError(ex);
                }
            }
        }

        private List<Results> GetResultsList(IEnumerable<Event> events)
        {
            var list = new List<Results>();
            // A new ResultsManager is created for each export over the same context. The results
            // list keeps the order of the mapped events.
            var resultsManager = new ResultsManager(context);

            foreach (var item in events)
            {
                var results = resultsManager.GetResults(item);
                list.Add(results);
            }

            return list;
        }
    }
}
