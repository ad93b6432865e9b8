/*
 * Exposes the trading center's log collection as a data source of Log entities, filtered by
 * symbol, source, profile, category and time. The collection, cast to its items-changed event
 * interface, and a Convertor are handed to the base DataSource. The Convertor wraps each COM log
 * item in a Log and copies the whole collection for full loads. Each filter wraps one of the
 * collection's filter objects and is registered with a FiltersManager that is given this object.
 * Through IFilterApplier, applying goes to the collection's ApplySync or Apply. Dispose tears down
 * the filters, the manager, the base and finally the COM collection reference.
 */
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using ATCenterProxy.interop;


namespace ZendeDor.TradeManager
{
    [ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming",
                                                     "CA1724:TypeNamesShouldNotMatchNamespaces",
                                                     Justification = "Concretization of general concept.")]
    internal sealed class Logs : DataSource<Log>, ILogs, IFilterApplier
    {
        /// <summary>
        /// The same Log object as passed to the base, kept with its class type to reach the filters
        /// and the Apply methods.
        /// </summary>
        private readonly CLogsCollClass m_logs_src;

        private readonly DateTimeFilterATCPWrap m_date_time_fltr;
        private readonly ListFilterATCPWrapString m_symbols_filter;
        private readonly ListFilterATCPWrapString m_source_filter;
        private readonly ListFilterATCPWrapString m_profile_filter;
        private readonly ListFilterATCPWrapMessageCat m_category_filter;

        private readonly FiltersManager m_filter_manager;


        public Logs(ITradingCenter _proxy)
            : base((ITC_ItemsChanged_Event)_proxy.TradeInfo.Log,
                   new Convertor(_proxy.TradeInfo.Log))
        {
            // сохраняем интерфейс для работы внутри класса
            m_logs_src = (CLogsCollClass)_proxy.TradeInfo.Log;

            // добавить все фильтры
            m_filter_manager = new FiltersManager(this);
            m_date_time_fltr = new DateTimeFilterATCPWrap(m_logs_src.TimeFilter);
            m_symbols_filter = new ListFilterATCPWrapString(m_logs_src.SymbolFilter);
            m_source_filter = new ListFilterATCPWrapString(m_logs_src.SourceFilter);
            // The profile filter wraps the collection's BrokerFilter.
            m_profile_filter = new ListFilterATCPWrapString(m_logs_src.BrokerFilter);
            m_category_filter = new ListFilterATCPWrapMessageCat(m_logs_src.CategoryFilter);

            m_filter_manager.Add(m_symbols_filter);
            m_filter_manager.Add(m_source_filter);
            m_filter_manager.Add(m_date_time_fltr);
            m_filter_manager.Add(m_profile_filter);
            m_filter_manager.Add(m_category_filter);
        }

        /// <summary>
        /// Filters are disposed before the manager that holds them. The base is disposed next, and
        /// the COM reference is released last, only if the object really is a COM object.
        /// </summary>
        public override void Dispose()
        {
            if (disposed)
                return;

            // dispose owned
            m_symbols_filter.Dispose();
            m_source_filter.Dispose();
            m_date_time_fltr.Dispose();
            m_profile_filter.Dispose();
            m_category_filter.Dispose();
            m_filter_manager.Dispose();
            // continue
            base.Dispose();
            // release external
            if (Marshal.IsComObject(m_logs_src)) Marshal.ReleaseComObject(m_logs_src);
        }

        /// <summary>
        /// sync selects the blocking ApplySync; otherwise Apply is called.
        /// </summary>
        void IFilterApplier.Apply(bool sync)
        {
            if (sync)
                m_logs_src.ApplySync();
            else
                m_logs_src.Apply();
        }

        public IListFilter<string> ProfileFltr
        {
            get { return m_profile_filter; }
        }
        public IListFilter<string> SymbolFltr
        {
            get { return m_symbols_filter; }
        }
        public IListFilter<string> SourceFltr
        {
            get { return m_source_filter; }
        }
        public IListFilter<ETM_MessageCategory> CategoryFltr
        {
            get { return m_category_filter; }
        }
        public IDateTimeFilter IntervalFltr
        {
            get { return m_date_time_fltr; }
        }
        public FiltersManager FiltersManager
        {
            get { return m_filter_manager; }
        }

        /// <summary>
        /// Converts raw COM items to Log entities and owns the log-list reference passed in, which
        /// it releases in Dispose.
        /// </summary>
        private sealed class Convertor : IEntityConvertor<Log>
        {
            private readonly ITC_LogList m_src;
            private volatile bool disposed;
            public Convertor(ITC_LogList _src) { m_src = _src; }
            public Log ToEntity(object _item)
            {
                return new Log((ITC_LogItem)_item);
            }
            public object[] All
            {
                // Builds a new array on each read by indexing the list from 0 up to the Count read
                // once at the start.
                get
                {
                    List<object> items = new List<object>();
                    for (int x = 0, y = m_src.Count; x < y; ++x)
                        items.Add(m_src[x]);
                    return items.ToArray();
                }
            }
            /// <summary>
            /// Guarded by the flag so the COM reference is released at most once.
            /// </summary>
            public void Dispose()
            {
                if (disposed)
                    return;
                disposed = true;

                // release persistent
                if (Marshal.IsComObject(m_src)) Marshal.ReleaseComObject(m_src);
            }
        };
    }
}
