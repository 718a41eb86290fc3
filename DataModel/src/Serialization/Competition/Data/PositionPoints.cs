/*
 * Pairs a Position with Individual and Relay point values; PositionPointsList writes them as one
 * PositionPoints element per entry.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
    [DataContract(Name = "PositionPoints", Namespace = "")]
    public class PositionPointsData
    {
        /// <summary>
        /// All three members are optional, so a missing element reads as 0.
        /// </summary>
        [DataMember(Name = "Position", IsRequired = false, Order = 1)]
        public int Position { get; set; }

        [DataMember(Name = "Individual", IsRequired = false, Order = 2)]
        public int Individual { get; set; }

        [DataMember(Name = "Relay", IsRequired = false, Order = 3)]
        public int Relay { get; set; }
    }

 
    [CollectionDataContract(Name = "PositionPointsList", Namespace = "", ItemName = "PositionPoints")]
    public class PositionPointsList : List<PositionPointsData>
    {
    }

}
