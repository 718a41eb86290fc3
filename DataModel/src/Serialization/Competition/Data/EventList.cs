/*
 * Collection contract: an Events element holding Event items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
	[CollectionDataContract(Name = "Events", Namespace = "", ItemName = "Event")]
	public class EventList : List<EventData>
	{
	}
}
