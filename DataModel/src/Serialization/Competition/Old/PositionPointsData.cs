/*
 * Maps a finishing position to the points awarded for individual and relay events, as three
 * integer elements.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "PositionPoints", Namespace = "")]
    public class PositionPointsData
    {
        [DataMember(Name = "Position", Order = 1)]
        public int Position { get; set; }
        [DataMember(Name = "Individual", Order = 2)]
        public int Individual { get; set; }
        [DataMember(Name = "Relay", Order = 3)]
        public int Relay { get; set; }
    }
}
