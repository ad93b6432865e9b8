/*
 * Drives the portfolio plug-in through a scripted session. It builds an environment and a
 * two-strategy portfolio, subscribes to selection and grid changes, then runs steps that select,
 * copy, paste and clear grid cells and switch the calculation mode. After each step it prints
 * every strategy's grid and the enabled commands. The shared env and portfolio fields hold the
 * objects Main creates, so the helpers must only run inside Main's using block. With "show" as the
 * first argument, Show then runs live strategies in a window.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PMAdapterInterface;
using PMAdapterInterface.commands;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;

namespace PortfolioExample
{
    /// <summary>
    /// Plays the portfolio plug-in over the library: selects strategies, instruments and signals,
    /// runs commands, copies and pastes grid cells, and prints what changes.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Set by Main's using statements and read by every helper and subscription handler.
        /// </summary>
        static PortfolioCommon.Environment env;
        static Portfolio portfolio;
        /// <summary>
        /// Show's tick fills this with one bar per call.
        /// </summary>
        static readonly Bars bars = new Bars();

        /// <param name="args">show [SECONDS]: then shows the portfolio's strategies running, for that long or until closed</param>
        [STAThread]
        static void Main(string[] args)
        {
            // Nested usings dispose the portfolio first, then the environment.
            using (env = new PortfolioCommon.Environment())
            using (portfolio = new Portfolio(env, bars, new[] { "Trend", "ES", "NQ", "YM" }, new[] { "Swing", "EURUSD", "GBPUSD" }))
            {
                env.PortfolioManager = portfolio;
                env.DataMediator.Subscribe(ChangesCategory.CurrentSelectionChange, data => Console.WriteLine("  selection: " + Selection()));
                // The handler assumes the change data is a GridRangeOwnedChanging and indexes
                // Strategies with its StrategyId, so any other data type would throw here.
                env.DataMediator.Subscribe(ChangesCategory.GridContentChange, data =>
                    Console.WriteLine("  grid of " + portfolio.Strategies[((GridRangeOwnedChanging)data).StrategyId].Name + " changed"));
                Print();

                Step("select strategy Swing", () => env.DataMediator.SelectStrategy(1));
                Step("select signal Stop Loss of Trend", () => env.DataMediator.SelectSignal(new SignalIdOwned(0, 1)));
                // Cells(0, 0, 0, 1, 0) spans strategy 0 from row 0, column 0 to row 1, column 0;
                // the step text names these rows ES and NQ.
                Step("select the rows of ES and NQ", () => env.DataMediator.SelectTrSymbols(new[] { Cells(0, 0, 0, 1, 0) }.ToList()));
                Step("copy", () => Run(CommandID.CopyGridSymbolsToClipboard));
                Step("select the first cell of Swing", () => env.DataMediator.SelectInfSymbol(1, 0, 0));
                Step("paste the block", () => Run(CommandID.PasteGridSymbolsFromClipboard));
                Step("select YM and copy it", () => { env.DataMediator.SelectInfSymbol(0, 2, 0); Run(CommandID.CopyGridSymbolsToClipboard); });
                // Cells(1, 0, 1, 2, 1) spans strategy 1 from row 0 to row 2 of column 1.
                Step("select the second column of Swing and paste the cell", () => { env.DataMediator.SelectSymbol(Cells(1, 0, 1, 2, 1)); Run(CommandID.PasteGridSymbolsFromClipboard); });
                Step("select the row of NQ and clear it", () => { env.DataMediator.SelectTrSymbol(0, 1); Run(CommandID.ClearInstrument); });
                Step("switch to real-time calculation", () => env.CurrentMode = Mode.RT);
                Step("switch back", () => env.CurrentMode = Mode.Original);
                // A second argument that isn't an integer makes int.Parse throw; without one, Show
                // gets 0 and the window stays open until closed.
                if (args.Length > 0 && args[0] == "show")
                    Show(args.Length > 1 ? int.Parse(args[1]) : 0);
            }
        }

        /// <summary>
        /// Runs the strategies on three instruments and shows their progress and the portfolio's
        /// performance graph; each second the strategies move and the portfolio gets a bar.
        /// </summary>
        static void Show(int seconds)
        {
            var atrt = portfolio.ATRTImpl;
            // Two instances of strategy 0 and one of strategy 1 run, with ids 1 to 3, on the named
            // instruments.
            atrt.AddRTStrategy(new RunningStrategy(portfolio.Strategies[0], 1, "ES"));
            atrt.AddRTStrategy(new RunningStrategy(portfolio.Strategies[0], 2, "YM"));
            atrt.AddRTStrategy(new RunningStrategy(portfolio.Strategies[1], 3, "GBPUSD"));
            // Flattens every running strategy's instances into one list, so each tick sums over
            // all of them.
            var instances = atrt.SelectMany(s => Enumerable.Range(0, s.Strategies.Count).Select(i => s.Strategies[i])).ToList();
            // Each tick advances the clock a minute before stamping its bar, so the first bar is
            // at 9:01.
            var time = DateTime.Today.AddHours(9);
            Action tick = () =>
            {
                atrt.UpdateImpl();
                bars.Add(new PortfolioBarPerformance
                {
                    ClosedEquity = instances.Sum(s => s.BackTestPerformance.NetProfit),
                    OpenProfit = instances.Sum(s => s.BackTestPerformance.OpenPL),
                    RiskCapital = instances.Sum(s => s.BackTestPerformance.Risk),
                    TimeInTicks = (time = time.AddMinutes(1)).Ticks
                });
            };
            // Thirty ticks before the window opens give the graph history, covering 9:01 to 9:30.
            for (int i = 0; i < 30; ++i)
                tick();

            // Set before StartRT, which is passed this currency's ValueSign.
            portfolio.PortfolioProperties.Currency.Value = "USD";
            var form = new Form { Text = "Portfolio", Width = 900, Height = 640 };
            var graph = new PortfolioCommon.dialogs.controls.GraphPanel { Dock = DockStyle.Fill };
            var progress = new PortfolioCommon.dialogs.RTProgressCtrl(Mode.AT, portfolio) { Dock = DockStyle.Top, Height = 200 };
            form.Controls.Add(graph);
            // Added after the graph, the progress control is docked first and takes the top 200
            // pixels; the graph fills the rest.
            form.Controls.Add(progress);
            graph.StartRT(portfolio, new PortfolioCommon.dialogs.controls.PerformanceLines(), portfolio.PortfolioProperties.Currency.ValueSign);
            // A Windows Forms timer, so each tick runs on the UI thread between messages.
            var timer = new Timer { Interval = 1000, Enabled = true };
            timer.Tick += (s, e) => tick();
            // A second timer closes the form after the given seconds.
            if (seconds > 0)
                new Timer { Interval = seconds * 1000, Enabled = true }.Tick += (s, e) => form.Close();
            // Blocks until the form closes; the timers are disposed only after that.
            Application.Run(form);
            timer.Dispose();
            graph.StopRT();
        }

        static GridRangeOwned Cells(int strategy, int from_row, int from_column, int to_row, int to_column)
        {
            return new GridRangeOwned(strategy, new GridRange(new GridRC(from_row, from_column), new GridRC(to_row, to_column)));
        }

        /// <summary>
        /// Prints whether the command is enabled and runs it only if so.
        /// </summary>
        static void Run(CommandID id)
        {
            var command = portfolio.Commands.GetCommand(id);
            Console.WriteLine("  " + id + (command.Enabled ? " runs" : " is disabled"));
            if (command.Enabled)
                command.Do();
        }

        static void Step(string text, Action action)
        {
            Console.WriteLine(text);
            action();
            // The mode and the async selections come through window messages.
            Application.DoEvents();
            Print();
        }

        /// <summary>
        /// Joins current strategies, cell ranges and signals with "; ", or returns "none" when all
        /// three are empty; after step 36 it reads "signal &lt;name&gt; of Trend".
        /// </summary>
        static string Selection()
        {
            var strategies = Enumerable.Range(0, env.CurrentStrategies.Count).Select(i => "strategy " + portfolio.Strategies[env.CurrentStrategies[i]].Name);
            var symbols = Enumerable.Range(0, env.CurrentSymbols.Count).Select(i => env.CurrentSymbols[i]).Select(r =>
                "cells " + r.Range.From.Row + "," + r.Range.From.Column + "-" + r.Range.To.Row + "," + r.Range.To.Column + " of " + portfolio.Strategies[r.ID].Name);
            var signals = Enumerable.Range(0, env.CurrentSignals.Count).Select(i => env.CurrentSignals[i]).Select(s =>
                "signal " + portfolio.Strategies[s.StrategyID].Signals[s.Id.Value].ReadeableName() + " of " + portfolio.Strategies[s.StrategyID].Name);
            return string.Join("; ", strategies.Concat(symbols).Concat(signals).DefaultIfEmpty("none"));
        }

        /// <summary>
        /// Prints each strategy's grid, then the mode and which of the three grid commands are
        /// enabled.
        /// </summary>
        static void Print()
        {
            for (int i = 0; i < portfolio.Strategies.Count; ++i)
                Console.WriteLine("  " + portfolio.Strategies[i].Name + ": " + portfolio.Strategies[i].Grid);
            Console.WriteLine("  mode " + env.CurrentMode + "; enabled: " + string.Join(", ",
                new[] { CommandID.ClearInstrument, CommandID.CopyGridSymbolsToClipboard, CommandID.PasteGridSymbolsFromClipboard }.Where(id => portfolio.Commands.GetCommand(id).Enabled)));
        }
    }
}
