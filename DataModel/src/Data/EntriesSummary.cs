using System.Collections.Generic;

namespace DataModel.Data;

/// <summary>
/// Entry counts of every club and their total, for one category or, with no category, for all.
/// </summary>
public class EntriesSummary(List<ClubSummary> summaries, ClubSummary totalSummary, Category? category)
{
    public List<ClubSummary> Summaries { get; } = summaries;

    public ClubSummary TotalSummary { get; } = totalSummary;

    public Category? Category { get; } = category;
}
