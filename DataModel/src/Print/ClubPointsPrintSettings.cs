/*
 * Bundles what a club points print needs: the list of club points settings, a title, a page flag
 * and six Print flags. Every value is fixed by the primary constructor, since the properties have
 * no setters.
 */
using System.Collections.Generic;

namespace DataModel.Print;

/// <summary>
/// The club points settings to print, one table each, and the columns shown.
/// </summary>
public class ClubPointsPrintSettings(List<PointsClubSettings> clubPointsSettings, string title, bool separatePages,
    bool printClubName, bool printFinaPoints, bool printPositionPoints, bool printEntriesCount,
    bool printCompetitorsCount, bool printAgeAverage)
{
    /// <summary>
    /// The list is kept as passed, not copied, so later changes to it show through here.
    /// </summary>
    public List<PointsClubSettings> ClubPointsSettings { get; } = clubPointsSettings;
    public string Title { get; } = title;
    public bool SeparatePages { get; } = separatePages;
    public bool PrintClubName { get; } = printClubName;
    public bool PrintFinaPoints { get; } = printFinaPoints;
    public bool PrintPositionPoints { get; } = printPositionPoints;
    public bool PrintEntriesCount { get; } = printEntriesCount;
    public bool PrintCompetitorsCount { get; } = printCompetitorsCount;
    public bool PrintAgeAverage { get; } = printAgeAverage;
}
