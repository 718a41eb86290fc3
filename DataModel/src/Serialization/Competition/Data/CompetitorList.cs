/*
 * Collection contract: a Competitors element whose Competitor children are CompetitorData items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
	[CollectionDataContract(Name = "Competitors", Namespace = "", ItemName = "Competitor")]
	public class CompetitorList : List<CompetitorData>
	{
	}
}
