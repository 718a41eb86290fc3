/*
 * A swimming stroke with a long name, a short name and a CstvShortName, plus the competition types
 * it applies to. The three-name constructor enables the Fina, Masters and Finswimming flags
 * together.
 */
using RalteVik.Lenex;

namespace DataModel;

public class Stroke : IdentityBase, IOrderedObject
{
    public int Order { get; set; }

    public string Name { get; set; }

    public string ShortName { get; set; }

    public string CstvShortName { get; set; }

    public StrokeType CompetitionType { get; set; }

    public bool IsSystemObject { get; internal set; }

    public Stroke(string name, string shortName, string cstvShortName)
        : this(name, shortName, cstvShortName, StrokeType.Fina | StrokeType.Masters | StrokeType.Finswimming)
    {
    }

    public Stroke(string name, string shortName, string cstvShortName, StrokeType type)
    {
        this.Name     = name;
        this.ShortName = shortName;
        this.CstvShortName = cstvShortName;
        this.CompetitionType  = type;
    }

    public Stroke()
    {
    }

    public override string ToString()  => Name;

    /// <summary>
    /// Hashing and equality are keyed by ShortName alone, so Name, Id, Order and the type flags do
    /// not affect whether two strokes compare equal.
    /// </summary>
    public override int GetHashCode() => ShortName.GetHashCode();

    public override bool Equals(object obj) => obj != null && obj.GetHashCode() == this.GetHashCode();
}
