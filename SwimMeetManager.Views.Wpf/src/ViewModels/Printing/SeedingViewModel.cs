/*
 * Extends the event-entry print options with the start-list layout: a title, a PrintSettingType,
 * one or two columns, alignment, and flags for records, reserves, full club names and block
 * printing. Lanes holds one LaneItem per lane, each with its own checked state. All flags are
 * independent booleans, and nothing in this class makes PrintByLane and PrintByBlocks, or the
 * fast, slow and no-block flags, exclude each other.
 */
using System.Collections.ObjectModel;
using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// Print options for start lists: the sessions and events as for the event entries, the
    /// layout, and either a print per lane for the referees or a print by blocks.
    /// </summary>
    public class SeedingViewModel : EventEntriesViewModel
    {
        /// <summary>
        /// One has the value zero, the enum's default, so a Columns value read as default means a
        /// single column.
        /// </summary>
        public enum ColumnsType
        {
            One,
            TwoColumns
        }

        /// <summary>
        /// Starts empty and is filled by the caller; the instance itself never changes, so a
        /// binding made to it stays attached.
        /// </summary>
        public ObservableCollection<LaneItem> Lanes { get; } = new ObservableCollection<LaneItem>();

        public string Title
        {
            get => GetValue(() => Title);
            set => SetValue(() => Title, value);
        }

        public PrintSettingType Settings
        {
            get => GetValue(() => Settings);
            set => SetValue(() => Settings, value);
        }

        public ColumnsType Columns
        {
            get => GetValue(() => Columns);
            set => SetValue(() => Columns, value);
        }

        public bool AlignLeft
        {
            get => GetValue(() => AlignLeft);
            set => SetValue(() => AlignLeft, value);
        }

        public bool PrintRecords
        {
            get => GetValue(() => PrintRecords);
            set => SetValue(() => PrintRecords, value);
        }

        public bool PrintReserves
        {
            get => GetValue(() => PrintReserves);
            set => SetValue(() => PrintReserves, value);
        }

        public bool PrintClubFullName
        {
            get => GetValue(() => PrintClubFullName);
            set => SetValue(() => PrintClubFullName, value);
        }

        public bool PrintByLane
        {
            get => GetValue(() => PrintByLane);
            set => SetValue(() => PrintByLane, value);
        }

        public bool PrintByBlocks
        {
            get => GetValue(() => PrintByBlocks);
            set => SetValue(() => PrintByBlocks, value);
        }

        public bool PrintFastBlocks
        {
            get => GetValue(() => PrintFastBlocks);
            set => SetValue(() => PrintFastBlocks, value);
        }

        public bool PrintSlowBlocks
        {
            get => GetValue(() => PrintSlowBlocks);
            set => SetValue(() => PrintSlowBlocks, value);
        }

        public bool PrintNoBlocks
        {
            get => GetValue(() => PrintNoBlocks);
            set => SetValue(() => PrintNoBlocks, value);
        }

        /// <summary>
        /// When set, each event prints its own reserves limit and EventReservesLimit is not used.
        /// </summary>
        public bool UseEventReservesLimit
        {
            get => GetValue(() => UseEventReservesLimit);
            set => SetValue(() => UseEventReservesLimit, value);
        }

        /// <summary>
        /// No bound is checked here, so zero or a negative limit is kept as set.
        /// </summary>
        public int EventReservesLimit
        {
            get => GetValue(() => EventReservesLimit);
            set => SetValue(() => EventReservesLimit, value);
        }

        /// <summary>
        /// Pairs a lane number with its display name and a checked state; Lane and Name are fixed
        /// at construction, and only IsChecked can change afterwards.
        /// </summary>
        public class LaneItem : ListItemBase<LaneItem>
        {
            /// <summary>
            /// Plain backing field for IsChecked, written directly by its setter rather than
            /// through the GetValue store.
            /// </summary>
            private bool isChecked;

            /// <summary>
            /// Stores the lane number as given; no check here keeps lane numbers unique or within
            /// any range.
            /// </summary>
            public LaneItem(int lane, string name)
            {
                Lane = lane;
                Name = name;
            }

            public int Lane { get; }

            public string Name { get; }

            public bool IsChecked
            {
                get => isChecked;
                // Raises the notification on every assignment, even when the value is unchanged,
                // so the binding refreshes each time.
                set
                {
                    isChecked = value;
                    NotifyPropertyChanged(nameof(IsChecked));
                }
            }
        }
    }
}
