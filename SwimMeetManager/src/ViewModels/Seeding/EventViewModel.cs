/*
 * Row for an event in the seeding view. The check state and the entry and heat counts are settable
 * so the caller can fill or update them, while the images are computed from the event on each
 * read.
 */
using DataModel;
using DataModel.Extensions;

using SwimMeetManager.Converters;

namespace SwimMeetManager.ViewModels.Seeding;

public class EventViewModel
{

    #region Constructors

    public EventViewModel(Event evt)
    {
        Event = evt;
    }

    #endregion


    #region Properties

    public Event Event { get; }

    public bool Checked { get; set; }

    public byte[] GenderImage => EnumToBitmapConverter.ToByteArray(Event.Gender.GetGenderImage());

    public string SessionName => Event.Session.Name;

    /// <summary>
    /// Shown as text, unlike the results row, which exposes the number as an int.
    /// </summary>
    public string EventNumber => Event.EventNumber.ToString();

    public string Name => Event.Name;

    public string EventType => Event.EventType.GetName();

    public string Categories => Event.CategoriesText;

    public byte[] Status => EnumToBitmapConverter.ToByteArray(Event.EventStatus.GetEventStatusImage());

    public int EntriesCount { get; set; }

    public int HeatsCount { get; set; }

    #endregion
}
