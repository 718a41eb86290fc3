/*
 * List of entities with lookup by Id, which gives any item added with an Id of zero or less the
 * next Id after the highest seen.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataModel;

public class IdentityList<T> : List<T>, IIdentityCollection<T> where T : IdentityBase
{
    private long currentId = 0;

    public T TryFind(long id)
    {
        return this.FirstOrDefault(x => x.Id == id);
    }

    /// <summary>
    /// This Add hides List&lt;T&gt;.Add rather than overriding it, so only calls made through this
    /// type assign Ids.
    /// </summary>
    public virtual void Add(T item)
    {
        this.AddItem(item);
    }

    public void AddItem(T item)
    {
        if (this.Count == 0) currentId = 0;
        if (item.Id <= 0)
        {
            item.Id = this.currentId + 1;
        }
        if (item.Id > this.currentId)
        {
            this.currentId = item.Id;
        }
        base.Add(item);
    }

    public void RemoveItem(long id)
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
}
