/*
 * Presents one individual entry as a grid row: its event and session names, times, heat and lane,
 * and status image. The out-of-competition flag is editable and writes through to the entry.
 */
using DataModel;
using DataModel.Extensions;

using SwimMeetManager.Converters;

using System.Drawing;

namespace SwimMeetManager.ViewModels.Entries;

public class IndividualEntryViewModel
{

    #region Constructors

    public IndividualEntryViewModel(EntryIndividual entry)
    {
        Entry = entry;
    }

    #endregion


    #region Properties

    public EntryIndividual Entry { get; }

    public long CompetitorId => Entry.Competitor.Id;

    public string SessionName => Entry.Event.Session.Name;

    public int EventNumber => Entry.Event.EventNumber;

    public string EventName => Entry.Event.Name;

    public string EventType => Entry.Event.EventType.GetName();

    public string EntryTime => Entry.EntryTime.ToString();

    /// <summary>
    /// Accepted entries show heat and lane, e.g. heat text "2" with lane 4 gives "2/4"; entries not
    /// accepted show "-".
    /// </summary>
    public string HeatLane => Entry.IsAccepted ? $"{Entry.Heat.HeatNumberText}/{Entry.LineNumber}" : "-";

    public Bitmap EntryStatus
    {
        get
        {
            return EnumToBitmapConverter.GetEntryStatusImage(Entry);
        }
    }

    /// <summary>
    /// Builds the status bitmap again and converts it on every read.
    /// </summary>
    public byte[] EntryStatusImage => EnumToBitmapConverter.ToByteArray(EntryStatus);

    public string FinalTime => Entry.FinalTime.ToString();

    public bool OutOfCompetition
    {
        get => Entry.OutOfCompetition;
        // Writes straight to the underlying entry, so the change is not held in the view model.
        set => Entry.OutOfCompetition = value;
    }

    /// <summary>
    /// "MS" marks an out-of-competition entry; otherwise the column stays blank.
    /// </summary>
    public string OutOfCompetitionText => OutOfCompetition ? "MS" : "";
    #endregion
}
