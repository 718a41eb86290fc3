/*
 * Lists the on/off choices for printing seeding lists: page separation, single-column layout and
 * which columns to include. Every flag defaults to true on objects created with new.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "PrintResultsSettings", Namespace = "")]
    public class PrintSeedingSettingsData
    {
        /// <summary>
        /// An element missing from a stored file reads as false, not the true default, because
        /// initializers are not run during deserialization.
        /// </summary>
        [DataMember(Name = "SeparatePages", Order = 1)]
        public bool SeparatePages { get; set; } = true;

        [DataMember(Name = "OneColumn", Order = 2)]
        public bool OneColumn { get; set; } = true;

        [DataMember(Name = "PrintBirthYear", Order = 3)]
        public bool PrintBirthYear { get; set; } = true;

        [DataMember(Name = "PrintEntryTime", Order = 4)]
        public bool PrintEntryTime { get; set; } = true;

        [DataMember(Name = "PrintCategory", Order = 5)]
        public bool PrintCategory { get; set; } = true;

        [DataMember(Name = "PrintReserves", Order = 6)]
        public bool PrintReserves { get; set; } = true;

        [DataMember(Name = "PrintRecords", Order = 7)]
        public bool PrintRecords { get; set; } = true;
    }
}
