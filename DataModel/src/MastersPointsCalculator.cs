using System;

namespace DataModel
{
    /// <summary>
    /// Masters points of one swim: 1000 * (base time / final time)^3, with the base time of the
    /// competitor's age group from the chosen masters points table. Without a table, an event
    /// table or a base time the points are 0.
    /// </summary>
    public class MastersPointsCalculator
    {
        private static SwimMeetManager.Core.Data.Lazy<Settings> LazySettings { get; } = new SwimMeetManager.Core.Data.Lazy<Settings>();

        /// <summary>
        /// mastersPointsSetting is the index of the table in Settings.MastersPoints.
        /// </summary>
        public MastersPointsCalculator(Event evt, Competitor competitor, TimePeriod finalTime, int mastersPointsSetting, int poolLength)
        {
            MastersPointsList tables = LazySettings.Value.MastersPoints;
            if (finalTime.Time <= 0m || mastersPointsSetting < 0 || mastersPointsSetting >= tables.Count)
            {
                return;
            }

            MasterPointsEventBaseTimes eventTimes = tables[mastersPointsSetting].EventTimes
                .GetEventBaseTimes(evt.Distance.Length, evt.Stroke, competitor.Gender, poolLength);
            TimePeriod baseTime = eventTimes?.BaseTimes.GetBaseTimeValue(competitor.Age) ?? default;
            if (baseTime.Time > 0m)
            {
                this.Points = 1000d * Math.Pow((double)(baseTime.Time / finalTime.Time), 3d);
            }
        }

        public double Points { get; }
    }
}
