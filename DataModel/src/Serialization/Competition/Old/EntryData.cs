/*
 * Holds one entry (times, heat placement, status flags, disqualification text, splits) as a data
 * contract. EntryTime and FinalTime are kept as strings and converted to TimePeriod only when the
 * typed properties are read or set. After deserialization, a hook gives Splits an empty list if it
 * was not read.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "Entry", Namespace = "")]
    public class EntryData
    {
        /// <summary>
        /// IsRequired makes deserialization fail when the Id element is absent. The same applies to
        /// EventId.
        /// </summary>
        [DataMember(Name = "Id", Order = 1, IsRequired = true)]
        public long Id { get; set; }

        /// <summary>
        /// Raw text as stored in the file. EntryTimeValue parses it on demand.
        /// </summary>
        [DataMember(Name = "EntryTime", Order = 2)]
        public string EntryTime { get; set; }

        [DataMember(Name = "FinalTime", Order = 3)]
        public string FinalTime { get; set; }

        [DataMember(Name = "HeatId", Order = 4)]
        public long HeatId { get; set; }

        [DataMember(Name = "LineNumber", Order = 5)]
        public int LineNumber { get; set; }

        [DataMember(Name = "OutOfCompetition", Order = 6)]
        public bool OutOfCompetition { get; set; }

        [DataMember(Name = "Qualified", Order = 7)]
        public bool Qualified { get; set; }

        [DataMember(Name = "Deregistrated", Order = 8)]
        public bool Deregistrated { get; set; }

        [DataMember(Name = "DisqualificationRule", Order = 9)]
        public string DisqualificationRule { get; set; } = string.Empty;

        [DataMember(Name = "DisqualificationReason", Order = 10)]
        public string DisqualificationReason { get; set; } = string.Empty;

        [DataMember(Name = "GoToNextRound", Order = 11)]
        public bool GoToNextRound { get; set; }

        [DataMember(Name = "EventId", Order = 12, IsRequired = true)]
        public long EventId { get; set; }

        [DataMember(Name = "ParentEntryId", Order = 13)]
        public long ParentEntryId { get; set; }

        [DataMember(Name = "SubPosition", Order = 14)]
        public int SubPosition { get; set; }

        [DataMember(Name = "Note", Order = 15)]
        public string Note { get; set; } = string.Empty;

        [DataMember(Name = "ReactionTime", Order = 16)]
        public string ReactionTime { get; set; } = string.Empty;

        [DataMember(Name = "Splits", Order = 17)]
        public List<SplitData> Splits { get; set; } = new List<SplitData>();

        /// <summary>
        /// There is no cached value. Each get parses the current EntryTime string again, so writing
        /// either property is immediately visible through the other.
        /// </summary>
        [IgnoreDataMember]
        public TimePeriod EntryTimeValue
        {
            get { return TimePeriod.ParseExact(this.EntryTime); }
            set { this.EntryTime = value.ToString(); }
        }

        [IgnoreDataMember]
        public TimePeriod FinalTimeValue
        {
            get { return TimePeriod.ParseExact(this.FinalTime); }
            set { this.FinalTime = value.ToString(); }
        }

        /// <summary>
        /// Data contract deserialization does not run constructors or property initializers. A
        /// document without a Splits element would leave the list null. Splits is the only member
        /// restored here, so callers can add splits without a null check. The string members keep
        /// whatever was read.
        /// </summary>
        [OnDeserialized()]
        public void OnDeserialized(StreamingContext context)
        {
            if (this.Splits is null) this.Splits = new List<SplitData>();
        }
    }
}
