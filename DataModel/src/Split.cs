/*
 * A split time taken at a given distance. The decimal and string constructors wrap the time in a
 * TimePeriod, and each instance gets its Id from the hash of a new Guid.
 */
using System;

namespace DataModel;

public class Split : IdentityBase
{
    public int Distance { get; }

    public TimePeriod Time { get; set; }

    public Split()
        : this(0, 0m)
    {
    }

    public Split(int distance, decimal time)
        : this(distance, new TimePeriod(time))
    {
    }

    public Split(int distance, string time)
        : this(distance, new TimePeriod(time))
    {
    }

    public Split(int distance, TimePeriod time)
    {
        this.Id        = Guid.NewGuid().GetHashCode();
        this.Distance = distance;
        this.Time    = time;
    }

    [Obsolete("Přidat serializaci")]
    public int SwimStatId { get; set; }
}
