/*
 * Gives COM clients string access to a broker's stored account data and execution settings, and
 * lets them reset one account. A client gets the proxy by data ID through IPluginNativeChannel.
 * The proxy connects its broker with that ID, and Close disconnects it. Clients bind to the fixed
 * GUIDs and dispatch IDs, so changing them breaks existing callers.
 */
using System.Runtime.InteropServices;

namespace PaperTrading.Plugin
{
    [ComVisible(true)]
    [Guid("5F899524-C725-48cc-B7E5-5FAD1078371C")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IPersistentDataProxy
    {
        [DispId(1)]
        void Close();
        [DispId(2)]
        void Reset(string AccountName);
        [DispId(3)]
        string AccountData { get; set; }
        [DispId(4)]
        string ExecutionSettings { get; set; }
    }

    [ComVisible(true)]
    [Guid("E8D5B3C8-F0AF-4e6d-817B-A90D0C5C7847")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IPluginNativeChannel
    {
        [DispId(1)]
        object PluginConnectionParams { set; }
        [DispId(2)]
        IPersistentDataProxy getPersistentData(string DataID);
    }

    class PersistantDataProxy : IPersistentDataProxy
    {
        private IBroker Broker {get; set;}
        public PersistantDataProxy(IBroker Broker)
        {
            this.Broker = Broker;
        }

        /// <summary>
        /// Connects the wrapped broker with the given ID and a true flag.
        /// TradingPlugin.getPersistentData calls this before returning the proxy.
        /// </summary>
        public void Open(string ID)
        {
            this.Broker.Connect(ID, true);
        }
        void IPersistentDataProxy.Close()
        {
            Broker.Disconnect();
        }

        /// <summary>
        /// Orders and positions are cleared first. Then each account whose name matches gets
        /// Utils.DEFAULT_BALANCE_VALUE as its balance. If no account matches, no balance changes.
        /// </summary>
        void IPersistentDataProxy.Reset(string AccountName)
        {
            Broker.Orders.Clear(AccountName);
            Broker.Positions.Clear(AccountName);
            // reset balance to default value
            foreach (var acc in Broker.Accounts)
            {
                if (acc.Name == AccountName)
                {
                    acc.Balance = Utils.DEFAULT_BALANCE_VALUE;
                }
            }
        }


        /// <summary>
        /// Passes straight through to the broker. TradingPlugin.Accounts deserializes this string
        /// to build its list of account names.
        /// </summary>
        public string AccountData
        {
            get { return Broker.AccountInfo; }
            set { Broker.AccountInfo = value; }
        }
        public string ExecutionSettings
        {
            get { return Broker.ExecutionSettings; }
            set { Broker.ExecutionSettings = value; }
        }
    }
}
