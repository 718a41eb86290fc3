using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// Where results are loaded from: the timing system's folder, its backup folder and the file
    /// name pattern, and which of the two folders is used.
    /// </summary>
    public class OmegaSourceViewModel : ViewModelBase
    {
        public string FolderPath
        {
            get => GetValue(() => FolderPath);
            set => SetValue(() => FolderPath, value);
        }

        public string BackupFolderPath
        {
            get => GetValue(() => BackupFolderPath);
            set => SetValue(() => BackupFolderPath, value);
        }

        public string FileNamePattern
        {
            get => GetValue(() => FileNamePattern);
            set => SetValue(() => FileNamePattern, value);
        }

        public OmegaType OmegaType
        {
            get => GetValue(() => OmegaType);
            set => SetValue(() => OmegaType, value);
        }
    }
}
