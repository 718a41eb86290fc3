namespace DataModel
{
    /// <summary>
    /// Identity interface.
    /// </summary>
    public interface IIdentity
    {
        long Id { get; set; }
    }

    /// <summary>
    /// Lookups are by Id, so item ids must be unique within a collection.
    /// </summary>
    interface IIdentityCollection<T> where T : IIdentity
    {
        T TryFind(long id);
        void RemoveItem(long id);
        bool ContainsKey(long id);
    }

    /// <summary>
    /// Sorting uses ascending Order, so 1 comes before 2.
    /// </summary>
    public interface IOrderedObject
    {
        /// <summary>
        /// Gets or set the order of this object, idea (seeding, results, printing).
        /// The lower the number, the higher the order.
        /// </summary>
        int Order { get; set; }
    }
}
