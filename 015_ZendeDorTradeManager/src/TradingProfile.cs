/*
 * Wraps one COM trading profile. Properties read its name, plugin, connection state, modifiable
 * order fields, and manual-trading state such as current symbol, current account and the list of
 * accounts. Methods place, modify and cancel orders through its manual-trading object. Every
 * public property and method first checks the disposed flag and throws ObjectDisposedException
 * once it is set. OrderParams values are converted with AsMTPA before being passed on. Two private
 * handlers forward real-time bid/ask quotes and connection-state changes to the RT and Connection
 * events, and log any exception a subscriber throws instead of letting it propagate.
 */
using System;
using System.Diagnostics;

using ATCenterProxy.interop;
using ATPluginInterfaceInterop;

using ZendeDor.TradeManager.Binding;


namespace ZendeDor.TradeManager
{
    internal sealed partial class TradingProfile : ITradingProfile, IDisposable
    {
        private readonly CProfile m_prof;
        private volatile bool disposed;

        public string Name
        {
            get
            {
                _check_for_disposed();
                return m_prof.Name;
            }
        }
        public string PluginName
        {
            get
            {
                _check_for_disposed();
                return m_prof.PluginName;
            }
        }
        public ETM_ConnectionChanged ConnectionState
        {
            get
            {
                _check_for_disposed();
                return m_prof.ConnectionState;
            }
        }
        /// <summary>
        /// The getter fills a new MCSymbolInfo through the out parameters of GetCurrentSymbolEx.
        /// The setter uses the Sync variant to write symbol and data feed together.
        /// </summary>
        public MCSymbolInfo CurrentSymbol
        {
            get
            {
                _check_for_disposed();
                MCSymbolInfo entity = new MCSymbolInfo();
                m_prof.ManualTrading.GetCurrentSymbolEx(out entity.symbol, out entity.data_feed);
                return entity;
            }
            set
            {
                _check_for_disposed();
                m_prof.ManualTrading.PutCurrentSymbolExSync(value.symbol, value.data_feed);
            }
        }
        public string CurrentAccount
        {
            get
            {
                _check_for_disposed();
                return m_prof.ManualTrading.CurrentAccount;
            }
            // Writes through CurrentAccountSync, while the getter reads CurrentAccount.
            set
            {
                _check_for_disposed();
                m_prof.ManualTrading.CurrentAccountSync = value;
            }
        }
        public string[] Accounts
        {
            get
            {
                _check_for_disposed();
                return m_prof.ManualTrading.Accounts;
            }
        }
        public MTPA_ModifiableOrderFields ModifiableFields
        {
            get
            {
                _check_for_disposed();
                return m_prof.ModifiableOrderFields;
            }
        }

        public event TRealtime RT;
        public event TConnection Connection;

        public int PlaceOrder(OrderParams order)
        {
            _check_for_disposed();
            return m_prof.ManualTrading.PlaceOrder3(order.AsMTPA);
        }
        /// <summary>
        /// Each order is converted with AsMTPA and the whole group is placed as one OCO group of
        /// the given type; the returned int array comes straight from that call.
        /// </summary>
        public int[] PlaceOCOOrders(MTPA_OCOGroupType oco_type, params OrderParams[] orders)
        {
            _check_for_disposed();
            return m_prof.ManualTrading.PlaceOCOGroupOrders(oco_type, Array.ConvertAll(orders, _1 => _1.AsMTPA));
        }
        public void ModifyOrder(int order_id, OrderParams order, MTPA_ModifiableOrderFields fields_for_modify)
        {
            _check_for_disposed();
            m_prof.ManualTrading.ModifyOrder(order_id, order.AsMTPA, fields_for_modify);
        }
        public void CancelOrder(int order_id)
        {
            _check_for_disposed();
            m_prof.ManualTrading.CancelOrder(order_id);
        }


        /// <summary>
        /// Raises RT with the quote. A subscriber's exception is written to the trace as an error
        /// and goes no further.
        /// </summary>
        private void _prof_OnRealTime(double bid, double ask)
        {
            // semi virtual
            try
            {
                if (null != RT)
                    RT(bid, ask);
            }
            catch(Exception _error) { Trace.TraceError(_error.ToString()); }
        }

        /// <summary>
        /// Raises Connection with the new state, tracing subscriber exceptions in the same way.
        /// </summary>
        private void _prof_OnConnectionChanged(ETM_ConnectionChanged _new_state)
        {
            // semi virtual
            try
            {
                if (null != Connection)
                    Connection(_new_state);
            }
            catch(Exception _error) { Trace.TraceError(_error.ToString()); }
        }

        /// <summary>
        /// The exception names the runtime type of this object.
        /// </summary>
        private void _check_for_disposed()
        {
            if (disposed)
                throw new ObjectDisposedException(this.GetType().Name);
        }
    }
}
