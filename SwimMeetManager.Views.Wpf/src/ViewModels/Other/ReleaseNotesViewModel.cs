/*
 * Holds the current and newer version strings, the notes as HTML and a link, and offers a command
 * that hands Url to Process.Start. The caller sets every property; the command reads Url when it
 * runs, not when it is built, so a later change of Url is used.
 */
namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// The notes of a newer version; Save means the user wants the update.
    /// </summary>
    public class ReleaseNotesViewModel : ViewModelBase
    {
        public ReleaseNotesViewModel()
        {
            OpenUrlCommand = new RelayCommand(_ => System.Diagnostics.Process.Start(Url));
        }

        public RelayCommand OpenUrlCommand { get; }

        public string Url
        {
            get => GetValue(() => Url);
            set => SetValue(() => Url, value);
        }

        public string CurrentVersion
        {
            get => GetValue(() => CurrentVersion);
            set => SetValue(() => CurrentVersion, value);
        }

        public string LastVersion
        {
            get => GetValue(() => LastVersion);
            set => SetValue(() => LastVersion, value);
        }

        public string ReleaseNotesHtml
        {
            get => GetValue(() => ReleaseNotesHtml);
            set => SetValue(() => ReleaseNotesHtml, value);
        }
    }
}
