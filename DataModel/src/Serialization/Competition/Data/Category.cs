/*
 * Defines the XML data contracts for competition categories and their per-category limits, plus a
 * list type that serializes categories as a Categories element holding one Category element per
 * item. Namespace "" keeps every element unqualified, and each Order value fixes the element
 * sequence that is written and expected on read. CategoryLimitData links to a category only
 * through its CategoryId value.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data;

[DataContract(Name = "Category", Namespace = "")]
public class CategoryData
{
    [DataMember(Name = "Id", Order = 1, IsRequired = true)]
    public long Id { get; set; }

    [DataMember(Name = "ShortName", Order = 2, IsRequired = true)]
    public string? ShortName { get; set; }

    [DataMember(Name = "Name", Order = 3, IsRequired = true)]
    public string? Name { get; set; }

    [DataMember(Name = "Gender", Order = 4, IsRequired = true)]
    public Gender Gender { get; set; }

    [DataMember(Name = "BornFrom", Order = 5, IsRequired = true)]
    public int BornFrom { get; set; }

    [DataMember(Name = "BornTo", Order = 6, IsRequired = true)]
    public int BornTo { get; set; }

    [DataMember(Name = "PrintByYears", Order = 7, IsRequired = true)]
    public bool PrintByYears { get; set; }

    /// <summary>
    /// Under DataContractSerializer this initializer does not run on deserialization, because
    /// constructors are skipped. The required element supplies the value instead, so the empty
    /// default matters only for objects built in code.
    /// </summary>
    [DataMember(Name = "Region", Order = 8, IsRequired = true)]
    public string Region { get; set; } = string.Empty;

    [DataMember(Name = "ResultsSortType", Order = 9, IsRequired = true)]
    public ResultsSort ResultsSortType { get; set; }

    [DataMember(Name = "TotalAgeFrom", Order = 10, IsRequired = true)]
    public int TotalAgeFrom { get; set; }

    [DataMember(Name = "TotalAgeTo", Order = 11, IsRequired = true)]
    public int TotalAgeTo { get; set; }

    /// <summary>
    /// Optional, so a Category element without it still loads and leaves the enum at its zero
    /// value.
    /// </summary>
    [DataMember(Name = "RelayCategory", Order = 12, IsRequired = false)]
    public RelayCategoryType RelayCategory { get; set; }
}

[DataContract(Name = "CategoryLimit", Namespace = "")]
public class CategoryLimitData
{
    [DataMember(Name = "CategoryId", Order = 1, IsRequired = true)]
    public long CategoryId { get; set; }

    [DataMember(Name = "LimitType", Order = 2, IsRequired = true)]
    public LimitType LimitType { get; set; }

    [DataMember(Name = "LimitValue", Order = 3, IsRequired = true)]
    public decimal LimitValue { get; set; }

    [DataMember(Name = "OnlyFinalA", Order = 4, IsRequired = true)]
    public bool OnlyFinalA { get; set; }

    /// <summary>
    /// KeepTogether and HeatLast are both optional, so limit elements that lack them read as false.
    /// </summary>
    [DataMember(Name = "KeepTogether", Order = 5, IsRequired = false)]
    public bool KeepTogether { get; set; }

    [DataMember(Name = "HeatLast", Order = 6, IsRequired = false)]
    public bool HeatLast { get; set; }
}

[CollectionDataContract(Name = "Categories", Namespace = "", ItemName = "Category")]
public class CategoryList() : List<CategoryData>;
