/*
 * Backs an entry form where the event is picked either by typing its number or by choosing it from
 * Events. The EventNumber and Event setters keep each other in step: setting one looks up or
 * copies the other. Picking an event also moves CursorPosition to the position stored on that
 * event. SwimTime and Event are required fields.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using SwimMeetManager.Views.Wpf.Models;

namespace SwimMeetManager.Views.Wpf.ViewModels
{
    public class EntryViewModel : ViewModelBase
    {
        public ObservableCollection<EventItem> Events { get; } = new ObservableCollection<EventItem>();

        public string CompetitorName
        {
            get => GetValue(() => CompetitorName);
            set => SetValue(() => CompetitorName, value);
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public SwimTime SwimTime
        {
            get => GetValue(() => SwimTime);
            set => SetValue(() => SwimTime, value);
        }

        public int? EventNumber
        {
            get => GetValue(() => EventNumber);
            set
            {
                // The old value is read before SetValue so the lookup runs only when the number
                // actually changes. This is also what stops the two setters from calling each
                // other endlessly.
                var current = EventNumber;
                SetValue(() => EventNumber, value);
                if (current != value)
                {
                    // A number with no matching event sets Event to null. For example, typing 99
                    // when no event has that number clears the selection, and a null number does
                    // the same.
                    Event = Events.OfType<EventItem>().FirstOrDefault(x => x.EventNumber == value);
                }
            }
        }

        public bool Enabled
        {
            get => GetValue(() => Enabled);
            set => SetValue(() => Enabled, value);
        }

        public int CursorPosition
        {
            get => GetValue(() => CursorPosition);
            set => SetValue(() => CursorPosition, value);
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public EventItem Event
        {
            get => GetValue(() => Event);
            set
            {
                // Old and new values are compared by reference; the cast to object keeps any
                // equality operator on the item type out of the check.
                var current = Event;
                SetValue(() => Event, value);
                // Setting Event to null leaves EventNumber as it was. Trace for choosing event 7:
                // EventNumber becomes 7, and its setter assigns the first item numbered 7 back to
                // Event. If that item is the same instance, this reference check ends the
                // exchange.
                if (value != null && (object)current != value)
                {
                    EventNumber = value.EventNumber;
                    CursorPosition = value.CursorPosition;
                }
            }
        }

        public bool OutOfCompetition
        {
            get => GetValue(() => OutOfCompetition);
            set => SetValue(() => OutOfCompetition, value);
        }

        public bool LateEntry
        {
            get => GetValue(() => LateEntry);
            set => SetValue(() => LateEntry, value);
        }


        public EntryViewModel()
        {
        }

        /// <summary>
        /// Carries FontWeight and CursorPosition alongside its identity. Hash and equality use only
        /// Id, while the Event setter compares references.
        /// </summary>
        public class EventItem : ListItemBase<EventItem>
        {
            public long Id { get; }
            public string Name { get; }
            public int EventNumber { get; }
            public string SessionName { get; }
            public string FontWeight { get; }
            public int CursorPosition { get; }

            public EventItem(long id, int eventNumber, string name, string sessionName, string fontWeight, int cursorPosition)
            {
                Id = id;
                EventNumber = eventNumber;
                Name = name;
                SessionName = sessionName;
                FontWeight = fontWeight;
                CursorPosition = cursorPosition;
            }

            public override string ToString()
            {
                return Name;
            }

            public override int GetHashCode()
            {
                return (int)Id;
            }

            protected override bool Equals(EventItem obj)
            {
                return Id == obj.Id;
            }

        }
    }
}
