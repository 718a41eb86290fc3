/*
 * Row for one competitor in the individual points ranking. It shows either Masters or FINA points,
 * depending on the competition's individual scoring setting, and lists the scoring events.
 */
using DataModel;


namespace SwimMeetManager.ViewModels.Results;

public class IndividualPointsViewModel
{

    #region Constructors

    public IndividualPointsViewModel(IndividualPointsResult points)
    {
        Points = points;
    }

    #endregion


    #region Properties

    public IndividualPointsResult Points { get; }

    public int Position => Points.Position;

    public string Competitor => Points.Competitor.FullName;

    public int BirthYear => Points.Competitor.BirthYear;

    public string Club => Points.Competitor.Club.ShortName;

    /// <summary>
    /// Every setting other than Fina uses the Masters total; only Fina uses the FINA total.
    /// </summary>
    public double TotalPoints => Points.Settings.IndividualScorePoints != PointsType.Fina ? Points.MastersPoints : Points.FinaPoints;

    /// <summary>
    /// Masters points keep two decimals, e.g. 512.3 becomes "512.30"; FINA points are whole
    /// numbers.
    /// </summary>
    public string TotalPointsText => Points.Settings.IndividualScorePoints != PointsType.Fina
        ? Points.MastersPoints.ToString("F2")
        : Points.FinaPoints.ToString();

    public TimePeriod TimeSummary => Points.TimeSummary;

    /// <summary>
    /// One line per entry, e.g. event 5, distance 100 and 612 points give "5) 100m &lt;stroke short
    /// name&gt; (612b)".
    /// </summary>
    public string Events
        => string.Join(Environment.NewLine,
                       Points.Entries.Select(x => $"{x.Event.EventNumber}) {x.Event.Distance.Name}m {x.Event.Stroke.ShortName} ({GetPoints(x)}b)"));

    #endregion


    #region Methods

    private string GetPoints(EntryIndividual entry)
        => Points.Settings.IndividualScorePoints != PointsType.Fina
            ? entry.MastersPointsValue
            : entry.Points.ToString();

    #endregion
}
