/*
 * Lists the on/off choices for printing results, each with a default for objects created with new.
 * Objects read from a file take the stored values, and an absent element gives false.
 */
using System;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "PrintResultsSettings", Namespace = "")]
    public class PrintResultsSettingsData
    {
        [DataMember(Name = "SeparatePages", Order = 1)]
        public bool SeparatePages { get; set; } = true;

        /// <summary>
        /// Still serialized so files containing ResultsGrouping keep loading. Using it in code
        /// raises a compiler warning.
        /// </summary>
        [Obsolete("Property was deprecated")]
        [DataMember(Name = "ResultsGrouping", Order = 2)]
        public EventPrintType ResultsGrouping { get; set; } = EventPrintType.All;

        [DataMember(Name = "PrintBirthYear", Order = 3)]
        public bool PrintBirthYear { get; set; } = true;

        [DataMember(Name = "PrintFinaPoints", Order = 4)]
        public bool PrintFinaPoints { get; set; } = true;

        /// <summary>
        /// By default PrintMastersPoints and PrintPositionPoints are off while every other flag is
        /// on. The defaults apply to settings the envelope hooks create.
        /// </summary>
        [DataMember(Name = "PrintMastersPoints", Order = 5)]
        public bool PrintMastersPoints { get; set; } = false;

        [DataMember(Name = "PrintPositionPoints", Order = 6)]
        public bool PrintPositionPoints { get; set; } = false;

        [DataMember(Name = "PrintDelay", Order = 7)]
        public bool PrintDelay { get; set; } = true;

        [DataMember(Name = "PrintHeat", Order = 8)]
        public bool PrintHeat { get; set; } = true;

        [DataMember(Name = "PrintDisqualification", Order = 9)]
        public bool PrintDisqualification { get; set; } = true;

        [DataMember(Name = "PrintSplits", Order = 10)]
        public bool PrintSplits { get; set; } = true;

        [DataMember(Name = "PrintCategories", Order = 11)]
        public bool PrintCategories { get; set; } = true;

        [DataMember(Name = "PrintResultClass", Order = 12)]
        public bool PrintResultClass { get; set; } = true;

        [DataMember(Name = "PrintRecords", Order = 13)]
        public bool PrintRecords { get; set; } = true;

        /// <summary>
        /// Order 14 puts this element last. Existing elements keep their order positions, so a new
        /// member belongs after it.
        /// </summary>
        [DataMember(Name = "PrintSplitPosition", Order = 14)]
        public bool PrintSplitPosition { get; set; } = true;
    }
}
