/*
 * Stores accounts, orders and positions by ID, all guarded by a lock that the broker passes in.
 * Each method takes that lock, and Items returns a copy, so callers can iterate while the store
 * changes. Set adds or replaces items without notifying anyone. Raise is a separate step that
 * sends the given items to Changed, which lets callers notify after leaving the lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PaperTrading.Engine
{
    /// <summary>
    /// Entities by ID; Changed reports each change, RequestUpdates reports all of them.
    /// </summary>
    class EntityCollection<T> : ICollection<T>, IQueryProcessor where T : IEntity<T>
    {
        protected readonly object m_lock;
        protected readonly Dictionary<string, T> m_items = new Dictionary<string, T>();

        public EntityCollection(object _lock)
        {
            m_lock = _lock;
        }

        public event TItemsChanged<T> Changed;

        /// <summary>
        /// Enumeration also goes over this copy.
        /// </summary>
        public T[] Items { get { lock (m_lock) return m_items.Values.ToArray(); } }

        public T Get(string id)
        {
            lock (m_lock)
            {
                T item;
                m_items.TryGetValue(id, out item);
                return item;
            }
        }

        /// <summary>
        /// Removes every item whose AccountOf value equals the name.
        /// </summary>
        public virtual void Clear(string AccountName)
        {
            lock (m_lock)
            {
                foreach (var item in m_items.Values.Where(i => AccountOf(i) == AccountName).ToList())
                    m_items.Remove(item.ID);
            }
        }

        public void RemoveAll()
        {
            lock (m_lock) m_items.Clear();
        }

        public void RequestUpdates()
        {
            Raise(Items);
        }

        public void Set(params T[] items)
        {
            lock (m_lock)
            {
                // A duplicate ID replaces the earlier item, so the last one wins.
                foreach (var item in items)
                    m_items[item.ID] = item;
            }
        }

        public void Raise(params T[] items)
        {
            var changed = Changed;
            // An empty array raises nothing.
            if (changed != null && items.Length > 0)
                changed(items);
        }

        protected virtual string AccountOf(T item)
        {
            // By default an item's account key is its own ID, which is the rule Accounts uses.
            return item.ID;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)Items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    class Accounts : EntityCollection<Account>, IAccounts
    {
        public Accounts(object _lock) : base(_lock) { }
    }

    class Orders : EntityCollection<Order>, IOrders
    {
        public Orders(object _lock) : base(_lock) { }

        protected override string AccountOf(Order item)
        {
            return item.AccountName;
        }
    }

    class Positions : EntityCollection<Position>, IPositions
    {
        public Positions(object _lock) : base(_lock) { }

        public event TOnTrade OnTrade;

        public void Trade(double profit, string account)
        {
            var on_trade = OnTrade;
            if (on_trade != null)
                on_trade(profit, account);
        }

        protected override string AccountOf(Position item)
        {
            return item.AccountName;
        }
    }

    /// <summary>
    /// What the broker keeps per data ID, written to one file as a whole.
    /// </summary>
    [Serializable]
    class Storage : IPersistentData
    {
        /// <summary>
        /// These arrays may be null when read back; Broker.Load replaces null with empty arrays.
        /// </summary>
        public Account[] Accounts { get; set; }
        public Position[] Positions { get; set; }
        public Order[] Orders { get; set; }
        public ExecutionSettings Settings { get; set; }
    }
}
