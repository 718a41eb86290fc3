/*
 * Holds switches for what a results printout includes, plus a SeparatePages flag and a grouping
 * choice. Every member is required, so a file missing any of the fourteen elements fails to read.
 */
using System;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
    
    [DataContract(Name = "PrintResultsSettings", Namespace = "")]
    public class PrintResultsSettingsData
    {
        [DataMember(Name = "SeparatePages", IsRequired = true, Order = 1)]
        public bool SeparatePages { get; set; }

        /// <summary>
        /// Obsolete only raises compiler warnings for code that uses the property. The DataMember
        /// stays, so ResultsGrouping is still written and still required on read, and any code that
        /// sets or reads it gets that warning.
        /// </summary>
        [DataMember(Name = "ResultsGrouping", IsRequired = true, Order = 2)]
        [Obsolete("Property was deprecated")]
        public EventPrintType ResultsGrouping { get; set; }

        [DataMember(Name = "PrintBirthYear", IsRequired = true, Order = 3)]
        public bool PrintBirthYear { get; set; }

        /// <summary>
        /// The boolean flags are false on a new instance, so each one is off until set.
        /// </summary>
        [DataMember(Name = "PrintFinaPoints", IsRequired = true, Order = 4)]
        public bool PrintFinaPoints { get; set; }

        [DataMember(Name = "PrintMastersPoints", IsRequired = true, Order = 5)]
        public bool PrintMastersPoints { get; set; }

        [DataMember(Name = "PrintPositionPoints", IsRequired = true, Order = 6)]
        public bool PrintPositionPoints { get; set; }

        [DataMember(Name = "PrintDelay", IsRequired = true, Order = 7)]
        public bool PrintDelay { get; set; }

        [DataMember(Name = "PrintHeat", IsRequired = true, Order = 8)]
        public bool PrintHeat { get; set; }

        [DataMember(Name = "PrintDisqualification", IsRequired = true, Order = 9)]
        public bool PrintDisqualification { get; set; }

        [DataMember(Name = "PrintSplits", IsRequired = true, Order = 10)]
        public bool PrintSplits { get; set; }

        [DataMember(Name = "PrintCategories", IsRequired = true, Order = 11)]
        public bool PrintCategories { get; set; }

        [DataMember(Name = "PrintResultClass", IsRequired = true, Order = 12)]
        public bool PrintResultClass { get; set; }

        [DataMember(Name = "PrintRecords", IsRequired = true, Order = 13)]
        public bool PrintRecords { get; set; }

        [DataMember(Name = "PrintSplitPosition", IsRequired = true, Order = 14)]
        public bool PrintSplitPosition { get; set; }
    }

}
