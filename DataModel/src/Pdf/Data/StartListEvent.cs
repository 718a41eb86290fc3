/*
 * Collects one event's start list. For each heat, it gathers the entries assigned to that heat
 * from the DataContext and titles the heat using the total heat count. It hands both to
 * StartListHeat, which lays out every lane. It then takes the sorted reserves, cut to the limit,
 * numbers their positions by entry time and converts them into rows.
 */
using System.Collections.Generic;
using System.Linq;
using DataModel.Extensions;
using SwimMeetManager.Core;

namespace DataModel.Pdf.Data
{
    public class StartListEvent
    {
        private readonly DataContext context;

        public Event Event { get; }

        public string Header
        {
            get { return Event.ToString(); }
        }

        public List<StartListHeat> Heats { get; } = new List<StartListHeat>();

        public List<StartListEntry> Reserves { get; }

        public StartListEvent(Event evt, int reservesLimit)
        {
            context = Repository.Resolve<DataContext>();

            Event = evt;

            var heats = evt.GetHeats();

            foreach (var heat in heats)
            {
                var heatEntries = heat.Event.IsRelay ? GetRelayHeatEntries(heat) : GetIndividualEntries(heat);
                var title = new HeatTitle(heat, heats.Count);
                var startListHeat = new StartListHeat(heat, title.ToString(), heatEntries);
                Heats.Add(startListHeat);
            }

            var reserves = GetReserves(evt, reservesLimit);
            // Must run before the rows below are built, since rows for entries not accepted read
            // Position.
            evt.SetPositionsByEntryTime(reserves);

            Reserves = evt.IsRelay ? reserves.Select(x => (StartListEntry)new StartListRelayEntry((EntryRelay)x)).ToList() : reserves.Select(x => (StartListEntry)new StartListIndividualEntry((EntryIndividual)x)).ToList();
        }

        private List<EntryBase> GetReserves(Event evt, int reservesLimit)
        {
            var reserves = evt.GetReservesSorted();

            // A negative limit keeps every reserve and 0 keeps none; a limit of 3 with 5 reserves
            // keeps the first 3.
            if (reservesLimit > -1)
            {
                reserves = reserves.Take(reservesLimit).ToList();
            }

            return reserves;
        }

        private List<EntryBase> GetRelayHeatEntries(Heat heat)
        {
            // Entries are matched by heat Id; entries with no heat drop out through the null
            // check.
            return context.RelayEntries.Where(e => e.Heat?.Id == heat.Id).Select(x => (EntryBase)x).ToList();
        }

        private List<EntryBase> GetIndividualEntries(Heat heat)
        {
            return context.IndividualEntries.Where(e => e.Heat?.Id == heat.Id).Select(x => (EntryBase)x).ToList();
        }
    }
}
