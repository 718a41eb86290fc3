/*
 * Settings for one individual points ranking: name, order, gender, type of individual points, the
 * events and categories counted, how many events count, and the competitor limit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DataModel
{
    public class PointsIndividualSettings : IdentityBase, IOrderedObject
    {
        public PointsIndividualSettings()
        {
            // Id is the int hash of a new Guid, assigned once at construction.
            Id = Guid.NewGuid().GetHashCode();
        }

        public int Order { get; set; }

        public bool AllEvents { get; set; }

        public string Name { get; set; }

        public List<Event> Events { get; set; } = new List<Event>();

        public IndividualPoints IndividualPointsType { get; set; }

        public int EventsNumber { get; set; }

        public int CompetitorsLimit { get; set; }

        public Gender Gender { get; set; }

        public PointsType IndividualScorePoints { get; set; }

        /// <summary>
        /// Categories starts empty rather than null.
        /// </summary>
        public Category[] Categories { get; set; } = Array.Empty<Category>();

        public override string ToString()
        {
            return Name;
        }
    }
}
