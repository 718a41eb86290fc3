/*
 * Holds layout and content switches for a seeding printout, written as a PrintSeedingSettings
 * element.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
    
    [DataContract(Name = "PrintSeedingSettings", Namespace = "")]
    public class PrintSeedingSettingsData
    {
        /// <summary>
        /// The first seven flags are required, so a file lacking any of them fails to read.
        /// </summary>
        [DataMember(Name = "SeparatePages", IsRequired = true, Order = 1)]
        public bool SeparatePages { get; set; }

        [DataMember(Name = "OneColumn", IsRequired = true, Order = 2)]
        public bool OneColumn { get; set; }

        [DataMember(Name = "PrintBirthYear", IsRequired = true, Order = 3)]
        public bool PrintBirthYear { get; set; }

        [DataMember(Name = "PrintEntryTime", IsRequired = true, Order = 4)]
        public bool PrintEntryTime { get; set; }

        [DataMember(Name = "PrintCategory", IsRequired = true, Order = 5)]
        public bool PrintCategory { get; set; }

        [DataMember(Name = "PrintReserves", IsRequired = true, Order = 6)]
        public bool PrintReserves { get; set; }

        [DataMember(Name = "PrintRecords", IsRequired = true, Order = 7)]
        public bool PrintRecords { get; set; }
        
        /// <summary>
        /// PrintClubFullName is the one optional member; a file without it reads as false instead
        /// of failing.
        /// </summary>
        [DataMember(Name = "PrintClubFullName", IsRequired = false, Order = 8)]
        public bool PrintClubFullName { get; set; }
    }

}
