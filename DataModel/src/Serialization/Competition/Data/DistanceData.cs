/*
 * Data contract for a distance definition. MapDistance passes all six values straight into the
 * Distance constructor. The element order follows Order, not the constructor's parameter order.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
	[DataContract(Name = "Distance", Namespace = "")]
	public class DistanceData
	{
		[DataMember(Name = "Name", IsRequired = true, Order = 1)]
		public string Name { get; set; }

		[DataMember(Name = "Length", IsRequired = true, Order = 2)]
		public int Length { get; set; }

		/// <summary>
		/// Used together with UseDefaultSplitLength; both are copied unchanged.
		/// </summary>
		[DataMember(Name = "SplitLength", IsRequired = true, Order = 3)]
		public int SplitLength { get; set; }

		[DataMember(Name = "UseDefaultSplitLength", IsRequired = true, Order = 4)]
		public bool UseDefaultSplitLength { get; set; }

		[DataMember(Name = "SectionCount", IsRequired = true, Order = 5)]
		public int SectionCount { get; set; }

		[DataMember(Name = "DistanceType", IsRequired = true, Order = 6)]
		public DistanceType DistanceType { get; set; }
	}
}
