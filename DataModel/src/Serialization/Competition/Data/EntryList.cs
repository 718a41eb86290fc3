/*
 * Collection contract: an Entries element holding Entry items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
	[CollectionDataContract(Name = "Entries", Namespace = "", ItemName = "Entry")]
	public class EntryList : List<EntryData>
	{
	}
}
