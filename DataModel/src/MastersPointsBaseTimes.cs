/*
 * Serialisable list of masters base times by age band, looked up by age.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;

namespace DataModel
{
    [CollectionDataContract]
    public class MastersPointsBaseTimes : List<MastersPointsBaseTime>
    {
        public MastersPointsBaseTime GetBaseTime(int age)
        {
            // The first band with AgeFrom ≤ age ≤ AgeTo wins, so overlapping bands resolve by list
            // order.
            return this.FirstOrDefault(baseTime => baseTime.AgeFrom <= age && !(baseTime.AgeTo < age));
        }

        public TimePeriod GetBaseTimeValue(int age)
        {
            MastersPointsBaseTime b = GetBaseTime(age);
            if (b != null) return b.BaseTime;
            // An age with no matching band yields a default TimePeriod.
            return default(TimePeriod);
        }
    }
}
