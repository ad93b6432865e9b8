/*
 * Runs the paper trading plugin, created by its ProgId, inside a TradingHost session. Text
 * commands passed to Execute connect, subscribe, push quotes and place, modify or cancel orders,
 * and each host callback the plugin makes is printed to log as a line the tests wait for.
 * Properties tests drive the PluginPropDlg window through Ui scripts while ShowProperties blocks.
 * A fresh plugin and log come with every test, and Place and WaitState are how a test learns an
 * order's id and state.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ATPluginInterfaceInterop;
using Host;
using PaperTrading.Plugin;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    public class PaperTradingTests
    {
        const string ProgId = "MC.PaperTradingPlugin.1";
        readonly Log log = new Log();
        readonly TradingHost host;

        public PaperTradingTests()
        {
            host = (TradingHost)Session.For(Program.CreateObject(ProgId), log);
        }

        /// <summary>
        /// Builds a four-field symbol string from a bare name with fixed exchange and currency
        /// fields; quote commands then name the symbol by its bare name only.
        /// </summary>
        static string Symbol(string name) { return name + "|1|CME|cr_USD"; }

        string WaitState(int id, MTPA_OrdrsStatus status)
        {
            // The id sits between a quote-comma and a comma, so id 1 cannot match a line for id
            // 12; the status is then matched by its name between commas.
            return log.WaitFor("OnOrderState", "\", " + id + ", eMTPA_OA_", ", " + status + ", ");
        }

        int Place(string command)
        {
            host.Execute(command);
            // Reads the id from the last "PlaceOrder -> " line, whose 14-character prefix is cut
            // off; this counts on Execute having printed that line before it returns.
            return int.Parse(log.Lines.Last(l => l.StartsWith("PlaceOrder -> ")).Substring(14));
        }

        [Fact]
        public void PropertiesWindowEditsAccountsDelaysAndTheDefaultAccount()
        {
            string[] feeds = null;
            var script = Script(
                Step("PluginPropDlg", f =>
                {
                    feeds = Get<ComboBox>(f, "dataFeedscombo").Items.Cast<string>().ToArray();
                    Click(f, "AddAccountButton");
                }),
                Step("EditAccountDlg", f =>
                {
                    Get<TextBox>(f, "AccountName").Text = "SIM 002";
                    Get<NumericUpDown>(f, "BalanceValue").Value = 5000;
                    Click(f, "OK");
                }),
                Step("PluginPropDlg", f =>
                {
                    // Index 1 is the account just added, so it becomes the default and is written
                    // to TraderAdditionalParams.
                    Get<ComboBox>(f, "DefaultAccountCombo").SelectedIndex = 1;
                    Get<TextBox>(f, "MinDelay").Text = "50";
                    // A maximum below the minimum is stored as the minimum: 50 and 20 come back as
                    // 50 and 50 in the next window.
                    Get<TextBox>(f, "MaxDelay").Text = "20";
                    Click(f, "buttonOk");
                }));
            host.ShowProperties();
            script.Wait();

            Assert.Contains("IQFeed", feeds);
            Assert.Equal("SIM 002", host.TraderAdditionalParams);
            var conn = ConnectionParams.FromString((string)host.ConnectionParams);
            Assert.True(conn.IsFull);
            host.Execute("accounts");
            // The accounts command prints every account name in one line.
            log.WaitFor("Accounts [\"SIM 001\", \"SIM 002\"]");

            // The saved settings come back in the next window; its cancel is the COM error 1.
            string min = null, max = null, balance = null;
            script = Script(
                Step("PluginPropDlg", f =>
                {
                    min = Get<TextBox>(f, "MinDelay").Text;
                    max = Get<TextBox>(f, "MaxDelay").Text;
                    balance = Get<ListView>(f, "AccountsListView").Items[1].SubItems[1].Text;
                    Get<ListView>(f, "AccountsListView").Items[1].Selected = true;
                    Click(f, "DeleteAccountButton");
                }),
                Step("MessageBoxForm", f => Answer(f, "Yes")),
                Step("PluginPropDlg", f => Click(f, "buttonCancel")));
            Assert.False(host.ShowProperties());
            script.Wait();
            Assert.Equal(new[] { "50", "50", "5000" }, new[] { min, max, balance });
            log.WaitFor("ShowProperties cancelled, HRESULT 1");
            host.Execute("accounts");
            // The account list is printed the same way twice, so the deletion confirmed in the
            // cancelled window was not kept.
            Assert.Equal(2, log.Matching("Accounts [\"SIM 001\", \"SIM 002\"]").Length);
        }

        [Fact]
        public void ResetRestoresTheDefaultBalanceAndClearsTheAccount()
        {
            // A new Guid makes these connection parameters unique to this run.
            host.Execute("params IQFeed|" + Guid.NewGuid());
            host.Execute("connect");
            host.Execute("subscribe " + Symbol("RS"));
            host.Execute("quote RS 10 11 10");
            int id = Place("place buy market 100 " + Symbol("RS"));
            WaitState(id, MTPA_OrdrsStatus.eMTPA_OS_Filled);
            host.Execute("quote RS 20 21 20");
            host.Execute("place sell market 100 " + Symbol("RS"));
            // Quotes are bid, ask, trade: the market buy fills at the ask 11 and the sell at the
            // bid 20, so 100 times 9 = 900 is added to the 100000 start.
            log.WaitFor("OnAccountUpdates", "AA_Balance", "100900");
            host.Execute("disconnect");
            // The host's connection parameters bring the same account back on the next connect.
            host.Execute("connect");
            host.Execute("update accounts");
            Assert.EndsWith("AA_Balance, 100900)", log.Lines.Last(l => l.Contains("AA_Balance")));
            host.Execute("disconnect");
            // Positions reported so far; after the reset no further position line may appear.
            int positions = log.Matching("OnMarketPosition").Length;

            var script = Script(
                Step("PluginPropDlg", f => Click(f, "ResetAccountButton")),
                Step("MessageBoxForm", f => Answer(f, "Yes")),
                Step("PluginPropDlg", f => Click(f, "buttonOk")));
            host.ShowProperties();
            script.Wait();
            host.Execute("connect");
            host.Execute("update accounts");
            host.Execute("update positions");
            log.WaitFor("OnConnectionState", "\"Connected to Paper Trading\"");
            // The reset brings the balance back to 100000 even though the same connection
            // parameters are used.
            Assert.EndsWith("AA_Balance, 100000)", log.Lines.Last(l => l.Contains("AA_Balance")));
            Assert.Equal(positions, log.Matching("OnMarketPosition").Length);
        }

        [Fact]
        public void ConnectAndDisconnectReachTheHost()
        {
            host.Execute("connect");
            log.WaitFor("OnConnectionState", "\"Connected to Paper Trading\"");
            host.Execute("update accounts");
            // A connected account reports the 100000 starting balance and the '#hidden:isSim'
            // extra field as true.
            log.WaitFor("OnAccountUpdates(\"SIM 001\", AA_Balance, 100000)");
            log.WaitFor("OnAccountUpdatesEx(\"SIM 001\", \"#hidden:isSim\", \"true\")");
            host.Execute("disconnect");
            log.WaitFor("OnConnectionState", "\"Disconnected from Paper Trading\"");
        }

        [Fact]
        public void OrdersFillAgainstQuotesAndMovePositionsAndBalance()
        {
            string es = Symbol("OF");
            host.Execute("connect");
            host.Execute("subscribe " + es);
            host.Execute("quote OF 100 101 100.5");

            int market = Place("place buy market 2 " + es);
            WaitState(market, MTPA_OrdrsStatus.MTPA_ORDRSTATUS_WORKING);
            // The market buy of 2 fills at the ask 101.
            Assert.Contains(", 2, 101, 101, ", WaitState(market, MTPA_OrdrsStatus.MTPA_ORDRSTATUS_FILLED));
            log.WaitFor("OnMarketPosition(\"OF|1|CME|cr_USD\", \"SIM 001\", 2, 101)");

            // Against bid 100 and ask 101 none of these four orders can fill yet; the sleep lets
            // them reach the plugin before they are modified or cancelled.
            int limit = Place("place sell limit 1 " + es + " limit=104");
            int stop = Place("place buy stop 1 " + es + " stop=106");
            int moved = Place("place sell limit 1 " + es + " limit=200");
            int cancelled = Place("place buy limit 1 " + es + " limit=50");
            System.Threading.Thread.Sleep(500);
            host.Execute("modify " + moved + " 1 limit=104");
            host.Execute("cancel " + cancelled);
            WaitState(cancelled, MTPA_OrdrsStatus.MTPA_ORDRSTATUS_CANCEL);

            // Trade 104 fills both sell limits at 104 but not the buy stop at 106; each closed
            // contract gains 104 - 101 = 3, so the realized profit is 6, the balance 100006, and
            // the position goes flat.
            host.Execute("quote OF 104 105 104");
            Assert.Contains(", 1, 104, 104, ", WaitState(limit, MTPA_OrdrsStatus.MTPA_ORDRSTATUS_FILLED));
            log.WaitFor("OnPositionUpdates2", "PA_RealizedProfitLoss, 6,");
            Assert.Contains(", 1, 104, ", WaitState(moved, MTPA_OrdrsStatus.MTPA_ORDRSTATUS_FILLED));
            log.WaitFor("OnAccountUpdates(\"SIM 001\", AA_Balance, 100006)");
            log.WaitFor("OnMarketPosition(\"OF|1|CME|cr_USD\", \"SIM 001\", 0, 0)");
            Assert.DoesNotContain(log.Lines, l => l.Contains("\", " + stop + ", eMTPA_OA_") && l.Contains(MTPA_OrdrsStatus.eMTPA_OS_Filled.ToString()));

            // Trade 106 reaches the stop, which fills at the ask 107 and opens a long of 1.
            host.Execute("quote OF 106 107 106");
            Assert.Contains(", 1, 107, ", WaitState(stop, MTPA_OrdrsStatus.MTPA_ORDRSTATUS_FILLED));
            log.WaitFor("OnMarketPosition(\"OF|1|CME|cr_USD\", \"SIM 001\", 1, 107)");
            Assert.DoesNotContain(log.Lines, l => l.Contains("\", " + cancelled + ", eMTPA_OA_") && l.Contains(MTPA_OrdrsStatus.eMTPA_OS_Filled.ToString()));

            // An unknown account and a zero quantity are both rejected.
            WaitState(Place("place buy market 1 " + es + " account=NOBODY"), MTPA_OrdrsStatus.MTPA_ORDRSTATUS_REJECTED);
            WaitState(Place("place buy market 0 " + es), MTPA_OrdrsStatus.MTPA_ORDRSTATUS_REJECTED);
            // Trader params without a default account leave the order to the first account.
            host.TraderAdditionalParams = "";
            WaitState(Place("place sell market 1 " + es), MTPA_OrdrsStatus.MTPA_ORDRSTATUS_FILLED);
        }

        [Fact]
        public void RealTimeQuotesReachTheHost()
        {
            host.Execute("connect");
            host.Execute("subscribe " + Symbol("RT"));
            host.Execute("quote RT 1.5 1.75 1.6");
            log.WaitFor("OnRealTime(\"RT|1|CME|cr_USD\", " + MTPA_RTPriceType.RTP_Bid + ", 1.5)");
            log.WaitFor("OnRealTime(\"RT|1|CME|cr_USD\", " + MTPA_RTPriceType.RTP_Ask + ", 1.75)");
            log.WaitFor("OnRealTime(\"RT|1|CME|cr_USD\", " + MTPA_RTPriceType.RTP_Trade + ", 1.6)");
            host.Execute("unsubscribe " + Symbol("RT"));
            host.Execute("quote RT 2 2.25 2");
            // After unsubscribe no ask of 2.25 reaches the host.
            Assert.Empty(log.Matching(", 2.25)"));
        }

        [Fact]
        public void SymbolsParamsAndPropertiesAnswerAsCoded()
        {
            var plugin = (TradingPlugin)host.Plugin;
            var info = plugin.get_MCSymbolInfo("EURUSD|eMTPA_MCSC_FOREX|FX|cr_EUR");
            Assert.Equal(MTPA_MCSymbolCurrency.cr_EUR, info.SymbolCurrency);
            Assert.Equal(MTPA_MCSymbolCategories.eMTPA_MCSC_FOREX, plugin.get_SymbolCategory("EURUSD|eMTPA_MCSC_FOREX|FX|cr_EUR"));
            Assert.Equal("EURUSD|eMTPA_MCSC_FOREX|FX|cr_EUR", plugin.get_BrokerSymbolName(info));

            // Both kinds of params come back unchanged after serialize and deserialize.
            Assert.Equal("IQFeed|abc", plugin.DeSerializeConnectionParams(plugin.SerializeConnectionParams("IQFeed|abc")));
            Assert.Equal("SIM 003", plugin.DeSerializeTraderAdditionalParams(plugin.SerializeTraderAdditionalParams("SIM 003")));

            plugin.PluginConnectionParams = "eSignal|id1";
            // The data feed property is the part of the connection params before '|'.
            Assert.Equal("eSignal", plugin.get_Property(MTPA_PluginProperties.PluginProp_DataFeed));
            Assert.Equal("SIM 003", plugin.get_Property(0, "SIM 003", MTPA_TraderProperties.PluginTraderProp_AccountName));
            // Empty trader params give the first account; a property with no value gives null, and
            // stop orders allow only the day time in force.
            Assert.Equal("SIM 001", plugin.get_Property(0, "", MTPA_TraderProperties.PluginTraderProp_AccountName));
            Assert.Null(plugin.get_Property(0, null, MTPA_TraderProperties.MTPA_MAX_LOT_SIZE));
            Assert.Equal(new[] { (int)MTPA_OrdrTimeInForce.eMTPA_TIF_DAY }, plugin.get_SupportedTIFs(MTPA_OrdrCtgry.eMTPA_OC_Stop));
        }
    }
}
