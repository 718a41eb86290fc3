/*
 * Lays out one heat lane by lane, from the competition's first line through its last. A lane
 * holding an entry gets a row built from that entry. An empty lane gets a placeholder with only
 * the lane and heat number.
 */
using System.Collections.Generic;
using System.Linq;
using SwimMeetManager.Core;

namespace DataModel.Pdf.Data
{
    public class StartListHeat
    {
        public Heat Heat { get; }

        public string Title { get; }

        public List<StartListEntry> Entries { get; } = new List<StartListEntry>();

        public StartListHeat(Heat heat, string title, List<EntryBase> heatEntries)
        {
            Heat = heat;
            Title = title;

            var context = Repository.Resolve<DataContext>();
            var entriesDic = heatEntries.ToDictionary(e => e.LineNumber, e => e);
            for (var i = context.Competition.FirstLine; i <= context.Competition.LastLine; i++)
            {
                StartListEntry entry;
                if (entriesDic.ContainsKey(i))
                {
                    entry = GetEntry(entriesDic[i]);
                }
                else
                {
                    entry = GetEmptyEntry(heat, i);
                }

                Entries.Add(entry);
            }
        }

        private StartListEntry GetEntry(EntryBase entry)
        {
            if (entry.Event.IsRelay)
            {
                return new StartListRelayEntry((EntryRelay)entry);
            }

            return new StartListIndividualEntry((EntryIndividual)entry);
        }

        private StartListEntry GetEmptyEntry(Heat heat, int lane)
        {
            if (heat.Event.IsRelay)
            {
                return new StartListRelayEntry(lane, heat.HeatNumberText);
            }

            return new StartListIndividualEntry(lane, heat.HeatNumberText);
        }
    }
}
