namespace CynoDor.BridaRoServiceRef {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BridaRoServiceRef.IBridaRoService", CallbackContract=typeof(CynoDor.BridaRoServiceRef.IBridaRoServiceCallback))]
    public interface IBridaRoService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/Register", ReplyAction="http://tempuri.org/IBridaRoService/RegisterResponse")]
        void Register(string clientID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/UnRegister", ReplyAction="http://tempuri.org/IBridaRoService/UnRegisterResponse")]
        void UnRegister(string clientID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/Connect", ReplyAction="http://tempuri.org/IBridaRoService/ConnectResponse")]
        bool Connect(BridaRoDataFeed.ConnectionParams connParams);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/AccountsList", ReplyAction="http://tempuri.org/IBridaRoService/AccountsListResponse")]
        string[] AccountsList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/PlaceOrder", ReplyAction="http://tempuri.org/IBridaRoService/PlaceOrderResponse")]
        int PlaceOrder(string symbol, string account, BridaRoDataFeed.Order order);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/CancelOrder", ReplyAction="http://tempuri.org/IBridaRoService/CancelOrderResponse")]
        bool CancelOrder(int id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/AddTicker", ReplyAction="http://tempuri.org/IBridaRoService/AddTickerResponse")]
        void AddTicker(string hash, string ticker);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/SymbolByHash", ReplyAction="http://tempuri.org/IBridaRoService/SymbolByHashResponse")]
        BridaRoDataFeed.Symbol SymbolByHash(string hash);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/DataSubscribe", ReplyAction="http://tempuri.org/IBridaRoService/DataSubscribeResponse")]
        void DataSubscribe(BridaRoDataFeed.Symbol symbol);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/DataUnsubscribe", ReplyAction="http://tempuri.org/IBridaRoService/DataUnsubscribeResponse")]
        void DataUnsubscribe(BridaRoDataFeed.Symbol symbol);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/HistorySubscribe", ReplyAction="http://tempuri.org/IBridaRoService/HistorySubscribeResponse")]
        void HistorySubscribe(BridaRoDataFeed.Symbol symbol, int id, int res, int resSize, System.DateTime from, System.DateTime to, string sessTZinfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/DOMSubscribe", ReplyAction="http://tempuri.org/IBridaRoService/DOMSubscribeResponse")]
        void DOMSubscribe(int id, BridaRoDataFeed.Symbol symbol);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/DOMUnsubscribe", ReplyAction="http://tempuri.org/IBridaRoService/DOMUnsubscribeResponse")]
        void DOMUnsubscribe(int id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/SearchSymbols", ReplyAction="http://tempuri.org/IBridaRoService/SearchSymbolsResponse")]
        void SearchSymbols(string pattern);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/MarketPositionUpdatesSubscribe", ReplyAction="http://tempuri.org/IBridaRoService/MarketPositionUpdatesSubscribeResponse")]
        void MarketPositionUpdatesSubscribe(string account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/OrderUpdatesSubscribe", ReplyAction="http://tempuri.org/IBridaRoService/OrderUpdatesSubscribeResponse")]
        void OrderUpdatesSubscribe(string account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/BalanceUpdatesSubscribe", ReplyAction="http://tempuri.org/IBridaRoService/BalanceUpdatesSubscribeResponse")]
        void BalanceUpdatesSubscribe(string account);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public interface IBridaRoServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/BridaRoInfo", ReplyAction="http://tempuri.org/IBridaRoService/BridaRoInfoResponse")]
        void BridaRoInfo(int code, int addressee, string info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/OnConnectionState", ReplyAction="http://tempuri.org/IBridaRoService/OnConnectionStateResponse")]
        void OnConnectionState(int state);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/OnOrderState", ReplyAction="http://tempuri.org/IBridaRoService/OnOrderStateResponse")]
        void OnOrderState(string account, string symbol, int id, int q, int qFilled, int action, double limitPrice, double stopPrice, double executionPrice, int state);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/OnRealTime", ReplyAction="http://tempuri.org/IBridaRoService/OnRealTimeResponse")]
        void OnRealTime(BridaRoDataFeed.RTTick tick);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/OnStatusLine", ReplyAction="http://tempuri.org/IBridaRoService/OnStatusLineResponse")]
        void OnStatusLine(BridaRoDataFeed.SLData tick);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/OnHistoryTicks", ReplyAction="http://tempuri.org/IBridaRoService/OnHistoryTicksResponse")]
        void OnHistoryTicks(int reqID, BridaRoDataFeed.HTick[] ticks);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/OnHistoryBars", ReplyAction="http://tempuri.org/IBridaRoService/OnHistoryBarsResponse")]
        void OnHistoryBars(int reqID, BridaRoDataFeed.HBar[] bars);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/OnSymbolSearch", ReplyAction="http://tempuri.org/IBridaRoService/OnSymbolSearchResponse")]
        void OnSymbolSearch(string pattern, BridaRoDataFeed.Symbol[] symbols);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/OnDOM", ReplyAction="http://tempuri.org/IBridaRoService/OnDOMResponse")]
        void OnDOM(int id, BridaRoDataFeed.DOMData data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/OnBalance", ReplyAction="http://tempuri.org/IBridaRoService/OnBalanceResponse")]
        void OnBalance(string account, double balance);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/OnPosition", ReplyAction="http://tempuri.org/IBridaRoService/OnPositionResponse")]
        void OnPosition(string account, string symbol_hash, int quantity, double avg_price);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBridaRoService/OnPositionPL", ReplyAction="http://tempuri.org/IBridaRoService/OnPositionPLResponse")]
        void OnPositionPL(string account, string symbol_hash, double openPL, string currency);
    }
}
