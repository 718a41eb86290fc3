using System.Collections.Generic;

namespace DataModel.Data;

/// <summary>
/// Accepted entries that are seeded together into their own heats; HeatLast puts those heats at
/// the end of the event.
/// </summary>
public class SeedingCategory
{
    public List<EntryBase> Entries { get; } = [];

    public bool HeatLast { get; set; }
}
