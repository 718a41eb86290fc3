/*
 * Holds a meet's events and numbers each one within its own session rather than across the whole
 * list. Moving up or down swaps an event with its nearest neighbour in the same session, skipping
 * events of other sessions. While ChangeOrders is true, each move renumbers the events through the
 * base OnCollectionChanged.
 */
using System.Collections.Generic;
using System.Linq;
using DataModel.Comparers;
using SwimMeetManager.Core;

namespace DataModel;

public class EventCollection : ObservableIdentityCollection<Event>
{
    protected override void SetOrders()
    {
        //grupuj závody dle session a nastav jim pořadí
        foreach (var session in this.Select(x => x.Session).Distinct())
        {
            var evtOrder = 1;
            // Sessions are matched by Id and events keep their list order, e.g. the list A1, B1,
            // A2 gets orders 1, 1, 2.
            foreach (var evt in this.Where(x => x.Session.Id == session.Id))
            {
                evt.Order = evtOrder++;
            }
        }
    }

    public override void MoveItemUp(Event item)
    {
        Event itemToMove = this.GetPrevEvent(item);
        if (itemToMove != null)
        {
            var itemIndex = this.IndexOf(item);
            var pos = this.IndexOf(itemToMove);
            // E.g. with the list A1, B1, A2 and A2 moved up, its neighbour is A1 at index 0, so
            // the list becomes A2, A1, B1.
            this.Move(itemIndex, pos);
        }
    }

    public override void MoveItemDown(Event item)
    {
        Event itemToMove = this.GetNextEvent(item);
        if (itemToMove != null)
        {
            var itemIndex = this.IndexOf(item);
            var pos = this.IndexOf(itemToMove);
            this.Move(itemIndex, pos);
        }
    }

    public IEnumerable<Event> GetEventsSorted()
    {
        return this.Items.OrderBy(x => x, new EventComparer());
    }

    private Event GetPrevEvent(Event evt)
    {
        var filtered = this.Where(x => x.Session.Id == evt.Session.Id).ToList();
        var actualIndex = filtered.IndexOf(evt);
        return actualIndex > 0
            ? filtered[actualIndex - 1]
            : null;
    }

    private Event GetNextEvent(Event evt)
    {
        var filtered = this.Where(x => x.Session.Id == evt.Session.Id).ToList();
        var actualIndex = filtered.IndexOf(evt);
        return actualIndex >= 0 && actualIndex < filtered.Count - 1
            ? filtered[actualIndex + 1]
            : null;
    }
}
