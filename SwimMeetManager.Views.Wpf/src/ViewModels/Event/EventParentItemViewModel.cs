/*
 * Describes an existing event that can be picked as a parent, with every value fixed at
 * construction. EventTabViewModel groups its event list by SessionName and filters that list by
 * Gender.
 */
using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels.Event
{
    public class EventParentItemViewModel : ListItemBase<EventParentItemViewModel>
    {
        public EventParentItemViewModel(long id, int eventNumber, string name, Gender gender, string sessionName, int sectionCount)
        {
            Id = id;
            EventNumber = eventNumber;
            Name = name;
            Gender = gender;
            SessionName = sessionName;
            SectionCount = sectionCount;
        }

        public long Id { get; }

        public int EventNumber { get; }

        public string Name { get; }

        public Gender Gender { get; }

        public string SessionName { get; }

        public int SectionCount { get; }

        /// <summary>
        /// Only Id is compared, so rows with different numbers or names but the same Id count as
        /// the same event.
        /// </summary>
        protected override bool Equals(EventParentItemViewModel obj)
        {
            return Id == obj.Id;
        }
    }
}
