/*
 * Holds the choices of a club results export: one page flag, eight Show flags, the final position
 * setting and whether relays are exported. Each property starts as its constructor argument but
 * keeps a setter, so a caller can adjust a configuration after building it.
 */
namespace DataModel.Data;

/// <summary>
/// Columns and layout of the club results export.
/// </summary>
public class ExportClubResultsConfiguration(bool separatePages, bool showBirthYear, bool showGender, bool showEntryTime,
    bool showHeatLane, bool showFinaPoints, bool showMastersPoints, bool showPosition, bool showImprovement,
    FinalPosition finalPosition, bool exportRelays)
{
    public bool SeparatePages { get; set; } = separatePages;
    public bool ShowBirthYear { get; set; } = showBirthYear;
    public bool ShowGender { get; set; } = showGender;
    public bool ShowEntryTime { get; set; } = showEntryTime;
    public bool ShowHeatLane { get; set; } = showHeatLane;
    public bool ShowFinaPoints { get; set; } = showFinaPoints;
    public bool ShowMastersPoints { get; set; } = showMastersPoints;
    public bool ShowPosition { get; set; } = showPosition;
    public bool ShowImprovement { get; set; } = showImprovement;
    public FinalPosition FinalPosition { get; set; } = finalPosition;
    public bool ExportRelays { get; set; } = exportRelays;
}
