/*
 * Mirrors an IDataSource<T> into a BindingList<T> for Windows Forms binding. The constructor
 * subscribes to the source's Added, Changed, Deleted and DeletedAll events, and Load copies the
 * source's current items in. From then on the list follows the source until Dispose unsubscribes.
 * With a sort comparison, items go in at the position a binary search finds and are moved when a
 * change alters their order; without one, they are appended and updated in place. Items are
 * matched to incoming entities by the source's ID comparison, not by reference. The reload and
 * bulk-change events pass straight through to the source.
 */
using System;
using System.ComponentModel;


namespace ZendeDor.TradeManager.Binding
{
    /// <remarks>
    /// Не IBaseDataSource, потому что стыковка...
    /// Возможно. В дальнейшем - evil
    /// </remarks>
    internal sealed class DataSourceBindingATCPWrap<T>:
        BindingList<T>, IDisposable where T : IDentifiable
    {
        private readonly IDataSource<T> m_source;
        private readonly Comparison<T> m_sort_order;
        /// <summary>
        /// Set by the first Dispose call so that later calls return without unsubscribing twice.
        /// </summary>
        private volatile bool disposed;

        public DataSourceBindingATCPWrap(IDataSource<T> _source, Comparison<T> _sort_order)
        {
            m_source = _source;
            m_sort_order = _sort_order;

            // !! entities can update itself, that should be OK
            m_source.Added   += _add_impl;
            m_source.Changed += _change_impl;
            m_source.Deleted += _remove_impl;

            m_source.DeletedAll += _deleted_all;
        }

        /// <summary>
        /// Goes through the same insertion path as the Added event, so a sort order is kept for the
        /// initial items too.
        /// </summary>
        public void Load()
        {
            _add_impl(m_source.Items);
        }

        private void _deleted_all(object sender, EventArgs e)
        {
            ClearItems();
        }
        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;

            m_source.Added   -= _add_impl;
            m_source.Changed -= _change_impl;
            m_source.Deleted -= _remove_impl;

            m_source.DeletedAll -= _deleted_all;
        }

        /// <summary>
        /// With no comparison the entity is appended at Count; otherwise the index comes from
        /// ZendeDor.Algorithms.BinarySearch over the current Items.
        /// </summary>
        private int place_for_insert(T _entity)
        {
            if (null == m_sort_order)
                return Count;

            int place = ZendeDor.Algorithms.BinarySearch(Items, _entity, m_sort_order);
            return place;
        }
        /// <summary>
        /// Linear scan using the source's CompareToByID; returns the first index whose item has the
        /// same ID, or -1 when none does.
        /// </summary>
        private int index_of_entity(T _entity)
        {
            for (int x = 0; x < Items.Count; ++x)
                if (0 == m_source.CompareToByID(Items[x], _entity))
                    return x;
            return -1;
        }
        /// <summary>
        /// Example: with a comparison on price, an old copy at 10 and a new one at 12 give a
        /// nonzero result, so the item is moved; equal keys keep it in place.
        /// </summary>
        private bool need_change_position(T _old, T _new)
        {
            if (null == m_sort_order)
                return false;

            return 0 != m_sort_order(_old, _new);
        }

        /// <summary>
        /// Entities whose ID is not in the list are skipped without error.
        /// </summary>
        private void _remove_impl(params T[] entities)
        {
            foreach(T entity in entities)
            {
                int place = index_of_entity(entity);
                if (0 <= place)
                    RemoveItem(place);
            }
        }
        /// <summary>
        /// Changes for entities not already in the list are ignored rather than added.
        /// </summary>
        private void _change_impl(params T[] entities)
        {
            foreach(T entity in entities)
            {
                int place = index_of_entity(entity);
                if (0 > place)
                    continue;
                if (need_change_position(Items[place], entity))
                {
                    // The old copy is removed before the insert position is searched, so the
                    // search never compares against the stale entry.
                    RemoveItem(place);
                    InsertItem(place_for_insert(entity), entity);
                }
                else
                    SetItem(place, entity);
            }
        }
        private void _add_impl(params T[] entities)
        {
            foreach(T entity in entities)
                InsertItem(place_for_insert(entity), entity);
        }

        /// <summary>
        /// The accessors forward to the source's event, so a handler added here is registered on
        /// the source itself and receives the source as sender.
        /// </summary>
        public event EventHandler ReloadStart
        {
            add     {        m_source.ReloadStarted  += value; }
            remove  {        m_source.ReloadStarted  -= value; }
        }
        public event EventHandler ReloadComplete
        {
            add     { m_source.ReloadFinished += value; }
            remove  { m_source.ReloadFinished -= value; }
        }

        public event EventHandler StartDataChanging
        {
            add     {        m_source.StartChanging  += value; }
            remove  {        m_source.StartChanging  -= value; }
        }
        public event EventHandler FinishDataChanging
        {
            add     { m_source.FinishChanging += value; }
            remove  { m_source.FinishChanging -= value; }
        }
    }
}
