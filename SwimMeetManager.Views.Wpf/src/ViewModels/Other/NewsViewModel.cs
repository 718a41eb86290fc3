namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// The release news as one HTML page.
    /// </summary>
    public class NewsViewModel : ViewModelBase
    {
        public string Html
        {
            get => GetValue(() => Html);
            set => SetValue(() => Html, value);
        }
    }
}
