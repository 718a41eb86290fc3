/*
 * Describes how one event is stored in the older competition file format, read and written by
 * DataContractSerializer through the DataContract and DataMember attributes. The Order numbers set
 * the sequence of the elements in the file. The category ids live as text in Categories, and
 * CategoriesList converts that text to and from a list through SerializationFormatter. After
 * loading, OnDeserialized puts empty objects and lists in place of nested members that came back
 * null. String members are not reset there, so they can still be null after a load.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    /// <summary>
    /// One event with its heats and relays nested inside. Distance and Stroke hold a distance name
    /// and a stroke short name, looked up in the settings; Categories holds category ids as text.
    /// </summary>
    [DataContract(Name = "Event", Namespace = "")]
    public class EventData
    {
        /// <summary>
        /// The same comma is used to split and to join, so changing it would misread category lists
        /// already saved with a comma.
        /// </summary>
        private const string IdSeparator = ",";

        /// <summary>
        /// This is the only member marked required, so a stored event without an Id fails to load,
        /// while any other element may be missing.
        /// </summary>
        [DataMember(Name = "Id", Order = 1, IsRequired = true)]
        public long Id { get; set; }

        [DataMember(Name = "Name", Order = 2)]
        public string Name { get; set; } = string.Empty;

        [DataMember(Name = "EventNumber", Order = 3)]
        public int EventNumber { get; set; }

        [DataMember(Name = "Categories", Order = 4)]
        public string Categories { get; set; } = string.Empty;

        [DataMember(Name = "Seeding", Order = 5)]
        public Seeding Seeding { get; set; }

        [DataMember(Name = "EventType", Order = 6)]
        public EventType EventType { get; set; }

        [DataMember(Name = "Distance", Order = 7)]
        public string Distance { get; set; } = string.Empty;

        [DataMember(Name = "Stroke", Order = 8)]
        public string Stroke { get; set; } = string.Empty;

        [DataMember(Name = "Gender", Order = 9)]
        public Gender Gender { get; set; }

        [DataMember(Name = "EventLimit", Order = 10)]
        public EventLimitData EventLimit { get; set; } = new EventLimitData();

        [DataMember(Name = "Duration", Order = 11)]
        public int Duration { get; set; }

        [DataMember(Name = "CursorStartPosition", Order = 12)]
        public int CursorStartPosition { get; set; }

        [DataMember(Name = "EventStatus", Order = 13)]
        public EventStatus EventStatus { get; set; }

        [DataMember(Name = "SplitLength", Order = 14)]
        public int SplitLength { get; set; }

        [DataMember(Name = "ReservesLimit", Order = 15)]
        public int ReservesLimit { get; set; }

        [DataMember(Name = "FinaHeatsCount", Order = 16)]
        public int FinaHeatsCount { get; set; }

        [DataMember(Name = "ResultsGrouping", Order = 17)]
        public ResultsGroup ResultsGrouping { get; set; }

        [DataMember(Name = "PrintSettings", Order = 18)]
        public EventPrintSettingsData PrintSettings { get; set; } = new EventPrintSettingsData();

        /// <summary>
        /// Id of the parent event (the heats of a final), 0 when there is none.
        /// </summary>
        [DataMember(Name = "EventParent", Order = 19)]
        public long EventParent { get; set; }

        [DataMember(Name = "CategoryLimits", Order = 20)]
        public List<CategoryLimitData> CategoryLimits { get; set; } = new List<CategoryLimitData>();

        [DataMember(Name = "Heats", Order = 21)]
        public List<HeatData> Heats { get; set; } = new List<HeatData>();

        [DataMember(Name = "Relays", Order = 22)]
        public List<RelayData> Relays { get; set; } = new List<RelayData>();

        /// <summary>
        /// Not stored itself; both the getter and the setter go through Categories, so setting this
        /// replaces that text.
        /// </summary>
        [IgnoreDataMember]
        public List<long> CategoriesList
        {
            // Categories can be null after loading when its element is absent, so it falls back to
            // an empty string before splitting.
            get { return SerializationFormatter.StringToList(this.Categories ?? string.Empty, IdSeparator); }
            set { this.Categories = SerializationFormatter.ListToString(value, IdSeparator); }
        }

        /// <summary>
        /// Initializers are skipped during loading; missing members the mapper reads without a
        /// null check are replaced here.
        /// </summary>
        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            // Each line replaces only a null, so values that were loaded stay as they are.
            if (this.EventLimit is null) this.EventLimit = new EventLimitData();
            if (this.PrintSettings is null) this.PrintSettings = new EventPrintSettingsData();
            if (this.CategoryLimits is null) this.CategoryLimits = new List<CategoryLimitData>();
            if (this.Heats is null) this.Heats = new List<HeatData>();
            if (this.Relays is null) this.Relays = new List<RelayData>();
        }
    }
}
