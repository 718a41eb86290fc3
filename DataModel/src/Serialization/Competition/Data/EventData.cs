/*
 * Data contract for one event. MapEvent looks up the session and categories by id in the context
 * and matches Distance and Stroke by name against the settings lists. It builds the event-wide and
 * per-category limits from EventLimit and CategoryLimits. Elements 1 to 23 are required, while the
 * later ones may be missing in a file and then take their type's default value. EventParent is
 * carried as a raw id.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
	[DataContract(Name = "Event", Namespace = "")]
	public class EventData
	{
		[DataMember(Name = "Id", IsRequired = true, Order = 1)]
		public long Id { get; set; }

		[DataMember(Name = "SessionId", IsRequired = true, Order = 2)]
		public long SessionId { get; set; }

		[DataMember(Name = "Name", IsRequired = true, Order = 3)]
		public string Name { get; set; }

		[DataMember(Name = "EventNumber", IsRequired = true, Order = 4)]
		public int EventNumber { get; set; }

		/// <summary>
		/// Category ids, resolved in this order; ids with no match are dropped.
		/// </summary>
		[DataMember(Name = "Categories", IsRequired = true, Order = 5)]
		public IdList Categories { get; set; }

		[DataMember(Name = "Seeding", IsRequired = true, Order = 6)]
		public Seeding Seeding { get; set; }

		[DataMember(Name = "EventType", IsRequired = true, Order = 7)]
		public EventType EventType { get; set; }

		/// <summary>
		/// Matched against the settings distances by name.
		/// </summary>
		[DataMember(Name = "Distance", IsRequired = true, Order = 8)]
		public string Distance { get; set; }

		/// <summary>
		/// Matched against the settings strokes by short name, not by full name.
		/// </summary>
		[DataMember(Name = "Stroke", IsRequired = true, Order = 9)]
		public string Stroke { get; set; }

		[DataMember(Name = "Gender", IsRequired = true, Order = 10)]
		public Gender Gender { get; set; }

		[DataMember(Name = "Duration", IsRequired = true, Order = 11)]
		public int Duration { get; set; }

		/// <summary>
		/// Required, and read directly when the Event is constructed.
		/// </summary>
		[DataMember(Name = "EventLimit", IsRequired = true, Order = 12)]
		public EventLimitData EventLimit { get; set; }

		[DataMember(Name = "EventStatus", IsRequired = true, Order = 13)]
		public EventStatus EventStatus { get; set; }

		[DataMember(Name = "Position", IsRequired = true, Order = 14)]
		public int Position { get; set; }

		[DataMember(Name = "CursorStartPosition", IsRequired = true, Order = 15)]
		public int CursorStartPosition { get; set; }

		[DataMember(Name = "SplitLength", IsRequired = true, Order = 16)]
		public int SplitLength { get; set; }

		[DataMember(Name = "ReservesLimit", IsRequired = true, Order = 17)]
		public int ReservesLimit { get; set; }

		[DataMember(Name = "FinaHeatsCount", IsRequired = true, Order = 18)]
		public int FinaHeatsCount { get; set; }

		[DataMember(Name = "ResultsGrouping", IsRequired = true, Order = 19)]
		public ResultsGroup ResultsGrouping { get; set; }

		[DataMember(Name = "PrintSeedingSettings", IsRequired = true, Order = 20)]
		public PrintSeedingSettingsData PrintSeedingSettings { get; set; }

		[DataMember(Name = "PrintResultsSettings", IsRequired = true, Order = 21)]
		public PrintResultsSettingsData PrintResultsSettings { get; set; }

		/// <summary>
		/// Copied to EventParentId without a lookup.
		/// </summary>
		[DataMember(Name = "EventParent", IsRequired = true, Order = 22)]
		public long EventParent { get; set; }

		/// <summary>
		/// Must be present, because MapEvent loops over it without a null check.
		/// </summary>
		[DataMember(Name = "CategoryLimits", IsRequired = true, Order = 23)]
		public List<CategoryLimitData> CategoryLimits { get; set; }

		/// <summary>
		/// Only used when ReservesPrintLimitSpecified is true; otherwise the event gets -1.
		/// </summary>
		[DataMember(Name = "ReservesPrintLimit", IsRequired = false, Order = 24)]
		public int ReservesPrintLimit { get; set; }

		[DataMember(Name = "ReservesPrintLimitSpecified", IsRequired = false, Order = 25)]
		public bool ReservesPrintLimitSpecified { get; set; }

		/// <summary>
		/// Optional, like the jackpot fields below; an absent element gives 0 or false.
		/// </summary>
		[DataMember(Name = "FinalBlockHeatsCount", IsRequired = false, Order = 26)]
		public int FinalBlockHeatsCount { get; set; }

		[DataMember(Name = "JackpotEnabled", IsRequired = false, Order = 27)]
		public bool JackpotEnabled { get; set; }

		[DataMember(Name = "JackpotGap", IsRequired = false, Order = 28)]
		public decimal JackpotGap { get; set; }
	}
}
