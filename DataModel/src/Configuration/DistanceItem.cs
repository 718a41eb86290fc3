/*
 * Describes one configured distance by name, total and split lengths, section count, a
 * default-split-length flag and a DistanceType, under the contract name Distance; ToString returns
 * Name, so a null Name gives null.
 */
using System;
using System.Runtime.Serialization;

namespace DataModel.Configuration
{
    [DataContract(Name = "Distance")]
    public class DistanceItem
    {
        [DataMember(Order = 1)]public String Name { get; set; }
        [DataMember(Order = 2)]public int Length { get; set; }
        [DataMember(Order = 3)]public int SplitLength { get; set; }
        [DataMember(Order = 4)]public int SectionCount { get; set; }

        [DataMember(Order = 5)]public bool UseDefaultSplitLength { get; set; }
        [DataMember(Order = 6)]public DistanceType DistanceType { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
