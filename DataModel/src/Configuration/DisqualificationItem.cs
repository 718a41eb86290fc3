/*
 * Describes one disqualification entry with a numeric Id, a Rule and a Reason, serialized under
 * the contract name Disqualification; ToString shows only Reason.
 */
using System.Runtime.Serialization;

namespace DataModel.Configuration
{
    [DataContract(Name = "Disqualification")]
    public class DisqualificationItem
    {
        [DataMember(Order = 1)]
        public long Id { get; set; }

        [DataMember(Order = 2)]
        public string Rule { get; set; }

        [DataMember(Order = 3)]
        public string Reason { get; set; }

        public override string ToString()
        {
            return Reason;
        }
    }
}
