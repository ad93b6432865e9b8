/*
 * Presents one trading-center filter as a bindable list of its possible values plus a current
 * selection, where a default value stands for "all". Source notifications insert, replace, remove
 * or clear list items one at a time, and each batch is framed by StartChanging and FinishChanging
 * like the data source. When a sort comparison is given, new or reordered items go to a position
 * found by binary search; otherwise they are appended. The current value is read from and written
 * to the source filter and announced with CurrentChanged.
 */
using System;
using System.Linq;
using System.Diagnostics;

namespace ZendeDor.TradeManager
{
    using ATCenterProxy.interop;
    using ComponentModel = System.ComponentModel;

    internal class ListFilterATCPWrap<T> : ComponentModel.BindingList<T>, IListFilter<T>, IBaseFilter<T>, IBaseFilterNotify, IDisposable
    {
        /// <summary>
        /// Supplies both the value list and the current selection.
        /// </summary>
        private readonly ITC_ListLikeFilter m_cur_src; 
        private readonly IEntityConvertor<T> m_converter;
        /// <summary>
        /// Null means items keep arrival order.
        /// </summary>
        readonly Comparison<T> m_sort_order;


        /// <summary>
        /// Stands for the "all" selection both when reading and when assigning CurrentValue.
        /// </summary>
        private readonly T m_default_val;

        public ListFilterATCPWrap(ITC_ListLikeFilter _cur_src, IEntityConvertor<T> _converter, Comparison<T> _sort_order, T _default_val)
        {
            m_cur_src = _cur_src;
            m_converter = _converter;
            m_sort_order = _sort_order;
            m_default_val = _default_val;
            m_cur_src.OnItemChanged += _source_OnItemChanged;
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            m_cur_src.OnItemChanged -= _source_OnItemChanged;
            m_converter.Dispose();
        }

        /// <summary>
        /// Without a sort comparison every insert lands at the end of the list.
        /// </summary>
        public ListFilterATCPWrap(ITC_ListLikeFilter _cur_src, IEntityConvertor<T> _converter, T _default_val)
            : this(_cur_src, _converter, null, _default_val)
        { 
        }

        /// <summary>
        /// A default selection returns the stored default value; otherwise the source's current
        /// item is converted anew on each read.
        /// </summary>
        private T CurrentValueInner
        {
            get
            {
                if (m_cur_src.CurrentIsDefault)
                {
                    return m_default_val;
                }
                return _create_obj(m_cur_src.Current);
            }
        }

        public virtual T CurrentValue
        {
            get { return CurrentValueInner; }
            set
            {
                T new_value = value;
                var old_value = CurrentValueInner;
                // Null or the default value always resets the filter and raises CurrentChanged,
                // even when it was already default.
                if (ReferenceEquals(null, new_value) || new_value.Equals(m_default_val))
                {
                    m_cur_src.SetCurrentAsDefault();
                    fire_change();
                    return;
                }

                // Equality here uses T.Equals against the converted current value; an equal value
                // causes no write and no event.
                if (new_value.Equals(old_value))
                {
                    return;
                }

                // The entity itself is handed to the source filter as its new current value.
                m_cur_src.Current = new_value;
                fire_change();
            }
        }

        private void fire_change()
        {
            if (!ReferenceEquals(null, CurrentChanged))
            {
                CurrentChanged(this, EventArgs.Empty);
            }
        }

        public bool CurrentIsAll { get { return m_cur_src.CurrentIsDefault; } }

        public event EventHandler CurrentChanged;

        /// <summary>
        /// A copy, so later list changes do not affect the returned array.
        /// </summary>
        public T[] Values { get { return Items.ToArray(); } }

        private int index_of_entity(T _entity)
        {
            // Matches by Equals; returns -1 when the entity is not listed.
            return Items.IndexOf(_entity);
        }

        #region Implement of BindingList events

        private void _remove_impl(T _obj)
        {
            // For an unlisted entity the index is -1 and RemoveItem throws; the handler traces
            // that and the rest of the batch is skipped.
            RemoveItem(index_of_entity(_obj));       
        }

        private bool need_change_position(T _old, T _new)
        {
            if (ReferenceEquals(null, m_sort_order))
            {
                return false;
            }
            // With a comparison, a nonzero result between the old and new version means the item's
            // sort position may be wrong.
            return 0 != m_sort_order(_old, _new);
        }

        private int place_for_insert(T _entity)
        {
            if (ReferenceEquals(null, m_sort_order))
            {
                // Count means appending after the last item.
                return Count;
            }
            return Algorithms.BinarySearch(Items, _entity, m_sort_order);
        }

        private void _change_impl(T _obj)
        {
            int obj_index = index_of_entity(_obj);
            // Example with a comparison on name: old "B" and new "D" compare nonzero, so the item
            // is removed and reinserted at its sorted place; equal keys replace it in place via
            // SetItem.
            if (need_change_position(Items[obj_index], _obj))
            {
                RemoveItem(obj_index);
                InsertItem(place_for_insert(_obj), _obj);
                return; 
            }
            SetItem(obj_index, _obj);
        }

        private void _add_impl(T _obj)
        {
            InsertItem(place_for_insert(_obj), _obj);
        }

        private T _create_obj(object _item)
        {
            return m_converter.ToEntity(_item);
        }

        /// <summary>
        /// Adds the converter's full list of entries; a converter without one (All is null) adds
        /// nothing, and the entries come with the filter's change events.
        /// </summary>
        public void Load()
        {
            var values = m_converter.All ?? new object[0];
            foreach(object obj in values)
            {
                // Each value goes through the same sorted insert as live additions; only
                // BindingList's own ListChanged events are raised, not StartChanging or
                // FinishChanging.
                _add_impl(_create_obj(obj));
            }
        }
        #endregion

        #region Implement of IDataSource

        public event EventHandler StartChanging;

        public event EventHandler FinishChanging;

        public event EventHandler ReloadStarted;

        public event EventHandler ReloadFinished;

        private void _source_OnItemChanged(ETM_ChangeTypeOfEvent kind_of_changes, object[] _items)
        {

            // An exception from a StartChanging handler skips the switch, fires FinishChanging and
            // then propagates.
            try
            {
                if (!ReferenceEquals(null, StartChanging)) 
                {
                    StartChanging(this, EventArgs.Empty);
                }

                try
                {
                    switch (kind_of_changes)
                    {
                        // ClearItems empties the list; the current selection on the source filter
                        // is not changed here.
                        case ETM_ChangeTypeOfEvent.cteListCleared: ClearItems(); break;
                        // Items are handled one by one, so an error midway leaves earlier items of
                        // the batch applied.
                        case ETM_ChangeTypeOfEvent.cteItemChangedAdded: foreach (object obj in _items) { _add_impl(_create_obj(obj)); } break;
                        case ETM_ChangeTypeOfEvent.cteItemChangedOver: foreach (object obj in _items) { _change_impl(_create_obj(obj)); } break;
                        case ETM_ChangeTypeOfEvent.cteItemChangedDeleted: foreach (object obj in _items) { _remove_impl(_create_obj(obj)); } break;
                        case ETM_ChangeTypeOfEvent.cteReloadFinished: if (!ReferenceEquals(null, ReloadFinished)) { ReloadFinished(this, EventArgs.Empty); } break;
                        case ETM_ChangeTypeOfEvent.cteReloadStarted: if (!ReferenceEquals(null, ReloadStarted)) { ReloadStarted(this, EventArgs.Empty); } break;
                    }
                }
                catch (Exception ex)
                {
                    Trace.TraceError(ex.ToString());
                }
            }
            finally
            {
                if (!ReferenceEquals(null, FinishChanging)) 
                {
                    FinishChanging(this, EventArgs.Empty);
                }
            }
        }
        #endregion

        private volatile bool disposed = false;

        public bool ResetEmptyFilter2Default
        {
            set
            {
                // Write-only; the value is only forwarded to the source filter.
                m_cur_src.ResetEmptyFilter2Default(value);
            }
        }
    }
}
