/*
 * Stores one relay entry of the older competition file as ordered XML elements. Entry and final
 * times are kept as text and the swimmers as comma-joined ids; the IgnoreDataMember properties
 * turn these into typed values on each read and back to text on each write, so only the text is
 * saved.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    /// <summary>
    /// A relay team's entry, nested under its event. Competitors holds the swimmers' ids as text,
    /// in swimming order; times are stored as text and parsed on each read.
    /// </summary>
    [DataContract(Name = "Relay", Namespace = "")]
    public class RelayData
    {
        private const string IdSeparator = ",";

        /// <summary>
        /// With IsRequired set, loading fails when a relay has no Id element instead of leaving it
        /// 0.
        /// </summary>
        [DataMember(Name = "Id", Order = 1, IsRequired = true)]
        public long Id { get; set; }

        [DataMember(Name = "Name", Order = 2)]
        public string Name { get; set; } = string.Empty;

        [DataMember(Name = "ClubId", Order = 3)]
        public long ClubId { get; set; }

        /// <summary>
        /// Unlike the other text fields, the times have no initializer, so they are null in new
        /// objects until set.
        /// </summary>
        [DataMember(Name = "EntryTime", Order = 4)]
        public string EntryTime { get; set; }

        [DataMember(Name = "FinalTime", Order = 5)]
        public string FinalTime { get; set; }

        [DataMember(Name = "HeatId", Order = 6)]
        public long HeatId { get; set; }

        [DataMember(Name = "LineNumber", Order = 7)]
        public int LineNumber { get; set; }

        [DataMember(Name = "OutOfCompetition", Order = 8)]
        public bool OutOfCompetition { get; set; }

        [DataMember(Name = "Qualified", Order = 9)]
        public bool Qualified { get; set; }

        [DataMember(Name = "Deregistrated", Order = 10)]
        public bool Deregistrated { get; set; }

        [DataMember(Name = "DisqualificationRule", Order = 11)]
        public string DisqualificationRule { get; set; } = string.Empty;

        [DataMember(Name = "DisqualificationReason", Order = 12)]
        public string DisqualificationReason { get; set; } = string.Empty;

        [DataMember(Name = "GoToNextRound", Order = 13)]
        public bool GoToNextRound { get; set; }

        [DataMember(Name = "ParentEntryId", Order = 14)]
        public long ParentEntryId { get; set; }

        [DataMember(Name = "SubPosition", Order = 15)]
        public int SubPosition { get; set; }

        [DataMember(Name = "Note", Order = 16)]
        public string Note { get; set; } = string.Empty;

        [DataMember(Name = "ReactionTime", Order = 17)]
        public string ReactionTime { get; set; } = string.Empty;

        /// <summary>
        /// Order is meaningful here: CompetitorsList keeps the ids in the sequence stored.
        /// </summary>
        [DataMember(Name = "Competitors", Order = 18)]
        public string Competitors { get; set; } = string.Empty;

        /// <summary>
        /// Older files may have no Splits element; the list then stays null and the mapper checks
        /// for it.
        /// </summary>
        [DataMember(Name = "Splits", Order = 19)]
        public List<SplitData> Splits { get; set; } = new List<SplitData>();

        [IgnoreDataMember]
        public List<long> CompetitorsList
        {
            // Rebuilt from the text on every read; editing the returned list changes nothing
            // stored, so assign a list to change the swimmers.
            get { return SerializationFormatter.StringToList(this.Competitors ?? string.Empty, IdSeparator); }
            set { this.Competitors = SerializationFormatter.ListToString(value, IdSeparator); }
        }

        [IgnoreDataMember]
        public TimePeriod EntryTimeValue
        {
            // Parsed on each read, so a badly formed stored time shows only when this property is
            // read, not when the file loads.
            get { return TimePeriod.ParseExact(this.EntryTime); }
            // Stores TimePeriod.ToString(), which must give text that ParseExact reads back to the
            // same time.
            set { this.EntryTime = value.ToString(); }
        }

        [IgnoreDataMember]
        public TimePeriod FinalTimeValue
        {
            get { return TimePeriod.ParseExact(this.FinalTime); }
            set { this.FinalTime = value.ToString(); }
        }
    }
}
