/*
 * Collection contract: a Heats element holding Heat items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
	[CollectionDataContract(Name = "Heats", Namespace = "", ItemName = "Heat")]
	public class HeatList : List<HeatData>
	{
	}
}
