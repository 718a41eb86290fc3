using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels.Event
{
    /// <summary>
    /// Distance choice of an event. SectionCount is the number of legs, 1 for an individual
    /// distance.
    /// </summary>
    public class DistanceListItem : ListItem<long>
    {
        public DistanceListItem(long id, string name, int sectionCount) : base(id, name)
        {
            SectionCount = sectionCount;
        }

        public int SectionCount { get; }
    }
}
