/*
 * Stores one relay entry in an event: its club, heat and lane, entry and final times as strings,
 * status flags, disqualification text, competitor ids and split times. RelayList writes these as
 * Relays with one Relay element each. Members 1 to 20 are required, so any missing element stops
 * the read; Withdrawn and LateEntry, at 21 and 22, are optional.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
    [DataContract(Name = "Relay", Namespace = "")]
    public class RelayData
    {
        [DataMember(Name = "Id", IsRequired = true, Order = 1)]
        public long Id { get; set; }

        /// <summary>
        /// EventId, ClubId and HeatId are plain long values; nothing here checks that they match
        /// existing records.
        /// </summary>
        [DataMember(Name = "EventId", IsRequired = true, Order = 2)]
        public long EventId { get; set; }

        [DataMember(Name = "ClubId", IsRequired = true, Order = 3)]
        public long ClubId { get; set; }

        [DataMember(Name = "Name", IsRequired = true, Order = 4)]
        public string Name { get; set; }

        /// <summary>
        /// Times are strings, so their format is whatever the writer used; no parsing happens in
        /// this class.
        /// </summary>
        [DataMember(Name = "EntryTime", IsRequired = true, Order = 5)]
        public string EntryTime { get; set; }

        [DataMember(Name = "FinalTime", IsRequired = true, Order = 6)]
        public string FinalTime { get; set; }

        [DataMember(Name = "HeatId", IsRequired = true, Order = 7)]
        public long HeatId { get; set; }

        [DataMember(Name = "LaneNumber", IsRequired = true, Order = 8)]
        public int LaneNumber { get; set; }

        [DataMember(Name = "OutOfCompetition", IsRequired = true, Order = 9)]
        public bool OutOfCompetition { get; set; }

        [DataMember(Name = "Qualified", IsRequired = true, Order = 10)]
        public bool Qualified { get; set; }

        [DataMember(Name = "Deregistrated", IsRequired = true, Order = 11)]
        public bool Deregistrated { get; set; }

        [DataMember(Name = "DisqualificationRule", IsRequired = true, Order = 12)]
        public string DisqualificationRule { get; set; }

        [DataMember(Name = "DisqualificationReason", IsRequired = true, Order = 13)]
        public string DisqualificationReason { get; set; }

        [DataMember(Name = "GoToNextRound", IsRequired = true, Order = 14)]
        public bool GoToNextRound { get; set; }

        [DataMember(Name = "ParentEntryId", IsRequired = true, Order = 15)]
        public long ParentEntryId { get; set; }

        [DataMember(Name = "SubPosition", IsRequired = true, Order = 16)]
        public int SubPosition { get; set; }

        [DataMember(Name = "Note", IsRequired = true, Order = 17)]
        public string Note { get; set; }

        [DataMember(Name = "ReactionTime", IsRequired = true, Order = 18)]
        public string ReactionTime { get; set; }

        /// <summary>
        /// Competitors and Splits are required, yet a null value is written as a nil element and
        /// still satisfies that rule on read.
        /// </summary>
        [DataMember(Name = "Competitors", IsRequired = true, Order = 19)]
        public IdList Competitors { get; set; }

        [DataMember(Name = "Splits", IsRequired = true, Order = 20)]
        public List<SplitData> Splits { get; set; }

        /// <summary>
        /// Withdrawn and LateEntry read as false when a file lacks them.
        /// </summary>
        [DataMember(Name = "Withdrawn", IsRequired = false, Order = 21)]
        public bool Withdrawn { get; set; }

        [DataMember(Name = "LateEntry", IsRequired = false, Order = 22)]
        public bool LateEntry { get; set; }
    }
 
    [CollectionDataContract(Name = "Relays", Namespace = "", ItemName = "Relay")]
    public class RelayList : List<RelayData>
    {
    }

}
