using System.Collections.Generic;
using System.Linq;
using DataModel.Extensions;

namespace DataModel;

/// <summary>
/// Ranks the finished entries of an event. Each group is ordered by ResultComparison; regular
/// entries get positions (equal times or masters points share a place unless SubPosition parts
/// them), the gap to the fastest regular time and the position points of the context.
/// Disqualified and out-of-competition entries get no position.
/// </summary>
public class ResultsManager
{
    private readonly DataContext context;

    public ResultsManager(DataContext context)
    {
        this.context = context;
    }

    /// <summary>
    /// Groups as the event's own ResultsGrouping says.
    /// </summary>
    public Results GetResults(Event evt)
    {
        return this.GetResults(evt, evt.ResultsGrouping);
    }

    /// <summary>
    /// An event without categories is ranked as one group by category, and a relay as one group
    /// by year. A category printed by years gets one group per birth year.
    /// </summary>
    public Results GetResults(Event evt, ResultsGroup resultsGroup)
    {
        var results = new Results(evt);
        var entries = evt.GetEntries().Where(e => e.HasFinished).ToList();
        var sort = this.context.Competition.CompetitionType == CompetitionType.Masters ? ResultsSort.MastersPoints : ResultsSort.Time;

        if (resultsGroup == ResultsGroup.ByCategory && evt.Categories.Length > 0)
        {
            foreach (var category in evt.Categories)
            {
                var categoryEntries = entries.Where(e => e.MatchCategory(category)).ToList();
                if (category.PrintByYears && !evt.IsRelay)
                {
                    foreach (var year in evt.GetCompetitorYears(categoryEntries))
                    {
                        results.Groups.Add(this.GetGroup(evt, $"{category.Name} - {year}", category,
                            categoryEntries.Where(e => e.MatchYear(null, year)), category.ResultsSortType));
                    }
                }
                else
                {
                    results.Groups.Add(this.GetGroup(evt, category.Name, category, categoryEntries, category.ResultsSortType));
                }
            }
        }
        else if (resultsGroup == ResultsGroup.ByYear && !evt.IsRelay)
        {
            foreach (var year in evt.GetCompetitorYears(entries))
            {
                results.Groups.Add(this.GetGroup(evt, year.ToString(), null, entries.Where(e => e.MatchYear(null, year)), sort));
            }
        }
        else if (resultsGroup == ResultsGroup.ByHeat)
        {
            foreach (var heat in evt.GetHeats())
            {
                results.Groups.Add(this.GetGroup(evt, heat.Name, null, entries.Where(e => e.Heat.Id == heat.Id), sort));
            }
        }
        else
        {
            results.Groups.Add(this.GetGroup(evt, evt.Gender.GetName(true), null, entries, sort));
        }

        return results;
    }

    private ResultGroup GetGroup(Event evt, string name, Category category, IEnumerable<EntryBase> entries, ResultsSort sort)
    {
        var group = new ResultGroup(name, category, evt);
        group.Results.AddRange(entries.Select(e => new Result(e, this.context)));
        group.Results.Sort(new ResultComparison(sort));

        var regular = group.Results.Where(r => !r.Entry.IsDisqualified && !r.Entry.OutOfCompetition).ToList();
        var fastest = regular.Select(r => r.Entry.FinalTime.Time).DefaultIfEmpty().Min();
        Result previous = null;
        for (var i = 0; i < regular.Count; i++)
        {
            var result = regular[i];
            var tie = previous != null && result.Entry.SubPosition == 0 && (sort == ResultsSort.MastersPoints
                ? result.Entry.MastersPoints.Equals(previous.Entry.MastersPoints)
                : result.Entry.FinalTime.Time == previous.Entry.FinalTime.Time);
            result.Position = tie ? previous.Position : i + 1;
            result.PrintPosition = true;
            result.Delay = result.Entry.FinalTime.Time - fastest;
            result.PositionPoints = this.GetPositionPoints(evt, result.Position.Value);
            previous = result;
        }

        SetSplitPositions(group.Results);
        return group;
    }

    /// <summary>
    /// Null past the last position of the points table.
    /// </summary>
    private int? GetPositionPoints(Event evt, int position)
    {
        var pair = this.context.PositionPoints.FirstOrDefault(p => p.Position == position);
        if (pair == null)
        {
            return null;
        }

        return evt.IsRelay ? pair.RelayPoints : pair.IndividualPoints;
    }

    /// <summary>
    /// Ranks the splits of each distance by time, equal times sharing a place; disqualified
    /// entries are left out.
    /// </summary>
    private static void SetSplitPositions(List<Result> results)
    {
        var distances = results.Where(r => !r.Entry.IsDisqualified)
            .SelectMany(r => r.Splits.Values)
            .GroupBy(s => s.Split.Distance);
        foreach (var distance in distances)
        {
            var splits = distance.OrderBy(s => s.Split.Time.Time).ToList();
            for (var i = 0; i < splits.Count; i++)
            {
                splits[i].Position = i > 0 && splits[i].Split.Time.Time == splits[i - 1].Split.Time.Time ? splits[i - 1].Position : i + 1;
            }
        }
    }
}
