/*
 * Pairs a category Id with its event limit in the older layout. The element named Id is read into
 * CategoryId.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "EventLimit", Namespace = "")]
    public class CategoryLimitData
    {
        [DataMember(Name = "Id", Order = 1, IsRequired = true)]
        public long CategoryId { get; set; }
        [DataMember(Name = "EventLimit", Order = 2)]
        public EventLimitData Limit { get; set; } = new EventLimitData();

        /// <summary>
        /// DataContractSerializer skips initializers, so a missing EventLimit element would leave
        /// Limit null. This hook replaces null with an empty EventLimitData.
        /// </summary>
        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            if (Limit == null)
            {
                Limit = new EventLimitData();
            }
        }
    }
}
