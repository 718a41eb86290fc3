/*
 * Lists the backups the user can pick from as BackupInfo rows and keeps the chosen one in
 * SelectedBackup, which stays null until a row is picked.
 */
using System;
using System.Collections.ObjectModel;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// The automatic backups to choose from; Save with a selected backup restores it.
    /// </summary>
    public class BackupsViewModel : ViewModelBase
    {
        public ObservableCollection<BackupInfo> Backups { get; } = new ObservableCollection<BackupInfo>();

        public BackupInfo SelectedBackup
        {
            get => GetValue(() => SelectedBackup);
            set => SetValue(() => SelectedBackup, value);
        }
    }

    /// <summary>
    /// One backup file: the competition it belongs to and when the file was created, all fixed once
    /// by the constructor.
    /// </summary>
    public class BackupInfo
    {
        public BackupInfo(string competitionName, DateTime competitionDate, string backupPath, DateTime backupCreationTime)
        {
            CompetitionName = competitionName;
            CompetitionDate = competitionDate;
            BackupPath = backupPath;
            BackupCreationTime = backupCreationTime;
        }

        public string CompetitionName { get; }

        public DateTime CompetitionDate { get; }

        public string BackupPath { get; }

        public DateTime BackupCreationTime { get; }
    }
}
