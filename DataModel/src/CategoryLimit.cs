/*
 * Pairs a category with an event limit and two flags; each new instance takes its Id from the hash
 * of a fresh Guid.
 */
using System;

namespace DataModel;

public class CategoryLimit : IdentityBase
{
    public CategoryLimit(Category category, EventLimit limit)
    {
        this.Id = Guid.NewGuid().GetHashCode();
        this.Category = category;
        this.Limit = limit;
    }

    public bool KeepTogether { get; set; }
    public bool HeatLast { get; set; }
    public Category Category { get; set; }
    public EventLimit Limit { get; set; }
}
