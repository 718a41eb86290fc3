/*
 * Describes one heat by required Id, Name and HeatNumber, plus an optional HeatNumberText.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "Heat", Namespace = "")]
    public class HeatData
    {
        [DataMember(Name = "Id", Order = 1, IsRequired = true)]
        public long Id { get; set; }

        [DataMember(Name = "Name", Order = 2, IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Name = "HeatNumber", Order = 3, IsRequired = true)]
        public int HeatNumber { get; set; }

        /// <summary>
        /// Both members have Order 3, and members with equal order are sorted by name. HeatNumber
        /// is therefore written before HeatNumberText.
        /// </summary>
        [DataMember(Name = "HeatNumberText", Order = 3, IsRequired = false)]
        public string HeatNumberText { get; set; }
    }
}
