/*
 * Holds one distance as a data contract (elements named as given, no XML namespace) and stores the
 * competition type as free text, which CompetitionTypeValue reads and writes as a DistanceType.
 */
using System;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "Distance", Namespace = "")]
    public class DistanceData
    {
        [DataMember(Name = "Name", Order = 1, IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Name = "Length", Order = 2, IsRequired = true)]
        public int Length { get; set; }

        /// <summary>
        /// Initializers run only when the object is built with new. A deserialized instance with no
        /// SplitLength or UseDefaultSplitLength element gets 0 and false.
        /// </summary>
        [DataMember(Name = "SplitLength", Order = 3)]
        public int SplitLength { get; set; } = 50;

        [DataMember(Name = "UseDefaultSplitLength", Order = 4)]
        public bool UseDefaultSplitLength { get; set; } = true;

        [DataMember(Name = "SectionCount", Order = 5)]
        public int SectionCount { get; set; } = 1;

        [DataMember(Name = "CompetitionType", Order = 6)]
        public string CompetitionType { get; set; } = string.Empty;

        [IgnoreDataMember]
        public DistanceType CompetitionTypeValue
        {
            get
            {
                DistanceType val;
                // Enum.TryParse fails on null, on the empty default and on unknown names. Any of
                // these yields the three flags combined, so an untyped distance counts as all
                // three.
                if (!Enum.TryParse(this.CompetitionType, out val)) return DistanceType.Fina | DistanceType.Masters | DistanceType.Finswimming;
                return val;
            }
            set
            {
                // Writes the enum name text so that the getter's TryParse can read the same value
                // back.
                this.CompetitionType = value.ToString();
            }
        }
    }
}
