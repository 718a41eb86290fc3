/*
 * Data contract for a limit type, value and OnlyFinalA flag. It is used both as an event's overall
 * limit and as the source of MapEventLimit.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
    [DataContract(Name = "EventLimit", Namespace = "")]
    public class EventLimitData
    {
        [DataMember(Name = "LimitType", IsRequired = true, Order = 1)]
        public LimitType LimitType { get; set; }

        [DataMember(Name = "LimitValue", IsRequired = true, Order = 2)]
        public decimal LimitValue { get; set; }

        [DataMember(Name = "OnlyFinalA", IsRequired = true, Order = 3)]
        public bool OnlyFinalA { get; set; }
    }
}
