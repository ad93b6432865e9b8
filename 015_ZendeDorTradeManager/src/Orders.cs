/*
 * Keeps a live, filterable collection of strategy orders from the trading center. The base data
 * source caches orders and raises change events, while six filter wrappers over the order
 * collection's profile, account, symbol, state, time and strategy-id filters are registered with
 * one FiltersManager. The manager is given this object as its filter applier, and Apply forwards
 * to the collection either synchronously or asynchronously. UseMapping switches both the
 * collection and the cache key between the mapped id and the broker id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZendeDor;

namespace ZendeDor.TradeManager
{
    using ATCenterProxy.interop;
    using ClassAlias = ATCenterProxy.interop.COrdersCollClass;

    internal sealed class Orders : DataSource<Order>, IOrders, IDataSource<Order>, IDisposable, IFilterApplier
    {
        /// <summary>
        /// The same StrategyOrders list feeds the base event subscription and the converter.
        /// </summary>
        public Orders(ITradingCenter _proxy) : base(_proxy.TradeInfo.StrategyOrders, new Convertor(_proxy.TradeInfo.StrategyOrders))
        {
            // Cast to the concrete collection class to reach its filters and Apply methods; any
            // other implementation throws InvalidCastException here.
            m_order_src = (COrdersCollClass)_proxy.TradeInfo.StrategyOrders;
            // The manager gets this object, whose IFilterApplier.Apply forwards to the order
            // collection.
            m_filter_manager = new FiltersManager(this);
            m_filter_manager.Add(m_profile_filter = new ListFilterATCPWrapString(m_order_src.ProfileFilter));
            m_filter_manager.Add(m_accounts_filter = new ListFilterATCPWrapString(m_order_src.AccountFilter));
            m_filter_manager.Add(m_symbols_filter = new ListFilterATCPWrapString(m_order_src.SymbolFilter));
            m_filter_manager.Add(m_states_filter = new ListFilterATCPWrapOrderStates(m_order_src.OrdersStateFilter));
            m_filter_manager.Add(m_date_time_fltr = new DateTimeFilterATCPWrap(m_order_src.TimeFilter));
            m_filter_manager.Add(m_strategy_id_filter = new ListFilterATCPWrapInt(m_order_src.StrategyIDFilter));
        }

        /// <summary>
        /// The disposed flag is set by base.Dispose, so a second call returns early. Filters and
        /// the manager go first, then the base unsubscribes and disposes the converter, and the
        /// collection wrapper is released last.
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
            m_states_filter.Dispose();
            m_date_time_fltr.Dispose();
            m_strategy_id_filter.Dispose();
            m_filter_manager.Dispose();

            base.Dispose();

            // ReleaseComObject lowers the wrapper's reference count by one.
            if (Marshal.IsComObject(m_order_src)) Marshal.ReleaseComObject(m_order_src);
        }

        void IFilterApplier.Apply(bool sync)
        {
            if (sync)
            {
                // sync true selects ApplySync, false the plain Apply.
                m_order_src.ApplySync();
            }
            else
            {
                m_order_src.Apply();
            } 
        }

        public IListFilter<string> ProfileFltr { get { return m_profile_filter; } }
        public IListFilter<string> AccountFltr { get { return m_accounts_filter; } }
        public IListFilter<string> SymbolFltr { get { return m_symbols_filter; } }
        public IListFilter<ETM_FilterOrdersStates> StatesFilter { get { return m_states_filter; } }
        public IDateTimeFilter IntervalFltr { get { return m_date_time_fltr; } }
        public IListFilter<int> StrategyIDFltr { get { return m_strategy_id_filter; } }

        readonly ListFilterATCPWrapString m_profile_filter;
        readonly ListFilterATCPWrapString m_accounts_filter;
        readonly ListFilterATCPWrapString m_symbols_filter;
        readonly ListFilterATCPWrap<ETM_FilterOrdersStates>  m_states_filter;
        readonly DateTimeFilterATCPWrap m_date_time_fltr;
        readonly ListFilterATCPWrapInt m_strategy_id_filter;
        readonly FiltersManager m_filter_manager;
        public FiltersManager FiltersManager { get { return m_filter_manager; } }

        readonly COrdersCollClass m_order_src;

        /// <summary>
        /// True by default, so orders are keyed by MCBasedID until UseMapping is set to false.
        /// </summary>
        bool m_use_mapping = true;

        public bool UseMapping 
        {
            set
            {
                // Sets the collection and the local key choice together; orders already cached
                // stay under the key they were stored with.
                m_order_src.UseMapping = m_use_mapping = value;
            }
        }

        public void SuspendFilterApply()
        {
            // Both calls are forwarded unchanged to the filter manager.
            FiltersManager.SuspendApplyFilter();
        }

        public void ResumeFilterApply()
        {
            FiltersManager.ResumeApplyFilter();     
        }

        protected override string get_id(Order _obj)
        {
            // The key follows UseMapping: BrokerBasedID when mapping is off, MCBasedID otherwise.
            if (!m_use_mapping)
            {
                return _obj.BrokerBasedID;
            }
            return _obj.MCBasedID;
        }

        private sealed class Convertor : IEntityConvertor<Order>, IDisposable
        {
            volatile bool disposed = false;
            private readonly ITC_OrderList m_src;
            public Convertor(ITC_OrderList _src)
            {
                m_src = _src;
            }

            public Order ToEntity(object _item)
            {
                return new Order((ITC_OrderItem)_item);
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

                // Releases one reference of the order list wrapper; this happens before Orders
                // releases its own reference.
                if (Marshal.IsComObject(m_src)) Marshal.ReleaseComObject(m_src);
            }
        }
    }
}
