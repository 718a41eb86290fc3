/*
 * Holds the settings for one club points table, and ClubPointsList serializes several of them as
 * ClubPoints elements without a namespace. Every member is required, so each element must be
 * present for deserialization to succeed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data;

[DataContract(Name = "ClubPoints", Namespace = "")]
public class ClubPointsData
{
    /// <summary>
    /// The true default applies only to instances made in code. A deserialized object takes the
    /// value from the required element.
    /// </summary>
    [DataMember(Name = "AllEvents", Order = 1, IsRequired = true)]
    public bool AllEvents { get; set; } = true;


    [DataMember(Name = "Name", Order = 2, IsRequired = true)]
    public string Name { get; set; }


    [DataMember(Name = "ClubsLimit", Order = 3, IsRequired = true)]
    public int ClubsLimit { get; set; }


    [DataMember(Name = "Gender", Order = 4, IsRequired = true)]
    public Gender Gender { get; set; }


    [DataMember(Name = "PointsType", Order = 5, IsRequired = true)]
    public PointsType PointsType { get; set; }


    [DataMember(Name = "EventCompetitorsLimit", Order = 6, IsRequired = true)]
    public int EventCompetitorsLimit { get; set; }


    [DataMember(Name = "Events", Order = 7, IsRequired = true)]
    public IdList Events { get; set; }


    [DataMember(Name = "Categories", Order = 8, IsRequired = true)]
    public IdList Categories { get; set; }
}

[CollectionDataContract(Name = "ClubPointsList", Namespace = "", ItemName = "ClubPoints")]
public class ClubPointsList() : List<ClubPointsData>;
