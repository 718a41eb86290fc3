/*
 * Holds the whole in-memory state of one competition: clubs, competitors, sessions, events, heats,
 * entries, categories, points settings, images and referees. The constructor subscribes to removal
 * events so that deleting an item cascades to its dependants. A club takes its relay entries and
 * competitors, a competitor its individual entries, a session its events and an event its heats
 * and entries, while a removed heat deregisters its entries. RemoveSubitems switches all of these
 * cascades off. Finish changes on entries are passed on to listeners and used to recompute the
 * owning event's status. Clear empties everything, restores the default position points and then
 * announces the closed competition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DataModel.Extensions;
using SwimMeetManager.Core;

namespace DataModel;

public class DataContext
{
    public Encoding DefaultEncoding { get; set; }

    public CompetitionInfo Competition { get; }

    public ObservableIdentityCollection<Club> Clubs { get; } = [];

    public ObservableIdentityCollection<Competitor> Competitors { get; } = [];

    public ObservableIdentityCollection<Session> Sessions { get; } = [];

    public EventCollection Events { get; } = [];

    public HeatCollection Heats { get; } = [];

    public EntryCollection<EntryIndividual> IndividualEntries { get; } = [];
    
    public EntryCollection<EntryRelay> RelayEntries { get; } = [];

    public ObservableIdentityCollection<Category> Categories { get; } = [];

    public ObservableIdentityCollection<PointsIndividualSettings> IndividualPointsSettings { get; } = [];

    public ObservableIdentityCollection<PointsClubSettings> ClubPointsSettings { get; } = [];

    public List<PointsPair> PositionPoints { get; } = [];

    public IdentityList<MemoryImage> Images { get; } = [];

    public IdentityList<Referee> Referees { get; } = [];

    public bool RemoveSubitems { get; set; } = true;

    public event EventHandler<EventArgs> CompetitionClosed;

    public event EventHandler<EntryBase> EntryFinishedChanged;

    public DataContext()
    {
        this.Competition = new CompetitionInfo(this);
        this.Clubs.ItemRemoved               += this.ClubRemoved;
        this.Competitors.ItemRemoved += this.CompetitorRemoved;
        this.Sessions.ItemRemoved              += this.SessionRemoved;
        this.Events.ItemRemoved              += this.EventRemoved;
        this.Heats.ItemRemoved += this.HeatRemoved;
        // The lambdas unwrap the event argument and pass only the entry on, so both entry
        // collections share one handler.
        this.IndividualEntries.EntryFinishedChanged += (s, e) => this.OnEntryFinalTimeChanged(e.Item);
        this.RelayEntries.EntryFinishedChanged      += (s, e) => this.OnEntryFinalTimeChanged(e.Item);

        // SetOrderCollections does not touch IndividualEntries, so this false value stays unless
        // it is changed elsewhere.
        this.IndividualEntries.ChangeOrders = false;
        // Fills the default 16-place points table before any data is loaded.
        this.SetPositionPoints();

        try
        {
            // Fallback encoding name; the registry value named Encoding overrides it when present
            // and not empty.
            string encoding = "Windows-1250";
            string regEncoding = RegistryManager.GetRegistryValue("Encoding");
            if (!string.IsNullOrEmpty(regEncoding))
                encoding = regEncoding;
            DefaultEncoding = Encoding.GetEncoding(encoding);
        }
        catch (Exception)
        {
            // An unknown encoding name or a failed registry read lands here and restores the
            // fallback.
            DefaultEncoding = Encoding.GetEncoding("Windows-1250");
        }
    }

    public void Clear()
    {
        this.Categories.Clear();
        this.Clubs.Clear();
        this.Competitors.Clear();
        this.IndividualEntries.Clear();
        this.RelayEntries.Clear();
        this.Events.Clear();
        this.Sessions.Clear();
        this.Heats.Clear();
        this.IndividualPointsSettings.Clear();
        this.ClubPointsSettings.Clear();
        this.PositionPoints.Clear();
        this.Images.Clear();
        this.Referees.Clear();
        // Clearing PositionPoints above empties the table, so the defaults are written back before
        // the competition info is reset.
        this.SetPositionPoints();
        this.Competition.Clear();

        // Listeners are told only after every collection and the competition info have been
        // emptied.
        this.CompetitionClosed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Images, Referees and PositionPoints are not touched by this switch.
    /// </summary>
    public void SetRaiseEvents(bool value)
    {
        this.Sessions.RaiseEvents          = value;
        this.Events.RaiseEvents              = value;
        this.Clubs.RaiseEvents               = value;
        this.Competitors.RaiseEvents = value;
        this.IndividualEntries.RaiseEvents       = value;
        this.RelayEntries.RaiseEvents      = value;
        this.Heats.RaiseEvents = value;
        this.Categories.RaiseEvents          = value;
        this.IndividualPointsSettings.RaiseEvents     = value;
        this.ClubPointsSettings.RaiseEvents = value;
    }

    public void SetOrderCollections(bool value)
    {
        this.Sessions.ChangeOrders           = value;
        this.Events.ChangeOrders             = value;
        this.Clubs.ChangeOrders              = value;
        this.Competitors.ChangeOrders        = value;
        this.RelayEntries.ChangeOrders = value;
        this.Heats.ChangeOrders              = value;
        this.Categories.ChangeOrders         = value;
        this.IndividualPointsSettings.ChangeOrders        = value;
        this.ClubPointsSettings.ChangeOrders    = value;
    }

    /// <summary>
    /// Each row gives a place followed by two point values, the second always twice the first.
    /// Place 1 gets 20 and 40, place 16 gets 1 and 2, and places beyond 16 have no row.
    /// </summary>
    void SetPositionPoints()
    {
        this.PositionPoints.Clear();
        this.PositionPoints.Add(new PointsPair(1, 20, 40));
        this.PositionPoints.Add(new PointsPair(2, 17, 34));
        this.PositionPoints.Add(new PointsPair(3, 15, 30));
        this.PositionPoints.Add(new PointsPair(4, 13, 26));
        this.PositionPoints.Add(new PointsPair(5, 12, 24));
        this.PositionPoints.Add(new PointsPair(6, 11, 22));
        this.PositionPoints.Add(new PointsPair(7, 10, 20));
        this.PositionPoints.Add(new PointsPair(8, 9, 18));
        this.PositionPoints.Add(new PointsPair(9, 8, 16));
        this.PositionPoints.Add(new PointsPair(10, 7, 14));
        this.PositionPoints.Add(new PointsPair(11, 6, 12));
        this.PositionPoints.Add(new PointsPair(12, 5, 10));
        this.PositionPoints.Add(new PointsPair(13, 4, 8));
        this.PositionPoints.Add(new PointsPair(14, 3, 6));
        this.PositionPoints.Add(new PointsPair(15, 2, 4));
        this.PositionPoints.Add(new PointsPair(16, 1, 2));
    }

    void OnEntryFinalTimeChanged(EntryBase entry)
    {
        this.EntryFinishedChanged?.Invoke(this, entry);
        var entries = entry.Event.GetEntries();
        // The event is Finished when every entry has finished or was not accepted, and is set back
        // to Seeded otherwise. For three entries, two finished and one not accepted, the result is
        // Finished, and an event with no entries is also Finished.
        entry.Event.EventStatus = entries.All(e => e.HasFinished || !e.IsAccepted) ? EventStatus.Finished : EventStatus.Seeded;
    }

    void ClubRemoved(object sender, EventArgs<Club> e)
    {
        if (!RemoveSubitems)
            return;
 
        // Relay entries and competitors are matched by the club's Id rather than by reference.
        this.RelayEntries.RemoveWhere(en => en.Club.Id == e.Item.Id);
        this.Competitors.RemoveWhere(c => c.Club.Id == e.Item.Id);
    }

    void CompetitorRemoved(object sender, EventArgs<Competitor> e)
    {
        if (!RemoveSubitems)
            return;

        // Only this competitor's entries are removed from IndividualEntries; RelayEntries is not
        // touched here.
        foreach (var entry in e.Item.GetEntries())
            this.IndividualEntries.Remove(entry);
    }

    void SessionRemoved(object sender, EventArgs<Session> e)
    {
        if (!RemoveSubitems)
            return;

        // ToList takes a snapshot, so removing events does not change the sequence being
        // enumerated.
        foreach (var evt in this.Events.Where(evt => evt.Session.Id == e.Item.Id).ToList())
            this.Events.Remove(evt);
    }

    void EventRemoved(object sender, EventArgs<Event> e)
    {
        if (!RemoveSubitems)
            return;

        // Heats are removed from Heats; each removal raises HeatRemoved, which deregisters their entries.
        foreach (var heat in this.Heats.Where(h => h.Event.Id == e.Item.Id).ToList())
            this.Heats.Remove(heat);

        // After the heats, the event's entries are removed outright from the collection that
        // IsRelay selects.
        if (e.Item.IsRelay)
            this.RemoveRelayEvent(e.Item);
        else
            this.RemoveIndividualEvent(e.Item);
    }

    void HeatRemoved(object sender, EventArgs<Heat> e)
    {
        if (!RemoveSubitems)
            return;

        // The heat's event decides which entry collection is searched.
        if (e.Item.Event.IsRelay)
            this.RemoveRelayHeat(e.Item);
        else
            this.RemoveIndividualHeat(e.Item);
    }

    void RemoveRelayHeat(Heat heat)
    {
        // Entries are deregistered rather than removed, so they stay in RelayEntries. An entry
        // with no heat yields a null Id, which never equals the heat's Id.
        foreach (var entry in this.RelayEntries.Where(e => e.Heat?.Id == heat.Id).ToList())
            entry.Deregistrate();
    }

    void RemoveIndividualHeat(Heat heat)
    {
        foreach (var entry in this.IndividualEntries.Where(e => e.Heat?.Id == heat.Id).ToList())
            entry.Deregistrate();
    }

    void RemoveIndividualEvent(Event evt)
    {
        foreach (var entry in this.IndividualEntries.Where(e => e.Event.Id == evt.Id).ToList())
            this.IndividualEntries.Remove(entry);
    }

    void RemoveRelayEvent(Event evt)
    {
        foreach (var entry in this.RelayEntries.Where(e => e.Event.Id == evt.Id).ToList())
            this.RelayEntries.Remove(entry);
    }
}
