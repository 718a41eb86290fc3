/*
 * Ranks clubs by the points their swimmers' results earn across finished events. GetResults
 * gathers every result group from ResultsManager for the chosen events and, in position mode,
 * first re-ranks event positions. It then builds one total per club with GetClubResult and drops
 * clubs that scored nothing. Finally it sorts with the nested comparer, numbers positions with
 * SetResultPositions and applies the club limit. The DataContext and ResultsManager passed to the
 * constructor are the only shared state, and SetPositions writes new positions into the context's
 * events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel.Extensions;

namespace DataModel;

    public class ClubPointsManager
    {
        private readonly DataContext context;
        private readonly ResultsManager resultsManager;

        public ClubPointsManager(DataContext context, ResultsManager resultsManager) 
        {
            this.context = context;
            this.resultsManager = resultsManager;
        }

        public List<ClubPointsResult> GetResults(PointsClubSettings settings)
        {
            // When AllEvents is set, the settings' own event list is ignored and every event in
            // the context is used, in the order GetEventsSorted gives.
            var events = settings.AllEvents ? context.Events.GetEventsSorted().ToList() : settings.Events;
            var resultsList = new List<ResultGroup>();
            // Events that are not finished contribute no results, even when they are selected
            // explicitly.
            foreach (var e in events.Where(e => e.EventStatus == EventStatus.Finished))
            {
                var results = resultsManager.GetResults(e);
                resultsList.AddRange(results.Groups);
            }
                        
            var clubsResult = new List<ClubPointsResult>();
            if (settings.PointsType == PointsType.Position)
            {
                // In position mode every selected event, finished or not, is re-ranked here before
                // the club totals are summed.
                SetPositions(settings);
            }

            foreach (var club in context.Clubs)
            {
                ClubPointsResult result = GetClubResult(settings, resultsList, club);

                // A club is listed only if it has positive FINA points or any non-zero position
                // points, so a club whose entries earned nothing is left out of the table.
                if (result.FinaPoints > 0 || result.PositionPoints != 0)
                {
                    clubsResult.Add(result);
                }
            }

            clubsResult.Sort(new ResultPointsComparer(settings.PointsType));
            // Positions are numbered on the full sorted list, so the truncation below keeps each
            // club's real rank.
            SetResultPositions(settings, clubsResult);
            
            // A limit of zero means no limit; Take with a negative limit returns an empty list.
            if (settings.ClubsLimit != 0)
            {
                return clubsResult.Take(settings.ClubsLimit).ToList();
            }

            return clubsResult;
        }

        /// <summary>
        /// Filters results by club Id, the out-of-competition flag, category and gender, where
        /// Gender.Mix accepts both genders, then counts at most EventCompetitorsLimit entries per
        /// event.
        /// </summary>
        private ClubPointsResult GetClubResult(PointsClubSettings settings, List<ResultGroup> resultsList, Club club)
        {
            ClubPointsResult result = new ClubPointsResult(club);
            var relevantResults = resultsList.SelectMany(r => r.Results)
                .Where(r => club.Id == r.Entry.Club.Id 
                            && !r.Entry.OutOfCompetition 
                            && r.Entry.MatchCategory(settings.Categories) 
                            && (r.Entry.Gender == settings.Gender || settings.Gender == Gender.Mix))
                .ToList();

            foreach (var eventId in relevantResults.Select(r => r.Entry.Event.Id).Distinct().ToList())
            {
                // A limit of zero or less falls back to the club's total number of relevant
                // results, which no single event can exceed, so every entry counts. With a limit
                // of 2 and three club swimmers in one event, the first two in the order the result
                // groups list them are counted.
                int limit = settings.EventCompetitorsLimit <= 0 ? relevantResults.Count : settings.EventCompetitorsLimit;
                foreach (var r in relevantResults.Where(r => r.Entry.Event.Id == eventId).Take(limit))
                {
                    result.Entries.Add(r.Entry);
                    result.FinaPoints += r.Entry.Points;
                    // A result without position points adds zero.
                    result.PositionPoints += r.PositionPoints ?? 0;
                }
            }

            return result;
        }

        /// <summary>
        /// Events with more than one category are ranked separately inside each category, while
        /// events with no categories or only one are ranked as a whole using the competition type.
        /// </summary>
        private void SetPositions(PointsClubSettings settings)
        {
            var events = settings.AllEvents ? context.Events.GetEventsSorted().ToList() : settings.Events;
            foreach (var e in events)
            {
                if (e.Categories != null && e.Categories.Length > 1)
                {
                    foreach (var category in e.Categories)
                    {
                        var results = e.GetResultsByCategory(new[] { category });
                        e.SetPositionsByFinalTime(results);
                    }
                }
                else
                {
                    var results = e.GetResults(context.Competition.CompetitionType);
                    e.SetPositionsByFinalTime(results);
                }
            }
        }

        /// <summary>
        /// Gives shared positions where the active points value ties: totals 120, 120, 90 give 1,
        /// 1, 3. Only the primary value is compared, so two clubs that the comparer ordered by
        /// their secondary points still share a position when their primary points match.
        /// </summary>
        private void SetResultPositions(PointsClubSettings settings, List<ClubPointsResult> results)
        {
            int lastPosition = 1;
            // Because this starts at zero, leading clubs whose active total is zero take position
            // 1 through the tie branch.
            int lastPositionPoints = 0;
            
            for (int i = 1; i <= results.Count; i++)
            {
                var result = results[i - 1];
                int val = settings.PointsType == PointsType.Position ? result.PositionPoints : result.FinaPoints;
                
                if (val == lastPositionPoints)
                {
                    result.Position = lastPosition;
                    continue;
                }
                
                result.Position = i;
                lastPosition = i;
                lastPositionPoints = val;
            }
        }

    /// <summary>
    /// Orders clubs from highest to lowest on the chosen points type and breaks ties with the other
    /// type, also descending. For any other PointsType value every pair compares equal.
    /// </summary>
    private class ResultPointsComparer(PointsType pointsType) : IComparer<ClubPointsResult>
    {
        private readonly PointsType pointsType = pointsType;

        public int Compare(ClubPointsResult? x, ClubPointsResult? y)
            {
                // A null on either side compares as equal.
                if (x == null || y == null) return 0;

                switch (pointsType)
                {
                    case PointsType.Fina:
                        // Comparing y with x rather than x with y gives descending order, so 300
                        // FINA points sorts ahead of 250.
                        return y.FinaPoints.CompareTo(x.FinaPoints) == 0
                                ? y.PositionPoints.CompareTo(x.PositionPoints)
                                : y.FinaPoints.CompareTo(x.FinaPoints);
                    
                    case PointsType.Position:
                        return y.PositionPoints.CompareTo(x.PositionPoints) == 0
                                ? y.FinaPoints.CompareTo(x.FinaPoints)
                                : y.PositionPoints.CompareTo(x.PositionPoints);
                    
                    default:
                        return pointsType == PointsType.Fina ? y.FinaPoints.CompareTo(x.FinaPoints) : 
                               pointsType == PointsType.Position ? y.PositionPoints.CompareTo(x.PositionPoints) : 0;
                }
        }
    }
}
