/*
 * Builds portfolio strategies from arrays of names: each strategy gets a two-column grid of its
 * instruments and the same two signals. Writes to a grid cell raise a grid content change through
 * the environment's generator. RunningStrategy imitates a running strategy with seeded random
 * moves of its position and profit. Bars hands out equity bars in increments. Commands clear, copy
 * and paste the current selection of cells through the library's wrappers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PMAdapterInterface;
using PMAdapterInterface.commands;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;
using PortfolioCommon;
using PortfolioCommon.grid;

// The portfolio library's caller, as the portfolio plug-in is: its strategies with their grids of
// instruments and their signals, its settings and its commands, handed to the library's Environment.
namespace PortfolioExample
{
    /// <summary>
    /// A strategy's grid: column 0 holds the traded instruments, the others informational ones.
    /// Each change of a cell is told to the environment as a grid content change.
    /// </summary>
    public class Grid : ISymbolsGrid, ISymbolsGridStrings, ISymbolsGridSymbols, ISymbolsGridAttributes
    {
        readonly Instrument[,] m_cells;
        readonly IEventGenerator m_changes;
        readonly int m_strategy;

        /// <param name="traded">the instruments of column 0; a last row stays empty, for adding</param>
        public Grid(IEnvironment env, int strategy, int columns, params Instrument[] traded)
        {
            // One row per traded instrument plus one spare row: three instruments give four rows.
            m_cells = new Instrument[traded.Length + 1, columns];
            for (int row = 0; row < traded.Length; ++row)
                m_cells[row, 0] = traded[row];
            // The generator is fetched once and used for every cell write.
            m_changes = env.EventsGenerators.GetGenerator(EventsID.GridContentChange);
            // This is the strategy's index within the portfolio, which tags each change as this
            // strategy's.
            m_strategy = strategy;
        }

        public ISymbolsGridStrings Strings { get { return this; } }
        public ISymbolsGridSymbols Symbols { get { return this; } }
        public ISymbolsGridAttributes Attributes { get { return this; } }
        public int RowCount { get { return m_cells.GetLength(0); } }
        public int ColumnCount { get { return m_cells.GetLength(1); } }

        public Instrument this[int row, int column]
        {
            get { return m_cells[row, column]; }
            set
            {
                // The cell is stored before the change is raised, so a listener reading it sees
                // the new instrument.
                m_cells[row, column] = value;
                var cell = new GridRC(row, column);
                // The change is reported as a one-cell range, with the same cell as both corners.
                m_changes.Generate(new GridRangeOwnedChanging(m_strategy, new GridRange(cell, cell), ChangeType.Change));
            }
        }
        /// <summary>
        /// These overloads delegate to the row and column indexer, so writes made through them
        /// raise the change too.
        /// </summary>
        public Instrument this[GridRC rc] { get { return this[rc.Row, rc.Column]; } set { this[rc.Row, rc.Column] = value; } }
        /// <summary>
        /// A null Name reads as empty text.
        /// </summary>
        string IGridDataRead<string>.this[int row, int column] { get { return m_cells[row, column].Name ?? ""; } }
        string IGridDataRead<string>.this[GridRC rc] { get { return Strings[rc.Row, rc.Column]; } }
        /// <summary>
        /// The second value says whether the cell holds an instrument; the first is true for every
        /// cell.
        /// </summary>
        SymbolAttributes IGridDataRead<SymbolAttributes>.this[int row, int column] { get { return new SymbolAttributes(true, !m_cells[row, column].Empty); } }
        SymbolAttributes IGridDataRead<SymbolAttributes>.this[GridRC rc] { get { return Attributes[rc.Row, rc.Column]; } }

        public override string ToString()
        {
            // Rows are joined by " | " and cells by ",": a 2x2 grid reading A, x, B, y gives "A,x
            // | B,y".
            return string.Join(" | ", Enumerable.Range(0, RowCount).Select(r => string.Join(",", Enumerable.Range(0, ColumnCount).Select(c => Strings[r, c]))));
        }
    }

    public class Signal : ISignal
    {
        public Signal(string name, string inputs) { Name = name; InputsStr = inputs; }
        public string Name { get; private set; }
        public string InputsStr { get; private set; }
    }

    public class Signals : List<ISignal>, ISignalsCollection { }

    public class Strategy : IPortfolioStrategy, IStrategyProperties
    {
        public Strategy(string name, Grid grid, params ISignal[] signals)
        {
            Name = name;
            Grid = grid;
            Signals.AddRange(signals);
            // A new strategy starts enabled.
            Enabled = true;
        }

        public ISymbolsGrid Grid { get; private set; }
        public Signals Signals { get; } = new Signals();
        ISignalsCollection IPortfolioStrategy.Signals { get { return Signals; } }
        public string Name { get; set; }
        public int NameLength { get { return Name.Length; } }
        public bool Enabled { get; set; }
        public IStrategyProperties Properties { get { return this; } }
        /// <summary>
        /// Every strategy reports the same broker.
        /// </summary>
        public string Broker { get { return "Paper"; } }
    }

    public class Strategies : List<IPortfolioStrategy>, IPortfolioStrategies { }

    /// <summary>
    /// A portfolio of strategies over a data feed's instruments; its settings are the library's, its
    /// commands the example's own.
    /// </summary>
    public class Portfolio : PortfolioManagerImpl
    {
        readonly Strategies m_strategies = new Strategies();
        readonly SymbolsCommonSettings m_settings = new SymbolsCommonSettings();
        readonly PortfolioProperties m_properties = new PortfolioProperties();
        readonly DefaultSymbolInfo m_defaults;
        readonly Commands m_commands;
        readonly PortfolioATRTImpl m_atrt;

        /// <param name="strategies">each strategy's name and the names of its traded instruments</param>
        public Portfolio(PortfolioCommon.Environment env, IPortfolioBarPerformanceRaw bars, params string[][] strategies)
        {
            // Defaults use the same data feed given to each traded instrument below.
            m_defaults = new DefaultSymbolInfo(env, "Free Quotes");
            foreach (var strategy in strategies)
            {
                // Element 0 of each array is the strategy's name and the rest are its instruments.
                // For {"S1","A","B"} this gives a 3x2 grid with index 0, which is the count of
                // strategies added before it.
                var grid = new Grid(env, m_strategies.Count, 2, strategy.Skip(1).Select(name => new Instrument(name, "Free Quotes")).ToArray());
                // Each strategy gets new instances of the same two signals.
                m_strategies.Add(new Strategy(strategy[0], grid, new Signal("MovAvg Cross LE", "(9, 18)"), new Signal("Stop Loss", "(500)")));
            }
            m_atrt = new PortfolioATRTImpl(bars);
            // Commands are created last because they take the finished portfolio.
            m_commands = new Commands(env, this);
        }

        public override ICommandsCollection Commands { get { return m_commands; } }
        public override IPortfolioStrategies Strategies { get { return m_strategies; } }
        public override ISymbolsProperties SymbolsCommonSettings { get { return m_settings; } }
        public override IPortfolioProperties PortfolioProperties { get { return m_properties; } }
        public override IDefaultSymbolsInfo DefaultSymbolInfo { get { return m_defaults; } }
        public override IPortfolioAT ATRT { get { return m_atrt; } }
        public PortfolioATRTImpl ATRTImpl { get { return m_atrt; } }
        public override string PMMSignal { get { return ""; } }

        public override void Dispose()
        {
            // Commands and the ATRT implementation are disposed before the base class.
            m_commands.Dispose();
            m_atrt.Dispose();
            base.Dispose();
        }
    }

    /// <summary>
    /// An instance of a portfolio strategy running on one of its instruments: each Update moves its
    /// position and profit as a market would, unless it is paused.
    /// </summary>
    public class RunningStrategy : StrategyAT
    {
        readonly Random m_random;
        bool m_pause;

        public RunningStrategy(IPortfolioStrategy strategy, int index, string instrument) : base(strategy, index)
        {
            Instrument = instrument;
            Profile = "Paper";
            Account = "SIM 001";
            Status = "Running";
            ATMode = ATMode.Async;
            ELTraderID = index;
            // Seeding with the index makes a given index repeat the same sequence of moves on
            // every run.
            m_random = new Random(index);
        }

        public override string SerializedInstrumentChartContent { get { return Instrument; } }

        public override bool Pause
        {
            get { return m_pause; }
            // Pausing also switches the status text shown for the strategy.
            set { m_pause = value; Status = value ? "Paused" : "Running"; }
        }

        public override void ClosePosition()
        {
            // Open profit is realised into net profit before being zeroed: NetProfit 100 with
            // OpenPL 40 becomes 140.
            m_bt_perf.NetProfit += m_bt_perf.OpenPL;
            m_bt_perf.Position = 0;
            m_bt_perf.OpenPL = 0;
            m_bt_perf.Risk = 0;
        }

        public override bool Update()
        {
            // While paused, nothing changes and false is returned.
            if (m_pause)
                return false;
            if (m_bt_perf.Position == 0)
                m_bt_perf.Position = m_random.Next(2) == 0 ? -1 : 2;
            // The step is (u - 0.45) * 300 with u in [0, 1), so it lies in [-135, 165) and
            // averages +15 per call, rounded to cents.
            m_bt_perf.OpenPL = Math.Round(m_bt_perf.OpenPL + (m_random.NextDouble() - 0.45) * 300, 2);
            // Risk is 500 per unit of position: a position of 2 gives 1000, and -1 gives 500.
            m_bt_perf.Risk = 500 * Math.Abs(m_bt_perf.Position);
            return true;
        }

        public override void Dispose() { }
    }

    /// <summary>The portfolio's equity per bar; Update tells the bars that came since it was last called.</summary>
    public class Bars : IPortfolioBarPerformanceRaw
    {
        readonly List<PortfolioBarPerformance> m_bars = new List<PortfolioBarPerformance>();
        /// <summary>
        /// This holds the number of bars already reported by Update.
        /// </summary>
        int m_told;

        public void Add(PortfolioBarPerformance bar) { lock (m_bars) m_bars.Add(bar); }

        public void Update(out int from, out int to)
        {
            lock (m_bars)
            {
                // Both ends are inclusive. With 3 bars reported and 5 held, this gives 3 and 4 and
                // records 5; a later call with no new bars gives 5 and 4, an empty range.
                from = m_told;
                to = m_bars.Count - 1;
                m_told = m_bars.Count;
            }
        }

        /// <summary>
        /// Returns a copy, so the caller's array doesn't change when bars are added. The range must
        /// lie within the bars held, or GetRange throws.
        /// </summary>
        public PortfolioBarPerformance[] Get(int from, int count) { lock (m_bars) return m_bars.GetRange(from, count).ToArray(); }
    }

    /// <summary>A command on the selected grid cells; enabled while some are selected.</summary>
    public class SymbolsCommand : BaseCommand
    {
        readonly Action m_do;
        readonly Func<bool> m_can;

        public SymbolsCommand(IEnvironment env, Action action, Func<bool> can = null) : base(env)
        {
            m_do = action;
            // Without a condition, the command depends only on the selection.
            m_can = can ?? (() => true);
            // Ties the command's state to changes of the current selection.
            AddChangeCategory(ChangesCategory.CurrentSelectionChange);
        }

        public override bool UpdateState()
        {
            // The command is enabled only when at least one cell is selected and the extra
            // condition holds.
            m_enabled = m_environment.CurrentSymbols.Count > 0 && m_can();
            return m_enabled;
        }

        public override void Do() { m_do(); }
    }

    /// <summary>The example's commands: clear the selected instruments, copy them and paste them.</summary>
    public class Commands : CommandsCollectionBase
    {
        public Commands(PortfolioCommon.Environment env, Portfolio portfolio)
        {
            Add(CommandID.ClearInstrument, new SymbolsCommand(env, () =>
            {
                var selected = new SelectedSymbolsWrap(env.CurrentSymbols, portfolio);
                // Each selected cell is given an empty instrument, and Apply then writes the
                // selection back to the portfolio.
                selected.SelectedSymbols.ForEach(s => s.Symbol = new Instrument());
                selected.Apply();
            }));
            Add(CommandID.CopyGridSymbolsToClipboard, new SymbolsCommand(env, () => GridModel.SaveMeToClipboard(new GridModel(env.CurrentSymbols, portfolio))));
            // Paste is enabled only while the clipboard holds a grid model.
            Add(CommandID.PasteGridSymbolsFromClipboard, new SymbolsCommand(env, () => GridModel.RestoreMeFromClipboard().Apply(env.CurrentSymbols, portfolio), GridModel.IsMeInClipboard));
        }

        /// <summary>
        /// No dynamic commands: every id gets null.
        /// </summary>
        public override IDynamicCommand CreateDynamicCommand(CommandID id, ICurrentContext context) { return null; }
    }
}
