using System.Collections.Generic;

namespace PaperTrading
{
    /// <summary>
    /// Several changed items can be reported in a single notification.
    /// </summary>
    public delegate void TItemsChanged<T> (params T[] _items);

    public interface ICollection<T> : IEnumerable<T> where T : IEntity<T>
    {
        /// <summary>
        /// Get copy of all entities in collection
        /// </summary>
        T[] Items { get; }

        event TItemsChanged<T> Changed;

        /// <summary>
        /// Lookup uses the entity's string ID.
        /// </summary>
        T Get(string id);

        /// <summary>
        /// Removes only the entities that belong to the given account.
        /// </summary>
        void Clear(string AccountName);
    }
}
