/*
 * Stores one individual points table of the older competition file. Its settings are ordered
 * elements, and the chosen events and categories are id lists flattened to comma-joined text that
 * EventsList and CategoriesList parse and rebuild.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    /// <summary>
    /// One individual points table. Events and Categories hold ids as text.
    /// </summary>
    [DataContract(Name = "PointsIndividualSettings", Namespace = "")]
    public class PointsIndividualSettingsData
    {
        /// <summary>
        /// Must match the separator used when the file was written, since the same constant splits
        /// and joins the ids.
        /// </summary>
        private const string IdSeparator = ",";

        [DataMember(Name = "Name", Order = 1)]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// The true default applies only to new objects; loading skips initializers, so a file
        /// without AllEvents gives false.
        /// </summary>
        [DataMember(Name = "AllEvents", Order = 2)]
        public bool AllEvents { get; set; } = true;

        [DataMember(Name = "Events", Order = 3)]
        public string Events { get; set; } = string.Empty;

        [DataMember(Name = "Categories", Order = 4)]
        public string Categories { get; set; } = string.Empty;

        [DataMember(Name = "ScoreType", Order = 5)]
        public IndividualPoints ScoreType { get; set; }

        [DataMember(Name = "EventsNumber", Order = 6)]
        public int EventsNumber { get; set; }

        [DataMember(Name = "CompetitorsLimit", Order = 7)]
        public int CompetitorsLimit { get; set; }

        [DataMember(Name = "Gender", Order = 8)]
        public Gender Gender { get; set; }

        [IgnoreDataMember]
        public List<long> EventsList
        {
            // Null Events text, as left by a file without the element, is read as no ids.
            get { return SerializationFormatter.StringToList(this.Events ?? string.Empty, IdSeparator); }
            set { this.Events = SerializationFormatter.ListToString(value, IdSeparator); }
        }

        [IgnoreDataMember]
        public List<long> CategoriesList
        {
            // Each read builds a new list from the Categories text, so changes to that list are
            // not saved until it is assigned back.
            get { return SerializationFormatter.StringToList(this.Categories ?? string.Empty, IdSeparator); }
            set { this.Categories = SerializationFormatter.ListToString(value, IdSeparator); }
        }
    }
}
