/*
 * Event data carrying the seeded entry as Item and the heat it was placed in.
 */
using SwimMeetManager.Core;

namespace DataModel;

public class EntrySeededEventArgs : EventArgs<EntryBase>
{
    public Heat Heat { get; }

    public EntrySeededEventArgs(EntryBase entry, Heat heat)
        : base(entry)
    {
        this.Heat = heat;
    }
}
