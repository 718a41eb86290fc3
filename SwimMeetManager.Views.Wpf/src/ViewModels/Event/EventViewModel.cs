/*
 * Groups the four tab models of the event dialog. Only the event tab's validity is copied into
 * IsValid, through its IsValidChanged event. The subscription works because property initializers
 * create EventTab before the constructor body runs.
 */
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels.Event
{
    public class EventViewModel : ViewModelBase
    {
        public EventViewModel()
        {
            EventTab.IsValidChanged += (s, e) => IsValid = EventTab.IsValid;
        }

        public EventTabViewModel EventTab { get; } = new EventTabViewModel();

        public LimitsTabViewModel LimitsTab { get; } = new LimitsTabViewModel();

        public PrintTabViewModel PrintTab { get; } = new PrintTabViewModel();

        public OthersTabViewModel OthersTab { get; } = new OthersTabViewModel();
    }
}
