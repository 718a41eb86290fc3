/*
 * Finds a heat's entries by matching heat id within its event's entries. The heat counts as
 * Finished only when it has entries and all of them have finished.
 */
using System.Linq;
using DataModel.Extensions;

namespace DataModel.Extensions;

public static class HeatExtensions
{
    public static List<EntryBase> GetEntries(this Heat heat)
    {
        return heat.Event.GetEntries().Where(e => e.Heat?.Id == heat.Id).ToList();
    }

    public static EventStatus GetStatus(this Heat heat)
    {
        var entries = GetEntries(heat);
        if (entries.Count <= 0 || !entries.All(en => en.HasFinished))
            return EventStatus.Seeded;

        return EventStatus.Finished;
    }
}
