/*
 * Loads and saves six configuration objects, each stored as its own JSON file under the folder
 * given by AppDataPath. Every Get method goes through DeserializeItem, which returns a freshly
 * initialized default when the file is missing. Every Save method goes through SerializeItem,
 * which creates the folder first and then overwrites the file. All reads and writes share the one
 * JsonSerializer instance, and both load paths end with Initialize, so callers get a prepared
 * object either way. ConfigurationExists starts as whether the folder existed at construction and
 * is refreshed whenever a save creates it.
 */
namespace DataModel.Services
{
    using DataModel.Configuration;
    
    using SwimMeetManager.Core.Data;

    using System;
    using System.IO;

    public class ConfigurationService
    {
        #region Private Constants

        /// <summary>
        /// Each constant names one file inside AppDataPath; a Get and its matching Save must use
        /// the same name or saved data is never read back.
        /// </summary>
        private const string AppSettingsFileName = "AppSettings.json";
        private const string DistancesFileName = "Distances.json";
        private const string StrokesFileName = "Strokes.json";
        private const string DisqualificationsFileName = "Disqualifications.json";
        private const string ClubsFileName = "Clubs.json";
        private const string RecordsFileName = "Records.json";

        #endregion

        #region Properties

        public string AppDataPath { get; }

        public JsonSerializer Serializer { get; }

        /// <summary>
        /// True only if the data folder exists; it says nothing about whether any of the individual
        /// JSON files are present.
        /// </summary>
        public bool ConfigurationExists
        {
            get;
            private set;
        }

        #endregion

        #region Constructor

        public ConfigurationService(AppDataPath appDataPath)
        {
            this.AppDataPath = appDataPath.Path;
            this.Serializer = new JsonSerializer();
            this.ConfigurationExists = Directory.Exists(appDataPath.Path);
        }

        #endregion

        public AppSettings GetAppSettings()
        {
            return this.DeserializeItem<AppSettings>(AppSettingsFileName);
        }

        public DistancesList GetDistances()
        {
            return this.DeserializeItem<DistancesList>(DistancesFileName);
        }

        public StrokesList GetStrokes()
        {
            return this.DeserializeItem<StrokesList>(StrokesFileName);
        }

        public DisqualificationList GetDisqualifications()
        {
            return this.DeserializeItem<DisqualificationList>(DisqualificationsFileName);
        }

        public ClubsList GetClubs()
        {
            return this.DeserializeItem<ClubsList>(ClubsFileName);
        }

        public RecordsList GetRecords()
        {
            return this.DeserializeItem<RecordsList>(RecordsFileName);
        }

        public void SaveAppSettings(AppSettings appSettings)
        {
            this.SerializeItem(AppSettingsFileName, appSettings);
        }

        public void SaveDistances(DistancesList distances)
        {
            this.SerializeItem(DistancesFileName, distances);
        }

        public void SaveStrokes(StrokesList strokes)
        {
            this.SerializeItem(StrokesFileName, strokes);
        }

        public void SaveDisqualifications(DisqualificationList disqualifications)
        {
            this.SerializeItem(DisqualificationsFileName, disqualifications);
        }

        public void SaveClubs(ClubsList clubs)
        {
            this.SerializeItem(ClubsFileName, clubs);
        }

        public void SaveRecords(RecordsList records)
        {
            this.SerializeItem(RecordsFileName, records);
        }

        #region Private Methods

        private T DeserializeItem<T>(string fileName) where T : IConfiguration, new()
        {
            string filePath = GetFilePath(this.AppDataPath, fileName);
            return this.Deserialize<T>(filePath);
        }

        private T Deserialize<T>(string filePath) where T : IConfiguration, new()
        {
            // A missing file is not an error: the caller gets new T() after Initialize, the same
            // object a first run would use.
            if (!File.Exists(filePath))
            {
                T t = new T();
                t.Initialize();

                return t;
            }

            using (Stream fs = File.OpenRead(filePath))
            {
                T t = this.Serializer.Deserialize<T>(fs);
                // DataContractJsonSerializer does not run constructors, so Initialize is called
                // here too, setting up the deserialized object the same way as a new one.
                t.Initialize();

                return t;
            }
        }

        private void SerializeItem<T>(string fileName, T t) where T : IConfiguration
        {
            string filePath = GetFilePath(this.AppDataPath, fileName);
            this.Serialize(filePath, t);
        }

        private void Serialize<T>(string filePath, T t) where T : IConfiguration
        {
            if (t == null)
            {
                throw new ArgumentNullException(nameof(t));
            }

            // The folder is created before the file is opened, because File.Open does not create
            // missing directories.
            this.EnsureAppDataPathExists(this.AppDataPath);

            // FileMode.Create truncates an existing file, so each save replaces the whole previous
            // content.
            using (Stream fs = File.Open(filePath, FileMode.Create))
            {
                t.OnBeforeSerialization();
                this.Serializer.Serialize(fs, t);
            }
        }

        private void EnsureAppDataPathExists(string appDataPath)
        {
            DirectoryInfo dir = Directory.CreateDirectory(appDataPath);
            this.ConfigurationExists = dir.Exists;
        }

        private string GetFilePath(string folderPath, string fileName)
        {
            return Path.Combine(folderPath, fileName);
        }
        #endregion
    }
}
