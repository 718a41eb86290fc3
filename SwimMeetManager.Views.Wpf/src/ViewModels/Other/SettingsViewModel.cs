/*
 * Bindable values for the settings dialog: folder paths, backup and recycle options, tab and heat
 * behaviour, update and news switches, the records address, automatic XML export and a printout
 * language. Each value is a plain property with no cross-checks, so pairs such as IsBackupEnabled
 * and BackupInterval, or IsAutoXmlExportEnabled and AutoXmlExportFilePath, are not tied together
 * here. Localizations is filled from outside and Localization holds the chosen LocalizationItem,
 * which pairs a code with a display name.
 */
using System.Collections.ObjectModel;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// The program settings: backups, updates, behaviour of the tabs, records address, automatic
    /// XML export and the language of the printouts.
    /// </summary>
    public class SettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Empty until filled from outside; this class adds no entries itself.
        /// </summary>
        public ObservableCollection<LocalizationItem> Localizations { get; } = new ObservableCollection<LocalizationItem>();

        public string ConfigurationFolder
        {
            get => GetValue(() => ConfigurationFolder);
            set => SetValue(() => ConfigurationFolder, value);
        }

        public string CompetitionPath
        {
            get => GetValue(() => CompetitionPath);
            set => SetValue(() => CompetitionPath, value);
        }

        public bool IsBackupEnabled
        {
            get => GetValue(() => IsBackupEnabled);
            set => SetValue(() => IsBackupEnabled, value);
        }

        /// <summary>
        /// Stored as given; no range is enforced, so zero or a negative interval passes through
        /// unchanged.
        /// </summary>
        public int BackupInterval
        {
            get => GetValue(() => BackupInterval);
            set => SetValue(() => BackupInterval, value);
        }

        public bool IsRecycleEnabled
        {
            get => GetValue(() => IsRecycleEnabled);
            set => SetValue(() => IsRecycleEnabled, value);
        }

        /// <summary>
        /// Like BackupInterval, this count has no bounds here and is kept even while
        /// IsRecycleEnabled is false.
        /// </summary>
        public int RecycleCount
        {
            get => GetValue(() => RecycleCount);
            set => SetValue(() => RecycleCount, value);
        }

        public bool SelectAllEventCategories
        {
            get => GetValue(() => SelectAllEventCategories);
            set => SetValue(() => SelectAllEventCategories, value);
        }

        public bool MoveCursorToNextHeat
        {
            get => GetValue(() => MoveCursorToNextHeat);
            set => SetValue(() => MoveCursorToNextHeat, value);
        }

        public bool UpdateEnabled
        {
            get => GetValue(() => UpdateEnabled);
            set => SetValue(() => UpdateEnabled, value);
        }

        public bool KeepHeatNumbers
        {
            get => GetValue(() => KeepHeatNumbers);
            set => SetValue(() => KeepHeatNumbers, value);
        }

        public bool ShowWebNews
        {
            get => GetValue(() => ShowWebNews);
            set => SetValue(() => ShowWebNews, value);
        }

        public bool PreviewPlaceholders
        {
            get => GetValue(() => PreviewPlaceholders);
            set => SetValue(() => PreviewPlaceholders, value);
        }

        public string RecordsUrl
        {
            get => GetValue(() => RecordsUrl);
            set => SetValue(() => RecordsUrl, value);
        }

        public bool IsAutoXmlExportEnabled
        {
            get => GetValue(() => IsAutoXmlExportEnabled);
            set => SetValue(() => IsAutoXmlExportEnabled, value);
        }

        public string AutoXmlExportFilePath
        {
            get => GetValue(() => AutoXmlExportFilePath);
            set => SetValue(() => AutoXmlExportFilePath, value);
        }

        /// <summary>
        /// LocalizationItem does not override Equals, so two items with the same Code are different
        /// objects to any equality check; an item built anew will not match an entry of
        /// Localizations.
        /// </summary>
        public LocalizationItem Localization
        {
            get => GetValue(() => Localization);
            set => SetValue(() => Localization, value);
        }

        /// <summary>
        /// Immutable pair: Code names the language and Name is the text shown for it.
        /// </summary>
        public class LocalizationItem
        {
            public LocalizationItem(string code, string name)
            {
                Code = code;
                Name = name;
            }

            public string Code { get; }

            public string Name { get; }

            /// <summary>
            /// Returning Name makes a list or combo box without a display template show the
            /// language name instead of the type name.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }
    }
}
