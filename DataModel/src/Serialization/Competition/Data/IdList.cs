/*
 * Id references written as an Ids element with Id children. The mapper resolves them in list
 * order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
	[CollectionDataContract(Name = "Ids", Namespace = "", ItemName = "Id")]
	public class IdList : List<long>
	{
	}
}
