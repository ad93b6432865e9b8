using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Host;
using IxteTo.DataFeeds;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    [Collection("terminal")]
    public class NorveNixTests : IDisposable
    {
        readonly Log log = new Log();
        readonly FeedHost host;
        readonly BrokerTerminal.Terminal terminal;

        public NorveNixTests(TerminalFixture fixture)
        {
            terminal = fixture.Terminal;
            // Session output goes to this Log, so every assertion below reads the plug-in's calls
            // and callbacks as text lines.
            host = (FeedHost)Session.For(Program.CreateObject("LannoVia.NorveNix.2"), log);
        }

        public void Dispose()
        {
            host.Close();
        }

        /// <summary>
        /// Formats times in the invariant culture to whole seconds with no zone suffix, as the
        /// history commands below take them.
        /// </summary>
        static string Utc(DateTime t) { return t.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture); }

        void Online()
        {
            // Matches only a Connection Status line whose status follows ", 0, "; earlier statuses
            // such as connecting don't satisfy it.
            log.WaitFor("<- Connection Status(", ", 0, " + ConnectionStatus.CS_CONNECTED + ")");
        }

        [Fact]
        public void AdviseReportsTheConnectionAndUnadviseEndsIt()
        {
            log.WaitFor("<- Connection Status(", ConnectionStatus.CS_DISCONNECTED.ToString());
            log.WaitFor("<- Connection Status(", ConnectionStatus.CS_CONNECTING.ToString());
            Online();
            // Counts the status lines right after closing, then checks that none arrive during the
            // next 2.5 seconds.
            host.Close();
            int reported = log.Matching("Connection Status").Length;
            Thread.Sleep(2500);
            Assert.Equal(reported, log.Matching("Connection Status").Length);
        }

        [Fact]
        public void HistoryGivesMinuteAndDailyBarsAndNoTicks()
        {
            Online();
            var now = DateTime.UtcNow;
            host.Execute("history 1 ENI minute 60 " + Utc(now.AddHours(-6)) + " " + Utc(now.AddMinutes(-1)));
            log.WaitFor("<- Status(1, " + RequestMode.RM_HISTORICAL);
            // The first word inside the quotes of the DataChanged line is read as a count. A range
            // just under six hours at 60-minute bars gives 5 or 6, depending on where the hour
            // boundaries fall.
            int hours = int.Parse(log.WaitFor("<- DataChanged(1, ").Split('"')[1].Split(' ')[0]);
            Assert.InRange(hours, 5, 6);
            log.WaitFor("<- Complete(1)");
            host.Execute("history 2 FIBM3 day 1 " + Utc(now.Date.AddDays(-10)) + " " + Utc(now.AddMinutes(-1)) + " category=1");
            Assert.Contains("\"10 records\"", log.WaitFor("<- DataChanged(2, "));
            log.WaitFor("<- Complete(2)");
            // Checks for a printed bar dated the day before today, in UTC.
            Assert.Contains(log.Lines, l => l.StartsWith("   bar " + now.Date.AddDays(-1).ToString("yyyy-MM-dd")));
            host.Execute("history 3 ENI tick 1 " + Utc(now.AddHours(-1)) + " " + Utc(now.AddMinutes(-1)));
            log.WaitFor("<- Complete(3)");
            // A tick request still completes, but it must not report any data.
            Assert.Empty(log.Matching("DataChanged(3,"));
        }

        [Fact]
        public void RealTimeTicksAndStatusLineFollowTheQuotesUntilUnadvised()
        {
            Online();
            host.Execute("realtime 4 FGBLM3");
            host.Execute("statusline 5 FGBLM3");
            log.WaitFor("<- Status(5, " + RequestMode.RM_REALTIME);
            // The quote is bid, ask, last. The tick line shows the last price, and high equals
            // last because this is the first trade.
            terminal.Quote("FGBLM3", 140.01, 140.02, 140.03);
            log.WaitFor("   tick ", " 140.03 x ");
            log.WaitFor("<- StatusLine(5, ", "bid 140.01");
            log.WaitFor("<- StatusLine(5, ", "ask 140.02");
            log.WaitFor("<- StatusLine(5, ", "last 140.03");
            log.WaitFor("<- StatusLine(5, ", "high 140.03");
            // Request 4 is real-time only, so it must never produce status lines.
            Assert.DoesNotContain(log.Lines, l => l.StartsWith("<- StatusLine(4,"));
            host.Execute("unadvise 4");
            host.Execute("unstatusline 5");
            log.WaitFor("<- Complete(5)");
            // Waits for late output before counting. The second quote must then add neither ticks
            // nor status lines.
            Thread.Sleep(1500);
            int ticks = log.Matching("   tick ").Length, lines = log.Matching("<- StatusLine(5,").Length;
            terminal.Quote("FGBLM3", 141, 141.01, 141);
            Thread.Sleep(1500);
            Assert.Equal(ticks, log.Matching("   tick ").Length);
            Assert.Equal(lines, log.Matching("<- StatusLine(5,").Length);
        }

        [Fact]
        public void ResolutionsSizesAndFieldsAnswerAsCoded()
        {
            // These commands need no connection. Lines starting with "<-" are callbacks, so
            // filtering them out leaves just the return values, in command order.
            host.Execute("resolutions 0");
            host.Execute("resolutions 1");
            host.Execute("sizes 0 minute");
            host.Execute("sizes 1 minute");
            host.Execute("fields 1");
            host.Execute("fields 0");
            host.Execute("provide 1 tick 1");
            host.Execute("provide 1 minute 1");
            host.Execute("provide 0 minute 4");
            host.Execute("provide 0 minute 2");
            host.Execute("provide 0 week 1");
            Assert.Equal(new[]
            {
                "GetResolutions -> [0, 1, 3, 4, 5, 6]", "GetResolutions -> [0]",
                "GetResolutionSizes -> [1, 3, 5, 15, 30]", "GetResolutionSizes -> 1",
                "GetFields -> [2, 1, 0]", "GetFields -> []",
                "IsProvide -> 1", "IsProvide -> 0", "IsProvide -> 1", "IsProvide -> 0", "IsProvide -> 1"
            }, log.Lines.Where(l => !l.StartsWith("<-")).ToArray());
        }

        [Fact]
        public void PropertiesAndAddingSymbolsOpenTheirWindows()
        {
            Online();
            string user = null;
            // The script is started before the command, so its step is already waiting when the
            // Settings window opens.
            var script = Script(Step("Settings", f => { user = Get<TextBox>(f, "textBox_User").Text; Click(f, "button_Cancel"); }));
            host.Execute("props");
            script.Wait();
            Assert.Equal("someuser", user);

            script = Script(
                Step("AddSymbol", f =>
                {
                    Get<ComboBox>(f, "Exchange").SelectedItem = "MTA";
                    Get<ComboBox>(f, "Category").SelectedItem = "1";
                    Click(f, "Search");
                    Get<ListView>(f, "Symbols").Items.Cast<ListViewItem>().First(i => i.Text == "ENI").Selected = true;
                    Click(f, "Add");
                    Click(f, "Close");
                }));
            host.Execute("addsymbols");
            script.Wait();
            log.WaitFor("IsProvideAddingSymbols -> 1");
            // Picking ENI from the search results must come back as one AddSymbol callback with
            // its name, category and exchange.
            log.WaitFor("<- AddSymbol(0, \"ENI\", \"Eni\", " + SymbolCategory.Stocks + ", \"MCEDB\")");
        }

        [Fact]
        public void DomSubscriptionReturnsOnceOnlineOrAfterAWaitOffline()
        {
            host.Execute("dom 6 ENI");
            var lines = log.Lines.ToList();
            // Fails if the returned line is missing, or if connecting was never reported before
            // it.
            Assert.True(lines.FindIndex(l => l.Contains(ConnectionStatus.CS_CONNECTING.ToString())) < lines.IndexOf("SubscribeDOM returned"));
            host.Close();
            // Runs on a task so that a call that never returns fails the test after 30 seconds
            // instead of hanging it.
            Assert.True(Task.Run(() => host.Execute("dom 7 ENI")).Wait(30000), "SubscribeDOM on an offline feed returns");
        }
    }
}
