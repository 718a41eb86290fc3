/*
 * A competition session with its number, date, warm-up and start times, note and block name. The
 * internal constructor adds a known Id for loaded data and otherwise matches the public one. Order
 * comes from IOrderedObject, while Position can only be set inside the assembly.
 */
using System;

namespace DataModel;

public class Session : IdentityBase, IOrderedObject
{
    public Session()
    {
    }

    internal Session(long sessionId, int sessionNumber, string name, DateTime date, Time warmUpBegin,
        Time warmUpEnd, Time sessionBegin, string note)
        : this(sessionNumber, name, date, warmUpBegin, warmUpEnd, sessionBegin, note)
    {
        this.Id = sessionId;
    }

    public Session(int sessionNumber, string name, DateTime date, Time warmUpBegin, Time warmUpEnd,
        Time sessionBegin, string note)
    {
        this.SessionNumber = sessionNumber;
        this.Name = name;
        this.Date = date;
        this.WarmUpBegin = warmUpBegin;
        this.WarmUpEnd = warmUpEnd;
        this.SessionBegin = sessionBegin;
        this.Note = note;
    }
    
    public int Order { get; set; }

    public int SessionNumber { get; set; }

    public string Name { get; set; }

    public DateTime Date { get; set; }

    public Time WarmUpBegin { get; set; }

    public Time WarmUpEnd { get; set; }

    public Time SessionBegin { get; set; }

    /// <summary>
    /// Uses only the day part of Date together with the hours and minutes of SessionBegin, with
    /// seconds at zero. A session beginning at 9:30 yields 09:30:00 on Date's day, whatever time of
    /// day Date holds.
    /// </summary>
    public DateTime SessionBeginDateTime => new DateTime(this.Date.Year, this.Date.Month, this.Date.Day, this.SessionBegin.Hours, this.SessionBegin.Minutes, 0);

    public string Note { get; set; }

    public string BlockName { get; set; }

    public int Position { get; internal set; }

    [Obsolete("Přidat serializaci")]
    public int SwimStatId { get; set; }

    public override string ToString() => $"{SessionNumber}) {Name}";
}
