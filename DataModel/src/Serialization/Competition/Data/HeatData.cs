/*
 * Data contract for one heat. MapHeat links it to its event through EventId and builds a display
 * number from HeatNumberText, falling back to HeatNumber.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
	[DataContract(Name = "Heat", Namespace = "")]
	public class HeatData
	{
		[DataMember(Name = "Id", IsRequired = true, Order = 1)]
		public long Id { get; set; }

		[DataMember(Name = "EventId", IsRequired = true, Order = 2)]
		public long EventId { get; set; }

		[DataMember(Name = "Name", IsRequired = true, Order = 3)]
		public string Name { get; set; }

		[DataMember(Name = "HeatNumber", IsRequired = true, Order = 4)]
		public int HeatNumber { get; set; }

		/// <summary>
		/// Optional; when absent or empty, HeatNumber formatted as text is shown instead.
		/// </summary>
		[DataMember(Name = "HeatNumberText", IsRequired = false, Order = 5)]
		public string HeatNumberText { get; set; }
	}
}
