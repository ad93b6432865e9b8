/*
 * Drives a plugin object, created from a class id and wrapped in a host session, through its login
 * properties window and its default-properties call. Each test seeds logins in ParamsStorage and
 * sets the host's connection parameters with a "params" command. It then runs "props" or
 * "defaults", while a Ui script plays the user in the window and the session's printed lines in
 * log show each call's result.
 */
using System.Linq;
using System.Windows.Forms;
using ATPluginInterfaceInterop;
using DORSANIX.Common;
using Host;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    public class DorsanixTests
    {
        const string Clsid = "91F68757-34B3-4192-8A03-1DDEB3511D76";
        readonly Log log = new Log();
        readonly PropertiesHost host;

        public DorsanixTests()
        {
            // The cast requires the session built for this object to be a PropertiesHost; xunit
            // makes a new instance per test, so each test gets its own object and log.
            host = (PropertiesHost)Session.For(Program.CreateObject(Clsid), log);
        }

        [Fact]
        public void PropertiesFallBackToFeedLoginAndWriteTheDialogsLogin()
        {
            // The host parameters hold only a server, yet the window shows the saved feed login's
            // server, so a partial host login is replaced by the feed login; only the user, the
            // second text box, is edited.
            ParamsStorage.Save("Feed", new LoginParams { Server = "feed.srv", Port = 9000, User = "feeder", Password = "pw" });
            host.Execute("params <LoginParams><Server>only.server</Server></LoginParams>");
            string shown = null;
            var script = Script(
                Step("LoginParamsDlg", f =>
                {
                    shown = f.Controls.OfType<TextBox>().First().Text;
                    f.Controls.OfType<TextBox>().ElementAt(1).Text = "trader";
                    f.AcceptButton.PerformClick();
                }));
            host.Execute("props");
            script.Wait();
            Assert.Equal("feed.srv", shown);
            log.WaitFor("ShowProperties -> True");
            // The written login keeps the feed's server, port and password with the typed user,
            // and the same login is saved under Trading.
            var written = Utils.FromString<LoginParams>((string)host.ConnectionParams);
            Assert.Equal("feed.srv|9000|trader|pw", written.Server + "|" + written.Port + "|" + written.User + "|" + written.Password);
            Assert.True(ParamsStorage.Load("Trading") == written);

            // Unchanged values report no change; an emptied field keeps the window open; cancel is the COM error 1.
            script = Script(Step("LoginParamsDlg", f => f.AcceptButton.PerformClick()));
            host.Execute("props");
            script.Wait();
            log.WaitFor("ShowProperties -> False");
            script = Script(
                Step("LoginParamsDlg", f => { f.Controls.OfType<TextBox>().ElementAt(1).Text = ""; f.AcceptButton.PerformClick(); }),
                Step("MessageBoxForm", f => Answer(f, "OK")),
                Step("LoginParamsDlg", f => f.CancelButton.PerformClick()));
            host.Execute("props");
            script.Wait();
            log.WaitFor("ShowProperties cancelled, HRESULT 1");
        }

        [Fact]
        public void DefaultsKeepCompleteHostLoginElseWriteTheSavedTradingLogin()
        {
            var saved = new LoginParams { Server = "trade.srv", Port = 9100, User = "t", Password = "p" };
            ParamsStorage.Save("Trading", saved);
            // A login with all four fields is kept as it is and the call reports no change; text
            // that does not parse as a login is replaced by the saved Trading login.
            host.Execute("params <LoginParams><Server>a</Server><Port>1</Port><User>b</User><Password>c</Password></LoginParams>");
            host.Execute("defaults");
            log.WaitFor("SetDefaultProperties -> False");
            Assert.Contains("<Server>a</Server>", (string)host.ConnectionParams);
            host.Execute("params not a login");
            host.Execute("defaults");
            log.WaitFor("SetDefaultProperties -> True");
            Assert.True(Utils.FromString<LoginParams>((string)host.ConnectionParams) == saved);
        }
    }
}
