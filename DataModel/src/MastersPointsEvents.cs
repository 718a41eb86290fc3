/*
 * Serialisable list of masters base-time sets for each event, found by course, distance, stroke
 * short name and gender; returns null when none matches.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;

namespace DataModel
{
    [CollectionDataContract]
    public class MastersPointsEvents : List<MasterPointsEventBaseTimes>
    {
        public MasterPointsEventBaseTimes GetEventBaseTimes(int distance, Stroke stroke, Gender gender, int course)
        {
            return this.FirstOrDefault(bt => bt.Course == course && bt.Distance == distance
                && bt.Stroke == stroke.ShortName && bt.Gender == gender);
        }
    }
}
