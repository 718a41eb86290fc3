/*
 * GetHeats picks the meet's heats whose event Id matches, sorted by the Final heat comparer;
 * GetResults joins each heat's results, with heats ordered by the fastest-time comparer and the
 * optional cutoff passed to every heat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel.Comparers;

namespace DataModel.Extensions
{
    public static class EventExtensions
    {
        public static List<Heat> GetHeats(this Event evt)
        {
            return evt.Meet.Heats.Where(x => x.Event.Id == evt.Id)
                .OrderBy(x => x, new HeatComparer(ResultsSort.Final))
                .ToList();
        }

        public static IEnumerable<Result> GetResults(this Event evt, DateTime? toDateTime = null)
        {
            return evt.Heats.OrderBy(x => x, new HeatComparer(ResultsSort.FastestSwimTime))
                .SelectMany(x => x.GetResults(toDateTime));
        }
    }
}
