/*
 * Subscribes a trading profile to its proxy profile's real-time and connection events, and the
 * profile set to the proxy's profile collection. Dispose takes those handlers off again.
 */
using ATCenterProxy.interop;

namespace ZendeDor.TradeManager
{
    internal sealed partial class TradingProfile
    {
        public TradingProfile(CProfile prof)
        {
            m_prof = prof;
            m_prof.OnRealTime += _prof_OnRealTime;
            m_prof.OnConnectionChanged += _prof_OnConnectionChanged;
        }

        public void Dispose()
        {
            // The flag makes a second Dispose do nothing, so the handlers are not removed twice.
            if (disposed)
                return;
            disposed = true;
            m_prof.OnRealTime -= _prof_OnRealTime;
            m_prof.OnConnectionChanged -= _prof_OnConnectionChanged;
        }
    }

    internal sealed partial class TradingProfileS
    {
        public TradingProfileS(CATCenterProxyObj proxy)
        {
            m_src = proxy.Profiles;
            // The dictionary starts empty before the change handler is attached.
            m_items = new System.Collections.Generic.Dictionary<string, TradingProfile>();
            m_src.OnItemChanged += _src_OnItemChanged;
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            m_src.OnItemChanged -= _src_OnItemChanged;
            // Unsubscribes first, then clears the profiles it holds.
            _clear_items();
        }
    }
}
