/*
 * Observable list that gives items Ids on insertion and, while ChangeOrders is true, renumbers
 * their Order from 1 in list order on every change. Ids come from a counter of the highest Id
 * seen, and lookup, removal and moves can also go by Id.
 */
using System.Collections.Specialized;
using System.Linq;

namespace DataModel;

public class ObservableIdentityCollection<T> : ObservableList<T>, IIdentityCollection<T> where T : IIdentity, IOrderedObject
{
    private long currentId = 0;
    public bool ChangeOrders { get; set; } = true;

    protected override void AddSilent(T item)
    {
        this.InitItemId(item);
        base.AddSilent(item);
    }

    protected override void InsertItem(int index, T item)
    {
        this.InitItemId(item);
        base.InsertItem(index, item);
    }

    public void AddIf(T item, bool condition)
    {
        if (condition)
        {
            // base.Add goes through InsertItem, so the item still gets an Id.
            base.Add(item);
        }
    }

    public T TryFind(long id)
    {
        return this.FirstOrDefault(x => x.Id == id);
    }

    public virtual void RemoveItem(long id)
    {
        T foundItem = this.TryFind(id);
        if (foundItem != null)
        {
            this.Remove(foundItem);
        }
    }

    public bool ContainsKey(long id)
    {
        return this.TryFind(id) != null;
    }

    public virtual void MoveItemUp(long id)
    {
        var itemToBeUp = this.TryFind(id);
        this.MoveItemUp(itemToBeUp);
    }

    public virtual void MoveItemDown(long id)
    {
        var itemToBeDown = this.TryFind(id);
        this.MoveItemDown(itemToBeDown);
    }

    protected virtual void SetOrders()
    {
        var order = 1;
        foreach (var item in this)
        {
            item.Order = order++;
        }
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        if (this.ChangeOrders)
        {
            // Orders are updated before listeners are notified, so handlers already see the new
            // numbering.
            this.SetOrders();
        }
        base.OnCollectionChanged(e);
    }

    private void InitItemId(T item)
    {
        // E.g. in an empty list an item with Id 0 gets 1; an item with Id 5 then keeps 5, and the
        // next Id 0 gets 6. Emptying the list restarts numbering at 1.
        if (this.Count == 0) currentId = 0;
        if (item.Id <= 0)
        {
            item.Id = this.currentId + 1;
        }
        if (item.Id > this.currentId)
        {
            this.currentId = item.Id;
        }
    }
}
