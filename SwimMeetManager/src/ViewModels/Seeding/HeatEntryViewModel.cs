/*
 * Row for one lane of a heat while seeding. Entry may be null for an empty lane; then the text
 * columns are null, the birth year is empty, and Lane falls back to the constructor value.
 */
using DataModel;

namespace SwimMeetManager.ViewModels.Seeding;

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

    public EntryBase? Entry { get; set; }

    public int Lane => Entry?.LineNumber ?? lane;

    public string? Name => Entry?.EntryName;

    public string? ClubShortName => Entry?.Club.ShortName;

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

    public string? EntryTime => Entry?.EntryTime.ToString();

    /// <summary>
    /// Combines two flags: late and out of competition gives "N (MS)", out of competition alone
    /// gives "MS", late alone gives "N", and neither gives an empty string.
    /// </summary>
    public string OutOfCompetition
        => Entry?.OutOfCompetition == true
        ? Entry.LateEntry
        ? "N (MS)"
        : "MS"
        : Entry?.LateEntry == true
        ? "N"
        : string.Empty;

    #endregion
}
