/*
 * Describes a club record and the Clubs collection, which writes each entry as a Club element with
 * no XML namespace. Every member except PriorityEntries is required, so a missing element makes
 * deserialization fail, and the Order values fix the element sequence.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data;

[DataContract(Name = "Club", Namespace = "")]
public class ClubData
{
    [DataMember(Name = "Id", Order = 1, IsRequired = true)]
    public long Id { get; set; }

    /// <summary>
    /// The string members have no initializers, so an object created in code holds null in each of
    /// them until it is assigned.
    /// </summary>
    [DataMember(Name = "ShortName", Order = 2, IsRequired = true)]
    public string ShortName { get; set; }

    [DataMember(Name = "Name", Order = 3, IsRequired = true)]
    public string Name { get; set; }

    [DataMember(Name = "Address", Order = 4, IsRequired = true)]
    public string Address { get; set; }

    [DataMember(Name = "Phone", Order = 5, IsRequired = true)]
    public string Phone { get; set; }

    [DataMember(Name = "Email", Order = 6, IsRequired = true)]
    public string Email { get; set; }

    [DataMember(Name = "WebUrl", Order = 7, IsRequired = true)]
    public string WebUrl { get; set; }

    [DataMember(Name = "Contact", Order = 8, IsRequired = true)]
    public string Contact { get; set; }

    [DataMember(Name = "Country", Order = 9, IsRequired = true)]
    public string Country { get; set; }

    [DataMember(Name = "WebId", Order = 10, IsRequired = true)]
    public int WebId { get; set; }

    [DataMember(Name = "Region", Order = 11, IsRequired = true)]
    public string Region { get; set; }

    [DataMember(Name = "EntryFee", Order = 12, IsRequired = true)]
    public int EntryFee { get; set; }

    /// <summary>
    /// Optional, so a Club element without it loads with false.
    /// </summary>
    [DataMember(Name = "PriorityEntries", Order = 13, IsRequired = false)]
    public bool PriorityEntries { get; set; }
};

/// <summary>
/// ItemName gives each list entry the element name Club, which matches the ClubData contract name.
/// </summary>
[CollectionDataContract(Name = "Clubs", Namespace = "", ItemName = "Club")]
public class ClubList() : List<ClubData>;
