using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// Chooses the clubs whose team rosters are printed, for one gender, with a top offset on the
    /// page.
    /// </summary>
    public class ClubCompetitorsViewModel : AccreditationCardViewModel
    {
        public Gender Gender
        {
            get => GetValue(() => Gender);
            set => SetValue(() => Gender, value);
        }

        public int OffsetTop
        {
            get => GetValue(() => OffsetTop);
            set => SetValue(() => OffsetTop, value);
        }
    }
}
