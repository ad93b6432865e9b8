/*
 * Exercises the portfolio library through the example Portfolio, built over an Environment that
 * carries the change notifiers, event generators, data mediator, current selections and mode. The
 * constructor makes two strategies from name-then-symbols arrays, registers the portfolio as the
 * environment's PortfolioManager and only then refreshes its commands; Dispose releases the
 * portfolio before the environment. Tests cover event order, selection rules, commands, binary
 * saves including older ones, instrument rules, grid copy and paste, running strategies and the
 * WinForms controls. The controls' mouse handlers are invoked by reflection while Pump and Wait
 * run the message loop, and tests that write registry values delete them in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using PMAdapterInterface;
using PMAdapterInterface.commands;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;
using PortfolioCommon;
using PortfolioCommon.dialogs;
using PortfolioCommon.dialogs.controls;
using PortfolioCommon.grid;
using PortfolioCommon.Signals;
using PortfolioExample;
using Xunit;
using ZendeDor;
using Environment = PortfolioCommon.Environment;
using static Tests.Ui;

namespace Tests
{
    /// <summary>The portfolio library through the example's portfolio, as its caller hands it in.</summary>
    public class PortfolioTests : IDisposable
    {
        readonly Environment env = new Environment();
        readonly Portfolio portfolio;
        /// <summary>
        /// Bars handed to the portfolio; tests add bars here directly and then read them back
        /// through its bar performance and graph.
        /// </summary>
        readonly Bars bars = new Bars();

        public PortfolioTests()
        {
            // Each array is a strategy name followed by its symbols, one per row; the grids show
            // one more empty row than symbols, so Trend has four rows and Swing three.
            portfolio = new Portfolio(env, bars, new[] { "Trend", "ES", "NQ", "YM" }, new[] { "Swing", "EURUSD", "GBPUSD" });
            env.PortfolioManager = portfolio;
            portfolio.Commands.Refresh();
        }

        public void Dispose()
        {
            portfolio.Dispose();
            env.Dispose();
        }

        static GridRangeOwned Cells(int strategy, int from_row, int from_column, int to_row, int to_column)
        {
            // Wraps a cell range of one strategy's grid, given by its first and last row and
            // column, with the index of the strategy that owns it.
            return new GridRangeOwned(strategy, new GridRange(new GridRC(from_row, from_column), new GridRC(to_row, to_column)));
        }

        static void Pump()
        {
            // Several DoEvents passes let posted notifications, such as a mode change, run before
            // the test checks them.
            for (int i = 0; i < 5; ++i)
                Application.DoEvents();
        }

        [Fact]
        public void EventsReachTheirCategoriesHighPriorityFirstAndTheModeIsChecked()
        {
            var calls = new List<string>();
            env.ChangesNotifier.Subscribe(ChangesCategory.StrategyNameChanged, data => calls.Add("names " + data));
            env.ChangesNotifierEx.SubscribeHighPriority(ChangesCategory.StrategyNameChanged, data => calls.Add("first " + data));
            env.ChangesNotifier.Subscribe(ChangesCategory.WorkspaceChange, data => calls.Add("workspace " + data));
            env.ChangesNotifier.Subscribe(ChangesCategory.CurrentModeChanged, data => calls.Add("mode " + env.CurrentMode));
            // Generating StrategyChange with 7 reaches the name subscribers, the high-priority one
            // first, and also the workspace subscriber, while WorkspaceNameChange with 8 reaches
            // none of them.
            env.EventsGenerators.GetGenerator(EventsID.StrategyChange).Generate(7);
            env.EventsGenerators.GetGenerator(EventsID.WorkspaceNameChange).Generate(8);
            Assert.Equal(new[] { "first 7", "names 7", "workspace 7" }, calls);

            calls.Clear();
            env.CurrentMode = Mode.RT;
            // Setting the mode is reported only after the message loop runs, and setting the same
            // mode twice yields one call.
            env.CurrentMode = Mode.RT;
            Assert.Empty(calls);
            Pump();
            Assert.Equal(new[] { "mode RT" }, calls);
            Assert.True(env.IsCurrentModeATorRT);
            // Invariant is refused with an exception and the mode stays RT.
            Assert.Throws<ArgumentOutOfRangeException>(() => env.CurrentMode = Mode.Invariant);
            Assert.Equal(Mode.RT, env.CurrentMode);
        }

        int[] Selections()
        {
            // Counts in a fixed order: strategies, symbols, symbol lists, signal lists, signals.
            return new[] { env.CurrentStrategies.Count, env.CurrentSymbols.Count, env.CurrentSymbolList.Count, env.CurrentSignalList.Count, env.CurrentSignals.Count };
        }

        [Fact]
        public void EachSelectionReplacesTheOthersAndIsClampedWhenStrategiesGo()
        {
            int events = 0;
            env.DataMediator.Subscribe(ChangesCategory.CurrentSelectionChange, data => ++events);
            var mediator = env.DataMediator;
            mediator.SelectStrategy(1);
            // Each select leaves only its own kind selected, as the five-count arrays show.
            Assert.Equal(new[] { 1, 0, 0, 0, 0 }, Selections());
            Assert.Equal(1, env.CurrentStrategies[0]);
            mediator.SelectSymbolList(0);
            Assert.Equal(new[] { 0, 0, 1, 0, 0 }, Selections());
            mediator.SelectSignalList(1);
            Assert.Equal(new[] { 0, 0, 0, 1, 0 }, Selections());
            mediator.SelectSignal(new SignalIdOwned(0, 1));
            Assert.Equal(new[] { 0, 0, 0, 0, 1 }, Selections());
            mediator.SelectTrSymbol(0, 2);
            Assert.Equal(new[] { 0, 1, 0, 0, 0 }, Selections());
            // SelectTrSymbol picks row 2 of strategy 0 across columns 0 and 1.
            Assert.Equal(Cells(0, 2, 0, 2, 1), env.CurrentSymbols[0]);
            mediator.SelectTrSymbol(0, 2);
            // Six selects but five events: repeating the same symbol selection raises none.
            Assert.Equal(5, events);

            // Trend goes: the cells of its 4 rows fall on Swing's 3, and a range that starts past them goes.
            mediator.SelectSymbols(new List<GridRangeOwned> { Cells(0, 0, 0, 3, 0), Cells(0, 3, 1, 3, 1) });
            ((Strategies)portfolio.Strategies).RemoveAt(0);
            // After RemoveAt the Delete change is generated by hand, and the selection checked
            // after it is clamped to the strategy now at index 0.
            env.EventsGenerators.GetGenerator(EventsID.StrategiesCollectionChange).Generate(new StrategyChangeInfo(0, ChangeType.Delete));
            Assert.Equal(new[] { Cells(0, 0, 0, 2, 0) }, Enumerable.Range(0, env.CurrentSymbols.Count).Select(i => env.CurrentSymbols[i]));
            ((Strategies)portfolio.Strategies).RemoveAt(0);
            env.EventsGenerators.GetGenerator(EventsID.StrategiesCollectionChange).Generate(new StrategyChangeInfo(0, ChangeType.Delete));
            // With both strategies gone no selected range is left.
            Assert.Equal(0, env.CurrentSymbols.Count);
        }

        /// <summary>
        /// Test aggregate whose constructor adds the given commands in order through AddCmd.
        /// </summary>
        class Agg : AggCommand
        {
            public Agg(IEnvironment env, params ICommand[] commands) : base(env)
            {
                foreach (var command in commands)
                    AddCmd(command);
            }
        }

        [Fact]
        public void CommandsFollowTheSelectionAndTheModeAndAnAggregateRunsItsFirstEnabledOne()
        {
            var clear = portfolio.Commands.GetCommand(CommandID.ClearInstrument);
            var copy = portfolio.Commands.GetCommand(CommandID.CopyGridSymbolsToClipboard);
            int changes = 0;
            clear.Changed += data => ++changes;
            Assert.False(clear.Enabled);
            env.DataMediator.SelectTrSymbol(0, 1);
            // A symbol selection enables both commands and raises clear's Changed once.
            Assert.True(clear.Enabled && copy.Enabled);
            Assert.Equal(1, changes);
            env.CurrentMode = Mode.AT;
            // In AT mode clearing is disabled while copying stays enabled.
            Assert.False(clear.Enabled);
            Assert.True(copy.Enabled);
            env.CurrentMode = Mode.Original;
            clear.Do();
            // Clearing removes NQ from row 1 of Trend and leaves the row in place.
            Assert.Equal("ES, | , | YM, | ,", portfolio.Strategies[0].Grid.ToString());

            var ran = new List<string>();
            using (var agg = new Agg(env, new SymbolsCommand(env, () => ran.Add("a"), () => false), new SymbolsCommand(env, () => ran.Add("b")), new SymbolsCommand(env, () => ran.Add("c"))))
            {
                env.DataMediator.SelectTrSymbol(0, 0);
                Assert.True(agg.Enabled);
                agg.Do();
                // The first command is disabled by its predicate, so the aggregate runs the second
                // only and skips the third.
                Assert.Equal(new[] { "b" }, ran);
            }
        }

        static T RoundTrip<T>(T value)
        {
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, value);
            stream.Position = 0;
            return (T)new BinaryFormatter().Deserialize(stream);
        }

        /// <summary>An object read from a save that holds only the given fields.</summary>
        static T ReadOld<T>(params object[] fields)
        {
            // Names and values alternate in fields; the serialization constructor is then called
            // directly as if reading a save that held only those entries.
            var info = new SerializationInfo(typeof(T), new FormatterConverter());
            for (int i = 0; i < fields.Length; i += 2)
                info.AddValue((string)fields[i], fields[i + 1]);
            return (T)typeof(T).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new[] { typeof(SerializationInfo), typeof(StreamingContext) }, null).Invoke(new object[] { info, new StreamingContext() });
        }

        [Fact]
        public void SettingsAreSavedAndReadBackAlsoFromOlderSaves()
        {
            var properties = new PortfolioProperties { InitialCapital = 5000, RiskAversion = 7 };
            properties.Currency.Value = "EUR";
            var read = RoundTrip(properties);
            Assert.Equal(new object[] { 5000.0, 7u, "EUR" }, new object[] { read.InitialCapital, read.RiskAversion, read.Currency.Value });
            var old = ReadOld<PortfolioProperties>("m_marginPerCtrct", new PotentialLossRules(), "m_potentialLossPerCtrct", new PotentialLossRules(),
                "m_total_position_size", 50.0, "m_position_size", 60.0, "m_initial_capital", 7000.0, "m_StdDevCount", 4u);
            // Entries missing from the old save come back as risk aversion 3 and currency None.
            Assert.Equal(new object[] { 7000.0, 1u, 3u, "None" }, new object[] { old.InitialCapital, old.StdDevCount, old.RiskAversion, old.Currency.Value });

            // The default currency lives in the registry under RegistryUtils.SubKeyPath as
            // DefaultCurrency; new instances and old saves take it, and finally removes it so
            // other tests see no default.
            Assert.True(PrefCurrency.DefaultIsEmpty);
            PrefCurrency.SaveAsDefault("GBP");
            try
            {
                Assert.Equal("GBP", new PrefCurrency().Value);
                Assert.Equal("GBP", ReadOld<PrefCurrency>().Value);
                Assert.Equal("£", new PrefCurrency().ValueSign);
                // A currency code outside the known list is refused.
                Assert.Throws<ArgumentOutOfRangeException>(() => new PrefCurrency().Value = "XYZ");
            }
            finally
            {
                Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegistryUtils.SubKeyPath, true).DeleteValue("DefaultCurrency");
            }

            var settings = new SymbolsCommonSettings { TimeZone = TimeZoneMode.Exchange, AnchorBackInterval = true };
            settings.BackInterval = new SBackInterval(SBackInterval.BackType.DaysBack, new DateTime(2026, 1, 2), 30);
            var settings_read = RoundTrip(settings);
            Assert.Equal(settings.BackInterval, settings_read.BackInterval);
            Assert.Equal(TimeZoneMode.Exchange, settings_read.TimeZone);
            var kept = new SymbolsCommonSettings { ServerMode = DataServerMode.Offline };
            // AssignOnSerialize takes the back interval's count but keeps this object's server
            // mode, and the start date does not come over as it is.
            kept.AssignOnSerialize(new SymbolsCommonSettings { AnchorBackInterval = false, BackInterval = settings.BackInterval, ServerMode = DataServerMode.OnLine });
            Assert.Equal(new object[] { 30, DataServerMode.Offline }, new object[] { kept.BackInterval.Count, kept.ServerMode });
            Assert.NotEqual(settings.BackInterval.From, kept.BackInterval.From);

            var defaults = new DefaultSymbolInfo(env, "Free Quotes") { Defaults = new Instrument("ES", "Free Quotes") { SessionName = "24 Hour" } };
            Assert.Equal(defaults.Defaults, RoundTrip(defaults).Defaults);
            // A save holding only m_data gives category None and a daily resolution.
            var older = ReadOld<DefaultSymbolInfo>("m_data", new SymbolInfo("ES", "Free Quotes"));
            Assert.Equal(new object[] { "ES", ZendeDor.ESymbolCategory.None, EResolution.eRESOLUTION_DAY }, new object[] { older.Defaults.Name, older.Defaults.Category, older.Defaults.Resolution.Type });
        }

        [Fact]
        public void InstrumentsKeepTheirFeedsAndChartsRules()
        {
            var minute = new Instrument("ES", "Free Quotes") { Resolution = new Resolution(EResolution.eRESOLUTION_MINUTE, 5) };
            // On this feed a minute resolution fails the check and is reset to one day; on another
            // feed it passes.
            Assert.False(minute.check_resolutuion());
            Assert.Equal(new Resolution(EResolution.eRESOLUTION_DAY, 1), minute.Resolution);
            var other = new Instrument("ES", "Other Feed") { Resolution = new Resolution(EResolution.eRESOLUTION_MINUTE, 5) };
            Assert.True(other.check_resolutuion());

            var line_break = new Instrument("ES", "Other Feed") { ChartType = (int)ChartType.LineBreakType, LineBreaks = 250000 };
            // Line breaks above the limit are cut to 100000, and a renko resolution on this chart
            // type falls back to minutes while keeping its 5.
            Assert.False(line_break.check_chart_type());
            Assert.Equal(100000, line_break.LineBreaks);
            var renko = new Instrument("ES", "Other Feed") { ChartType = (int)ChartType.KgRgType, Resolution = new Resolution(EResolution.eRESOLUTION_RENKO, 5) };
            Assert.False(renko.check_chart_type());
            Assert.Equal(new Resolution(EResolution.eRESOLUTION_MINUTE, 5), renko.Resolution);

            var session = new Instrument("ES", "Other Feed") { SessionName = "Day Session", Resolution = new Resolution(EResolution.eRESOLUTION_DAY, 1), Margin = 5 };
            var back = new Instrument(session.AsSymbolInfo);
            // Going through SymbolInfo keeps the session and resolution but not the margin, which
            // comes back 0.
            Assert.Equal(new object[] { "Day Session", 0.0, session.Resolution }, new object[] { back.SessionName, back.Margin, back.Resolution });
            Assert.Equal(100, session.AsSymbolInfo.SessionType_);
            // Session names and SessionType_ values map both ways: Day Session gives 100, and a
            // SymbolInfo with 201 gives 24 Hour.
            Assert.Equal("24 Hour", new Instrument(new SymbolInfo("ES", "Feed", "", 0, new SymbolInfo.Resolution(4, 1), 201, 1, "")).SessionName);
        }

        [Fact]
        public void GridCellsAreCopiedFromWholeRowsAndPastedAsACellOrABlock()
        {
            env.DataMediator.SelectSymbols(new List<GridRangeOwned> { Cells(0, 0, 0, 1, 1), Cells(1, 1, 0, 1, 1) });
            var rows = new GridModel(env.CurrentSymbols, portfolio);
            // Whole-row selections in two strategies copy as one block: rows 0 and 1 of Trend and
            // row 1 of Swing, two columns wide.
            Assert.Equal(new[] { "ES", "NQ", "GBPUSD" }, Enumerable.Range(0, 3).Select(r => rows.Symbols[r, 0].Name));
            Assert.Equal(2, rows.Symbols.GetLength(1));
            env.DataMediator.SelectSymbols(new List<GridRangeOwned> { Cells(0, 0, 0, 1, 1), Cells(1, 0, 0, 0, 0) });
            // Mixing whole rows with a single cell gives an empty model.
            Assert.True(new GridModel(env.CurrentSymbols, portfolio).Empty);

            env.DataMediator.SelectInfSymbol(0, 2, 0);
            GridModel.SaveMeToClipboard(new GridModel(env.CurrentSymbols, portfolio));
            Assert.True(GridModel.IsMeInClipboard());
            var cell = GridModel.RestoreMeFromClipboard();
            // SelectInfSymbol picks one cell, here YM at row 2 of Trend, and it comes back from
            // the clipboard as a single cell.
            Assert.True(cell.IsSingle);
            env.DataMediator.SelectSymbols(new List<GridRangeOwned> { Cells(1, 0, 1, 1, 1), Cells(0, 3, 0, 3, 0) });
            cell.Apply(env.CurrentSymbols, portfolio);
            // A single cell is pasted into every selected cell: column 1 of Swing's two rows and
            // row 3 of Trend.
            Assert.Equal("EURUSD,YM | GBPUSD,YM | ,", portfolio.Strategies[1].Grid.ToString());
            Assert.Equal("ES, | NQ, | YM, | YM,", portfolio.Strategies[0].Grid.ToString());
            env.DataMediator.SelectSymbols(new List<GridRangeOwned> { Cells(0, 1, 0, 1, -1) });
            cell.Apply(env.CurrentSymbols, portfolio);
            // A range ending at column -1 covers the whole row, so row 1 gets YM in both columns.
            Assert.Equal("ES, | YM,YM | YM, | YM,", portfolio.Strategies[0].Grid.ToString());
            env.DataMediator.SelectInfSymbol(1, 0, 1);
            rows.Apply(env.CurrentSymbols, portfolio);
            // The block pastes from the picked cell down: its first column fills column 1 of
            // Swing's rows 0 to 2, and column 0 is left as it was.
            Assert.Equal("EURUSD,ES | GBPUSD,NQ | ,GBPUSD", portfolio.Strategies[1].Grid.ToString());

            SignalListBuffer.SaveRawDataToClipboard(new[] { "MovAvg Cross LE" });
            Assert.True(SignalListBuffer.IsMeInClipboard());
            Assert.Equal(new[] { "MovAvg Cross LE" }, SignalListBuffer.RestoreRawDataFromClipBoard());
        }

        [Fact]
        public void RunningStrategiesAreGroupedAndOnlyNewBarsAdded()
        {
            var atrt = portfolio.ATRTImpl;
            var trend = portfolio.Strategies[0];
            var swing = portfolio.Strategies[1];
            atrt.AddRTStrategy(new RunningStrategy(trend, 1, "ES"));
            atrt.AddRTStrategy(new RunningStrategy(trend, 2, "NQ"));
            atrt.AddRTStrategy(new RunningStrategy(swing, 3, "EURUSD"));
            atrt.AddRTStrategy(new RunningStrategy(trend, 4, "YM"));
            // Running instances are grouped by strategy only while additions of the same strategy
            // follow each other, so YM, added after Swing, starts a second Trend group.
            Assert.Equal(new[] { "Trend 2", "Swing 1", "Trend 1" }, atrt.Select(s => s.Name + " " + s.Strategies.Count));

            var changed = new List<int>();
            atrt.First().Strategies.Changed += (items, indexes) => changed.AddRange(indexes);
            ((RunningStrategy)atrt.First().Strategies[0]).Pause = true;
            atrt.UpdateImpl();
            // After its instance 0 is paused, an update reports only index 1 of the first group as
            // changed.
            Assert.Equal(new[] { 1 }, changed);

            bars.Add(new PortfolioBarPerformance { ClosedEquity = 1 });
            bars.Add(new PortfolioBarPerformance { ClosedEquity = 2 });
            // Update returns 0 with two bars, then 2 after a third is added; the final list holds
            // each bar once, so bars already taken are not added again.
            Assert.Equal(0, atrt.BarPerformance.Update());
            bars.Add(new PortfolioBarPerformance { ClosedEquity = 3 });
            Assert.Equal(2, atrt.BarPerformance.Update());
            atrt.BarPerformance.Update();
            Assert.Equal(new[] { 1.0, 2, 3 }, atrt.BarPerformance.Select(b => b.ClosedEquity));
        }

        /// <summary>Three running instances: two of Trend, one of Swing; the form shows the control.</summary>
        T Show<T>(Func<T> create) where T : Control
        {
            var atrt = portfolio.ATRTImpl;
            atrt.AddRTStrategy(new RunningStrategy(portfolio.Strategies[0], 1, "ES"));
            atrt.AddRTStrategy(new RunningStrategy(portfolio.Strategies[0], 2, "YM"));
            atrt.AddRTStrategy(new RunningStrategy(portfolio.Strategies[1], 3, "GBPUSD"));
            // The control is built only after the three instances are registered, and Pump lets
            // the shown form create handles and lay out before the test reads it.
            var control = create();
            control.Dock = DockStyle.Fill;
            var form = new Form { Width = 900, Height = 400 };
            form.Controls.Add(control);
            form.Show();
            Pump();
            return control;
        }

        static void Mouse(Control control, string what, Point point)
        {
            // Calls the control's protected OnMouse handler of that name with a left-button event
            // at the point.
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0) });
        }

        static Point At(SourceGrid.Grid grid, int row, int column)
        {
            // A point 5 pixels inside the cell: the widths of the columns before it and the
            // heights of the rows before it are summed, so row 0, column 2 lies just past the
            // start of column 2.
            return new Point(Enumerable.Range(0, column).Sum(grid.Columns.GetWidth) + 5, Enumerable.Range(0, row).Sum(r => grid.Rows[r].Height) + 5);
        }

        static void Wait(int milliseconds)
        {
            var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            // Pumps messages until the time passes, so work queued on the message loop runs
            // meanwhile.
            Until(() => DateTime.UtcNow >= end);
        }

        [Fact]
        public void ProgressGridShowsEachRunningStrategyAndItsButtonsRunIt()
        {
            var progress = Show(() => new PortfolioCommon.dialogs.RTProgressCtrl(Mode.RT, portfolio));
            var grid = Get<SourceGrid.Grid>(progress, "GridControl");
            var text = new Func<int, int, string>((row, column) => Convert.ToString(((SourceGrid.Cells.Cell)grid[row, column]).Value));
            // Rows are the header, then each group's strategy row followed by its instances.
            Assert.Equal(new[] { "Instrument", "Trend", "ES", "YM", "Swing", "GBPUSD" }, Enumerable.Range(0, grid.Rows.Count).Select(r => text(r, 0)));
            // Row 2 is the ES instance: flat position, zero profit, running.
            Assert.Equal(new[] { "Flat", "¤0.00", "Running" }, new[] { text(2, 1), text(2, 2), text(2, 6) });

            int redrawn = 0;
            grid.Invalidated += (sender, e) => ++redrawn;
            // The grid is not redrawn while nothing changes; an update makes it redraw within 200
            // ms, and row 3 then shows +2.
            Wait(200);
            Assert.Equal(0, redrawn);
            portfolio.ATRTImpl.UpdateImpl();
            Wait(200);
            Assert.True(redrawn > 0);
            Assert.Equal("+2", text(3, 1));

            var ym = (RunningStrategy)portfolio.ATRTImpl.First().Strategies[1];
            // Column 7 of the YM row pauses it; column 8 leaves it with position 0 and its own
            // button disabled.
            Mouse(grid, "Down", At(grid, 3, 7));
            Assert.True(ym.Pause);
            Mouse(grid, "Down", At(grid, 3, 8));
            Assert.Equal(0, ym.BackTestPerformance.Position);
            Assert.False(((SourceGrid.Cells.Button)grid[3, 8]).Enabled);

            PMAdapterInterface.CurrentStrategyContext.StrategyCtx current = null;
            PMAdapterInterface.CurrentStrategyContext.Changed changed = ctx => current = ctx;
            PMAdapterInterface.CurrentStrategyContext.Instance.EChanged += changed;
            // Clicking the first column of the GBPUSD row makes it the current strategy context,
            // with its id 3 and its symbol.
            Mouse(grid, "Down", At(grid, 5, 0));
            PMAdapterInterface.CurrentStrategyContext.Instance.EChanged -= changed;
            Assert.Equal(new object[] { 3, "GBPUSD" }, new object[] { current.id, current.SerializedSymbol });

            try
            {
                // The press lands 2 pixels before column 2 starts, on column 1's edge, and the
                // drag moves 30 pixels to resize column 1; a new control reads that width back
                // from the RTColsSettings registry value, which finally removes without throwing
                // if it is absent.
                var edge = At(grid, 0, 2);
                Mouse(grid, "Down", new Point(edge.X - 7, edge.Y));
                Mouse(grid, "Move", new Point(edge.X + 23, edge.Y));
                Mouse(grid, "Up", new Point(edge.X + 23, edge.Y));
                int width = grid.Columns.GetWidth(1);
                progress.Visible = false;
                var again = Get<SourceGrid.Grid>(new PortfolioCommon.dialogs.RTProgressCtrl(Mode.RT, portfolio), "GridControl");
                Assert.Equal(width, again.Columns.GetWidth(1));
            }
            finally
            {
                Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegistryUtils.SubKeyPath, true).DeleteValue("RTColsSettings", false);
            }
        }

        [Fact]
        public void GraphDrawsThePortfolioLinesAndZoomsWithinItsLimits()
        {
            var graph = Show(() => new PortfolioCommon.dialogs.controls.GraphPanel());
            var time = new DateTime(2026, 12, 11, 9, 0, 0);
            for (int i = 0; i < 40; ++i)
                bars.Add(new PortfolioBarPerformance { ClosedEquity = i, OpenProfit = 10, RiskCapital = 100, TimeInTicks = time.AddMinutes(i).Ticks });
            var lines = new PortfolioCommon.dialogs.controls.PerformanceLines();
            graph.StartRT(portfolio, lines, "$");
            var control = Get<ZedGraph.ZedGraphControl>(graph, "zg1");
            var pane = control.GraphPane;
            Assert.Equal(new[] { "Initial Capital($)", "Net Profit($)", "Equity($)", "Buying Power($)" }, pane.CurveList.Select(c => c.Label.Text));
            // With 40 bars the last point, bar 39, reads initial capital 100000, net profit 100000
            // + 39 closed equity, equity 100039 + 10 open profit = 100049, and buying power 100049
            // - 100 risk capital = 99949.
            Assert.Equal(new[] { 100000.0, 100039, 100049, 99949 }, pane.CurveList.Select(c => c.Points[39].Y));

            lines.Equity = new PortfolioCommon.dialogs.controls.LineProperties(Color.Blue);
            graph.OnLinesChanged(lines);
            // OnLinesChanged recolours the existing curve.
            Assert.Equal(Color.Blue.ToArgb(), pane.CurveList["Equity($)"].Color.ToArgb());

            var zoom = (PortfolioCommon.dialogs.controls.ZedGraphControl)control;
            var center = new MouseEventArgs(MouseButtons.None, 0, (int)(pane.Chart.Rect.Left + pane.Chart.Rect.Width / 2), (int)(pane.Chart.Rect.Top + pane.Chart.Rect.Height / 2), 0);
            for (int i = 0; i < 30; ++i)
                zoom.OnZoom(zoom, new MouseEventArgs(MouseButtons.None, 0, center.X, center.Y, -120), false);
            // Thirty wheel steps one way keep the x axis within 1 and 39 + 38 / 4 = 48.5, a
            // quarter of the 38-bar span past the last bar; sixty steps the other way never narrow
            // it below 3.
            Assert.True(pane.XAxis.Scale.Min >= 1 && pane.XAxis.Scale.Max <= 39 + 38 / 4.0, pane.XAxis.Scale.Min + ".." + pane.XAxis.Scale.Max);
            for (int i = 0; i < 60; ++i)
                zoom.OnZoom(zoom, new MouseEventArgs(MouseButtons.None, 0, center.X, center.Y, 120), false);
            Assert.True(pane.XAxis.Scale.Max - pane.XAxis.Scale.Min >= 3 - 1e-9);

            Wait(700);
            portfolio.ATRTImpl.UpdateImpl();
            // While running, an update sets the strategies-changed flag; after StopRT the curves
            // are cleared and an update no longer sets it.
            Assert.True(Get<bool>(graph, "m_strategies_changed"));
            Wait(700);
            graph.StopRT();
            Assert.Empty(pane.CurveList);
            portfolio.ATRTImpl.UpdateImpl();
            Assert.False(Get<bool>(graph, "m_strategies_changed"));
        }

        [Fact]
        public void SmallToolsCompareSavesAppendExtensionsAndCheckItems()
        {
            var properties = new PortfolioProperties();
            var comparator = new ObjectsThroughSerializeComparator(properties);
            Assert.False(comparator.Changed);
            properties.InitialCapital = 1;
            // The comparator reports a change made to a field after it was built.
            Assert.True(comparator.Changed);

            var save = new SaveAsEx(".csv") { Filter = "Text|*.csv|All|*.*", FileName = "report.txt" };
            // With the first filter a name lacking .csv gets it appended, a name ending in .csv is
            // kept, and with the All filter the name is left as given.
            Assert.Equal("report.txt.csv", save.FileName);
            save.FileName = "report.csv";
            Assert.Equal("report.csv", save.FileName);
            save.FilterIndex = 2;
            save.FileName = "report.txt";
            Assert.Equal("report.txt", save.FileName);

            var combo = new CheckComboBox();
            var items = new[] { new CheckComboBoxItem("ES", false), new CheckComboBoxItem("NQ", true) };
            combo.Items.AddRange(items);
            var told = new List<object>();
            combo.CheckStateChanged += (sender, e) => told.Add(sender);
            combo.SelectedIndex = 0;
            combo.SelectedIndex = 1;
            // Selecting an item toggles its check state, ES off to on and NQ on to off, and the
            // event's sender is the toggled item.
            Assert.Equal(new[] { true, false }, items.Select(i => i.CheckState));
            Assert.Equal(items, told);
        }
    }
}
