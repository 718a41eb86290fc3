/*
 * Settings for one club points ranking: name, order, gender, scoring type, the events and
 * categories counted, and the limits on clubs and on competitors per event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DataModel
{
    public class PointsClubSettings : IdentityBase, IOrderedObject
    {
        public PointsClubSettings()
        {
            // Id is the int hash of a new Guid, assigned once at construction.
            Id = Guid.NewGuid().GetHashCode();
        }

        public int Order { get; set; }

        public bool AllEvents { get; set; }

        public string Name { get; set; }

        public int ClubsLimit { get; set; }

        public List<Event> Events { get; set; } = new List<Event>();

        public Gender Gender { get; set; }

        public PointsType PointsType { get; set; }

        public Category[] Categories { get; set; } = Array.Empty<Category>();

        public int EventCompetitorsLimit { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
