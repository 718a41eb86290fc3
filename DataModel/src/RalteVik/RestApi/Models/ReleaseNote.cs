namespace RalteVik.RestApi.Models
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Record of one release-note entry exchanged with the online service. Every property is
    /// nullable, so a field missing from the JSON stays null and no default is filled in.
    /// </summary>
    public class ReleaseNote
    {
        /// <summary>
        /// Initializes a new instance of the ReleaseNote class.
        /// </summary>
        public ReleaseNote() { }

        /// <summary>
        /// Initializes a new instance of the ReleaseNote class.
        /// </summary>
        public ReleaseNote(System.DateTime? creationDate = default(System.DateTime?), System.DateTime? modificationDate = default(System.DateTime?), int? id = default(int?), string type = default(string), string text = default(string), string version = default(string), int? hotfix = default(int?))
        {
            // All constructor arguments are optional, so callers can set only the fields the
            // service returned; the rest stay null.
            CreationDate = creationDate;
            ModificationDate = modificationDate;
            Id = id;
            Type = type;
            Text = text;
            Version = version;
            Hotfix = hotfix;
        }

        /// <summary>
        /// Gets or sets the creation date.
        /// </summary>
        [JsonProperty(PropertyName = "CreationDate")]
        public System.DateTime? CreationDate { get; set; }

        /// <summary>
        /// Gets or sets the modification date.
        /// </summary>
        [JsonProperty(PropertyName = "ModificationDate")]
        public System.DateTime? ModificationDate { get; set; }

        /// <summary>
        /// Gets or sets id.
        /// </summary>
        [JsonProperty(PropertyName = "Id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets type.
        /// </summary>
        [JsonProperty(PropertyName = "Type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets text.
        /// </summary>
        [JsonProperty(PropertyName = "Text")]
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets version.
        /// </summary>
        [JsonProperty(PropertyName = "Version")]
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets hotfix.
        /// </summary>
        [JsonProperty(PropertyName = "Hotfix")]
        public int? Hotfix { get; set; }
    }

    /// <summary>
    /// Describes one downloadable update file as the online service reports it. Version and Type
    /// are plain strings and are not parsed or compared here.
    /// </summary>
    public class VersionUpdateData
    {
        /// <summary>
        /// Initializes a new instance of the VersionUpdateData class.
        /// </summary>
        public VersionUpdateData() { }

        /// <summary>
        /// Initializes a new instance of the VersionUpdateData class.
        /// </summary>
        public VersionUpdateData(string fileName = default(string), string updateFileUrl = default(string), string mimeType = default(string), string version = default(string), string type = default(string), System.DateTime? creationTime = default(System.DateTime?))
        {
            // Values are stored as given with no checks, so a null or empty URL or file name
            // passes through unchanged.
            FileName = fileName;
            UpdateFileUrl = updateFileUrl;
            MimeType = mimeType;
            Version = version;
            Type = type;
            CreationTime = creationTime;
        }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        [JsonProperty(PropertyName = "FileName")]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the update file url.
        /// </summary>
        [JsonProperty(PropertyName = "UpdateFileUrl")]
        public string UpdateFileUrl { get; set; }

        /// <summary>
        /// Gets or sets the mime type.
        /// </summary>
        [JsonProperty(PropertyName = "MimeType")]
        public string MimeType { get; set; }

        /// <summary>
        /// Gets or sets version.
        /// </summary>
        [JsonProperty(PropertyName = "Version")]
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets type.
        /// </summary>
        [JsonProperty(PropertyName = "Type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the creation time.
        /// </summary>
        [JsonProperty(PropertyName = "CreationTime")]
        public System.DateTime? CreationTime { get; set; }
    }
}
