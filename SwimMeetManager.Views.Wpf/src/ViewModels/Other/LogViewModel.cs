using System.Collections.ObjectModel;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// The lines of an import log, each with its level.
    /// </summary>
    public class LogViewModel : ViewModelBase
    {
        public ObservableCollection<LogItemViewModel> Items { get; } = new ObservableCollection<LogItemViewModel>();

        /// <summary>
        /// Set when the log holds records to show.
        /// </summary>
        public bool ShowMessage
        {
            get => GetValue(() => ShowMessage);
            set => SetValue(() => ShowMessage, value);
        }
    }

    public class LogItemViewModel
    {
        public LogItemViewModel(string level, string description, string line)
        {
            Level = level;
            Description = description;
            Line = line;
        }

        public string Level { get; }

        public string Description { get; }

        public string Line { get; }
    }
}
