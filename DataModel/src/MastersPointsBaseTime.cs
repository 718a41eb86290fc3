using System.Runtime.Serialization;

namespace DataModel
{
    /// <summary>
    /// Base time of one age group; a null AgeTo leaves the group open upwards.
    /// </summary>
    [DataContract]
    public class MastersPointsBaseTime
    {
        [DataMember(Order = 1)]
        public int AgeFrom { get; set; }

        [DataMember(Order = 2)]
        public int? AgeTo { get; set; }

        [DataMember(Order = 3)]
        public TimePeriod BaseTime { get; set; }
    }
}
