using DataModel.Extensions;

using System;
using System.Collections.Generic;
using System.Linq;

using SwimMeetManager.Core;
using SwimMeetManager.Core.Data;

namespace DataModel;

/// <summary>
/// Common state of one entry into an event: heat and lane, result, disqualification, withdrawal and
/// link to the qualifying round. Result-relevant changes raise EntryFinishedChangedEvent.
/// </summary>
public abstract class EntryBase : IdentityBase, IOrderedObject
{
    /// <summary>
    /// Context and settings are resolved lazily, so entries can be built before they exist. Points
    /// and ResultClass need them only when read.
    /// </summary>
    protected SwimMeetManager.Core.Data.Lazy<DataContext> Context { get; } = new SwimMeetManager.Core.Data.Lazy<DataContext>();
    protected SwimMeetManager.Core.Data.Lazy<Settings> Settings { get; } = new SwimMeetManager.Core.Data.Lazy<Settings>();

    public event EventHandler<EventArgs<EntryBase>> EntryFinishedChangedEvent;

    /// <summary>
    /// Pořadí přihlášky pro export
    /// </summary>
    public int Order { get; set; }

    /// <summary>
    /// Doba plavání závodu
    /// </summary>
    public TimePeriod EntryTime { get; set; }

    /// <summary>
    /// Dosažený čas v závodě
    /// </summary>
    private TimePeriod finalTime;
    public TimePeriod FinalTime
    {
        get { return finalTime; }
        set
        {
            if (finalTime != value)
            {
                this.finalTime = value;
                EntryFinishedChanged(this);
            }
        }
    }

    /// <summary>
    /// Zařazení přihlášky do rozplavby
    /// </summary>
    public Heat Heat { get; set; }

    /// <summary>
    /// Plavecká dráha v rozplavbě
    /// </summary>
    public int LineNumber { get; set; }

    /// <summary>
    /// Indikuje zda závodník postoupil z kvalifikace do finálových jízd
    /// </summary>
    public bool GoToNexRound { get; set; }

    /// <summary>
    /// Indikuje, zda závodník plave mimo soutěž
    /// </summary>
    public bool OutOfCompetition { get; set; }

    /// <summary>
    /// Indikuje kvalifikaci závodníka
    /// </summary>
    public bool Qualified { get; set; }

    /// <summary>
    /// Indikuje stav odstranění závodu.
    /// </summary>
    public bool Deregistrated { get; set; }

    /// <summary>
    /// Indikuje stav odhlášeni závodu.
    /// </summary>
    public bool Withdrawn { get; set; }

    /// <summary>
    /// Vysvětlení pro diskvalifikaci
    /// </summary>
    private string disqualificationRule;
    public string DisqualificationRule
    {
        get { return disqualificationRule ?? string.Empty; }
        set
        {
            if (disqualificationRule != value)
            {
                this.disqualificationRule = value;
                EntryFinishedChanged(this);
            }
        }
    }

    /// <summary>
    /// Důvod diskvalifikace
    /// </summary>
    private string disqualificationReason;
    public string DisqualificationReason
    {
        get { return disqualificationReason ?? string.Empty; }
        set
        {
            if (disqualificationReason != value)
            {
                // Notifies only when the reason moves between null and non-null, the only changes
                // that can flip IsDisqualified. Editing one non-null text to another raises
                // nothing.
                var raise = disqualificationReason == null || value == null;
                this.disqualificationReason = value;
                if (raise)
                {
                    EntryFinishedChanged(this);
                }
            }
        }
    }

    /// <summary>
    /// Závody závodníka
    /// </summary>
    public Event Event { get; set; }

    /// <summary>
    /// Umístění v závodu
    /// </summary>
    public int Position { get; internal set; }

    /// <summary>
    /// Poznámka k jízdě závodu (vysvětlenní k umístění)
    /// </summary>
    public string Note { get; set; }

    /// <summary>
    /// Příznak pozdní přihlášky
    /// </summary>
    public bool LateEntry { get; set; }

    internal long? EventId { get; set; }

    internal long? HeatId { get; set; }

    private EntryBase parentEntry;

    /// <summary>
    /// Jízda z které je aktuální jízda převzata
    /// </summary>
    public EntryBase ParentEntry
    {
        get { return parentEntry; }
        set { parentEntry = value; ParentEntryId = value == null ? 0 : value.Id; }
    }

    internal long ParentEntryId { get; set; }

    public SplitTimes SplitTimes { get; } = new SplitTimes();

    public List<Records> Records { get; } = new List<Records>();

    public bool RaiseSeededEvent { get; set; } = true;

    /// <summary>
    /// Pořadí závodníka v rámci závodu
    /// </summary>
    public int SubPosition { get; set; }

    /// <summary>
    /// Plavec indikuje že je jeho závod přijmut
    /// </summary>
    public bool IsAccepted
    {
        get { return Heat != null && !Withdrawn; }
    }

    /// <summary>
    /// Indikuje zda závod je plavcem dokončen
    /// </summary>
    public bool HasFinished
    {
        // Finished only when seeded and not withdrawn, with either a positive final time or a
        // disqualification.
        get { return Heat == null || Withdrawn ? false : (FinalTime.Time > 0m || IsDisqualified); }
    }

    /// <summary>
    /// Indikuje zda je závod diskvalifikován
    /// </summary>
    public bool IsDisqualified
    {
        get { return !string.IsNullOrEmpty(DisqualificationRule) || !string.IsNullOrEmpty(DisqualificationReason); }
    }

    /// <summary>
    /// Pohlaví závodníka
    /// </summary>
    public abstract Gender Gender { get; }

    /// <summary>
    /// Klub závodníka, dle časové přihlášky
    /// </summary>
    public abstract Club Club { get; set; }

    /// <summary>
    /// Nadefinuje pozici v jízdě.
    /// Zobrazuje pořadí 1-n nebo DQ nebo MS
    /// </summary>
    public string PositionText
    {
        get
        {
            if (IsDisqualified)
            {
                return DisqualificationRule;
            }

            if (OutOfCompetition)
            {
                return "MS";
            }

            return Position.ToString();
        }
    }

    /// <summary>
    /// Vypočte body dle FINA bodovacích tabulek. Není-li dostupná bodovací tabulka pro soutěž, vrací 0
    /// </summary>
    public abstract int Points { get; }

    /// <summary>
    /// Vypočte body dle bodování Masters. Není-li FINA čas vrací 0
    /// </summary>
    public abstract double MastersPoints { get; }

    public string ReactionTime { get; set; }

    public string ResultClass { get { return GetResultClass(Points); } }

    public string PositionValue
    {
        get { return Position == 0 ? "-" : Position.ToString(); }
    }

    /// <summary>
    /// Body Masters pro zobrazení
    /// </summary>
    public abstract string MastersPointsValue { get; }

    /// <summary>
    /// Jméno závodníka pro zobrazení
    /// </summary>
    public abstract string EntryName { get; }

    [Obsolete("Přidat serializaci!")]
    public int SwimStatId { get; set; }

    protected EntryBase(TimePeriod entryTime, Event evt, bool outOfCompetition) : this(0, entryTime, evt, outOfCompetition)
    {

    }

    protected EntryBase(long id, TimePeriod entryTime, Event evt, bool outOfCompetition)
    {
        Id = id;
        EntryTime = entryTime;
        Event = evt;
        OutOfCompetition = outOfCompetition;
    }

    public abstract bool MatchCategory(params Category[] categories);

    public abstract bool MatchYear(string region, params int[] years);

    public virtual string GetCategoriesShortText()
    {
        var categories = Event.Categories.Where(c => MatchCategory(c)).ToList();
        return categories.Any() == true ? string.Join(", ", categories.Select(c => c.ShortName)) : string.Empty;
    }

    public int GetReservePosition()
    {
        if (Event == null || IsAccepted)
        {
            return 0;
        }

        // Rank among reserves, 1-based. Accepted entries and entries without an event return 0. If
        // the Id is absent, the result is Count + 1.
        var allEntries = Event.GetReservesSorted();
        int position = 1;
        for (var i = 0; i < allEntries.Count; i++)
        {
            if (allEntries[i].Id == Id)
            {
                // předchozí rezervy se stejným přihlášeným časem sdílejí pořadí
                while (--i >= 0)
                {
                    if (allEntries[i].EntryTime.Time != EntryTime.Time)
                    {
                        break;
                    }

                    position--;
                }

                break;
            }

            position++;
        }

        return position;
    }

    /// <summary>
    /// Walks back from the split one lap before distance and returns the nearest recorded split
    /// with a positive time. Example: distance 200, lap 50 checks 150, 100, 50. If none is found,
    /// it returns an empty TimePeriod.
    /// </summary>
    public TimePeriod GetPrevSplit(int distance, int lap)
    {
        for (int current = distance - lap; current > 0; current -= lap)
        {
            var split = SplitTimes[current];
            if (split != null)
            {
                var time = split.Time;
                if (time.Time > 0m)
                {
                    return split.Time;
                }
            }
        }

        return new TimePeriod();
    }

    /// <summary>
    /// Removes the entry from its heat and lane, and clears the advancement flag on the entry it
    /// came from, since that swimmer no longer takes this place.
    /// </summary>
    public void Deregistrate()
    {
        Heat = null;
        LineNumber = 0;
        if (ParentEntry != null)
        {
            ParentEntry.GoToNexRound = false;
        }
    }

    /// <summary>
    /// Does nothing when already withdrawn. A first withdrawal also deregisters.
    /// </summary>
    public void Withdraw()
    {
        if (!Withdrawn)
        {
            Deregistrate();
            Withdrawn = true;
        }
    }

    /// <summary>
    /// Seeding into a heat marks the parent entry as advanced. Deregistrate reverses that flag.
    /// </summary>
    public void Seed(Heat heat, int lineNumber)
    {
        if (heat == null)
        {
            throw new ArgumentNullException(nameof(heat));
        }

        LineNumber = lineNumber;
        Heat = heat;

        if (ParentEntry != null)
        {
            // předešlá jízda postoupila
            ParentEntry.GoToNexRound = true;
        }
    }

    /// <summary>
    /// Vrací text Position in table report
    /// </summary>
    /// <returns></returns>
    public string GetPosition()
    {
        if (IsDisqualified)
        {
            return "-";
        }

        if (OutOfCompetition)
        {
            return "MS";
        }

        return Position.ToString() + ".";
    }

    public override string ToString()
    {
        return string.Format("{0} {1}", Event.Distance.Name, Event.Stroke.ShortName);
    }

    protected void EntryFinishedChanged(EntryBase entry)
    {
        EntryFinishedChangedEvent?.Invoke(this, new EventArgs<EntryBase>(entry));
    }

    /// <summary>
    /// Limits are checked from class 1 downward, so class 1 is assumed to have the highest limit.
    /// Points below class 3 give an empty text.
    /// </summary>
    private string GetResultClass(int points)
    {
        var settings = Settings.Value.App;
        if (points >= settings.ResultClass1Limit)
        {
            return settings.ResultClass1Name;
        }
        else if (points >= settings.ResultClass2Limit)
        {
            return settings.ResultClass2Name;
        }
        else if (points >= settings.ResultClass3Limit)
        {
            return settings.ResultClass3Name;
        }
        else
        {
            return string.Empty;
        }
    }
}
