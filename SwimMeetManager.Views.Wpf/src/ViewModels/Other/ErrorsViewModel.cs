using System.Collections.ObjectModel;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// A message with the list of errors it is about.
    /// </summary>
    public class ErrorsViewModel : ViewModelBase
    {
        public ObservableCollection<string> Errors { get; } = new ObservableCollection<string>();

        public string Message
        {
            get => GetValue(() => Message);
            set => SetValue(() => Message, value);
        }
    }
}
