/*
 * Lists the entries of one competitor or relay as checkable items, each with entry id, event
 * number and name, gender and print order, and holds the card layout options. SelectAll writes its
 * value to every item's IsChecked, overwriting single choices, while checking items one by one
 * never updates SelectAll back. Entries is filled from outside.
 */
using System.Collections.ObjectModel;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// Start cards of one competitor or one relay: the entries to print and the card layout.
    /// </summary>
    public class CompetitorEntryCardsViewModel : PrintViewModel
    {
        public ObservableCollection<EntryItemViewModel> Entries { get; } = new ObservableCollection<EntryItemViewModel>();

        public string CompetitorName
        {
            get => GetValue(() => CompetitorName);
            set => SetValue(() => CompetitorName, value);
        }

        /// <summary>
        /// Tells the printer that the entry ids belong to relays.
        /// </summary>
        public bool IsRelay
        {
            get => GetValue(() => IsRelay);
            set => SetValue(() => IsRelay, value);
        }

        public bool SelectAll
        {
            get => GetValue(() => SelectAll);
            set
            {
                SetValue(() => SelectAll, value);
                // Only the items already in Entries are changed; an item added later starts
                // unchecked and stays so until SelectAll is set again.
                Entries.ForEach(x => x.IsChecked = value);
            }
        }

        public bool PrintBounds
        {
            get => GetValue(() => PrintBounds);
            set => SetValue(() => PrintBounds, value);
        }

        public ColumnsType Columns
        {
            get => GetValue(() => Columns);
            set => SetValue(() => Columns, value);
        }

        public class EntryItemViewModel : ListItemBase<EntryItemViewModel>
        {
            /// <summary>
            /// A backing field is used instead of GetValue and SetValue, so IsChecked raises its
            /// change by name through NotifyPropertyChanged.
            /// </summary>
            private bool isChecked;

            /// <summary>
            /// Order is stored as given; nothing here sorts Entries by it.
            /// </summary>
            public EntryItemViewModel(long entryId, int eventNumber, string eventName, Gender gender, int order)
            {
                EntryId = entryId;
                EventNumber = eventNumber;
                EventName = eventName;
                Gender = gender;
                Order = order;
            }

            public long EntryId { get; }

            public int EventNumber { get; }

            public string EventName { get; }

            public Gender Gender { get; }

            /// <summary>
            /// The cards are printed in this order.
            /// </summary>
            public int Order { get; }

            public bool IsChecked
            {
                get => isChecked;
                set
                {
                    // Notifies on every set, even when the value is the same, so setting SelectAll
                    // fires one notification per item.
                    isChecked = value;
                    NotifyPropertyChanged(nameof(IsChecked));
                }
            }
        }
    }
}
