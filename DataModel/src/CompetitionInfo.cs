/*
 * Holds the settings of one competition (pool, timing, lanes, dates, fees, organiser contact and
 * print options) as bindable properties. Each property raises a change notification only when its
 * value actually differs and only while Loading is false. The constructor and Clear both run Init
 * to restore defaults. Validate checks the fields against each other and against the sessions of
 * the DataContext given to the constructor. CalculateEventsBeginTimes walks that context's
 * sessions and events to give each event of each session a start time.
 */
using DataModel.Extensions;

using System;
using System.Collections.Generic;
using System.Linq;

namespace DataModel;

public class CompetitionInfo : Bindable
{
    /// <summary>
    /// Source of Sessions and Events for Validate and CalculateEventsBeginTimes; it is set once in
    /// the constructor.
    /// </summary>
    private readonly DataContext context;

    /// <summary>
    /// While true, OnPropertyChanged swallows every notification, so bulk loading can assign many
    /// properties without listeners reacting to each one; the flag itself raises nothing when
    /// changed.
    /// </summary>
    public bool Loading { get; set; }

    // Parametry závodu
    private int poolLength;

    public int PoolLength
    {
        get { return poolLength; }
        set
        {
            // Setters of this kind compare before assigning, so setting the same value again
            // raises no PropertyChanged; most properties below follow the same pattern.
            if (poolLength != value)
            {
                this.poolLength = value;
                OnPropertyChanged(nameof(PoolLength));
            }
        }
    }

    private int timeAccuracy;

    public int TimeAccuracy
    {
        get { return timeAccuracy; }
        set
        {
            if (timeAccuracy != value)
            {
                this.timeAccuracy = value;
                OnPropertyChanged(nameof(TimeAccuracy));
            }
        }
    }
    private Timing timing;

    public Timing Timing
    {
        get { return timing; }
        set
        {
            if (timing != value)
            {
                this.timing = value;
                OnPropertyChanged(nameof(Timing));
            }
        }
    }
    private int splitLength;

    public int SplitLength
    {
        get { return splitLength; }
        set
        {
            if (splitLength != value)
            {
                this.splitLength = value;
                OnPropertyChanged(nameof(SplitLength));
            }
        }
    }
    public const int HeatsDuration = 70;
    private CompetitionType competitionType;

    public CompetitionType CompetitionType
    {
        get { return competitionType; }
        set
        {
            if (competitionType != value)
            {
                this.competitionType = value;
                OnPropertyChanged(nameof(CompetitionType));
            }
        }
    }
   
    private int lines;
    
    public int Lines
    {
        get { return lines; }
        set
        {
            if (lines != value)
            {
                this.lines = value;
                OnPropertyChanged(nameof(Lines));
            }
        }
    }
    private int lineOffset;

    public int LineOffset
    {
        get { return lineOffset; }
        set
        {
            if (lineOffset != value)
            {
                this.lineOffset = value;
                OnPropertyChanged(nameof(LineOffset));
            }
        }
    }
    private int firstLine;

    public int FirstLine
    {
        get { return firstLine; }
        set
        {
            if (firstLine != value)
            {
                this.firstLine = value;
                OnPropertyChanged(nameof(FirstLine));
            }
        }
    }

    public int LastLine
    {
        get
        {
            return (Lines + FirstLine - 1);
        }
    }

    private DateTime dateSince;

    public DateTime DateSince
    {
        get { return dateSince; }
        set
        {
            if (dateSince != value)
            {
                this.dateSince = value;
                OnPropertyChanged(nameof(DateSince));
            }
        }
    }
    private DateTime dateTo;

    public DateTime DateTo
    {
        get { return dateTo; }
        set
        {
            if (dateTo != value)
            {
                this.dateTo = value;
                OnPropertyChanged(nameof(DateTo));
            }
        }
    }
    /// <summary>
    /// Custom .NET format string giving a four-digit year, two-digit month and two-digit day joined
    /// by dashes.
    /// </summary>
    public const string DateFormat = "yyyy-MM-dd";
    private DateTime dateDeadline;

    public DateTime DateDeadline
    {
        get { return dateDeadline; }
        set
        {
            if (dateDeadline != value)
            {
                this.dateDeadline = value;
                OnPropertyChanged(nameof(DateDeadline));
            }
        }
    }

    private string onlineId;

    public string OnlineId
    {
        get { return onlineId; }
        set
        {
            if (onlineId != value)
            {
                this.onlineId = value;
                OnPropertyChanged(nameof(OnlineId));
            }
        }
    }
    private int feeClub;

    public int FeeClub
    {
        get { return feeClub; }
        set
        {
            if (feeClub != value)
            {
                this.feeClub = value;
                OnPropertyChanged(nameof(FeeClub));
            }
        }
    }
    private int feeIndividual;

    public int FeeIndividual
    {
        get { return feeIndividual; }
        set
        {
            if (feeIndividual != value)
            {
                this.feeIndividual = value;
                OnPropertyChanged(nameof(FeeIndividual));
            }
        }
    }
    private int feeCompetitor;

    public int FeeCompetitor
    {
        get { return feeCompetitor; }
        set
        {
            if (feeCompetitor != value)
            {
                this.feeCompetitor = value;
                OnPropertyChanged(nameof(FeeCompetitor));
            }
        }
    }
    private int feeRelay;

    public int FeeRelay
    {
        get { return feeRelay; }
        set
        {
            if (feeRelay != value)
            {
                this.feeRelay = value;
                OnPropertyChanged(nameof(FeeRelay));
            }
        }
    }
    private bool feeFinals;

    public bool FeeFinals
    {
        get { return feeFinals; }
        set
        {
            if (feeFinals != value)
            {
                this.feeFinals = value;
                OnPropertyChanged(nameof(FeeFinals));
            }
        }
    }
    private bool feeOnlyAccepted;

    public bool FeeOnlyAccepted
    {
        get { return feeOnlyAccepted; }
        set
        {
            if (feeOnlyAccepted != value)
            {
                this.feeOnlyAccepted = value;
                OnPropertyChanged(nameof(FeeOnlyAccepted));
            }
        }
    }
    private string title;

    public string Title
    {
        get { return title; }
        set
        {
            if (title != value)
            {
                this.title = value;
                OnPropertyChanged(nameof(Title));
            }
        }
    }
    private string club;

    public string Club
    {
        get { return club; }
        set
        {
            if (club != value)
            {
                this.club = value;
                OnPropertyChanged(nameof(Club));
            }
        }
    }
    private string address;

    public string Address
    {
        get { return address; }
        set
        {
            if (address != value)
            {
                this.address = value;
                OnPropertyChanged(nameof(Address));
            }
        }
    }
    private string city;

    public string City
    {
        get { return city; }
        set
        {
            if (city != value)
            {
                this.city = value;
                OnPropertyChanged(nameof(City));
            }
        }
    }
    private string contactPerson;

    public string ContactPerson
    {
        get { return contactPerson; }
        set
        {
            if (contactPerson != value)
            {
                this.contactPerson = value;
                OnPropertyChanged(nameof(ContactPerson));
            }
        }
    }
    private string phone;

    public string Phone
    {
        get { return phone; }
        set
        {
            if (phone != value)
            {
                this.phone = value;
                OnPropertyChanged(nameof(Phone));
            }
        }
    }
    private string email;

    public string Email
    {
        get { return email; }
        set
        {
            if (email != value)
            {
                this.email = value;
                OnPropertyChanged(nameof(Email));
            }
        }
    }
    private string finaPointsName;

    public string FinaPointsName
    {
        get { return finaPointsName; }
        set
        {
            if (finaPointsName != value)
            {
                this.finaPointsName = value;
                OnPropertyChanged(nameof(FinaPointsName));
            }
        }
    }

    private ResultLoadType resultLoadType;

    public ResultLoadType ResultLoadType
    {
        get { return resultLoadType; }
        set
        {
            if (resultLoadType != value)
            {
                this.resultLoadType = value;
                OnPropertyChanged(nameof(ResultLoadType));
            }
        }
    }

    [Obsolete("Není serializováno!")]
    public int SwimStatId { get; set; }

    public PrintSettings PrintSettings { get; set; } = new PrintSettings();

    /// <summary>
    /// Internal, so instances are created inside the data model together with the context they
    /// validate against; Init runs last so the defaults go through the normal setters.
    /// </summary>
    internal CompetitionInfo(DataContext context)
    {
        this.context = context;
        Init();
    }

    /// <summary>
    /// Restores the listed properties to defaults: pool length 25, split length 50, six lanes
    /// starting at 1 with no offset, empty texts, today's date for all three dates, and zero club,
    /// individual and relay fees. Because it uses the setters, each change raises PropertyChanged
    /// unless Loading is set.
    /// </summary>
    private void Init()
    {
        PoolLength = 25;
        SplitLength = 50;
        Lines = 6;
        LineOffset = 0;
        FirstLine = 1;
        OnlineId = string.Empty;
        Title = string.Empty;
        Club = string.Empty;
        Address = string.Empty;
        City = string.Empty;
        ContactPerson = string.Empty;
        Phone = string.Empty;
        Email = string.Empty;
        DateSince = DateTime.Today;
        DateTo = DateTime.Today;
        DateDeadline = DateTime.Today;
        FeeClub = 0;
        FeeIndividual = 0;
        FeeRelay = 0;
        FeeFinals = false;
        FeeOnlyAccepted = false;
    }

    /// <summary>
    /// Returns a list of readable Czech error messages, which is empty when every check passes.
    /// </summary>
    public List<string> Validate()
    {
        var result = new List<string>();

        // The helper returns null for a filled field; those nulls are added here and removed by
        // the filter at the end, so callers only see real messages.
        result.Add(ValidateRequiredTextField(Title, "Jméno závodu"));
        result.Add(ValidateRequiredTextField(City, "Město závodu"));

        if (DateSince > DateTo)
        {
            result.Add("Datum konání závodu OD musí být menší než datum konání závodu DO.");
        }

        // The deadline may equal the first day but not follow it, so a deadline and a start on the
        // same date passes.
        if (DateDeadline > DateSince)
        {
            result.Add("Termín přihlášek musí být menší nebo rovno datumu konání závodu OD.");
        }

        // Each session date is checked against the competition range through the InRange
        // extension, adding one message per offending session.
        foreach (var item in context.Sessions)
        {
            if (!item.Date.InRange(DateSince, DateTo))
            {
                result.Add($"Datum {item.Date.ToShortDateString()} půldne '{item.Name}' nesouhlasí s termínem závodu.");
            }
        }

        return result.Where(x => x != null).ToList();
    }

    /// <summary>
    /// Whitespace-only text counts as empty.
    /// </summary>
    private string ValidateRequiredTextField(string? value, string fieldName)
    {
        return string.IsNullOrWhiteSpace(value) ? $"Pole '{fieldName}' je povinné!" : null;
    }

    /// <summary>
    /// Replaces print settings with a fresh instance before Init; the replacement raises no
    /// notification, since PrintSettings is a plain auto-property.
    /// </summary>
    internal void Clear()
    {
        PrintSettings = new PrintSettings();
        Init();
    }

    /// <summary>
    /// Single gate for every notification from this class, which is what lets Loading silence them.
    /// </summary>
    protected override void OnPropertyChanged(string propertyName)
    {
        if (!Loading)
        {
            base.OnPropertyChanged(propertyName);
        }
    }

    /// <summary>
    /// Sets BeginTime on each event by chaining durations inside each session, passing
    /// durationBeetweenHeats through to each event's GetDuration. Sessions are processed in
    /// ascending Order, but events within a session keep the order in which context.Events yields
    /// them.
    /// </summary>
    public void CalculateEventsBeginTimes(int durationBeetweenHeats)
    {
        List<Session> sessions = context.Sessions.ToList();
        sessions.Sort((s1, s2) => s1.Order.CompareTo(s2.Order));

        foreach (var session in sessions)
        {
            // Each session restarts the clock from its own begin time, so gaps between sessions do
            // not carry over.
            DateTime time = session.SessionBeginDateTime;
            int previousEventMinutes = 0;

            foreach (var evt in context.Events.Where(e => e.Session.Id == session.Id))
            {
                // previousEventMinutes is 0 for the first event, so it starts exactly at the
                // session start. Example: session 9:00, first event lasting 20 gives the second event
                // 9:20; if that one lasts 15, the third gets 9:35.
                evt.BeginTime = time.AddMinutes(previousEventMinutes);
                // The next event's start is this event's start plus this event's duration, which
                // is applied on the following pass.
                time = evt.BeginTime;
                previousEventMinutes = evt.GetDuration(durationBeetweenHeats);
            }
        }
    }
}
