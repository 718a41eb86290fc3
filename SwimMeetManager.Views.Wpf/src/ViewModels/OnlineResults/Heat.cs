using System.Collections.ObjectModel;

namespace SwimMeetManager.Views.Wpf.ViewModels.OnlineResults
{
    /// <summary>
    /// The heat shown by the live results, with one row per entry.
    /// </summary>
    public class Heat
    {
        public Heat(long eventId, long heatId, int eventNumber, int heatNumber, string eventDescription, string heatName, int intermediateDistance)
        {
            EventId = eventId;
            HeatId = heatId;
            EventNumber = eventNumber;
            HeatNumber = heatNumber;
            EventDescription = eventDescription;
            HeatName = heatName;
            IntermediateDistance = intermediateDistance;
        }

        public long EventId { get; }

        public long HeatId { get; }

        public int EventNumber { get; }

        public int HeatNumber { get; }

        public string EventDescription { get; }

        public string HeatName { get; }

        /// <summary>
        /// The split length of the event.
        /// </summary>
        public int IntermediateDistance { get; }

        public ObservableCollection<LaneResult> Results { get; } = new ObservableCollection<LaneResult>();
    }

    /// <summary>
    /// One entry of the heat; the last time, rank and distance come from the timing messages.
    /// </summary>
    public class LaneResult : PropertyChangedNotification
    {
        public LaneResult(long entryId)
        {
            EntryId = entryId;
        }

        public long EntryId { get; }

        public int Lane { get; set; }

        public string Name { get; set; }

        public string Club { get; set; }

        public string BirthYear { get; set; }

        public string Time
        {
            get => GetValue(() => Time);
            set => SetValue(() => Time, value);
        }

        public int Rank
        {
            get => GetValue(() => Rank);
            set => SetValue(() => Rank, value);
        }

        public int Distance
        {
            get => GetValue(() => Distance);
            set => SetValue(() => Distance, value);
        }
    }
}
