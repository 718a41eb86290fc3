using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DataModel;

/// <summary>
/// Split times of one entry, at most one per distance; the indexer returns null for a distance
/// without a split.
/// </summary>
public class SplitTimes : IEnumerable<Split>
{
    private readonly List<Split> splits = new List<Split>();

    public int Count => this.splits.Count;

    public Split this[int distance] => this.splits.FirstOrDefault(s => s.Distance == distance);

    public void Add(Split split)
    {
        this.splits.Add(split);
    }

    /// <summary>
    /// Replaces the split at the same distance, or adds it when there is none.
    /// </summary>
    public void AddOrReplace(Split split)
    {
        this.Remove(split);
        this.splits.Add(split);
    }

    /// <summary>
    /// Removes the split at the distance of the given one.
    /// </summary>
    public void Remove(Split split)
    {
        this.splits.RemoveAll(s => s.Distance == split.Distance);
    }

    public void Clear()
    {
        this.splits.Clear();
    }

    public bool TryGetSplit(int distance, out Split split)
    {
        split = this[distance];
        return split != null;
    }

    public IEnumerator<Split> GetEnumerator() => this.splits.OrderBy(s => s.Distance).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
}
