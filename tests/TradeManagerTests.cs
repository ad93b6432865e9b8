/*
 * Tests drive a paper trading plug-in through a TradingHost with text commands, then check that a
 * TradeManager, its trading profiles and the host's trade manager window reflect the resulting
 * accounts, orders, positions and logs. The constructor connects, subscribes this instance's
 * Broker symbol and posts a first quote of bid 100 and ask 101, so market buys fill at 101. Place
 * reads the order id back from the log and State waits for an order to reach a status. The window
 * tests first call Show, which places one filled and one working order and opens the window. Grid,
 * Rows and Command then reach into its pages through the Ui helper Get.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ATCenterProxy.interop;
using ATPluginInterfaceInterop;
using Host;
using Xunit;
using ZendeDor;
using ZendeDor.TradeManager;
using ZendeDor.TradeManager.Binding;
using static Tests.Ui;

namespace Tests
{
    /// <summary>The trade manager over the host's trading center, which the paper trading plug-in fills.</summary>
    public class TradeManagerTests : IDisposable
    {
        readonly Log log = new Log();
        readonly TradingHost host;
        /// <summary>
        /// Built from "T", the profile name's length and four upper-case hex digits of a new GUID.
        /// For example, a nine-letter profile and a GUID starting "a1b2" give "T9A1B2". Each
        /// instance thus trades its own symbol, and counts filtered on Broker see only this test's
        /// orders.
        /// </summary>
        readonly string symbol;

        public TradeManagerTests()
        {
            host = (TradingHost)Session.For(Program.CreateObject("MC.PaperTradingPlugin.1"), log);
            symbol = "T" + host.Profile.Length + Guid.NewGuid().ToString("N").Substring(0, 4).ToUpper();
            host.Execute("connect");
            host.Execute("subscribe " + Broker);
            host.Execute("quote " + symbol + " 100 101 100.5");
        }

        /// <summary>
        /// The full symbol text used in commands and carried by trade manager items; tests filter
        /// on it to ignore other symbols.
        /// </summary>
        string Broker { get { return symbol + "|1|CME|cr_USD"; } }

        public void Dispose()
        {
            host.Close();
        }

        int Place(string command)
        {
            host.Execute(command);
            // Takes the most recent "PlaceOrder -> " line and parses what follows its 14
            // characters. For example, "PlaceOrder -> 7" yields 7, so it must run after the
            // command has logged its reply.
            return int.Parse(log.Lines.Last(l => l.StartsWith("PlaceOrder -> ")).Substring(14));
        }

        string State(int id, MTPA_OrdrsStatus status)
        {
            // Matches an OnOrderState line containing the id followed by the start of an action
            // name, and the given status. It returns the matched line.
            return log.WaitFor("OnOrderState", "\", " + id + ", eMTPA_OA_", ", " + status + ", ");
        }

        [Fact]
        public void TradeManagerListsTheTradingCentersItemsAndTheirChanges()
        {
            var tm = new TradeManager();
            var profile = tm.TradingProfiles.Single(p => p.Name == host.Profile);
            Assert.Equal("PaperTrading.Plugin.TradingPlugin", profile.PluginName);
            var accounts = tm.Accounts;
            var positions = tm.Positions;
            var logs = tm.Logs;
            int added = 0, changed = 0;
            tm.Orders.Added += o => added += o.Count(x => x.Symbol == Broker);
            tm.Orders.Changed += o => changed += o.Count(x => x.Symbol == Broker);
            host.Execute("update accounts");
            // ProcessEvents runs inside the polling loop, so the account list only sees the update
            // once queued events are handled.
            Until(() => { tm.ProcessEvents(); return accounts.Items.Any(a => a.Profile == host.Profile && a.Name == "SIM 001" && a.Balance == 100000); });

            int id = Place("place buy market 2 " + Broker);
            // A market buy of 2 at the quoted ask of 101 must give a position of 2 at an average
            // of 101 and a "Filled" log entry.
            Until(() => { tm.ProcessEvents(); return logs.Items.Any(l => l.Symbol == Broker && l.Text == "Order #" + id + " Filled")
                && positions.Items.Any(p => p.Profile == host.Profile && p.Symbol == Broker && p.Quantity == 2 && p.AvgPrice == 101); });
            var order = tm.Orders.Items.Single(o => o.Symbol == Broker);
            Assert.Equal(ETM_OrderState.ETM_OS_Filled, order.State);
            // Exactly one Broker order was added, and it was changed at least once on its way to
            // Filled.
            Assert.Equal(1, added);
            Assert.True(changed >= 1);

            var study = new Study();
            // The per-study instance is looked up by study: the same study yields the same object,
            // and a new study yields a different one.
            Assert.Same(TradeManager.TMForStudiesInstance(study), TradeManager.TMForStudiesInstance(study));
            Assert.NotSame(TradeManager.TMForStudiesInstance(study), TradeManager.TMForStudiesInstance(new Study()));
            Assert.NotEmpty(TradeManager.TMForStudiesInstance(study).TradingProfiles);
            tm.Dispose();
            // Disposing twice must not throw.
            tm.Dispose();
        }

        class Study : IStudyControl { }

        [Fact]
        public void ProfilesTradeThroughThePlugInAndReportPricesAndConnection()
        {
            var tm = new TradeManager();
            var profile = tm.TradingProfiles.Single(p => p.Name == host.Profile);
            double bid = 0, ask = 0;
            ETM_ConnectionChanged? state = null;
            profile.RT += (b, a) => { bid = b; ask = a; };
            profile.Connection += s => state = s;
            profile.CurrentSymbol = new MCSymbolInfo { symbol = Broker, data_feed = "IQFeed" };
            profile.CurrentAccount = "SIM 001";
            Assert.Equal(Broker, profile.CurrentSymbol.symbol);
            // The plug-in lets only price and quantity be modified, which the ModifyOrder call
            // below relies on.
            Assert.Equal(MTPA_ModifiableOrderFields.fPrice | MTPA_ModifiableOrderFields.fQty, profile.ModifiableFields);

            int id = profile.PlaceOrder(new OrderParams { Action = MTPA_OrdrActn.eMTPA_OA_Buy, Category = MTPA_OrdrCtgry.eMTPA_OC_Limit, Quantity = 1, LimitPrice = 50 });
            State(id, MTPA_OrdrsStatus.MTPA_ORDRSTATUS_WORKING);
            Thread.Sleep(400);
            profile.ModifyOrder(id, new OrderParams { Quantity = 3, LimitPrice = 60 }, MTPA_ModifiableOrderFields.fQty | MTPA_ModifiableOrderFields.fPrice);
            // The modified order must be reported with quantity 3.
            log.WaitFor("OnOrderState", "\", " + id + ", eMTPA_OA_Buy, ", ", 3, ");
            profile.CancelOrder(id);
            State(id, MTPA_OrdrsStatus.MTPA_ORDRSTATUS_CANCEL);

            var oco = profile.PlaceOCOOrders(MTPA_OCOGroupType.MTPA_OCO_Cancel,
                new OrderParams { Action = MTPA_OrdrActn.eMTPA_OA_Buy, Category = MTPA_OrdrCtgry.eMTPA_OC_Limit, Quantity = 1, LimitPrice = 90 },
                new OrderParams { Action = MTPA_OrdrActn.eMTPA_OA_Sell, Category = MTPA_OrdrCtgry.eMTPA_OC_Limit, Quantity = 1, LimitPrice = 104 });
            Thread.Sleep(400);
            // With bid 104 and ask 105, sell limit 104 (oco[1]) fills and its partner buy limit 90
            // (oco[0]) is cancelled. The profile's quote handler must see the same 104 and 105.
            host.Execute("quote " + symbol + " 104 105 104");
            State(oco[1], MTPA_OrdrsStatus.MTPA_ORDRSTATUS_FILLED);
            State(oco[0], MTPA_OrdrsStatus.MTPA_ORDRSTATUS_CANCEL);
            Assert.Equal(new[] { 104.0, 105 }, new[] { bid, ask });

            host.Execute("disconnect");
            // Checked without waiting, so the Disconnected event is raised before Execute returns.
            Assert.Equal(ETM_ConnectionChanged.ETM_CC_Disconnected, state);
        }

        /// <summary>
        /// A filled order and a working one, then the host's trade manager window, made as the host
        /// makes it: on a thread with window messages.
        /// </summary>
        TradeManagerControl Show(out Form form, out int working)
        {
            // A filled market buy of 2 gives the position pages a quantity of 2, and the limit buy
            // at 50 stays working below the 100 bid.
            State(Place("place buy market 2 " + Broker), MTPA_OrdrsStatus.eMTPA_OS_Filled);
            working = Place("place buy limit 1 " + Broker + " limit=50");
            State(working, MTPA_OrdrsStatus.MTPA_ORDRSTATUS_WORKING);
            var caller = SynchronizationContext.Current;
            // The window is created while a Windows Forms context is current; the caller's context
            // is put back straight after, so later awaits in the test are unaffected.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            host.Execute("trademanager");
            SynchronizationContext.SetSynchronizationContext(caller);
            form = host.TradeManagerWindow;
            // Pumps pending window messages so the control's pages can bind and fill before the
            // test reads them.
            Application.DoEvents();
            return (TradeManagerControl)form.Controls[0];
        }

        static DataGridView Grid(TradeManagerControl control, string page)
        {
            return Get<DataGridView>(Get<BasePage>(control, page), "Grid");
        }

        static object[] Rows(TradeManagerControl control, string page)
        {
            return Grid(control, page).Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).ToArray();
        }

        [Fact]
        public void ControlTabsFillFilterAndKeepTheirLayout()
        {
            Form form;
            int working;
            var control = Show(out form, out working);
            Until(() => Rows(control, "AccountPage").Cast<Account>().Any(a => a.Profile == host.Profile)
                && Rows(control, "PositionPage").Cast<Position>().Any(p => p.Profile == host.Profile && p.Quantity == 2)
                && Rows(control, "OrdersPage").Cast<Order>().Count(o => o.Symbol == Broker) == 2
                && Rows(control, "LogsPage").Cast<ZendeDor.Log>().Any(l => l.Profile == host.Profile));

            var orders = Get<BasePage>(control, "OrdersPage");
            var symbols = Get<ComboBox>(orders, "SymbolFilter");
            Until(() => symbols.Items.Contains(Broker));
            symbols.SelectedItem = Broker;
            var states = Get<ComboBox>(orders, "State");
            // "Pending" keeps only the working limit order, so the list narrows to one Working
            // row.
            states.SelectedItem = "Pending";
            Until(() => Rows(control, "OrdersPage").Cast<Order>().Select(o => o.State).SequenceEqual(new[] { ETM_OrderState.ETM_OS_Working }));
            var from = Get<DateTimePicker>(orders, "FromDTPicker");
            from.Checked = true;
            // A start date of tomorrow excludes every order; moving it back to yesterday brings
            // the working one back.
            from.Value = DateTime.Now.AddDays(1);
            Until(() => Rows(control, "OrdersPage").Length == 0);
            from.Value = DateTime.Now.AddDays(-1);
            Until(() => Rows(control, "OrdersPage").Length == 1);
            var logs = Get<ComboBox>(Get<BasePage>(control, "LogsPage"), "CategoryFltr");
            logs.SelectedItem = "Warning";
            Until(() => Rows(control, "LogsPage").Length == 0);

            // The workspace data, taken while the Pending filter is set, holds the filters. The
            // layout data, taken after the width is set to 77, holds column widths. Restoring both
            // must bring back Pending, one row and width 77.
            string wsp = control.WspPersistData;
            Grid(control, "OrdersPage").Columns["Symbol"].Width = 77;
            string layout = control.LayoutPersistData;
            states.SelectedItem = "All";
            Until(() => Rows(control, "OrdersPage").Length == 2);
            Grid(control, "OrdersPage").Columns["Symbol"].Width = 120;
            control.WspPersistData = wsp;
            control.LayoutPersistData = layout;
            Assert.Equal("Pending", states.SelectedItem);
            Until(() => Rows(control, "OrdersPage").Length == 1);
            Assert.Equal(77, Grid(control, "OrdersPage").Columns["Symbol"].Width);
            form.Close();
        }

        /// <summary>Selects the row as a click does, opens the rows' menu and runs the command.</summary>
        static void Command(TradeManagerControl control, string page, Func<object, bool> row, string command)
        {
            var grid = Grid(control, page);
            var selected = grid.Rows.Cast<DataGridViewRow>().First(r => row(r.DataBoundItem));
            // Setting the current cell and then selecting only this row mimics a click, so the
            // menu command acts on this row alone.
            grid.CurrentCell = selected.Cells[0];
            grid.ClearSelection();
            selected.Selected = true;
            var menu = Get<ContextMenuStrip>(Get<BasePage>(control, page), "m_ctx_body_menu");
            // The menu is shown at a point inside the grid before its item is looked up, and the
            // item must be enabled before the click.
            menu.Show(grid, 10, 10);
            var item = menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == command);
            Assert.True(item.Enabled);
            item.PerformClick();
            menu.Close();
        }

        [Fact]
        public void ContextMenuCommandsCancelOrdersAndClosePositions()
        {
            Form form;
            int working;
            var control = Show(out form, out working);
            Until(() => Rows(control, "OrdersPage").Cast<Order>().Any(o => o.Symbol == Broker && o.State == ETM_OrderState.ETM_OS_Working)
                && Rows(control, "PositionPage").Cast<Position>().Any(p => p.Profile == host.Profile && p.Quantity == 2));

            Command(control, "OrdersPage", o => ((Order)o).Symbol == Broker && ((Order)o).State == ETM_OrderState.ETM_OS_Working, "Cancel");
            State(working, MTPA_OrdrsStatus.MTPA_ORDRSTATUS_CANCEL);
            Command(control, "PositionPage", p => ((Position)p).Profile == host.Profile && ((Position)p).Symbol == Broker, "Close");
            // Closing the position must bring the SIM 001 market position for Broker to zero.
            log.WaitFor("OnMarketPosition(\"" + Broker + "\", \"SIM 001\", 0, 0)");
            form.Close();
        }
    }
}
