/*
 * Holds the name of each XML file that makes up one saved competition, written as an Instructions
 * element with no XML namespace. Every member is required, so reading throws a
 * SerializationException when any of the eighteen elements is absent, and Order fixes the sequence
 * in which they are written and expected on read. The property initializers supply names such as
 * Competition.xml only for objects built with new. DataContractSerializer does not run
 * constructors or initializers when reading, so a deserialized instance carries exactly the
 * strings found in the XML.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
    
    [DataContract(Name = "Instructions", Namespace = "")]
    public class Instructions
    {
        /// <summary>
        /// FileVersion starts at 1.0 for new instances; a read instance takes whatever text the
        /// file holds, with no check on its form.
        /// </summary>
        [DataMember(Name = "FileVersion", IsRequired = true, Order = 1)]
        public string FileVersion { get; set; } = "1.0";

        [DataMember(Name = "CompetitionFile", IsRequired = true, Order = 2)]
        public string CompetitionFile { get; set; } = "Competition.xml";

        [DataMember(Name = "CategoriesFile", IsRequired = true, Order = 3)]
        public string CategoriesFile { get; set; } = "Categories.xml";

        [DataMember(Name = "DistancesFile", IsRequired = true, Order = 4)]
        public string DistancesFile { get; set; } = "Distances.xml";

        [DataMember(Name = "StrokesFile", IsRequired = true, Order = 5)]
        public string StrokesFile { get; set; } = "Strokes.xml";

        [DataMember(Name = "SessionsFile", IsRequired = true, Order = 6)]
        public string SessionsFile { get; set; } = "Sessions.xml";

        [DataMember(Name = "EventsFile", IsRequired = true, Order = 7)]
        public string EventsFile { get; set; } = "Events.xml";

        [DataMember(Name = "HeatsFile", IsRequired = true, Order = 8)]
        public string HeatsFile { get; set; } = "Heats.xml";

        [DataMember(Name = "RelaysFile", IsRequired = true, Order = 9)]
        public string RelaysFile { get; set; } = "Relays.xml";

        [DataMember(Name = "ClubsFile", IsRequired = true, Order = 10)]
        public string ClubsFile { get; set; } = "Clubs.xml";

        [DataMember(Name = "CompetitorsFile", IsRequired = true, Order = 11)]
        public string CompetitorsFile { get; set; } = "Competitors.xml";

        [DataMember(Name = "EntriesFile", IsRequired = true, Order = 12)]
        public string EntriesFile { get; set; } = "Entries.xml";

        [DataMember(Name = "IndividualPointsFile", IsRequired = true, Order = 13)]
        public string IndividualPointsFile { get; set; } = "IndividualPoints.xml";

        [DataMember(Name = "ClubPointsFile", IsRequired = true, Order = 14)]
        public string ClubPointsFile { get; set; } = "ClubPoints.xml";

        [DataMember(Name = "PositionPointsFile", IsRequired = true, Order = 15)]
        public string PositionPointsFile { get; set; } = "PositionPoints.xml";

        [DataMember(Name = "PrintImagesFile", IsRequired = true, Order = 16)]
        public string PrintImagesFile { get; set; } = "PrintImages.xml";

        [DataMember(Name = "PrintSettingsFile", IsRequired = true, Order = 17)]
        public string PrintSettingsFile { get; set; } = "PrintSettings.xml";

        /// <summary>
        /// RefereesFile is last at Order 18, so a new member placed after it needs Order 19, and
        /// IsRequired false if files without that element must still read.
        /// </summary>
        [DataMember(Name = "RefereesFile", IsRequired = true, Order = 18)]
        public string RefereesFile { get; set; } = "Referees.xml";

    }

}
