/*
 * Row model for an event in the results view. Its heat and entry counts are supplied by the caller
 * and fixed at construction, while the gender and status images are recomputed from the event on
 * each read.
 */
using DataModel;
using DataModel.Extensions;

using SwimMeetManager.Converters;

namespace SwimMeetManager.ViewModels.Results;

public class EventViewModel
{

    #region Constructors

    public EventViewModel(Event evt, int heatsCount, int entriesCount)
    {
        Event = evt;
        HeatsCount = heatsCount;
        EntriesCount = entriesCount;
    }

    #endregion


    #region Properties

    public Event Event { get; }

    public byte[] GenderImage => EnumToBitmapConverter.ToByteArray(Event.Gender.GetGenderImage());

    public string SessionName => Event.Session.Name;

    public int SessionNumber => Event.Session.SessionNumber;

    public int EventNumber => Event.EventNumber;

    public string Name => Event.Name;

    public string EventType => Event.EventType.GetName();

    public string Categories => Event.CategoriesText;

    /// <summary>
    /// Converts the event's current status to its image on every read, so it follows status changes
    /// without rebuilding the row.
    /// </summary>
    public byte[] Status => EnumToBitmapConverter.ToByteArray(Event.EventStatus.GetEventStatusImage());

    public int EntriesCount { get; }

    public int HeatsCount { get; }

    #endregion
}
