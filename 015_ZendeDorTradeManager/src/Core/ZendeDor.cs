using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ATCenterProxy.interop;
using ATPluginInterfaceInterop;

namespace ZendeDor
{
    public interface IDentifiable
    {
        string ID { get; }
    }

    /// <summary>An entity over an item of the trading center, which it hands out as is.</summary>
    public interface INativeObject
    {
        object Object { get; }
    }

    public delegate void TItemsChanged<T>(params T[] _items);

    public delegate void TRealtime(double bid, double ask);

    public delegate void TConnection(ETM_ConnectionChanged state);

    /// <summary>
    /// Entities of one kind as the trading center reports them: the changes come as added,
    /// changed and deleted items, inside a start and a finish.
    /// </summary>
    public interface IDataSource<T> where T : IDentifiable
    {
        event EventHandler StartChanging;
        event EventHandler FinishChanging;
        event EventHandler ReloadStarted;
        event EventHandler ReloadFinished;
        event EventHandler DeletedAll;
        event TItemsChanged<T> Added;
        event TItemsChanged<T> Changed;
        event TItemsChanged<T> Deleted;
        T[] Items { get; }
        int CompareToByID(T _left, T _right);
    }

    public interface IAccounts : IDataSource<Account> { }

    public interface IPositions : IDataSource<Position> { }

    public interface IOrders : IDataSource<Order> { }

    public interface ILogs : IDataSource<Log> { }

    public interface ITradingData
    {
        IAccounts Accounts { get; }
        IPositions Positions { get; }
        IOrders Orders { get; }
        ILogs Logs { get; }
    }

    public interface ITradeManager
    {
        ITradingProfile[] TradingProfiles { get; }
        ITradingData TradingData { get; }
        void ProcessEvents(TimeSpan max_time);
        void ProcessEvents();
    }

    /// <summary>A trading profile: a trading plug-in the platform trades through by hand.</summary>
    public interface ITradingProfile : IDisposable
    {
        string Name { get; }
        string PluginName { get; }
        ETM_ConnectionChanged ConnectionState { get; }
        MCSymbolInfo CurrentSymbol { get; set; }
        string CurrentAccount { get; set; }
        string[] Accounts { get; }
        MTPA_ModifiableOrderFields ModifiableFields { get; }
        event TRealtime RT;
        event TConnection Connection;
        int PlaceOrder(OrderParams order);
        int[] PlaceOCOOrders(MTPA_OCOGroupType oco_type, params OrderParams[] orders);
        void ModifyOrder(int order_id, OrderParams order, MTPA_ModifiableOrderFields fields_for_modify);
        void CancelOrder(int order_id);
    }

    /// <summary>A study the trade manager serves.</summary>
    public interface IStudyControl { }

    /// <summary>A symbol with the data feed it is quoted by.</summary>
    public class MCSymbolInfo
    {
        public string symbol;
        public string data_feed;
    }

    /// <summary>An order to place or modify through a trading profile.</summary>
    public class OrderParams
    {
        public MTPA_OrdrActn Action { get; set; }
        public MTPA_OrdrCtgry Category { get; set; }
        public int Quantity { get; set; }
        public double LimitPrice { get; set; }
        public double StopPrice { get; set; }
        public MTPA_OrdrTimeInForce TIF { get; set; } = MTPA_OrdrTimeInForce.eMTPA_TIF_DAY;

        public MTPA_SOrder3 AsMTPA
        {
            get
            {
                return new MTPA_SOrder3
                {
                    Action = Action, Category = Category, Type = MTPA_OrdrType.eMTPA_OT_Entry, Quantity = Quantity,
                    LimitPrice = LimitPrice, StopPrice = StopPrice, TIFType = TIF, FromEntryID = -1
                };
            }
        }
    }

    /// <summary>Filters that report when their value changes.</summary>
    public interface IBaseFilterNotify
    {
        event EventHandler CurrentChanged;
    }

    public interface IBaseFilter<T> : IBaseFilterNotify
    {
        T CurrentValue { get; set; }
        bool CurrentIsAll { get; }
    }

    /// <summary>A filter choosing one of a list of values, which it is as a bindable list.</summary>
    public interface IListFilter<T> : IBaseFilter<T>
    {
        T[] Values { get; }
        bool ResetEmptyFilter2Default { set; }
        event EventHandler StartChanging;
        event EventHandler FinishChanging;
        event EventHandler ReloadStarted;
        event EventHandler ReloadFinished;
    }

    /// <summary>A time range filter; all times pass until a range is set.</summary>
    public interface IDateTimeFilter : IBaseFilterNotify
    {
        DateTime From { get; set; }
        DateTime To { get; set; }
        bool CurrentIsAll { get; }
        void SetAll();
    }

    public static class Algorithms
    {
        /// <summary>The index at which the item keeps the sorted list sorted, after its equals.</summary>
        public static int BinarySearch<T>(IList<T> items, T item, Comparison<T> order)
        {
            int low = 0, high = items.Count;
            while (low < high)
            {
                int mid = (low + high) / 2;
                if (order(items[mid], item) <= 0) low = mid + 1;
                else high = mid;
            }
            return low;
        }
    }

    /// <summary>Serializable values as text, to keep in a layout or a workspace.</summary>
    public static class SerializeUtils
    {
        public static string Save(object value)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, value);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static object Load(string text)
        {
            using (var stream = new MemoryStream(Convert.FromBase64String(text)))
                return new BinaryFormatter().Deserialize(stream);
        }
    }
}
