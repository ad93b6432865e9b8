using System.Collections;
using System.Collections.Generic;

namespace ZendeDor
{
    /// <summary>
    /// A list of items that tells its readers which of them changed. It is here, not beside the
    /// other ZendeDor types, because its event is the portfolio interface's TItemsChanged.
    /// </summary>
    public class Collection<T> : ICollection<T>
    {
        readonly List<T> m_items = new List<T>();

        public event PMAdapterInterface.portfolio.TItemsChanged<T> Changed;

        public int Count { get { return m_items.Count; } }
        public T this[int index] { get { return m_items[index]; } }
        public bool IsReadOnly { get { return false; } }
        public void Add(T item) { m_items.Add(item); }
        public void Clear() { m_items.Clear(); }
        public bool Contains(T item) { return m_items.Contains(item); }
        public void CopyTo(T[] array, int index) { m_items.CopyTo(array, index); }
        public bool Remove(T item) { return m_items.Remove(item); }
        public IEnumerator<T> GetEnumerator() { return m_items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>Tells that the items changed, each at the index beside it; nothing when none did.</summary>
        public void Update(T[] items, int[] indexes)
        {
            if (items.Length > 0 && Changed != null)
                Changed(items, indexes);
        }
    }
}
