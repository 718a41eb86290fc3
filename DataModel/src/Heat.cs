/*
 * A heat within an event, with a number and a separately stored display text for that number.
 * Event is set after construction, and ToString dereferences Event's distance and stroke.
 */
namespace DataModel;

public class Heat : IdentityBase, IOrderedObject
{
    public Heat()
    {
    }

    internal Heat(long id, string name, int heatNumber, string heatNumberText)
        : this(name, heatNumber, heatNumberText)
    {
        this.Id = id;
    }

    public Heat(string name, int heatNumber, string heatNumberText)
    {
        this.Name = name;
        this.HeatNumber = heatNumber;
        this.HeatNumberText = heatNumberText;
    }

    public string Name { get; set; }

    public int HeatNumber { get; set; }

    public string HeatNumberText { get; set; }

    public Event Event { get; set; }
    
    public int Order { get; set; }

    public override string ToString() => $"{this.Event.Distance.Name} {this.Event.Stroke.ShortName} - {HeatNumberText}";
}
