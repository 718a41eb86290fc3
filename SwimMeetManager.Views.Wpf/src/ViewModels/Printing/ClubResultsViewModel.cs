/*
 * Print options for club results, on top of what AccreditationCardViewModel provides: a page-break
 * flag and one flag per optional column, namely birth year, entry time, percentage, FINA and
 * masters points, relays, splits and position. SplitsDistance goes with PrintSplits and
 * PositionType with PrintPosition. All are plain settable values; this class applies none of them
 * itself and links none of them to another.
 */
using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// Chooses the clubs and the columns of the printed club results.
    /// </summary>
    public class ClubResultsViewModel : AccreditationCardViewModel
    {
        public bool SeparatePages
        {
            get => GetValue(() => SeparatePages);
            set => SetValue(() => SeparatePages, value);
        }

        public bool PrintBirthYear
        {
            get => GetValue(() => PrintBirthYear);
            set => SetValue(() => PrintBirthYear, value);
        }

        public bool PrintEntryTime
        {
            get => GetValue(() => PrintEntryTime);
            set => SetValue(() => PrintEntryTime, value);
        }

        public bool PrintPercentage
        {
            get => GetValue(() => PrintPercentage);
            set => SetValue(() => PrintPercentage, value);
        }

        public bool PrintFinaPoints
        {
            get => GetValue(() => PrintFinaPoints);
            set => SetValue(() => PrintFinaPoints, value);
        }

        public bool PrintMastersPoints
        {
            get => GetValue(() => PrintMastersPoints);
            set => SetValue(() => PrintMastersPoints, value);
        }

        public bool PrintRelays
        {
            get => GetValue(() => PrintRelays);
            set => SetValue(() => PrintRelays, value);
        }

        public bool PrintSplits
        {
            get => GetValue(() => PrintSplits);
            set => SetValue(() => PrintSplits, value);
        }

        /// <summary>
        /// Paired with PrintSplits; any int is accepted, including 0, and the value is kept while
        /// PrintSplits is false.
        /// </summary>
        public int SplitsDistance
        {
            get => GetValue(() => SplitsDistance);
            set => SetValue(() => SplitsDistance, value);
        }

        /// <summary>
        /// Without it no position is printed, whatever PositionType holds.
        /// </summary>
        public bool PrintPosition
        {
            get => GetValue(() => PrintPosition);
            set => SetValue(() => PrintPosition, value);
        }

        /// <summary>
        /// Picks the FinalPosition kind of place for the position column; it keeps its value while
        /// PrintPosition is off, so switching that back on restores the last choice.
        /// </summary>
        public FinalPosition PositionType
        {
            get => GetValue(() => PositionType);
            set => SetValue(() => PositionType, value);
        }
    }
}
