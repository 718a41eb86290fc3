/*
 * A swimming event within a session: distance, stroke, gender, categories, seeding, type, an
 * optional parent event and an entry limit, plus status, jackpot and print settings. The public
 * constructor sets the status to Created and builds a limit with the final-A flag off. The
 * internal constructor also assigns a known Id. The category text properties fall back to the
 * gender name when Categories is empty. The split length can only be written through SplitLength
 * and read back through OriginalSplitLength.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel.Extensions;
using RalteVik.Lenex;

namespace DataModel;

public partial class Event : IdentityBase, IOrderedObject
{
    public int Order { get; set; }

    public string Name { get; set; }

    public int Position { get; set; }

    public DateTime BeginTime { get; set; }

    public Session Session { get; set; }

    public int EventNumber { get; set; }

    public Category[] Categories { get; set; }

    public Seeding Seeding { get; set; }

    public EventType EventType { get; set; }

    public Event EventParent { get; set; }

    public long EventParentId { get; set; }

    public int Duration { get; set; } = -1;

    public Distance Distance { get; set; }

    public Stroke Stroke { get; set; }

    public Gender Gender { get; set; }

    public EventLimit EventLimit { get; set; }

    public List<CategoryLimit> EventLimits { get; } = [];

    public List<long> CategoryIds { get; } = [];

    public EventStatus EventStatus { get; set; }

    /// <summary>
    /// A distance with SectionCount 4 makes a relay; SectionCount 1 does not.
    /// </summary>
    public bool IsRelay => Distance.SectionCount > 1;

    public int CursortStartPosition { get; set; }

    public bool JackpotEnabled { get; set; }

    /// <summary>
    /// The jackpot gap in seconds; 0 while the jackpot is off.
    /// </summary>
    public decimal JackpotGap { get; set; }

    public EventPrintSettings PrintSettings { get; set; }

    public string CategoriesText => Categories.Length > 0? string.Join("\r\n", Categories.Select(c => c.ToString())) : Gender.GetName(true);

    public string CategoriesNames => Categories.Length > 0 ? string.Join(";", Categories.Select(c => c.Name)) : Gender.GetName(true);

    public string CategoriesShortText =>
        Categories.Length > 0 ? string.Join(", ", Categories.Select(c => c.ShortName)) : Gender.GetName(true);

    public int SplitLength
    {
        set => OriginalSplitLength = value;
    }

    public int OriginalSplitLength { get; private set; }

    public int ReservesLimit { get; set; } = -1;

    public int ReservesPrintLimit { get; set; } = -1;

    public Event(string name, int eventNumber, Category[] categories, Seeding seeding, EventType eventType, Event eventParent, Distance distance,
        Stroke stroke, Gender gender, LimitType limitType, decimal limitValue, int splitLength = 0)
    {
        this.Name = name;
        this.EventNumber = eventNumber;
        this.Categories = categories;
        this.Seeding = seeding;
        this.EventType = eventType;
        this.EventParent = eventParent;
        this.Distance = distance;
        this.Stroke = stroke;
        this.Gender = gender;
        this.EventLimit = new EventLimit(limitType, limitValue, false);
        this.EventStatus = EventStatus.Created;

        // The split length defaults to 0, and the internal constructor never passes one.
        OriginalSplitLength = splitLength;
    }

    internal Event(long eventId, string name, int eventNumber, Category[] categories, Seeding seeding, EventType eventType, Event eventParent,
        Distance distance, Stroke stroke, Gender gender, LimitType limitType, decimal limitValue)
        : this(name, eventNumber, categories, seeding, eventType, eventParent, distance, stroke, gender, limitType, limitValue)
    {
        this.Id = eventId;
    }

    /// <summary>
    /// Starts with an empty category array so the category text properties can read Length without
    /// a null check.
    /// </summary>
    public Event()
    {
        Categories = [];
        EventLimit = default;
    }

    public int FinaHeatsCount
    {
        // Stored values of 1 or less read back as 3, so setting 2 returns 2, but setting 0 or 1
        // returns 3.
        get => finaHeatsCount > 1 ? finaHeatsCount : 3;
        set => finaHeatsCount = value;
    }

    public int FinalBlockHeatsCount { get; set; }

    public ResultsGroup ResultsGrouping { get; set; }

    public override string ToString()
    {
        // An event without a positive number shows only its name; number 5 named Freestyle gives
        // "5) Freestyle".
        return this.EventNumber <= 0 ? this.Name : $"{this.EventNumber}) {this.Name}";
    }

    [Obsolete("Přidat serializaci!")]
    public int SwimStatId { get; set; }

    private int finaHeatsCount;
}
