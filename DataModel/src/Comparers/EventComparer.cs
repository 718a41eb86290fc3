/*
 * Orders events by their session's Order, then by the event's own Order; for example, session 1
 * event 5 comes before session 2 event 1.
 */
using System.Collections.Generic;

namespace DataModel.Comparers
{
    public class EventComparer : IComparer<Event>
    {
        public int Compare(Event x, Event y)
        {
            var val = x.Session.Order.CompareTo(y.Session.Order);
            if (val == 0)
            {
                return x.Order.CompareTo(y.Order);
            }

            return val;
        }
    }
}
