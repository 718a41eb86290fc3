/*
 * Exposes one club's standing in the points table: its position, short name, number of scoring
 * results and both points totals.
 */
using DataModel;

namespace SwimMeetManager.ViewModels.Results;

public class ClubPointsViewModel
{

    #region Constructors

    public ClubPointsViewModel(ClubPointsResult points)
    {
        Points = points;
    }

    #endregion


    #region Properties

    public ClubPointsResult Points { get; }

    public int Position => Points.Position;

    public string Club => Points.Club.ShortName;

    /// <summary>
    /// The number of entries counted toward the club's points.
    /// </summary>
    public int Results => Points.Entries.Count;

    public int FinaPoints => Points.FinaPoints;

    public int PositionPoints => Points.PositionPoints;

    #endregion
}
