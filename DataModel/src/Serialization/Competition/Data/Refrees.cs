/*
 * Describes one referee with id, function, name, qualification and optional club. RefereeList
 * serializes as a Referees element holding one Referee element per item, in list order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
    [DataContract(Name = "Referee", Namespace = "")]
    public class RefereeData
    {
        [DataMember(Name = "Id", IsRequired = true, Order = 1)]
        public long Id { get; set; }

        [DataMember(Name = "Function", IsRequired = true, Order = 2)]
        public string Function { get; set; }

        [DataMember(Name = "Name", IsRequired = true, Order = 3)]
        public string Name { get; set; }

        [DataMember(Name = "Qualification", IsRequired = true, Order = 4)]
        public string Qualification { get; set; }

        /// <summary>
        /// Club is the only optional member, so it reads as null when absent.
        /// </summary>
        [DataMember(Name = "Club", IsRequired = false, Order = 5)]
        public string Club { get; set; }
    }
 
    [CollectionDataContract(Name = "Referees", Namespace = "", ItemName = "Referee")]
    public class RefereeList : List<RefereeData>
    {
    }

}
