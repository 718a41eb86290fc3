/*
 * Builds an individual points ranking. GetResults selects competitors by category and gender and
 * turns each one into one or more IndividualPointsResult rows through GetIndividualPointsResult.
 * It sorts the rows with the nested comparer, numbers positions with SetPositions using the same
 * comparer and then applies the competitor limit. IndividualPointsType decides whether each best
 * entry becomes its own row or a competitor's entries are summed into one row by GetResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel.Extensions;

namespace DataModel;

    public class IndividualPointsManager
    {
        private readonly DataContext context;
        
        public IndividualPointsManager(DataContext context) 
        {
            this.context = context;
        }

        public List<IndividualPointsResult> GetResults(PointsIndividualSettings settings)
        {
            var results = new List<IndividualPointsResult>();
            // Relay events are excluded only when AllEvents is set; an explicit event list is used
            // as given.
            var events = settings.AllEvents ? context.Events.GetEventsSorted().Where(e => !e.IsRelay).ToList() : settings.Events;

            foreach (var competitor in context.Competitors.Where(c => c.CanEntry(settings.Categories) && (c.Gender == settings.Gender || settings.Gender == Gender.Mix)))
            {
                results.AddRange(GetIndividualPointsResult(settings, competitor, events));
            }

            var comparer = new ResultPointsComparer(settings.IndividualPointsType, settings.IndividualScorePoints);
            results.Sort(comparer);
            // Positions use the same comparer as the sort, so rows it ranks as equal share a
            // position.
            SetPositions(results, comparer);

            // Zero means no limit, and positions are already set on the full list.
            if (settings.CompetitorsLimit != 0)
            {
                return results.Take(settings.CompetitorsLimit).ToList();
            }

            return results;
        }

        private List<IndividualPointsResult> GetIndividualPointsResult(PointsIndividualSettings settings, Competitor competitor, List<Event> events)
        {
            var results = new List<IndividualPointsResult>();
            
            // Each selected best result becomes its own row, so one competitor can appear several
            // times; unlike GetResult, this path does not filter out out-of-competition entries.
            if (settings.IndividualPointsType == IndividualPoints.AllFinishedEntries)
            {
                var bestResults = competitor.GetBestResults();
                
                foreach (var en in bestResults)
                {
                    if (settings.AllEvents || events.Contains(en.Event))
                    {
                        var ipr = new IndividualPointsResult(settings, competitor, settings.Name);
                        ipr.FinaPoints = en.Points;
                        ipr.MastersPoints = en.MastersPoints;
                        ipr.Entries.Add(en);
                        results.Add(ipr);
                    }
                }
            }
            else
            {
                var result = GetResult(settings, competitor);
                // Summed rows with no FINA points are dropped, even when the ranking is by
                // TimesSummary.
                if (result.FinaPoints > 0)
                {
                    results.Add(result);
                }
            }

            return results;
        }

        private IndividualPointsResult GetResult(PointsIndividualSettings settings, Competitor competitor)
        {
            var ipr = new IndividualPointsResult(settings, competitor, settings.Name);
            
            // For SpecificEventCount, only the first EventsNumber eligible entries, in the order
            // GetBestResults yields them, are summed: with EventsNumber 3 and five eligible
            // entries, the fourth and fifth are ignored. Any other type sums every eligible entry.
            int eventCount = settings.IndividualPointsType == IndividualPoints.SpecificEventCount ? settings.EventsNumber : int.MaxValue;
            var eligibleEntries = competitor.GetBestResults()
                .Where(x => (settings.AllEvents || settings.Events.Contains(x.Event)) && !x.OutOfCompetition)
                .Take(eventCount);
            
            foreach (var en in eligibleEntries)
            {
                ipr.Entries.Add(en);
                ipr.FinaPoints += en.Points;
                ipr.TimeSummary += en.FinalTime;
                ipr.MastersPoints += en.MastersPoints;
            }

            return ipr;
        }

        /// <summary>
        /// Ties are judged by the comparer that ranked the results: 300, 300, 250 points give 1, 1,
        /// 3.
        /// </summary>
        private void SetPositions(List<IndividualPointsResult> results, IComparer<IndividualPointsResult> comparer)
        {
            int lastPosition = 1;
            IndividualPointsResult? last = null;
            
            for(int i = 1; i <= results.Count; i++)
            {
                var result = results[i - 1];
                
                // The first row always gets position 1, and last holds the first row of the
                // current tie run.
                if(last != null && comparer.Compare(last, result) == 0)
                {
                    result.Position = lastPosition;
                    continue;
                }
                
                result.Position = i;
                lastPosition = i;
                last = result;
            }
        }

    /// <summary>
    /// Ranks by ascending summed time for TimesSummary and otherwise by descending FINA or masters
    /// points, depending on IndividualScorePoints; there is no secondary key.
    /// </summary>
    private class ResultPointsComparer(IndividualPoints scoreType, PointsType individualScoreType) : IComparer<IndividualPointsResult>
    {
        private readonly IndividualPoints scoreType = scoreType;
        private readonly PointsType individualScoreType = individualScoreType;

        public int Compare(IndividualPointsResult? x, IndividualPointsResult? y)
            {
                // A null on either side compares as equal.
                if (x == null || y == null) return 0;

                if (scoreType == IndividualPoints.TimesSummary)
                {
                    return x.TimeSummary.CompareTo(y.TimeSummary);
                }

                return individualScoreType == PointsType.Fina 
                    ? y.FinaPoints.CompareTo(x.FinaPoints)
                    : y.MastersPoints.CompareTo(x.MastersPoints);
            }
        }
    }
