/*
 * EventViewModelBase wraps an Event for display. EventViewModel maps a real event, and events with
 * EventNumber zero or less are treated as breaks. EmptyEventViewModel fills a row with fixed
 * texts, wrapped around a new Event, and reports the session passed to its constructor.
 */
using DataModel;
using DataModel.Extensions;
using SwimMeetManager.Converters;
using SwimMeetManager.Properties;

namespace SwimMeetManager.ViewModels.Competition;

public abstract class EventViewModelBase
{
    public Event Event { get; }

    protected EventViewModelBase(Event evt)
    {
        Event = evt;
    }

    public abstract byte[] GenderImage { get; }
    public virtual Session Session => Event.Session;
    public abstract string SessionName { get; }
    public abstract string Number { get; }
    public abstract string Name { get; }
    public abstract string Categories { get; }
    public abstract string EventType { get; }
}

public class EmptyEventViewModel : EventViewModelBase
{
    readonly Session session; 
    /// <summary>
    /// Session is overridden to return the passed session rather than the session of the
    /// placeholder event given to the base.
    /// </summary>
    public EmptyEventViewModel(Session session) : base(new Event())
    {
        this.session = session;
    }
        
    public override byte[] GenderImage => EnumToBitmapConverter.GetEmptyImage();
    public override string Number => string.Empty;
    public override string Categories => string.Empty;
    public override string EventType => string.Empty;
    public override string Name => "Žádná disciplína";
    public override Session Session => session;
    public override string SessionName => Session.Name;
}

public class EventViewModel : EventViewModelBase
{
    public EventViewModel(Event evt) :base(evt)
    {
        if (evt is null)
            throw new ArgumentNullException(nameof(evt));
    }
    /// <summary>
    /// EventNumber zero or less marks a break row. It shows the pause image, an empty number and
    /// empty categories, and the duration as the type. For example, Duration 15 gives "15 minut".
    /// </summary>
    public override byte[] GenderImage => Event.EventNumber <= 0
        ? EnumToBitmapConverter.ToByteArray(Resources.Pause)
        : EnumToBitmapConverter.ToByteArray(EnumToBitmapConverter.GetGenderImage(Event.Gender));
    public override string SessionName => Event.Session.Name;
    public override string Number => Event.EventNumber <= 0 ? "" : Event.EventNumber.ToString();
    public override string Name => Event.Name;
    public override string Categories => Event.EventNumber <= 0 ? "" : Event.CategoriesText;
    public override string EventType => Event.EventNumber <= 0 ? $"{ Event.Duration} minut" : Event.EventType.GetName();
}
