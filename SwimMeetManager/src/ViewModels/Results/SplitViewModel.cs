/*
 * Row for one split time. When constructed with an entry, the row shows the entry's final time,
 * and edits write to both the split and the entry's final time.
 */
using DataModel;

namespace SwimMeetManager.ViewModels.Results;

public class SplitViewModel
{

    #region Fields

    private readonly EntryBase entry;

    #endregion


    #region Constructors

    public SplitViewModel(Split split, EntryBase entry = null)
    {
        Split = split;
        this.entry = entry;
        // Delta starts empty and is only set from outside.
        Delta = string.Empty;
    }

    #endregion


    #region Properties

    public Split Split { get; }

    public string Time
    {
        get
        {
            // With an entry attached, the entry's final time is shown, not the split's own time.
            return entry != null
                ? entry.FinalTime.ToString()
                : Split.Time.ToString();
        }
        set
        {
            // The text is parsed into the split first, and that parsed value is then copied to the
            // entry's final time.
            Split.Time = TimePeriod.ParseExact(value);

            if (entry != null)
            {
                entry.FinalTime = Split.Time;
            }
        }
    }

    public string Distance => $"{Split.Distance}m";

    public string Delta { get; set; }

    #endregion


    #region Methods

    public override string ToString()
        => Distance + ": " + Time;

    #endregion
}
