/*
 * Describes a race category: its gender, birth-year or total-age limits, result sort, relay type
 * and region, with an Order for sorting, an Id from IdentityBase and a short label for display.
 */
using System.Diagnostics.CodeAnalysis;

namespace DataModel;

public class Category : IdentityBase, IOrderedObject
{
    public int Order { get; set; }
    public string ShortName { get; set; }
    public string Name { get; set; }
    public Gender Gender { get; set; }
    public int BornSince { get; set; }
    public int BornTo { get; set; }
    public int TotalAgeFrom { get; set; }
    public int TotalAgeTo { get; set; }
    public ResultsSort ResultsSortType { get; set; }
    public bool PrintByYears { get; set; }
    public string Region { get; set; }
    public RelayCategoryType RelayCategory { get; set; }
    /// <summary>
    /// LimitText prefers the total-age range whenever TotalAgeTo is positive, e.g. 100 and 119 give
    /// "100 - 119 let"; with TotalAgeTo 0 it shows birth years instead, e.g. "2010 - 2011".
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public string LimitText => this.TotalAgeTo > 0 
        ? $"{this.TotalAgeFrom} - {this.TotalAgeTo} let" 
        : $"{this.BornSince} - {this.BornTo}";

    public Category(string shortName, string name, Gender gender, int bornSince, int bornTo, bool printByYears, RelayCategoryType relayCategory)
    {
        this.ShortName = shortName;
        this.Name = name;
        this.Gender = gender;
        this.BornSince = bornSince;
        this.BornTo = bornTo;
        this.PrintByYears = printByYears;
        this.RelayCategory = relayCategory;
    }

    public Category(long id, string shortName, string name, Gender gender, int bornSince, int bornTo, bool printByYears, RelayCategoryType relayCategory) 
        : this(shortName, name, gender, bornSince, bornTo, printByYears, relayCategory)
    {
        // Id is set after the chained constructor runs, and neither constructor sets Order, the
        // total-age limits, Region or ResultsSortType, which keep their defaults.
        this.Id = id;
    }

    public Category() { }

    public override string ToString()
    {
        return $"{this.ShortName} - {this.Name}";
    }
}
