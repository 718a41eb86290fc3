/*
 * Observable collection of entries that subscribes to each member's EntryFinishedChangedEvent and
 * re-raises it as EntryFinishedChanged, typed to T. Subscriptions are added on single and range
 * adds and dropped on single and range removes, and a reset unsubscribes every item the list still
 * holds. When RaiseEvents is off the base raises no item events, so OnCollectionChanged wires
 * single adds and removes itself.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using DataModel.Comparers;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;

namespace DataModel;

public class EntryCollection<T> : ObservableIdentityCollection<T> where T : EntryBase
{
    public event System.EventHandler<EventArgs<T>> EntryFinishedChanged;

    public EntryCollection() : base()
    {
        this.ItemAdded += OnItemAdded;
        this.ItemRemoved += OnItemRemoved;
        this.RangeAdded += OnRangeAdded;
        this.RangeRemoved += OnRangeRemoved;
        // The reset passes the list itself, so every item it still holds loses its subscription;
        // unsubscribing an item that never subscribed has no effect.
        this.CollectionReset += (s, e) =>
            {
                this.OnRangeRemoved(s, new EventArgs<IEnumerable<T>>(e.Item));
            };
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        base.OnCollectionChanged(e);
        // With RaiseEvents on, ItemAdded and ItemRemoved already reach the handlers wired in the
        // constructor, so this branch runs only while muted and avoids subscribing twice.
        if (!this.RaiseEvents)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    e.NewItems.OfType<T>().ForEach(t =>
                    {
                        this.OnItemAdded(this, new EventArgs<T>(t));
                    });
                    break;
                case NotifyCollectionChangedAction.Remove:

                    e.OldItems.OfType<T>().ForEach(t =>
                    {
                        this.OnItemRemoved(this, new EventArgs<T>(t));
                    });

                    break;
            }
        }
    }

    private void OnItemAdded(object sender, EventArgs<T> e)
    {
        if (e.Item == null)
        {
            return;
        }
        e.Item.EntryFinishedChangedEvent += this.OnEntryFinished;
    }

    private void OnItemRemoved(object sender, EventArgs<T> e)
    {
        if (e.Item == null)
        {
            return;
        }
        e.Item.EntryFinishedChangedEvent -= this.OnEntryFinished;
    }

    private void OnRangeAdded(object sender, EventArgs<IEnumerable<T>> e)
    {
        if (e.Item == null)
        {
            return;
        }
        foreach (var entrybase in e.Item)
        {
            entrybase.EntryFinishedChangedEvent += this.OnEntryFinished;
        }
    }

    private void OnRangeRemoved(object sender, EventArgs<IEnumerable<T>> e)
    {
        if (e.Item == null)
        {
            return;
        }
        foreach (var entrybase in e.Item)
        {
            entrybase.EntryFinishedChangedEvent -= this.OnEntryFinished;
        }
    }

    private void OnEntryFinished(object sender, EventArgs<EntryBase> e)
    {
        // Forwards the original sender and wraps the entry, cast to T.
        this.EntryFinishedChanged?.Invoke(sender, new EventArgs<T>((T)e.Item));
    }
}
