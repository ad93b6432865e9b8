/*
 * Keeps a dictionary of TradingProfile wrappers keyed by profile ID, built from a COM profile
 * collection. Load disposes any existing wrappers and rebuilds the set from the collection's
 * Profiles array. The change handler adds a wrapper for each added profile, ignores updates and
 * disposes and drops deleted ones. Profiles returns a snapshot array of the current wrappers.
 */
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

using ATCenterProxy.interop;


namespace ZendeDor.TradeManager
{
    [ExcludeFromCodeCoverage()]
    internal sealed partial class TradingProfileS : IDisposable
    {
        private readonly CProfileS m_src;
        private readonly Dictionary<string, TradingProfile> m_items;


        private volatile bool disposed;


        /// <summary>
        /// For an add, an entry already under the same ID is replaced by a new wrapper.
        /// </summary>
        private void _src_OnItemChanged(ETM_ChangeTypeOfEvent  kind_of_changes, object[] _items)
        {
            switch(kind_of_changes)
            {
                case ETM_ChangeTypeOfEvent.ctoeAdd:
                    foreach(object entity in _items)
                    {
                        CProfile prof = (CProfile)entity;
                        m_items[prof.ID] = new TradingProfile(prof);
                    }
                    break;

                case ETM_ChangeTypeOfEvent.ctoeUpdate: break;
                case ETM_ChangeTypeOfEvent.ctoeDelete:
                {
                    foreach(object entity in _items)
                    {
                        string id = ((CProfile)entity).ID;
                        
                        TradingProfile item;
                        // Deletes for IDs not held are skipped.
                        if (!m_items.TryGetValue(id, out item))
                            continue;

                        m_items.Remove(id);
                        // Removed from the dictionary before disposal, so Profiles never returns
                        // the disposed wrapper afterwards.
                        item.Dispose();
                    }
                }
                break;

                default: break;
            }
        }
        public void Load()
        {
            // Disposing first makes repeated Load calls start from an empty set.
            _clear_items(); // если когда то ранее подгружали
            foreach(object entity in (object[])m_src.Profiles)
            {
                CProfile prof = (CProfile)entity;
                m_items[prof.ID] = new TradingProfile(prof);
            }
        }
        private void _clear_items()
        {
            foreach(TradingProfile prof in m_items.Values)
                prof.Dispose();
            m_items.Clear();
        }
        public ITradingProfile[] Profiles
        {
            // A new array on each read; later changes to the dictionary do not affect arrays
            // already returned.
            get { return m_items.Values.ToArray(); }
        }
    }
}
