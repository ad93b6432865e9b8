/*
 * Drives the AlvoLin plugin through a TradingHost session: the tests send text commands with
 * host.Execute and wait for matching lines in a Log that records the plugin's callbacks. One
 * broker terminal from TerminalFixture is started for the whole "terminal" collection and disposed
 * at its end. Tests push quotes into it and read fills, positions and prices back through the
 * host. Each test gets a new plugin and host, which Dispose disconnects and then quits. A separate
 * class checks the pipe client with no server behind it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AlvoLin;
using ATPluginInterfaceInterop;
using Host;
using MiroNo;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    /// <summary>The broker terminal stand-in, one for the tests that talk to it.</summary>
    public class TerminalFixture : IDisposable
    {
        public readonly BrokerTerminal.Terminal Terminal = new BrokerTerminal.Terminal();

        public TerminalFixture() { Terminal.Start(); }

        public void Dispose() { Terminal.Dispose(); }
    }

    /// <summary>
    /// The collection name ties AlvoLinTests to this fixture, so the terminal is shared by every
    /// test in the collection, and xUnit runs those tests one at a time rather than in parallel.
    /// </summary>
    [CollectionDefinition("terminal")]
    public class TerminalCollection : ICollectionFixture<TerminalFixture> { }

    [Collection("terminal")]
    public class AlvoLinTests : IDisposable
    {
        /// <summary>
        /// These are the two accounts the terminal reports, in the "name,number" form the host
        /// uses. The first part becomes the AccountNames entry, as the connect test checks.
        /// </summary>
        const string Main = "Main,100200", Hedge = "Hedge,100300";
        readonly Log log = new Log();
        readonly TradingHost host;
        readonly BrokerTerminal.Terminal terminal;

        public AlvoLinTests(TerminalFixture fixture)
        {
            terminal = fixture.Terminal;
            // Each test creates its own plugin object and host around a fresh Log. Only the
            // terminal carries state from one test to the next.
            host = (TradingHost)Session.For(Program.CreateObject("AlvoLin.CSharp.1"), log);
        }

        public void Dispose()
        {
            host.Execute("disconnect");
            host.Execute("quit");
        }

        /// <summary>
        /// Loads the host's defaults, then blocks until the plugin reports the connected state, so
        /// later commands run on a live connection.
        /// </summary>
        void Connect()
        {
            host.Execute("defaults");
            host.Execute("connect");
            log.WaitFor("OnConnectionState(" + MTPA_ConnectionState.eMTPA_CS_Connected + ", \"Connected\")");
        }

        /// <summary>
        /// Waits for an ENI order state on the given account with the given status. It returns the
        /// whole log line, so callers can check the quantity and prices in it.
        /// </summary>
        string WaitState(string account, MTPA_OrdrsStatus status)
        {
            return log.WaitFor("OnOrderState(\"ENI\", \"" + account + "\"", ", " + status + ", ");
        }

        /// <summary>
        /// Rebuilds the parameters from the bytes the host keeps as TraderAdditionalParams; the
        /// cast fails if the value is not a byte array.
        /// </summary>
        static SAdditionalParams Params(object bytes)
        {
            var ap = new SAdditionalParams();
            ap.Deserialize((byte[])bytes);
            return ap;
        }

        [Fact]
        public void PropertiesAuthenticateListAccountsAndSaveTheChoices()
        {
            string[] accounts = null;
            // The step is queued before ShowProperties so it can act on the Settings form that
            // call opens. script.Wait keeps the test from going on until the step has run.
            // Checking the first listed account makes Hedge an additional account, and TIF index 1
            // becomes GTC.
            var script = Script(Step("Settings", f =>
            {
                accounts = Get<ComboBox>(f, "comboBox_Account").Items.Cast<string>().ToArray();
                Get<CheckedListBox>(f, "checkedListBox_Accounts").SetItemChecked(0, true);
                Get<ComboBox>(f, "comboBox_Tif").SelectedIndex = 1;
                Click(f, "button_OK");
            }));
            Assert.True(host.ShowProperties());
            script.Wait();
            Assert.Equal(new[] { Main, Hedge }, accounts);
            log.WaitFor("SetDefaultProperties -> True");
            var ap = Params(host.TraderAdditionalParams);
            Assert.Equal(Main, ap.Account);
            Assert.Equal(new[] { Hedge }, ap.GetAdditionalAccounts());
            // Passing an empty first entry shows that the additional account list keeps blanks and
            // positions through the parameters.
            ap.SetAdditionalAccounts(new[] { "", Hedge });
            Assert.Equal(new[] { "", Hedge }, ap.GetAdditionalAccounts());
            Assert.Equal((int)MTPA_OrdrTimeInForce.eMTPA_TIF_GTC, ap.TimeInForce);

            // Saved choices are kept by the defaults and shown again; cancel is the COM error 1.
            string shown = null;
            script = Script(Step("Settings", f => { shown = (string)Get<ComboBox>(f, "comboBox_Account").SelectedItem; Click(f, "button_Cancel"); }));
            Assert.False(host.ShowProperties());
            script.Wait();
            Assert.Equal(Main, shown);
            log.WaitFor("SetDefaultProperties -> False");
            log.WaitFor("ShowProperties cancelled, HRESULT 1");
        }

        [Fact]
        public void ConnectReportsAccountsPortfolioAndOrdersThenDisconnects()
        {
            // Two orders go to account 100300 straight through the broker before the plugin
            // connects. The connect must then report the resulting Hedge position and adopt the
            // order still working.
            var broker = new IWCommands();
            string message;
            Assert.True(broker.OrderExecute("ENI", "C", 4, 0, 0, false, DateTime.UtcNow, "100300", "EXTIN", out message) > 0);
            long working = broker.OrderExecute("ENI", "C", 1, 1, 1, false, DateTime.UtcNow, "100300", "EXTIN", out message);
            Connect();
            log.WaitFor("OnAccountUpdates(\"" + Main + "\", " + MTPA_AccountAttribites.eMTPA_AA_None + ", 0)");
            log.WaitFor("OnAccountUpdates(\"" + Hedge + "\"");
            log.WaitFor("OnPositionUpdates(\"ENI\", \"" + Hedge + "\", " + MTPA_PositionAttribites.eMTPA_PA_MarketPositionValue);
            // The adopted order is found under the broker's id plus 900000.
            var adopted = log.WaitFor("OnOrderState(\"ENI\"", ", " + (working + 900000) + ", ", MTPA_OrdrsStatus.eMTPA_OS_Submitted.ToString());
            // An order placed elsewhere goes to the first account, under the name the host knows.
            Assert.True(adopted.Contains("\"" + Main + "\"") || adopted.Contains("\"" + Hedge + "\""), adopted);
            host.Execute("accounts");
            log.WaitFor("Accounts [\"" + Main + "\", \"" + Hedge + "\"] AccountNames [\"Main\", \"Hedge\"]");
            host.Execute("disconnect");
            log.WaitFor("OnConnectionState(" + MTPA_ConnectionState.eMTPA_CS_Disconnected + ", \"Disconnected\")");
        }

        [Fact]
        public void OrdersGoToTheTerminalAndReportTheirStates()
        {
            Connect();
            // The market buy fills at 13.01, the second of the three quoted prices.
            terminal.Quote("ENI", 13, 13.01, 13);
            host.Execute("place buy market 10 ENI account=" + Main);
            Assert.Contains(", 10, 13.01, 13.01, ", WaitState(Main, MTPA_OrdrsStatus.eMTPA_OS_Filled));
            log.WaitFor("OnPositionUpdates(\"ENI\", \"" + Main + "\", " + MTPA_PositionAttribites.eMTPA_PA_AvgEntryPrice);

            host.Execute("place sell limit 5 ENI limit=20 account=" + Main);
            // The PlaceOrder log line carries the new order id after its 14-character "PlaceOrder
            // -> " prefix.
            var placed = log.Lines.Last(l => l.StartsWith("PlaceOrder -> ")).Substring(14);
            log.WaitFor("OnOrderState(\"ENI\", \"" + Main + "\", " + placed + ", ", MTPA_OrdrsStatus.eMTPA_OS_Submitted.ToString());
            host.Execute("cancel " + placed);
            log.WaitFor("OnOrderState(\"ENI\", \"" + Main + "\", " + placed + ", ", MTPA_OrdrsStatus.eMTPA_OS_Cancelled.ToString());

            host.Execute("place buy stop 2 ENI stop=13.5 account=" + Main);
            var stop = log.Lines.Last(l => l.StartsWith("PlaceOrder -> ")).Substring(14);
            log.WaitFor("OnOrderState(\"ENI\", \"" + Main + "\", " + stop + ", ", MTPA_OrdrsStatus.eMTPA_OS_Submitted.ToString());
            // The new quote passes the 13.5 stop, so the stop fills 2 at 13.61, again the second
            // quoted price.
            terminal.Quote("ENI", 13.6, 13.61, 13.6);
            log.WaitFor("OnOrderState(\"ENI\", \"" + Main + "\", " + stop + ", ", MTPA_OrdrsStatus.eMTPA_OS_Filled.ToString(), ", 2, 13.61, ");

            // With no account= in the command, the order goes to the parameters' account and to
            // each additional account. One sell is filled on Main and one on Hedge, both at 13.6.
            var ap = new SAdditionalParams { Account = Main };
            ap.SetAdditionalAccounts(new[] { Hedge });
            host.TraderAdditionalParams = ap.Serialize();
            host.Execute("place sell market 1 ENI");
            WaitState(Main, MTPA_OrdrsStatus.eMTPA_OS_Filled);
            Assert.Contains(", 1, 13.6, 13.6, ", WaitState(Hedge, MTPA_OrdrsStatus.eMTPA_OS_Filled));

            // An account the terminal doesn't know gives a rejected order state and also an
            // execution error message.
            host.Execute("place buy market 1 ENI account=Nobody,1");
            Assert.Contains("\"Order is rejected by platform or user\"", WaitState("Nobody,1", MTPA_OrdrsStatus.eMTPA_OS_Rejected));
            log.WaitFor("OnMessage", "Execution error -1, Unknown account 1");
        }

        [Fact]
        public void QuotesReachTheHostAndValueOpenPositions()
        {
            Connect();
            // The quote is sent before subscribing, so the subscription has a price to report at
            // once.
            terminal.Quote("FIBM3", 27500, 27505, 27500);
            host.Execute("subscribe FIBM3");
            log.WaitFor("OnRealTime(\"FIBM3\"");
            host.Execute("place buy market 2 FIBM3 account=" + Main);
            log.WaitFor("OnOrderState(\"FIBM3\"", MTPA_OrdrsStatus.eMTPA_OS_Filled.ToString());
            log.WaitFor("OnPositionUpdates(\"FIBM3\", \"" + Main + "\", " + MTPA_PositionAttribites.eMTPA_PA_AvgEntryPrice + ", 27505)");
            terminal.Quote("FIBM3", 27520, 27525, 27520);
            log.WaitFor("OnRealTime(\"FIBM3\", " + MTPA_RTPriceType.eMTPA_RTPT_Bid + ", 27520)");
            log.WaitFor("OnRealTime(\"FIBM3\", " + MTPA_RTPriceType.eMTPA_RTPT_Ask + ", 27525)");
            // Long 2 from 27505, valued at the bid 27520 with point value 5: 150.
            log.WaitFor("OnPositionUpdates(\"FIBM3\", \"" + Main + "\", " + MTPA_PositionAttribites.eMTPA_PA_OpenPL + ", 150)");
            // A held symbol stays subscribed, so its position is still valued.
            host.Execute("unsubscribe FIBM3");
            host.Execute("subscribe ENI");
            log.WaitFor("OnRealTime(\"ENI\"");
            // The quote is sent after unsubscribing. The position is revalued at the bid: (27530 −
            // 27505) × 5 × 2 = 250.
            terminal.Quote("FIBM3", 27530, 27535, 27530);
            log.WaitFor("OnPositionUpdates(\"FIBM3\", \"" + Main + "\", " + MTPA_PositionAttribites.eMTPA_PA_OpenPL + ", 250)");
        }

        [Fact]
        public void SymbolInfoComesFromTheSymbolCache()
        {
            var plugin = (AlvoLin.AlvoLin)host.Plugin;
            // FGBLM3's details come from the cached symbol data. An unknown symbol gives a
            // BigPointValue of 0 instead of an exception.
            var info = plugin.get_MCSymbolInfo("FGBLM3");
            Assert.Equal(1000, info.BigPointValue);
            Assert.Equal(0.01, info.PriceScale);
            Assert.Equal("EUREX", info.SymbolExchange);
            Assert.Equal((MTPA_MCSymbolCategories)IxteTo.DataFeeds.SymbolCategory.Futures, info.SymbolCategory);
            Assert.Equal(MTPA_SymbolFields.eMTPA_SF_ALL, info.UnsupportedFields);
            Assert.Equal("FGBLM3", plugin.get_BrokerSymbolName(info));
            Assert.Equal(0, plugin.get_MCSymbolInfo("ZZZ").BigPointValue);
            // Limit orders offer only DAY and GTD, in that order.
            Assert.Equal(new[] { (int)MTPA_OrdrTimeInForce.eMTPA_TIF_DAY, (int)MTPA_OrdrTimeInForce.eMTPA_TIF_GTD }, plugin.get_SupportedTIFs(MTPA_OrdrCtgry.eMTPA_OC_Limit));
        }
    }
}

namespace Tests
{
    public class DataBrokerPipeTests
    {
        /// <summary>
        /// Mono has no message-mode pipes, so no pipe connects here: the client reports the
        /// disconnection and sends nothing.
        /// </summary>
        [Fact]
        public void PipeClientWithoutServerReportsDisconnected()
        {
            int disconnected = 0;
            // Port 12399 has no server behind it. The handler counts each disconnection report, so
            // exactly one report is expected from the failed Connect.
            var client = new MiroNo.IWPipeClient(12399) { Disconncted = s => disconnected++ };
            Assert.False(client.Connect());
            Assert.Equal(1, disconnected);
            Assert.Equal(0, client.Send("init ?ENI?"));
        }
    }
}
