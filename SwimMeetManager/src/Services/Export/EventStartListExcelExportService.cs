/*
 * Builds an Excel start list grouped by event for the events checked in the view model. After a
 * file is chosen, the selected events are read from the shared data context in session and event
 * order. Each event's entries are sorted by entry time and then filtered for reserves. The
 * resulting list goes to EventStartListExcelExport along with the column and tab options taken
 * from the view model. Any error is reported through the dialog service.
 */
using DataModel;
using DataModel.Comparers;
using DataModel.Excel.EventStartListExcelExport;
using DataModel.Extensions;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Data;
using SwimMeetManager.Views.Wpf.Services.Export;
using SwimMeetManager.Views.Wpf.ViewModels.Export;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SwimMeetManager.Services.Export
{
    public class EventStartListExcelExportService : IExportService<ExportEventStartListViewModel>
    {
        private readonly IDialogService dialogService;
        private readonly DataContext context;

        public EventStartListExcelExportService()
        {
            dialogService = Repository.Resolve<IDialogService>();
            context = Repository.Resolve<DataContext>();
        }

        public void ExportToFile(ExportEventStartListViewModel viewModel)
        {
            try
            {
                var fileName = dialogService.ShowSaveFile(FileFilters.ExcelFiles);
                // Cancelling the save dialog returns before any event data is read.
                if (fileName == null)
                    return;

                var list = GetEvents(viewModel);

                new EventStartListExcelExport(fileName, list, viewModel.ExportBirthYear, viewModel.ExportGender, viewModel.ExportEntryTime, viewModel.ExportAccepted,
                    viewModel.ExportCategory, viewModel.ExportHeatLane, viewModel.OneTab).Export();
            }
            catch (Exception ex)
            {
                dialogService.ShowError(ex);
            }

        }

        private List<EventEntries> GetEvents(ExportEventStartListViewModel viewModel)
        {
            var list = new List<EventEntries>();
            // A hash set makes each membership test constant-time while all events are scanned,
            // and duplicate checked Ids collapse into one.
            var selectedEventIds = viewModel.Events
                .Where(x => x.IsChecked)
                .Select(x => x.Id)
                .ToHashSet();

            var selectedEvents = context.Events
                .Where(x => selectedEventIds.Contains(x.Id))
                .OrderBy(x => x.Session.Order)
                .ThenBy(x => x.Order);

            foreach (var ev in selectedEvents)
            {
                var eventEntries = new EventEntries(ev);

                var entries = ev.GetEntries();
                // Sorting by entry time happens before reserves are filtered out, so the kept
                // entries remain in entry-time order.
                entries.Sort(EntryComparer.ByEntryTime());

                var exportedEntries = entries.Where(e => e.IsAccepted || viewModel.ExportReserves);

                foreach (var item in exportedEntries)
                    eventEntries.Entries.Add(item);

                // An event with no exported entries is still added, with an empty entry list.
                list.Add(eventEntries);
            }

            return list;
        }

    }
}
