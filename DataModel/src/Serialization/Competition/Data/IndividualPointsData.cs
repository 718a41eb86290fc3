/*
 * Data contract for one individual points setting. MapIndividualPoints resolves Events and
 * Categories by id against the context and copies ScoreType into IndividualPointsType. It replaces
 * an IndividualScoreType of PointsType.Default with PointsType.Fina. The list type below wraps
 * several of these in an IndividualPointsList element.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
    [DataContract(Name = "IndividualPoints", Namespace = "")]
    public class IndividualPointsData
    {
        /// <summary>
        /// The true initializer applies to instances created with new. When read from a file, this
        /// required element supplies the value.
        /// </summary>
        [DataMember(Name = "AllEvents", IsRequired = true, Order = 1)]
        public bool AllEvents { get; set; } = true;

        [DataMember(Name = "Name", IsRequired = true, Order = 2)]
        public string Name { get; set; }

        [DataMember(Name = "ScoreType", IsRequired = true, Order = 3)]
        public IndividualPoints ScoreType { get; set; }

        [DataMember(Name = "EventsNumber", IsRequired = true, Order = 4)]
        public int EventsNumber { get; set; }

        [DataMember(Name = "CompetitorsLimit", IsRequired = true, Order = 5)]
        public int CompetitorsLimit { get; set; }

        [DataMember(Name = "Gender", IsRequired = true, Order = 6)]
        public Gender Gender { get; set; }

        [DataMember(Name = "Events", IsRequired = true, Order = 7)]
        public IdList Events { get; set; }

        [DataMember(Name = "Categories", IsRequired = true, Order = 8)]
        public IdList Categories { get; set; }

        /// <summary>
        /// Optional; an absent element gives the enum's zero value, and the mapper turns Default
        /// into Fina.
        /// </summary>
        [DataMember(Name = "IndividualScoreType", IsRequired = false, Order = 9)]
        public PointsType IndividualScoreType { get; set; }
    }

	/// <summary>
	/// Collection contract: an IndividualPointsList element holding IndividualPoints items.
	/// </summary>
	[CollectionDataContract(Name = "IndividualPointsList", Namespace = "", ItemName = "IndividualPoints")]
	public class IndividualPointsList : List<IndividualPointsData>
	{
	}
}
