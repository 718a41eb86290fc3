/*
 * Data contract for one individual entry. MapEntry resolves its CompetitorId, EventId and HeatId
 * against the context and parses the time strings with TimePeriod.ParseExact. It then maps each
 * element of Splits into a split time. Members 1 to 18 are required, so a file missing any of them
 * fails to deserialize. Withdrawn and LateEntry may be absent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
	[DataContract(Name = "Entry", Namespace = "")]
	public class EntryData
	{
		[DataMember(Name = "Id", IsRequired = true, Order = 1)]
		public long Id { get; set; }

		/// <summary>
		/// Resolved against the context's competitors, so competitors must be mapped before
		/// entries.
		/// </summary>
		[DataMember(Name = "CompetitorId", IsRequired = true, Order = 2)]
		public long CompetitorId { get; set; }

		[DataMember(Name = "EventId", IsRequired = true, Order = 3)]
		public long EventId { get; set; }

		/// <summary>
		/// Text form parsed by TimePeriod.ParseExact, as is FinalTime.
		/// </summary>
		[DataMember(Name = "EntryTime", IsRequired = true, Order = 4)]
		public string EntryTime { get; set; }

		[DataMember(Name = "FinalTime", IsRequired = true, Order = 5)]
		public string FinalTime { get; set; }

		/// <summary>
		/// A value of 0 or less is read as "no heat", and Heat stays null.
		/// </summary>
		[DataMember(Name = "HeatId", IsRequired = true, Order = 6)]
		public long HeatId { get; set; }

		/// <summary>
		/// Copied into the entry's LineNumber property.
		/// </summary>
		[DataMember(Name = "LaneNumber", IsRequired = true, Order = 7)]
		public int LaneNumber { get; set; }

		[DataMember(Name = "OutOfCompetition", IsRequired = true, Order = 8)]
		public bool OutOfCompetition { get; set; }

		[DataMember(Name = "Qualified", IsRequired = true, Order = 9)]
		public bool Qualified { get; set; }

		[DataMember(Name = "Deregistrated", IsRequired = true, Order = 10)]
		public bool Deregistrated { get; set; }

		[DataMember(Name = "DisqualificationRule", IsRequired = true, Order = 11)]
		public string DisqualificationRule { get; set; }

		[DataMember(Name = "DisqualificationReason", IsRequired = true, Order = 12)]
		public string DisqualificationReason { get; set; }

		[DataMember(Name = "GoToNextRound", IsRequired = true, Order = 13)]
		public bool GoToNextRound { get; set; }

		[DataMember(Name = "ParentEntryId", IsRequired = true, Order = 14)]
		public long ParentEntryId { get; set; }

		[DataMember(Name = "SubPosition", IsRequired = true, Order = 15)]
		public int SubPosition { get; set; }

		[DataMember(Name = "Note", IsRequired = true, Order = 16)]
		public string Note { get; set; }

		/// <summary>
		/// Copied as text; it is not parsed like the other times.
		/// </summary>
		[DataMember(Name = "ReactionTime", IsRequired = true, Order = 17)]
		public string ReactionTime { get; set; }

		/// <summary>
		/// MapEntry loops over this list without a null check, so it must be present.
		/// </summary>
		[DataMember(Name = "Splits", IsRequired = true, Order = 18)]
		public List<SplitData> Splits { get; set; }

		/// <summary>
		/// Optional, like LateEntry; an absent element gives false.
		/// </summary>
		[DataMember(Name = "Withdrawn", IsRequired = false, Order = 19)]
		public bool Withdrawn { get; set; }

		[DataMember(Name = "LateEntry", IsRequired = false, Order = 20)]
		public bool LateEntry { get; set; }
	}
}
