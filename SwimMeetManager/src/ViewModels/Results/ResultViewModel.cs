/*
 * Row for one result in an event's results list. It turns the entry's disqualification,
 * out-of-competition and qualification state into the position, time, points and note columns.
 */
using DataModel;


namespace SwimMeetManager.ViewModels.Results;

public class ResultViewModel
{

    #region Fields

    private readonly string position;

    #endregion


    #region Constructors

    public ResultViewModel(EntryBase result, string position)
    {
        Result = result;
        this.position = position;
    }
    #endregion


    #region Properties

    public EntryBase Result { get; }

    /// <summary>
    /// Disqualification wins: the rule code replaces the position. Otherwise "MS" replaces the
    /// position passed in for out-of-competition swims.
    /// </summary>
    public string Position
    {
        get
        {
            if (Result.IsDisqualified)
            {
                return Result.DisqualificationRule;
            }

            return Result.OutOfCompetition ? "MS" : position;
        }
    }

    public string Name => Result.EntryName;

    public string Club => Result.Club.ShortName;

    public string BirthYear => Result is EntryIndividual individual ? individual.Competitor.BirthYear.ToString() : "";

    /// <summary>
    /// With no heat the heat part is empty, e.g. lane 3 gives "/3".
    /// </summary>
    public string HeatLane => $"{Result.Heat?.HeatNumberText}/{Result.LineNumber}";

    /// <summary>
    /// Time and FINA points are blank for disqualified results; Masters points are shown in every
    /// case.
    /// </summary>
    public string SwimTime => Result.IsDisqualified ? "" : Result.FinalTime.ToString();

    public string FinaPoints => Result.IsDisqualified ? "" : Result.Points.ToString();

    public string MastersPoints => Result.MastersPointsValue;

    public bool Deregistrated
    {
        get => Result.Deregistrated;
        // Writes straight through to the entry.
        set => Result.Deregistrated = value;
    }

    public string Note
    {
        get
        {
            // A disqualified result shows only its reason; the other note parts are skipped.
            if (Result.IsDisqualified)
            {
                return Result.DisqualificationReason;
            }

            string note = "";

            // "q" marks a result that goes on to the next round.
            if (Result.GoToNexRound)
            {
                note = "q";
            }

            // Each later part is preceded by a newline even when nothing came before it, e.g. no
            // "q" and SubPosition 2 give a newline followed by "[2]".
            if (!string.IsNullOrEmpty(Result.Note))
            {
                note += Environment.NewLine + Result.Note;
            }

            if (Result.SubPosition > 0)
            {
                note += Environment.NewLine + $"[{Result.SubPosition}]";
            }

            return note;
        }
    }

    #endregion
}
