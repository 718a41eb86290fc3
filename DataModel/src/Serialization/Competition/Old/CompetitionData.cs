/*
 * Maps the older competition file to and from XML through data contract attributes. Each stored
 * property is one element with the given Name, kept in the given Order, and Namespace "" leaves
 * the elements without an XML namespace. Header values are plain text, numbers, dates and enums,
 * while the lists hold the nested records. Properties marked IgnoreDataMember are typed views over
 * stored text and are not written themselves. OnDeserialized runs once the serializer has filled
 * the object, so code reading a loaded CompetitionData finds lists, not null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    /// <summary>
    /// Root of the older competition file (.cpt, or the single entry of an older .cxt): the
    /// competition header with every other item nested under it. Clubs hold their competitors and
    /// entries, sessions their events, and events their heats and relays.
    /// </summary>
    [DataContract(Name = "Competition", Namespace = "")]
    public class CompetitionData
    {
        /// <summary>
        /// Names and Order values must match existing files: the data contract serializer reads
        /// elements in this order, so renaming or reordering a member leaves that value unread in
        /// files already written. The string.Empty defaults hold only for objects built in code; a
        /// loaded file without the element leaves the text null, and OnDeserialized resets only the
        /// lists and PrintSettings.
        /// </summary>
        [DataMember(Name = "Title", Order = 1)]
        public string Title { get; set; } = string.Empty;

        [DataMember(Name = "Club", Order = 2)]
        public string Club { get; set; } = string.Empty;

        [DataMember(Name = "Address", Order = 3)]
        public string Address { get; set; } = string.Empty;

        [DataMember(Name = "City", Order = 4)]
        public string City { get; set; } = string.Empty;

        [DataMember(Name = "DateSince", Order = 5)]
        public DateTime DateSince { get; set; }

        [DataMember(Name = "DateTo", Order = 6)]
        public DateTime DateTo { get; set; }

        [DataMember(Name = "DateDeadLine", Order = 7)]
        public DateTime DateDeadLine { get; set; }

        [DataMember(Name = "OnlineId", Order = 8)]
        public string OnlineId { get; set; } = string.Empty;

        /// <summary>
        /// A missing numeric element loads as 0, since no initializer or constructor runs during
        /// loading.
        /// </summary>
        [DataMember(Name = "PoolLength", Order = 9)]
        public int PoolLength { get; set; }

        [DataMember(Name = "Lanes", Order = 10)]
        public int Lanes { get; set; }

        [DataMember(Name = "FirstLane", Order = 11)]
        public int FirstLane { get; set; }

        [DataMember(Name = "LaneOffset", Order = 12)]
        public int LaneOffset { get; set; }

        [DataMember(Name = "SplitLength", Order = 13)]
        public int SplitLength { get; set; }

        [DataMember(Name = "TimeAccuracy", Order = 14)]
        public int TimeAccuracy { get; set; }

        /// <summary>
        /// Kept as text rather than as the enum, so a missing or unknown value loads without error
        /// and CompetitionTypeValue can fall back to Fina.
        /// </summary>
        [DataMember(Name = "CompetitionType", Order = 15)]
        public string CompetitionType { get; set; } = string.Empty;

        [DataMember(Name = "Timing", Order = 16)]
        public Timing Timing { get; set; }

        [DataMember(Name = "ResultLoadType", Order = 17)]
        public ResultLoadType ResultLoadType { get; set; }

        [DataMember(Name = "FeeClub", Order = 18)]
        public int FeeClub { get; set; }

        [DataMember(Name = "FeeIndividual", Order = 19)]
        public int FeeIndividual { get; set; }

        [DataMember(Name = "FeeCompetitor", Order = 20)]
        public int FeeCompetitor { get; set; }

        [DataMember(Name = "FeeRelay", Order = 21)]
        public int FeeRelay { get; set; }

        [DataMember(Name = "FeeFinals", Order = 22)]
        public bool FeeFinals { get; set; }

        [DataMember(Name = "FeeOnlyAccepted", Order = 23)]
        public bool FeeOnlyAccepted { get; set; }

        [DataMember(Name = "Referees", Order = 24)]
        public List<RefereeData> Referees { get; set; } = new List<RefereeData>();

        [DataMember(Name = "Distances", Order = 25)]
        public List<DistanceData> Distances { get; set; } = new List<DistanceData>();

        [DataMember(Name = "Strokes", Order = 26)]
        public List<StrokeData> Strokes { get; set; } = new List<StrokeData>();

        [DataMember(Name = "Categories", Order = 27)]
        public List<CategoryData> Categories { get; set; } = new List<CategoryData>();

        [DataMember(Name = "PositionPoints", Order = 28)]
        public List<PositionPointsData> PositionPoints { get; set; } = new List<PositionPointsData>();

        [DataMember(Name = "Sessions", Order = 29)]
        public List<SessionData> Sessions { get; set; } = new List<SessionData>();

        [DataMember(Name = "Clubs", Order = 30)]
        public List<ClubData> Clubs { get; set; } = new List<ClubData>();

        /// <summary>
        /// The element is named PointsClubSettings while the property has a longer name; files
        /// depend only on the Name, so the property can be renamed but the Name cannot.
        /// </summary>
        [DataMember(Name = "PointsClubSettings", Order = 31)]
        public List<PointsClubSettingsData> PointsClubSettingsCollection { get; set; } = new List<PointsClubSettingsData>();

        [DataMember(Name = "PointsIndividualSettings", Order = 32)]
        public List<PointsIndividualSettingsData> PointsIndividualSettingsCollection { get; set; } = new List<PointsIndividualSettingsData>();

        [DataMember(Name = "PrintImages", Order = 33)]
        public List<MemoryImageData> PrintImages { get; set; } = new List<MemoryImageData>();

        /// <summary>
        /// Its Main panel (the diploma) is read apart from the list, by the serializer.
        /// </summary>
        [DataMember(Name = "PrintSettings", Order = 34)]
        public PrintSettingsData PrintSettings { get; set; } = new PrintSettingsData();

        /// <summary>
        /// Not stored itself; it reads and writes the CompetitionType text. Enum.TryParse here
        /// matches the stored name exactly, case included, so a null, empty or unrecognised text
        /// yields Fina.
        /// </summary>
        [IgnoreDataMember]
        public CompetitionType CompetitionTypeValue
        {
            // Files written before there were several competition types have none stored; they
            // were FINA competitions.
            get { return Enum.TryParse(this.CompetitionType, out CompetitionType value) ? value : DataModel.CompetitionType.Fina; }
            // Stores the enum's name, which the getter's TryParse reads back to the same value.
            set { this.CompetitionType = value.ToString(); }
        }

        /// <summary>
        /// Initializers are skipped during loading, so missing lists become empty lists here and
        /// the initializer can loop over them.
        /// </summary>
        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            // Each list is replaced only when null, so lists the file did contain are kept as
            // loaded.
            if (this.Referees is null) this.Referees = new List<RefereeData>();
            if (this.Distances is null) this.Distances = new List<DistanceData>();
            if (this.Strokes is null) this.Strokes = new List<StrokeData>();
            if (this.Categories is null) this.Categories = new List<CategoryData>();
            if (this.PositionPoints is null) this.PositionPoints = new List<PositionPointsData>();
            if (this.Sessions is null) this.Sessions = new List<SessionData>();
            if (this.Clubs is null) this.Clubs = new List<ClubData>();
            if (this.PointsClubSettingsCollection is null) this.PointsClubSettingsCollection = new List<PointsClubSettingsData>();
            if (this.PointsIndividualSettingsCollection is null) this.PointsIndividualSettingsCollection = new List<PointsIndividualSettingsData>();
            if (this.PrintImages is null) this.PrintImages = new List<MemoryImageData>();
            // PrintSettings is an object, not a list, but gets the same treatment so code reading
            // it needs no null check.
            if (this.PrintSettings is null) this.PrintSettings = new PrintSettingsData();
        }
    }
}
