/*
 * Declares the portfolio data model shared with adapters: strategies with their symbol grids and
 * signals, portfolio-wide money and risk settings, and the AT/RT view of running strategies.
 * IPortfolioManager is the disposable root object. From it a caller reaches commands, the strategy
 * list, common symbol settings, portfolio properties, default symbol info and the IPortfolioAT
 * collection. The AT/RT part exposes per-strategy performance as value structs, and per-bar
 * portfolio performance either as a list or as raw arrays.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PMAdapterInterface.portfolio
{
    /// <summary>
    /// Values are explicit numbers, not ordinals; there is no member for 1.
    /// </summary>
    public enum TimeZoneMode
    {
        Local = 0,
        Exchange = 2
    }

    public enum IntervalType
    {
        Back=0,
        Date=1
    }

    /// <summary>
    /// Not marked Flags; each member is an explicit constant in the high bits of an int, and code
    /// that stores or casts these values depends on those exact numbers.
    /// </summary>
    public enum DataServerMode
    {
        OnDemand = 0x10000000,
        OnLine = 0x20000000,
        OffLineDemand = 0x30000000,
        Offline = 0x40000000
    }

    public interface IDefaultSymbolsInfo
    {
        Instrument Defaults { get; set; }
        void ResetSessionType();
    }

    public enum ATMode
    {
        Async,
        Sync
    }

    /// <summary>
    /// Read-only counterpart of IGridData&lt;T&gt;; both address a cell either by a GridRC or by a
    /// row and column pair.
    /// </summary>
    public interface IGridDataRead<T>
    {
        T this[GridRC rc] { get; }
        T this[int row,int column] { get; }
    }
    public interface IGridData<T>
    {
        T this[GridRC rc] { get; set; }
        T this[int row, int column] { get; set; }
    }

    public interface ISymbolsProperties
    {
        IntervalType IntervalType { get; set; }
        SBackInterval BackInterval { get; set; }
        SDateInterval DateInterval { get; set; }
        TimeZoneMode TimeZone { get; set; }
        DataServerMode ServerMode { get; set; }
        bool AnchorBackInterval { get; set; }
        bool AnchorDateInterval { get; set; }
    }

    public interface ISymbolsGrid
    {
        ISymbolsGridStrings Strings { get; }
        ISymbolsGridSymbols Symbols { get; }
        ISymbolsGridAttributes Attributes { get; }
        int RowCount { get; }
        int ColumnCount { get; }
    }
    public interface ISignal
    {
        string Name { get; }
        string InputsStr { get; }
    }

    /// <summary>
    /// Extends the non-generic IEnumerable, so foreach yields object and each item needs a cast to
    /// ISignal.
    /// </summary>
    public interface ISignalsCollection : System.Collections.IEnumerable
    {
        int Count { get; }
        ISignal this[int index] { get; }
    }

    public interface IPortfolioStrategy
    {
        ISymbolsGrid Grid { get; }
        ISignalsCollection Signals { get; }
        string Name { get; set; }
        int NameLength { get;}
        bool Enabled { get; set; }
        IStrategyProperties Properties { get; }
    }
    public interface IPortfolioStrategies
    {
        int Count { get; }
        IPortfolioStrategy this[int index] { get; }
    }
    public interface IPortfolioManager:IDisposable
    {
        PMAdapterInterface.commands.ICommandsCollection Commands { get; }
        IPortfolioStrategies Strategies { get; }
        ISymbolsProperties SymbolsCommonSettings { get; }
        IPortfolioProperties PortfolioProperties { get; }
        IDefaultSymbolsInfo DefaultSymbolInfo { get; }
        IPortfolioAT ATRT { get; }
        string PMMSignal { get; }
    }

    /// <summary>
    /// A value type: properties such as BackTestPerformance return copies, so assigning to a field
    /// of the returned value does not change the source.
    /// </summary>
    public struct StrategyATPerformance
    {
        public double NetProfit;
        public int Position;
        public double OpenPL;
        public double EntryPrice;
        public double Risk;
    }
    public interface IStrategyAT:IDisposable
    {
        string Instrument { get; }
        IStrategyATControl Control { get; }
        StrategyATPerformance BackTestPerformance{ get;}
        StrategyATPerformance ATPerformance { get; }
        IPortfolioStrategy PortfolioStrategy{ get;}
        string Profile { get;}
        string Account { get; }
        string Status { get; }
        ATMode ATMode { get; }
        int ELTraderID { get; }
        string SerializedInstrumentChartContent { get; }
        bool Update();
    }
    public interface IStrategyProperties
    {
        string Broker { get; }
    }

    public interface IStrategyATControl
    {
        bool Pause { get; set; }
        void ClosePosition();
    }
    public interface IPortfolioStrategyAT : IDisposable
    {
        string Name { get; }
        string Profile { get; }
        string Account { get; }
        ATMode ATMode { get; }
        IStrategyATCollection Strategies { get; }
        void Update();
    }
    public interface IPrefCurrency
    {
        IEnumerable<string> Items { get; }
        string Value { get; set; }
        string ValueSign { get; }
        event EventHandler Changed;
    }
    public interface IPortfolioProperties
    {
        double TotalPositionSize { get;set; }
        double PositionSize { get; set; }
        double InitialCapital { get; set; }
        uint StdDevCount { get; set; }
        double MinAcceptRateReturn { get; set; }
        uint RiskAversion { get; set; }
        double InterestRate { get; set; }
        PotentialLossRules PotentialLossPerCtrct { get; }
        PotentialLossRules MarginPerCtrct { get; }
        IPrefCurrency Currency { get; }
    }
    
    #region AT/RT
    /// <summary>
    /// Sequential layout keeps the declared order; with four 8-byte fields and Pack = 8 the struct
    /// is 32 bytes with no padding, and reordering or adding fields changes that layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct PortfolioBarPerformance
    {
        public double ClosedEquity;
        public double OpenProfit;
        public double RiskCapital;
        public long TimeInTicks;
    }
    public interface IPortfolioBarPerformance:ZendeDor.IROList<PortfolioBarPerformance>
    {
        int Update();
    }
    public interface IPortfolioBarPerformanceRaw
    {
        /// <summary>
        /// Update reports a range through two out values, while Get takes a start and a count
        /// rather than an end index.
        /// </summary>
        void Update(out int from, out int to);
        PortfolioBarPerformance[] Get(int from,int count);
    }
    /// <summary>
    /// As an ICollection it also carries Add, Remove, Contains, Count and enumeration over the AT
    /// strategies.
    /// </summary>
    public interface IPortfolioAT:ICollection<IPortfolioStrategyAT>
    {
        IPortfolioBarPerformance BarPerformance { get;}
    }
    #endregion

    #region strategies items accessory
    /// <summary>
    /// The params array lets callers pass items one by one or as a ready array.
    /// </summary>
    public delegate void TItemsAddedDeleted<T>(params T[] items);
    public delegate void TItemsChanged<T>(T[] items,int[] indexes);
    #endregion
}
