/*
 * Defines the simulated broker: connect to a data feed by id, reach the account, position and
 * order collections, the symbol price proxy and the persisted data, and place, modify or cancel
 * orders. It also carries account info and execution settings as strings.
 */
using System;
using ATPluginInterfaceInterop;

namespace PaperTrading
{
    public interface IBroker : IDisposable
    {
        void Connect(string dataID);
        void Connect(string dataID, bool bNative /*native == true then mimic data provider options ignoring portfolio accounts settings*/);
        void Disconnect();
        IAccounts Accounts { get; }
        IPositions Positions { get; }
        IOrders Orders { get; }
        ISymbolsProviderProxy SymbolDataProvider { get; }
        IPersistentData PersistentData { get; }

        /// <summary>
        /// The returned integer is the order id that ModifyOrder and CancelOrder later take.
        /// </summary>
        int PlaceOrder(Instrument Symbol, string Account, MTPA_SOrder3 _order);
        int PlaceOrder(Instrument Symbol, string Account, MTPA_SOrder3 _order, bool bNative);
        void ModifyOrder(int id, MTPA_SOrder3 _order, MTPA_ModifiableOrderFields fFields);
        void CancelOrder(int id);
        string AccountInfo { get; set; }

        string ExecutionSettings { get; set; }
    }
}
