namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// Progress of a download in percent, with a text of what was downloaded.
    /// </summary>
    public class DownloadProgressViewModel : ViewModelBase
    {
        public string Title
        {
            get => GetValue(() => Title);
            set => SetValue(() => Title, value);
        }

        public int Progress
        {
            get => GetValue(() => Progress);
            set => SetValue(() => Progress, value);
        }

        public string ProgressText
        {
            get => GetValue(() => ProgressText);
            set => SetValue(() => ProgressText, value);
        }
    }
}
