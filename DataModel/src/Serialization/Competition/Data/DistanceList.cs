/*
 * Collection contract: a Distances element holding Distance items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
	[CollectionDataContract(Name = "Distances", Namespace = "", ItemName = "Distance")]
	public class DistanceList : List<DistanceData>
	{
	}
}
