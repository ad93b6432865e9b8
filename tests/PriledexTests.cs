/*
 * Tests drive an API object through an ApiHost with text commands and check the callback lines it
 * writes to a shared Log. xUnit builds a new instance for each test, so each test gets its own
 * host and log, and Dispose closes the host afterwards. Most tests first call Connect, which logs
 * in and waits for the connected event and the two contract status lines. Lines starting with "<-"
 * are callbacks, while "name -> n" lines carry a command's return value. WaitFor takes text
 * fragments to match, optionally after a start index.
 */
using System;
using System.Globalization;
using System.Linq;
using Host;
using PRILEDEX;
using Xunit;

namespace Tests
{
    public class PriledexTests : IDisposable
    {
        const string Clsid = "b400ba78-505d-498c-9800-01e2f4c94af4";
        /// <summary>
        /// Each test instance has its own log, so a wait can only match lines from this test.
        /// </summary>
        readonly Log log = new Log();
        readonly ApiHost host;

        public PriledexTests()
        {
            // Session.For wraps the object created from the class id with the log; the cast fails
            // at once if that object is not served by an ApiHost.
            host = (ApiHost)Session.For(Program.CreateObject(Clsid), log);
        }

        public void Dispose()
        {
            host.Close();
        }

        /// <summary>Logs in and waits until the contract lists have come.</summary>
        void Connect()
        {
            // These login details are accepted, unlike those in the wrong-login test, which fail
            // with UnknownUser.
            host.Execute("init api.local 9200 demo demo");
            host.Execute("connect");
            log.WaitFor("<- OnConnected()");
            log.WaitFor("<- OnContractStatus(\"ESZ6\", \"ESZ6\", True)");
            log.WaitFor("<- OnContractStatus(\"EUR/USD\", \"EUR/USD\", True)");
        }

        /// <summary>
        /// Formats without a zone marker, in invariant culture, so the history command gets the UTC
        /// clock reading as plain digits whatever the machine's culture.
        /// </summary>
        static string Utc(DateTime t) { return t.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture); }

        [Fact]
        public void ConnectRefusesAWrongLoginThenConnectsAndDisconnects()
        {
            host.Execute("init api.local 9200 nobody x");
            host.Execute("connect");
            log.WaitFor("<- OnConnectFailed(\"UnknownUser\")");
            // Disconnecting after the failed login resets the session, so the following Connect
            // starts from a clean state.
            host.Execute("disconnect");
            Connect();
            host.Execute("disconnect");
            // Checked without waiting, so Execute must have logged the return value before it came
            // back.
            Assert.Contains("disconnect -> 1", log.Lines);
        }

        [Fact]
        public void AccountsAndPositionsAreReported()
        {
            Connect();
            host.Execute("accounts");
            log.WaitFor("<- OnAccountList([\"DEMO1\", \"DEMO2\"], [\"DEMO1\", \"DEMO2\"])");
            // An account-level line for DEMO2 with an empty symbol and zero quantities, carrying
            // 50000 in EUR.
            log.WaitFor("<- OnAvgPositionChanged(\"DEMO2\", \"\", 0, 0, 0, 0, 50000, \"EUR\")");
            host.Execute("order 21 buy market 3 6EZ6 account=DEMO1");
            log.WaitFor("<- OnAvgPositionChanged(\"DEMO1\", \"6EZ6\", 3, ");
            // The position command repeats the same line the order already produced. The count
            // taken here is handed to WaitFor so it can tell the reply to this command from the
            // earlier line.
            int asked = log.Lines.Length;
            host.Execute("position 6EZ6");
            log.WaitFor(asked, "<- OnAvgPositionChanged(\"DEMO1\", \"6EZ6\", 3, ");
        }

        [Fact]
        public void QuotesAndTheBookReachTheCaller()
        {
            Connect();
            host.Execute("subscribe AAPL status");
            host.Execute("subscribe AAPL dom");
            log.WaitFor("<- OnPriceChanged(\"AAPL\", " + TORLAFENSubscrType.SubscrType_Status);
            var dom = log.WaitFor("<- OnDOMChanged(\"AAPL\"");
            Assert.Contains("rows", dom);
            // Besides the callback, a row line for book level 0 on the bid side must have been
            // logged.
            Assert.Contains(log.Lines, l => l.StartsWith("   0 DOMUpdate bid "));
            host.Execute("unsubscribe AAPL status");
            host.Execute("unsubscribe AAPL dom");
            host.Execute("prices");
            log.WaitFor("prices -> 1");
        }

        [Fact]
        public void HistoryComesAsTicksAndBars()
        {
            Connect();
            var now = DateTime.UtcNow;
            // A two-hour-ago to one-hour-ago window at minute resolution gives 60 bars, one per
            // minute.
            host.Execute("history 31 ESZ6 minute " + Utc(now.AddHours(-2)) + " " + Utc(now.AddHours(-1)));
            Assert.Contains("\"60 bars\"", log.WaitFor("<- OnBarsReceived(31, \"ESZ6\", " + TORLAFENHistoryType.MinuteHistory));
            // From midnight five days back to today's midnight gives 5 daily bars.
            host.Execute("history 32 ESZ6 day " + Utc(now.Date.AddDays(-5)) + " " + Utc(now.Date));
            Assert.Contains("\"5 bars\"", log.WaitFor("<- OnBarsReceived(32, \"ESZ6\", " + TORLAFENHistoryType.DayHistory));
            // A ten-minute window is expected to produce 10 ticks.
            host.Execute("history 33 ESZ6 tick " + Utc(now.AddMinutes(-30)) + " " + Utc(now.AddMinutes(-20)));
            Assert.Contains("\"10 ticks\"", log.WaitFor("<- OnTicksReceived(33, \"ESZ6\""));
        }

        [Fact]
        public void ContractAndSymbolListsAreReported()
        {
            Connect();
            host.Execute("contracts equity AA");
            // A query on the prefix AA must return the listed equity contract with its 0.01 price
            // step.
            log.WaitFor("<- OnContractData(" + TORLAFENContractType.EquityContract + ", \"AAPL\", \"AAPL\", \"Apple Inc.\", \"NASDAQ\", 0.01");
            host.Execute("symbols");
            log.WaitFor("symbols -> 1");
            host.Execute("ready SPX");
            log.WaitFor("<- OnContractStatus(\"SPX\", \"SPX\", True)");
            // An unknown name is still answered, with a status of False rather than no callback.
            host.Execute("ready NOSUCH1");
            log.WaitFor("<- OnContractStatus(\"NOSUCH1\", \"NOSUCH1\", False)");
        }

        [Fact]
        public void OrdersOcoAndCancelGoThroughTheirStates()
        {
            Connect();
            host.Execute("order 41 buy market 2 ESZ6 account=DEMO1");
            log.WaitFor("<- OnOrderFilled(41, \"ESZ6\", \"DEMO1\", 2, ");
            log.WaitFor("<- OnOrderState(41, ", TORLAFENOrderState.OrderWorking.ToString());

            // Each leg is id,side,type,quantity,price. Here sell 43 fills, so its partner 42 must
            // end cancelled.
            host.Execute("oco ESZ6 42,buy,limit,1,1000 43,sell,limit,1,100 account=DEMO1");
            log.WaitFor("<- OnOrderFilled(43, \"ESZ6\", \"DEMO1\", 1, ");
            log.WaitFor("<- OnOrderState(42, ", TORLAFENOrderState.OrderCancelled + ", " + TORLAFENOrderState.OrderCancelled);

            host.Execute("order 44 buy limit 1 ESZ6 price=1000 account=DEMO1");
            log.WaitFor("<- OnOrderState(44, ", TORLAFENOrderState.OrderWorking.ToString());
            host.Execute("cancel 44");
            log.WaitFor("<- OnOrderState(44, ", TORLAFENOrderState.OrderCancelled + ", " + TORLAFENOrderState.OrderCancelled);

            // An unknown contract makes the order command return 0 at once, while the failed
            // contract status still arrives as a callback.
            host.Execute("order 45 buy market 1 NOSUCH2 account=DEMO1");
            Assert.Contains("order -> 0", log.Lines);
            log.WaitFor("<- OnContractStatus(\"NOSUCH2\", \"NOSUCH2\", False)");
        }

        [Fact]
        public void ReplaySendsTheWorkingOrdersAgain()
        {
            Connect();
            host.Execute("order 51 sell limit 1 EUR/USD price=9 account=DEMO2");
            log.WaitFor("<- OnOrderState(51, ", TORLAFENOrderState.OrderWorking.ToString());
            // The pause and line count keep the replayed Working/Working line apart from the one
            // the order first produced.
            System.Threading.Thread.Sleep(500);
            int asked = log.Lines.Length;
            host.Execute("replay orders");
            log.WaitFor(asked, "<- OnOrderState(51, ", TORLAFENOrderState.OrderWorking + ", " + TORLAFENOrderState.OrderWorking);
        }
    }
}
