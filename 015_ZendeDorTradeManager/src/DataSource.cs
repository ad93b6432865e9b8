/*
 * Mirrors a change-notifying list from the trading center in a dictionary of entities keyed by id,
 * and reports each change as typed events. Every notification from the source is wrapped in
 * StartChanging before and FinishChanging after, and FinishChanging still fires when handling
 * throws. Errors raised while the cache is updated or while item events run are traced and
 * dropped, so the source never sees them. Load feeds the converter's full snapshot through the
 * same add-or-change path. Subclasses override get_id to choose which id is the dictionary key.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using Contracts = System.Diagnostics.Contracts;
using ATCenterProxy.interop;

namespace ZendeDor.TradeManager
{
    internal class DataSource<T> : IDataSource<T>, IDisposable where T : IDentifiable
    {
        public event EventHandler StartChanging;

        public event EventHandler FinishChanging;

        public event EventHandler ReloadStarted;

        public event EventHandler ReloadFinished;

        public event EventHandler DeletedAll;

        public event TItemsChanged<T> Added;

        public event TItemsChanged<T> Changed;

        public event TItemsChanged<T> Deleted;  

        public T[] Items
        {
            get
            {
                return m_items.Values.ToArray();     
            }
        }

        /// <summary>
        /// One entry per key from get_id; a later item with the same key replaces the stored one.
        /// </summary>
        private readonly Dictionary<string, T> m_items;
        private readonly ITC_ItemsChanged_Event m_source;
        private readonly IEntityConvertor<T> m_creator;

        public DataSource(ITC_ItemsChanged_Event _source, IEntityConvertor<T> _creator)
        {
            m_items = new Dictionary<string, T>();
            m_source = _source;
            m_creator = _creator;
            // The source's delegate keeps this instance reachable until Dispose removes the
            // handler.
            m_source.OnItemChanged += _source_OnItemChanged;
        }

        /// <summary>
        /// Later calls do nothing; the converter is disposed here, so a subclass must not touch it
        /// afterwards.
        /// </summary>
        public virtual void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            m_source.OnItemChanged -= _source_OnItemChanged;
            m_creator.Dispose();
        }

        /// <summary>
        /// Because StartChanging is raised outside the inner try, an exception from one of its
        /// handlers skips the switch, still fires FinishChanging, and then propagates to the
        /// source.
        /// </summary>
        private void _source_OnItemChanged(ETM_ChangeTypeOfEvent kind_of_changes, object[] _items)
        {

            try
            {
                _fire_start_change();
                try
                {
                    switch (kind_of_changes)
                    {
                        case ETM_ChangeTypeOfEvent.cteListCleared:
                            // DeletedAll carries no items, so listeners must drop their own
                            // copies.
                            m_items.Clear();
                            if (!ReferenceEquals(null, DeletedAll))
                            {
                                DeletedAll(this, EventArgs.Empty);   
                            }
                            break;
                        // Added and overwritten notifications share one path; whether an item
                        // counts as added or changed depends only on whether its key is already
                        // cached.
                        case ETM_ChangeTypeOfEvent.cteItemChangedAdded: case ETM_ChangeTypeOfEvent.cteItemChangedOver:
                            _add_change_impl(_items);
                            break;
                        case ETM_ChangeTypeOfEvent.cteItemChangedDeleted: 
                            _remove_impl(_items);
                            break;
                        // Reload events are only relayed; the cache is not touched.
                        case ETM_ChangeTypeOfEvent.cteReloadFinished:
                            if (!ReferenceEquals(null, ReloadFinished)) 
                            {
                                ReloadFinished(this, EventArgs.Empty);
                            }
                            break;
                        case ETM_ChangeTypeOfEvent.cteReloadStarted:
                            if (!ReferenceEquals(null, ReloadStarted)) 
                            {
                                ReloadStarted(this, EventArgs.Empty);
                            }
                            break;
                    }
                }
                catch (Exception e)
                {
                    Trace.TraceError(e.ToString());
                }
            }
            finally
            {
                _fire_finish_change();
            }
        }

        private void _fire_finish_change()
        {
            if (!ReferenceEquals(null, FinishChanging))
            {
                FinishChanging(this, EventArgs.Empty);
            }
        }

        private void _fire_start_change()
        {
            if (!ReferenceEquals(null, StartChanging))
            {
                StartChanging(this, EventArgs.Empty);
            }
        }

        protected volatile bool disposed;

        private void _fire_event(TItemsChanged<T> _event, T[] _items)
        {
            if (!ReferenceEquals(null, _event))
            {
                _event(_items);    
            }
        }

        private void _remove_impl(object[] _items)
        {
            // The removed entities are the freshly converted items, not the cached instances.
            T[] deleted_items = new T[_items.Length];
            for (int i = 0; i < _items.Length; ++i)
            {
                T value_to_delete;
                value_to_delete = deleted_items[i] = _create_obj(_items[i]);
                // A key that is not cached is ignored by Remove, yet the item is still reported as
                // deleted.
                m_items.Remove(get_id(value_to_delete));
            }
            // Deleted fires even for an empty batch, unlike Added and Changed.
            _fire_event(Deleted, deleted_items);
        }

        protected virtual string get_id(T _obj)
        {
            return _obj.ID;
        }

        /// <summary>
        /// Culture-aware comparison using the invariant culture; returns negative, zero or positive
        /// like String.Compare.
        /// </summary>
        public int CompareToByID(T _left, T _right)
        {
            return String.Compare(
                get_id(_left),
                get_id(_right),
                StringComparison.InvariantCulture
            );
        }

        /// <summary>
        /// Example: cache holds key A, batch has A and B; A goes to changed, B to added, both are
        /// stored, then Added [B] fires before Changed [A]. If one batch holds a new key twice, the
        /// first copy counts as added and the second as changed.
        /// </summary>
        private void _add_change_impl(object[] _items)
        {
            List<T> added = new List<T>(_items.Length);
            List<T> changed = new List<T>(_items.Length);
            
            foreach (T item in _items.Select(item => _create_obj(item)))
            {
                if (m_items.ContainsKey(get_id(item)))
                {
                    changed.Add(item);
                }
                else
                {
                    added.Add(item);
                }
                m_items[get_id(item)] = item;
            }


            if (0 < added.Count) 
            {
                _fire_event(Added, added.ToArray());
            }
            if (0 < changed.Count) 
            {
                _fire_event(Changed, changed.ToArray());
            }
            
        }

        private T _create_obj(object _item)
        {
            return m_creator.ToEntity(_item);
        }

        public void Load()
        {
            // Load raises no StartChanging or FinishChanging; keys already cached are reported as
            // Changed.
            _add_change_impl(m_creator.All);
        }
    }
}
