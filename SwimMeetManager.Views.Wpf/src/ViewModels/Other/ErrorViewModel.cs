namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// An error message with its technical detail.
    /// </summary>
    public class ErrorViewModel : ViewModelBase
    {
        public string Message
        {
            get => GetValue(() => Message);
            set => SetValue(() => Message, value);
        }

        public string Detail
        {
            get => GetValue(() => Detail);
            set => SetValue(() => Detail, value);
        }
    }
}
