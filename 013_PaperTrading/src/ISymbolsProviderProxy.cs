using ATPluginInterfaceInterop;

namespace PaperTrading
{
    /// <summary>
    /// Passes the symbol string and the new price or value.
    /// </summary>
    public delegate void RTTick(string symbol, double value);

    /// <summary>
    /// Used to delegate symbol realtime updates to the data provider control
    /// </summary>
    public interface ISymbolsProviderProxy
    {
        /// <summary>
        /// Tick events for a symbol are expected only between Subscribe and Unsubscribe.
        /// </summary>
        void Subscribe(string symbol);
        void Unsubscribe(string symbol);
        event RTTick OnTrade;
        event RTTick OnAsk;
        event RTTick OnBid;
    }
}
