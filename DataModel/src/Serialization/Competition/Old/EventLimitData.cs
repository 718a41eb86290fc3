/*
 * Carries one event limit: a LimitType, a decimal value and the OnlyFinalA flag, written in that
 * element order without a namespace.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "EventLimit", Namespace = "")]
    public class EventLimitData
    {
        [DataMember(Name = "LimitType", Order = 1)]
        public LimitType LimitType { get; set; }

        [DataMember(Name = "LimitValue", Order = 2)]
        public decimal LimitValue { get; set; }

        [DataMember(Name = "OnlyFinalA", Order = 3)]
        public bool OnlyFinalA { get; set; }
    }
}
