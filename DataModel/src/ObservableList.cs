/*
 * ObservableCollection that adds per-item and range events on top of CollectionChanged and can
 * mute all notification through RaiseEvents. Every change passes through OnCollectionChanged,
 * which, when enabled, raises the standard event and then maps the action to ItemAdded,
 * ItemRemoved, ItemReplaced, ItemMoved or CollectionReset. Range operations write to the backing
 * Items directly, then raise a Reset and a RangeAdded or RangeRemoved carrying the affected items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;

namespace DataModel;

public class ObservableList<T> : ObservableCollection<T>
{
    public event EventHandler<EventArgs<T>> ItemAdded;
    public event EventHandler<EventArgs<T>> ItemRemoved;
    public event EventHandler<EventArgs<T>> ItemReplaced;
    public event EventHandler<EventArgs<T>> ItemMoved;
    public event EventHandler<EventArgs<ObservableList<T>>> CollectionReset;
    public event EventHandler<EventArgs<IEnumerable<T>>> RangeAdded;
    public event EventHandler<EventArgs<IEnumerable<T>>> RangeRemoved;

    public virtual bool RaiseEvents { get; set; } = true;

    /// <summary>
    /// Writes straight to the backing list, so no CollectionChanged or item event is raised.
    /// </summary>
    protected virtual void AddSilent(T item)
    {
        this.Items.Add(item);
    }

    public virtual void MoveItemUp(T item)
    {
        var itemIndex = this.IndexOf(item);
        // An item that is not found gives -1, and the first item cannot move up; both leave the
        // list unchanged.
        if (itemIndex > 0)
        {
            this.Move(itemIndex, itemIndex - 1);
        }
    }

    public virtual void MoveItemDown(T item)
    {
        var itemIndex = this.IndexOf(item);
        if (itemIndex >= 0 && itemIndex < this.Count - 1)
        {
            this.Move(itemIndex, itemIndex + 1);
        }
    }

    public void RemoveWhere(Func<T, bool> predicate)
    {
        // Materialized first so that removing from Items does not disturb the enumeration.
        var removeItems = this.Items.Where(x => predicate(x)).ToList();
        foreach (var item in removeItems)
        {
            this.Items.Remove(item);
            // Each removal is reported without an index, then a Reset follows, so listeners get an
            // ItemRemoved per item, a CollectionReset and finally RangeRemoved.
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                NotifyCollectionChangedAction.Remove, item));
        }
        this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        this.RangeRemoved?.Invoke(this, new EventArgs<IEnumerable<T>>(removeItems));
    }

    public virtual void AddRange(IEnumerable<T> items)
    {
        // An empty input returns without any event; otherwise items is enumerated again below and
        // handed unchanged to RangeAdded.
        if (!items.Any())
        {
            return;
        }

        foreach (var item in items)
        {
            this.AddSilent(item);
        }

        this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        this.RangeAdded?.Invoke(this, new EventArgs<IEnumerable<T>>(items));
    }

    protected override void ClearItems()
    {
        // The snapshot is taken before clearing so RangeRemoved can still report the removed items
        // after the base raises Reset.
        var toRemove = this.Items.ToList();
        base.ClearItems();
        this.RangeRemoved?.Invoke(this, new EventArgs<IEnumerable<T>>(toRemove));
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        // While RaiseEvents is false, neither CollectionChanged nor any of the item events fire.
        if (this.RaiseEvents)
        {
            base.OnCollectionChanged(e);
            this.CheckEvents(e);
        }
    }

    private void CheckEvents(NotifyCollectionChangedEventArgs e)
    {
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
                e.NewItems.OfType<T>().ForEach(t =>
                {
                    this.ItemAdded?.Invoke(this, new EventArgs<T>(t));
                });
                break;
            case NotifyCollectionChangedAction.Remove:

                e.OldItems.OfType<T>().ForEach(t =>
                {
                    this.ItemRemoved?.Invoke(this, new EventArgs<T>(t));
                });

                break;
            case NotifyCollectionChangedAction.Replace:

                e.OldItems.OfType<T>().ForEach(t =>
                {
                    this.ItemReplaced?.Invoke(this, new EventArgs<T>(t));
                });

                break;
            case NotifyCollectionChangedAction.Move:
                e.OldItems.OfType<T>().ForEach(t =>
                {
                    this.ItemMoved?.Invoke(this, new EventArgs<T>(t));
                });
                break;
            case NotifyCollectionChangedAction.Reset:
                this.CollectionReset?.Invoke(this, new EventArgs<ObservableList<T>>(this));

                break;
            // All five actions are handled above, so this is reached only for a value outside the
            // enumeration.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
