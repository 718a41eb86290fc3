/*
 * Builds an Excel start list grouped by club. Once the user picks a target file, the checked clubs
 * are read from the view model and each one is looked up in the shared data context. Its
 * individual entries are grouped by event, ordered, and handed to ClubStartListExcelExport
 * together with the birth-year and gender column options. Both collaborators are resolved from
 * Repository in the constructor. Any failure while choosing the file, collecting entries or
 * writing is shown as an error dialog and is not rethrown.
 */
using DataModel;
using DataModel.Excel.ClubStartListExcelExport;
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
    public class ClubStartListExcelExportService : IExportService<ExportClubStartListViewModel>
    {
        private readonly IDialogService dialogService;
        private readonly DataContext context;
        public ClubStartListExcelExportService()
        {
            dialogService = Repository.Resolve<IDialogService>();
            context = Repository.Resolve<DataContext>();
        }
        public void ExportToFile(ExportClubStartListViewModel viewModel)
        {
            try
            {
                var fileName = dialogService.ShowSaveFile(FileFilters.ExcelFiles);
                // No file was chosen, so the method returns before any data is queried.
                if (fileName == null)
                    return;

                var list = GetClubs(viewModel);

                new ClubStartListExcelExport(fileName, list, viewModel.ExportBirthYear, viewModel.ExportGender).Export();
            }
            catch (Exception ex)
            {
                dialogService.ShowError(ex);
            }

        }

        private List<ClubEventEntries> GetClubs(ExportClubStartListViewModel viewModel)
        {
            var list = new List<ClubEventEntries>();

            // Clubs are processed in short-name order, so the workbook lists them alphabetically,
            // and unchecked clubs are skipped.
            foreach (var item in viewModel.Clubs.Where(c => c.IsChecked).OrderBy(c => c.ShortName))
            {
                var club = context.Clubs.TryFind(item.Id);
                // A checked club whose Id no longer resolves in the context is left out, and the
                // export of the other clubs goes on.
                if (club == null)
                    continue;

                // The club is added before its events are filled, so a club with no matching
                // entries still appears with an empty event list.
                var clubEventEntries = new ClubEventEntries(club);
                list.Add(clubEventEntries);

                // Entries that are not accepted are included only when ExportReserves is set.
                // Event groups follow session order, then event order within the session.
                var events = context.IndividualEntries
                    .Where(x => x.Competitor.Club.Id == item.Id && (x.IsAccepted || viewModel.ExportReserves))
                    .GroupBy(x => x.Event)
                    .OrderBy(x => x.Key.Session.Order)
                    .ThenBy(x => x.Key.Order);

                foreach (var eventGroup in events)
                {
                    var eventEntries = new EventEntries(eventGroup.Key);
                    clubEventEntries.EventEntries.Add(eventEntries);

                    // Entries without a heat sort after every seeded one through int.MaxValue. For
                    // example, entries in heats 2, 1 and one without a heat come out as 1, 2, then
                    // the one without a heat, with lane and then full name breaking ties.
                    foreach (var entry in eventGroup.OrderBy(x => x.Heat?.HeatNumber ?? int.MaxValue).ThenBy(x => x.LineNumber).ThenBy(x => x.Competitor.FullName))
                    {
                        eventEntries.Entries.Add(entry);
                    }
                }
            }

            return list;
        }

    }
}
