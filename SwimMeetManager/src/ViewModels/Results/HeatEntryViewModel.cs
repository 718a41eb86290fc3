/*
 * Row for one lane of a heat in the results view. Entry may be null for an empty lane, and every
 * text property then falls back to an empty string while Lane uses the lane number given to the
 * constructor.
 */
using DataModel;

namespace SwimMeetManager.ViewModels.Results;

public class HeatEntryViewModel
{

    #region Fields

    private readonly int lane;

    #endregion


    #region Constructors

    public HeatEntryViewModel(EntryBase entry, int lane)
    {
        Entry = entry;
        this.lane = lane;
    }

    #endregion


    #region Properties

    public string HeatPosition { get; set; } = string.Empty;

    public EntryBase? Entry { get; set; }

    /// <summary>
    /// An entry's own line number takes precedence; the constructor lane is used only when the lane
    /// is empty.
    /// </summary>
    public int Lane => Entry?.LineNumber ?? lane;

    public string Name => Entry?.EntryName ?? string.Empty;

    public string ClubShortName => Entry?.Club.ShortName ?? string.Empty;

    public string BirthYear
    {
        get
        {
            if (Entry is EntryIndividual entry)
            {
                return entry.Competitor.BirthYear.ToString();
            }

            return string.Empty;
        }
    }

    public string EntryTime => Entry?.EntryTime.ToString() ?? string.Empty;

    /// <summary>
    /// A null entry makes the comparison false and yields an empty string; a disqualified entry
    /// shows its disqualification rule in place of a time.
    /// </summary>
    public string SwimTime => Entry?.IsDisqualified == false
        ? Entry?.FinalTime.ToString() ?? string.Empty
        : Entry?.DisqualificationRule ?? string.Empty;

    public string Reaction => Entry?.ReactionTime ?? string.Empty;

    public string FinaPoints
    {
        get
        {
            if (Entry != null)
            {
                // Zero points shows "-", so an entry without points stays distinct from an empty
                // lane, which shows "".
                return Entry.Points != 0 ? Entry.Points.ToString() : "-";
            }

            return "";
        }
    }

    public string MastersPoints => Entry?.MastersPointsValue ?? "";

    /// <summary>
    /// The disqualification reason takes precedence over the "MS" marker; an entry that is neither
    /// disqualified nor out of competition has an empty note.
    /// </summary>
    public string Note => Entry?.IsDisqualified == true
        ? Entry.DisqualificationReason ?? string.Empty
        : Entry?.OutOfCompetition == true
            ? "MS"
            : string.Empty;

    #endregion
}
