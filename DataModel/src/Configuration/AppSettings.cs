/*
 * Holds application-wide settings as a data contract whose members carry explicit Order values
 * that fix their sequence in the serialized form. Initialize fills blank or zero values with
 * defaults and forces out-of-range backup values to 0. OnBeforeSerialization stamps the save time.
 * These are the same two IConfiguration hooks the list classes in this folder implement. Members
 * from Order 22 on are marked not required, so input that lacks them still reads, leaving them at
 * their type default until Initialize runs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Configuration
{
    [DataContract]
    public class AppSettings : IConfiguration
    {
        [DataMember(Order = 1)]
        public String OmegaFileNamePattern { get; set; }
        [DataMember(Order = 2)]
        public DateTime TimeStamp { get; set; }
        [DataMember(Order = 3)]
        public String ResultClass1Name { get; set; }
        [DataMember(Order = 4)]
        public String ResultClass2Name { get; set; }
        [DataMember(Order = 5)]
        public String ResultClass3Name { get; set; }        
        [DataMember(Order = 6)]
        public int ResultClass1Limit { get; set; }
        [DataMember(Order = 7)]
        public int ResultClass2Limit { get; set; }
        [DataMember(Order = 8)]
        public int ResultClass3Limit { get; set; }
        [DataMember(Order = 9)]
        public int BackupInterval { get; set; }
        [DataMember(Order = 10)]
        public int BackupCount { get; set; }

        /// <summary>
        /// It stays a data member in slot 11 so stored values keep mapping, while the Obsolete
        /// attribute flags any code that uses it with a build warning.
        /// </summary>
        [DataMember(Order = 11)]
        [Obsolete("Folder moved to app data")]
        public String BackupFolder { get; set; }

        [DataMember(Order = 12)]
        public String Localization { get; set; }
        [DataMember(Order = 13)]
        public String LastCompetitionPath { get; set; }
        [DataMember(Order = 14)]
        public String FinaPointsName { get; set; }
        [DataMember(Order = 15)]
        public int MastersPoints { get; set; }
        [DataMember(Order = 16)]
        public String MastersPointsPath { get; set; }
        [DataMember(Order = 17)]
        public UpdateOption UpdateOption { get; set; }
        [DataMember(Order = 18)]
        public string OmegaFolderPath { get; set; }
        [DataMember(Order = 19)]
        public bool MoveCursorToNextHeat { get; set; }
        [DataMember(Order = 20)]
        public bool LightMode { get; set; }
        [DataMember(Order = 21)]
        public bool SelectAllCategories { get; set; }
        [DataMember(Order = 22, IsRequired = false)]
        public bool OnlineResultsCanDisappear { get; set; }
        [DataMember(Order = 23, IsRequired = false)]
        public string OmegaBackupFolderPath { get; set; }
        [DataMember(Order = 24, IsRequired = false)]
        public bool KeepHeatNumbers { get; set; }
        /// <summary>
        /// Nullable so an absent value can be told apart from an explicit false; Initialize turns
        /// null into true.
        /// </summary>
        [DataMember(Order = 25, IsRequired = false)]
        public bool? ShowWebNews { get; set; }
        [DataMember(Order = 26, IsRequired = false)]
        public DateTime LastNewsDate { get; set; }
        [DataMember(Order = 27, IsRequired = false)]
        public OnlineResultsSettings OnlineResultsSettings { get; set; }
        [DataMember(Order = 28, IsRequired = false)]
        public String CompetitionId { get; set; }

        [DataMember(Order = 29, IsRequired = false)]
        public String CompetitionToken { get; set; }

        [DataMember(Order = 30, IsRequired = false)]
        public bool DisablePreviewPlaceholders { get; set; }

        [DataMember(Order = 31, IsRequired = false)]
        public string DisqualificationsFilePath { get; set; }

        /// <summary>
        /// Initialize replaces null with an empty dictionary, so lookups after it need no null
        /// check.
        /// </summary>
        [DataMember(Order = 32, IsRequired = false)]
        public Dictionary<string, double> LayoutDistances { get; set; }

        [DataMember(Order = 33, IsRequired = false)]
        public AutoXmlExportSettings AutoXmlExportSettings { get; set; }

        [DataMember(Order = 34, IsRequired = false)]
        public string OnlineRecordsUrl { get; set; }


        /// <summary>
        /// Each line keeps a stored value and substitutes a default only when the value is null or
        /// empty, zero, or the DateTime default. Calling it again changes nothing, because filled
        /// values pass through.
        /// </summary>
        public void Initialize()
        {
            // Example: with arguments 3, 12 and 1, the default pattern formats to 030012_01.dat.
            OmegaFileNamePattern = string.IsNullOrEmpty(OmegaFileNamePattern) ? "{0:D2}{1:D4}_{2:D2}.dat" : OmegaFileNamePattern;
            MastersPointsPath = string.IsNullOrEmpty(MastersPointsPath) ? "MastersPoints.xml" : MastersPointsPath;
            ResultClass1Name = string.IsNullOrEmpty(ResultClass1Name) ? "I. VT" : ResultClass1Name;
            ResultClass2Name = string.IsNullOrEmpty(ResultClass2Name) ? "II. VT" : ResultClass2Name;
            ResultClass3Name = string.IsNullOrEmpty(ResultClass3Name) ? "III. VT" : ResultClass3Name;
            // A stored limit of 0 cannot be kept and always becomes the default, while any other
            // value, negatives included, passes through.
            ResultClass1Limit = ResultClass1Limit == 0 ? 660 : ResultClass1Limit;
            ResultClass2Limit = ResultClass2Limit == 0 ? 540 : ResultClass2Limit;
            ResultClass3Limit = ResultClass3Limit == 0 ? 420 : ResultClass3Limit;
            // Values outside 1 to 1440 become 0, so 2000 or -5 gives 0 while 30 stays 30;
            // BackupCount below works the same way with the range 1 to 100.
            BackupInterval = BackupInterval > 0 && BackupInterval <= 1440 ? BackupInterval : 0;
            BackupCount = BackupCount > 0 && BackupCount <= 100 ? BackupCount : 0;
            Localization = string.IsNullOrEmpty(Localization) ? "cs-CZ" : Localization;
            TimeStamp = TimeStamp == default(DateTime) ? DateTime.Now : TimeStamp;
            ShowWebNews = ShowWebNews.GetValueOrDefault(true);
            // The DateTime default is replaced by the fixed date built here, and any other value
            // is kept.
            LastNewsDate = LastNewsDate == default(DateTime) ? new DateTime(1970, 1, 1) : LastNewsDate;
            OnlineResultsSettings = OnlineResultsSettings ?? new OnlineResultsSettings();
            DisqualificationsFilePath = string.IsNullOrEmpty(DisqualificationsFilePath) ? "dsq.csv" : DisqualificationsFilePath;
            LayoutDistances = LayoutDistances ?? new Dictionary<string, double>();
            AutoXmlExportSettings = AutoXmlExportSettings ?? new AutoXmlExportSettings();
        }

        public void OnBeforeSerialization()
        {
            // Overwrites TimeStamp with the current local time, so each serialization preceded by
            // this hook records when it happened.
            TimeStamp = DateTime.Now;
        }
    }
}
