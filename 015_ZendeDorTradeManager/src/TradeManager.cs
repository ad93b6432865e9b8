/*
 * Owns the trading center proxy and hands out lazily created data sources for accounts, positions,
 * orders, logs and trading profiles. Each source is built under a lock with a double check, then
 * its data stream is activated synchronously on the proxy. Study instances create their proxy on a
 * dedicated MTA thread, and their teardown runs on that same thread before the thread object is
 * disposed. Dispose frees every source created so far and then fully releases the proxy.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using ZendeDor;
using IxteTo.ActiveObject;
using ATCenterProxy.interop;

namespace ZendeDor.TradeManager
{
    public sealed class TradeManager : ITradeManager, IDisposable, ITradingData
    {
        #region  Wraped providers
        /// <summary>
        /// Volatile so the unlocked null check in each getter sees a fully published instance.
        /// </summary>
        volatile Accounts m_accounts_src;
        volatile Positions m_positions_src;
        volatile Orders m_orders_src;
        volatile Logs m_logs_src;
        #endregion

        volatile TradingProfileS m_profiles = null;
        private CATCenterProxyObj m_ATCProxy;  
        internal CATCenterProxyObj RawImpl { get { return m_ATCProxy; } }

        public TradeManager(bool _explicit_proc_events, bool _master)
        {
            m_ATCProxy = new CATCenterProxyObjClass { ExplicitProcessEvents = _explicit_proc_events, Master = _master };
        }

        /// <summary>
        /// Default: events are processed explicitly by the caller, and the proxy is not master.
        /// </summary>
        public TradeManager() : this(true, false ) {}

        /// <summary>
        /// Disposes a non-null object and always clears the caller's field through ref.
        /// </summary>
        private static void dispose<T>(ref T _obj) where T : class, IDisposable
        {
            if (!ReferenceEquals(null, _obj))
            {
                _obj.Dispose();
            }
            _obj = null;
        }

        volatile bool disposed = false;

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            disposed = true;

            // Study instances tear down on the thread that created their proxy, waiting for it
            // with DoSync.
            if (m_for_studies)
            {
                m_ao_for_studies.DoSync(() => dispose_impl());
                m_ao_for_studies.Dispose();
            }
            else
                dispose_impl();
        }

        void dispose_impl()
        {
            dispose(ref m_accounts_src);
            dispose(ref m_positions_src);
            dispose(ref m_orders_src);
            dispose(ref m_logs_src);
            dispose(ref m_profiles);
            // FinalReleaseComObject drops all wrapper references; the field is then cleared.
            if (Marshal.IsComObject(m_ATCProxy)) Marshal.FinalReleaseComObject(m_ATCProxy);
            m_ATCProxy = null;
            
        }


        public ITradingProfile[] TradingProfiles
        {
            get
            { 
                if (null == m_profiles)
                {
                    // The profiles are loaded and events pumped before publishing, so other
                    // threads never see a half-loaded object.
                    lock (this)
                    {
                        if (null == m_profiles)
                        {
                            var tmpProv = new TradingProfileS(m_ATCProxy);
                            tmpProv.Load();
                            // Waits up to one minute for the proxy to deliver profile events.
                            ProcessEvents();
                            m_profiles = tmpProv;
                        } 
                    }
                }
                return m_profiles.Profiles;
            }
        }
                    
        public ITradingData TradingData
        {
            get { return this; }
        }

        public void ProcessEvents(TimeSpan max_time)
        {
            // Example: one minute gives 60000 milliseconds.
            m_ATCProxy.ProcessEvents((uint)max_time.TotalMilliseconds);
        }

        public void ProcessEvents()
        {
            ProcessEvents(TimeSpan.FromMinutes(1));
        }

        public IAccounts Accounts
        {
            get
            {
                if (null == m_accounts_src)
                {
                    lock (this)
                    {
                        if (null == m_accounts_src)
                        {
                            m_accounts_src = new Accounts(m_ATCProxy);
                            // The wrapper is built first so its change handler is already
                            // subscribed when activation pushes data.
                            m_ATCProxy.TradeInfo.ActivateExSync(ETM_DataSourceTypes.cmsAccounts);
                        }
                    }
                }
                return m_accounts_src;
            }
        }

        public IPositions Positions
        {
            get
            {
                if (null == m_positions_src)
                {
                    lock (this)
                    {
                        if (null == m_positions_src)
                        {
                            m_positions_src = new Positions(m_ATCProxy);
                            m_ATCProxy.TradeInfo.ActivateExSync(ETM_DataSourceTypes.cmsOpenPositions);
                        }
                    }
                }
                return m_positions_src;
            }
        }

        public IOrders Orders
        {
            get
            {
                if (null == m_orders_src)
                {
                    lock (this)
                    {
                        if (null == m_orders_src)
                        {
                            m_orders_src = new Orders(m_ATCProxy);
                            m_ATCProxy.TradeInfo.ActivateExSync(ETM_DataSourceTypes.cmsOrderStrategy);
                        }
                    }
                }
                return m_orders_src;
            }
        }

        public ILogs Logs
        {
            get
            {
                if (null == m_logs_src)
                {
                    lock (this)
                    {
                        if (null == m_logs_src)
                        {
                            m_logs_src = new Logs(m_ATCProxy);
                            m_ATCProxy.TradeInfo.ActivateExSync(ETM_DataSourceTypes.cmsActivityLog);
                        }
                    }
                }
                return m_logs_src;
            }
        }


        static Dictionary<IStudyControl, TradeManager> instanceForStudies;

        /// <summary>
        /// Returns one instance per study key, creating it on first request; the dictionary is used
        /// without a lock.
        /// </summary>
        public static TradeManager TMForStudiesInstance(IStudyControl study)
        {
            if (instanceForStudies == null)
            {
                instanceForStudies = new Dictionary<IStudyControl, TradeManager>();
            }

            if (!instanceForStudies.ContainsKey(study))
            {
                // A single bool argument selects the study constructor, not the (explicit events,
                // master) one.
                instanceForStudies.Add(study, new TradeManager(true));
            }
            return instanceForStudies[study];
        }

        /// <summary>
        /// The argument's value is ignored; the proxy is created synchronously on the active
        /// object's MTA thread.
        /// </summary>
        public TradeManager(bool dummy_for_studies)
        {
            m_for_studies = true;
            m_ao_for_studies = new ActiveObjectOnThread(true, ApartmentState.MTA);
            m_ao_for_studies.DoSync(() => m_ATCProxy = new CATCenterProxyObjClass { ExplicitProcessEvents = true, Master = false });
        }

        /// <summary>
        /// Chooses the teardown path in Dispose.
        /// </summary>
        bool m_for_studies = false;
        ActiveObject m_ao_for_studies;
    }
}
