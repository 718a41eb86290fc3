/*
 * Gathers the page layouts used for printing: a Default layout, one layout per printout kind, a
 * diploma layout and an optional template list. Seven UseDefault flags pair by name with
 * ClubEntries, EventEntries, Seeding, Results, ClubResults, IndividualPoints and ClubPoints;
 * Default and Diploms have no flag. Members must appear in the given order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
    
    [DataContract(Name = "PrintSettings", Namespace = "")]
    public class PrintSettingsData
    {
        [DataMember(Name = "UseDefaultClubEntries", IsRequired = true, Order = 1)]
        public bool UseDefaultClubEntries { get; set; }

        [DataMember(Name = "UseDefaultEventEntries", IsRequired = true, Order = 2)]
        public bool UseDefaultEventEntries { get; set; }

        [DataMember(Name = "UseDefaultSeeding", IsRequired = true, Order = 3)]
        public bool UseDefaultSeeding { get; set; }

        [DataMember(Name = "UseDefaultResults", IsRequired = true, Order = 4)]
        public bool UseDefaultResults { get; set; }

        [DataMember(Name = "UseDefaultClubResults", IsRequired = true, Order = 5)]
        public bool UseDefaultClubResults { get; set; }

        [DataMember(Name = "UseDefaultIndividualPoints", IsRequired = true, Order = 6)]
        public bool UseDefaultIndividualPoints { get; set; }

        [DataMember(Name = "UseDefaultClubPoints", IsRequired = true, Order = 7)]
        public bool UseDefaultClubPoints { get; set; }

        /// <summary>
        /// Each PageSettingsData member is serialized under its own member name, such as Default or
        /// Seeding, not under the PageSettings contract name, and is written as nil when null.
        /// </summary>
        [DataMember(Name = "Default", IsRequired = true, Order = 8)]
        public PageSettingsData Default { get; set; }

        [DataMember(Name = "ClubEntries", IsRequired = true, Order = 9)]
        public PageSettingsData ClubEntries { get; set; }

        [DataMember(Name = "EventEntries", IsRequired = true, Order = 10)]
        public PageSettingsData EventEntries { get; set; }

        [DataMember(Name = "Seeding", IsRequired = true, Order = 11)]
        public PageSettingsData Seeding { get; set; }

        [DataMember(Name = "Results", IsRequired = true, Order = 12)]
        public PageSettingsData Results { get; set; }

        [DataMember(Name = "ClubResults", IsRequired = true, Order = 13)]
        public PageSettingsData ClubResults { get; set; }

        [DataMember(Name = "IndividualPoints", IsRequired = true, Order = 14)]
        public PageSettingsData IndividualPoints { get; set; }

        [DataMember(Name = "ClubPoints", IsRequired = true, Order = 15)]
        public PageSettingsData ClubPoints { get; set; }

        [DataMember(Name = "Diploms", IsRequired = true, Order = 16)]
        public PageSettingsData Diploms { get; set; }

        /// <summary>
        /// Templates is optional: a file without it reads as null, not as an empty list, so readers
        /// must check for null. Its items are written as PageSettings elements.
        /// </summary>
        [DataMember(Name = "Templates", IsRequired = false, Order = 17)]
        public List<PageSettingsData> Templates { get; set; }
    }

}
