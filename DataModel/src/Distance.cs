namespace DataModel;

/// <summary>
/// Délka závodu.
/// Celá trať nebo mezidíl
/// </summary>
public class Distance : IdentityBase, IOrderedObject
{
    public int Order { get; set; }

    /// <summary>
    /// Název délky závodu
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Celková délka, metry.
    /// </summary>
    public int Length { get; set; }

    /// <summary>
    /// Délka mezidílů, metry.
    /// </summary>
    public int SplitLength { get; set; }

    /// <summary>
    /// Indikuje vychozí délka mezidílů je z nadřizeného závodu
    /// </summary>
    public bool UseDefaultSplitLength { get; set; }

    /// <summary>
    /// Počet měřených mezidílů pro délku závodu
    /// </summary>
    public int SectionCount { get; set; }

    /// <summary>
    /// Indikuje zda je objekt systémový a nelze ho odstranit
    /// </summary>
    public bool IsSystemObject { get; internal set; }

    /// <summary>
    /// Typy soutěží, pro které je délka určena
    /// </summary>
    public DistanceType CompetitionType { get; set; }

    /// <summary>
    /// Defaults to one measured section and all three distance types.
    /// </summary>
    public Distance(string name, int length, int splitLength, bool useDefaultSplitLength) : this(name, length, splitLength, useDefaultSplitLength, 1)
    {

    }

    public Distance(string name, int length, int splitLength, bool useDefaultSplitLength, DistanceType type) : this(name, length, splitLength, useDefaultSplitLength, type, 1)
    {

    }

    public Distance(string name, int length, int splitLength, bool useDefaultSplitLength, int sectionCount) : this(name, length, splitLength, useDefaultSplitLength, DistanceType.Fina | DistanceType.Masters | DistanceType.Finswimming, sectionCount)
    {

    }

    public Distance(string name, int length, int splitLength, bool useDefaultSplitLength, DistanceType type, int sectionCount)
    {
        Name = name;
        Length = length;
        SplitLength = splitLength;
        UseDefaultSplitLength = useDefaultSplitLength;
        SectionCount = sectionCount;
        CompetitionType = type;
        IsSystemObject = false;
    }

    public Distance()
    {

    }

    /// <summary>
    /// A distance either uses its own SplitLength or takes the competition's value when
    /// UseDefaultSplitLength is set. Example: SplitLength 100 with the flag on and competition
    /// value 50 returns 50.
    /// </summary>
    public int GetSplitLength(int competitionSplitLength)
    {
        return UseDefaultSplitLength == false ? SplitLength : competitionSplitLength;
    }

    public override string ToString()
    {
        return Name;
    }
}
