/*
 * Records one split as an int Distance and a string Time, both required; Time is not parsed here.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
    [DataContract(Name = "Split", Namespace = "")]
    public class SplitData
    {
        [DataMember(Name = "Distance", IsRequired = true, Order = 1)]
        public int Distance { get; set; }

        [DataMember(Name = "Time", IsRequired = true, Order = 2)]
        public string Time { get; set; }
    }

}
