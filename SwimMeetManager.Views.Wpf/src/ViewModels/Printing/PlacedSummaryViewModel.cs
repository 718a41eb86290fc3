/*
 * Options for the printed summary of places per club: a title, the FinalPosition kind of place to
 * count, and switches for printing finals, counting replays and sorting by places. All five are
 * plain settable values with no checks or links between them.
 */
using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// Options of the printed summary of places per club.
    /// </summary>
    public class PlacedSummaryViewModel : PrintViewModel
    {
        public string Title
        {
            get => GetValue(() => Title);
            set => SetValue(() => Title, value);
        }

        public FinalPosition PositionType
        {
            get => GetValue(() => PositionType);
            set => SetValue(() => PositionType, value);
        }

        public bool PrintFinals
        {
            get => GetValue(() => PrintFinals);
            set => SetValue(() => PrintFinals, value);
        }

        public bool CountReplays
        {
            get => GetValue(() => CountReplays);
            set => SetValue(() => CountReplays, value);
        }

        public bool SortByPlaces
        {
            get => GetValue(() => SortByPlaces);
            set => SetValue(() => SortByPlaces, value);
        }
    }
}
