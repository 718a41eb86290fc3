/*
 * Prepares the seeding print options: copies settings from a saved view model, or from built-in
 * defaults when none is given. It then fills the session, event and lane lists and preselects a
 * session. Map appends to the target's lists rather than replacing them.
 */
using DataModel;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Core;
using SwimMeetManager.Mappers.Other;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Mappers.Printing
{
    public class PrintSeedingMapper
    {
        private readonly DataContext context;

        public PrintSeedingMapper()
        {
            this.context = Repository.Resolve<DataContext>();
        }

        public void Map(SeedingViewModel? source, SeedingViewModel target, long? selectedSessionId)
        {
            if (source == null)
            {
                // With no saved settings, every copied option comes from GetDefaultViewModel.
                source = this.GetDefaultViewModel();
            }

            target.AlignLeft = source.AlignLeft;
            target.Columns = source.Columns;
            target.PrintBirthYear = source.PrintBirthYear;
            target.PrintByLane = source.PrintByLane;
            target.PrintByBlocks = source.PrintByBlocks;
            target.PrintFastBlocks = source.PrintFastBlocks;
            target.PrintSlowBlocks = source.PrintSlowBlocks;
            target.PrintNoBlocks = source.PrintNoBlocks;
            target.PrintCategory = source.PrintCategory;
            target.PrintEntryTime = source.PrintEntryTime;
            target.PrintRecords = source.PrintRecords;
            target.PrintReserves = source.PrintReserves;
            target.PrintClubFullName = source.PrintClubFullName;
            target.SeparatePages = source.SeparatePages;
            target.Settings = source.Settings;
            target.Title = source.Title;
            target.UseEventReservesLimit = source.UseEventReservesLimit;
            target.EventReservesLimit = source.EventReservesLimit;

            var mapper = new BaseMapper();
            // True gives the session list a blank first entry with id 0.
            mapper.InitSessions(target.Sessions, true);
            // Only events that are seeded, finished or not, are offered for printing.
            mapper.InitEvents(target.Events, EventStatus.Seeded, EventStatus.Finished);

            // When the id is null or matches no item, SelectedSession keeps whatever value target
            // already had.
            SessionsItemViewModel? selectedSessionItem = mapper.GetSelectedSession(target.Sessions, selectedSessionId);
            if (selectedSessionItem != null)
            {
                target.SelectedSession = selectedSessionItem;
            }

            // Range takes a start and a count, so FirstLine 1 with 8 lines yields lanes 1 to 8,
            // and FirstLine 0 with 10 lines yields 0 to 9.
            Enumerable.Range(this.context.Competition.FirstLine, this.context.Competition.Lines).ForEach(x =>
            {
                target.Lanes.Add(new SeedingViewModel.LaneItem(x, $"Dráha {x}"));
            });
        }

        public SeedingViewModel GetDefaultViewModel()
        {
            // Properties not set here, such as AlignLeft and EventReservesLimit, keep whatever
            // SeedingViewModel gives them on construction.
            return new SeedingViewModel
            {
                Title = "Startovní listina",
                Settings = Views.Wpf.Enums.PrintSettingType.Overwritable,
                Columns = SeedingViewModel.ColumnsType.TwoColumns,
                PrintEntryTime = true,
                PrintBirthYear = true,
                PrintRecords = true,
                PrintReserves = true,
                SeparatePages = true,
                PrintByLane = false,
                UseEventReservesLimit = true,
                PrintFastBlocks = true,
            };
        }
    }
}
