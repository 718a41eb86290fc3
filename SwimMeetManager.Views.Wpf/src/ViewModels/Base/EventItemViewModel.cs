/*
 * Carries one event's id, gender, number, session, name and sort order for a list, plus a
 * checkable flag that raises a property-change notification on each set. Equality rests on Id
 * alone.
 */
using SwimMeetManager.Views.Wpf.Enums;
namespace SwimMeetManager.Views.Wpf.ViewModels.Base
{
    public class EventItemViewModel : ListItemBase<EventItemViewModel>
    {
        private bool isChecked;
        public EventItemViewModel(long id, Gender gender, int eventNumber, long sessionId, string sessionName, string eventName, int order)
        {
            Id = id;
            Gender = gender;
            EventNumber = eventNumber;
            SessionId = sessionId;
            SessionName = sessionName;
            EventName = eventName;
            Order = order;
        }
        public bool IsChecked
        {
            get => isChecked;
            set
            {
                // The notification fires even when the new value equals the old one, so bindings
                // re-read IsChecked after every assignment.
                isChecked = value;
                NotifyPropertyChanged(nameof(IsChecked));
            }
        }
        public long Id { get; }
        public Gender Gender { get; }
        public int EventNumber { get;  }
        public long SessionId { get; }
        public string SessionName { get; }
        public string EventName { get; }
        public int Order { get; }
        protected override bool Equals(EventItemViewModel obj)
        {
            // A null argument compares unequal because the null-conditional gives a null long?,
            // which never equals Id.
            return obj?.Id == Id;
        }
    }
}
