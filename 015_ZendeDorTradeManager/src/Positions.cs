/*
 * Keeps a live, filterable collection of open positions from the trading center. The base data
 * source caches positions and raises change events, while the position list's broker, account and
 * symbol filters are wrapped and registered with a FiltersManager that uses this object to apply
 * them. Apply and UseMapping go through the list's filter interface. Cache keys are the broker id
 * when mapping is off and the entity's ID otherwise.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace ZendeDor.TradeManager
{
    using ATCenterProxy.interop;

    internal sealed class Positions : DataSource<Position>, IPositions, IDataSource<Position>, IDisposable, IFilterApplier
    {
        private readonly ITC_OpenPositionList m_src;   
        public Positions(ITradingCenter _tc)
            : base(_tc.TradeInfo.OpenPositions, new Convertor(_tc.TradeInfo.OpenPositions))
        {
            m_src = _tc.TradeInfo.OpenPositions;
            // The position list also exposes the filter interface; any other implementation throws
            // InvalidCastException here.
            var pos_filt = (ITC_PositionListFilter)m_src;
            // The broker filter is published as ProfileFltr.
            m_profile_filter = new ListFilterATCPWrapString(pos_filt.BrokerFilter);
            m_accounts_filter = new ListFilterATCPWrapString(pos_filt.AccountFilter);
            m_symbols_filter = new ListFilterATCPWrapString(pos_filt.SymbolFilter);

            // The manager gets this object, whose IFilterApplier.Apply forwards to the position
            // list.
            m_filters_manager = new FiltersManager(this);
            m_filters_manager.Add(m_profile_filter);
            m_filters_manager.Add(m_accounts_filter);
            m_filters_manager.Add(m_symbols_filter);
        }

        public IListFilter<string> AccountFltr { get { return m_accounts_filter; } }
        public IListFilter<string> SymbolFltr { get { return m_symbols_filter; } }

        readonly ListFilterATCPWrapString m_profile_filter;
        readonly ListFilterATCPWrapString m_accounts_filter;
        readonly ListFilterATCPWrapString m_symbols_filter;

        /// <summary>
        /// True by default, so positions are keyed by the base ID until UseMapping is set to false.
        /// </summary>
        bool m_use_mapping = true;

        public bool UseMapping
        {
            // Sets the list's flag and the local key choice together; positions already cached
            // keep their old key.
            set {
                ((ITC_PositionListFilter)m_src).UseMapping= m_use_mapping = value;
            }
        }

        void IFilterApplier.Apply(bool sync)
        {
            var pos_filt = (ITC_PositionListFilter)m_src;
            if (sync)
            {
                pos_filt.ApplySync();
            }
            else
            {
                pos_filt.Apply();
            }
        }

        public IListFilter<string> ProfileFltr { get { return m_profile_filter; } }
        readonly FiltersManager m_filters_manager;
        public FiltersManager FiltersManager { get { return m_filters_manager; } }

        /// <summary>
        /// The disposed flag is set by base.Dispose, so a second call returns early. Filters and
        /// the manager go first, then the base and converter, and the list wrapper last.
        /// </summary>
        public override void Dispose()
        {
            if (disposed)
            {
                return;
            }
            m_profile_filter.Dispose();
            m_accounts_filter.Dispose();
            m_symbols_filter.Dispose();
            m_filters_manager.Dispose();
            
            base.Dispose();
            if (Marshal.IsComObject(m_src)) Marshal.ReleaseComObject(m_src);
        }

        /// <summary>
        /// With mapping off the key is BrokerID; otherwise the inherited ID.
        /// </summary>
        protected override string get_id(Position _obj)
        {
            if (!m_use_mapping)
            {
                return _obj.BrokerID;
            }
            return base.get_id(_obj);
        }

        private sealed class Convertor : IEntityConvertor<Position>, IDisposable
        {
            volatile bool disposed = false;
            private readonly ITC_OpenPositionList m_src;
            public Convertor(ITC_OpenPositionList _src)
            {
                m_src = _src;
            }

            public Position ToEntity(object _item)
            {
                return new Position((ITC_PositionItem)_item);
            }

            public object[] All
            {
                get
                {
                    // A fresh copy by index of the list as it is when read.
                    var result = new List<object>();
                    for (int i = 0, end = m_src.Count; i < end; ++i)
                    {
                        result.Add(m_src[i]);
                    }
                    return result.ToArray();
                }
            }

            public void Dispose()
            {
                if (disposed)
                {
                    return;
                }
                disposed = true;

                if (Marshal.IsComObject(m_src)) Marshal.ReleaseComObject(m_src);
            }
        }
    }
}
