using System;
using System.Net;
using System.Threading;
using ATPluginInterfaceInterop;
using IxteTo.DataFeeds;
using PaperTrading;
using PluginCommon;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        [Fact]
        public void ResolveAssemblyLoadsSimpleNamesFromThePluginFolder()
        {
            var resolver = new ResolveAssembly();
            var found = resolver.MyResolveEventHandler(null, new ResolveEventArgs("bcapi, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"));
            Assert.Equal("bcapi", found.GetName().Name);
            Assert.Null(resolver.MyResolveEventHandler(null, new ResolveEventArgs("Not.Here")));
            Assert.ThrowsAny<System.IO.IOException>(() => resolver.MyResolveEventHandler(null, new ResolveEventArgs("missing")));
        }

        [Fact]
        public void PriceScaleCodeGivesTickSize()
        {
            Assert.Equal(0.25, PriceScaleConvertor.GetNumberFromCode(PriceScaleCodes.BASECODE_G));
            Assert.Equal(0.0390625, PriceScaleConvertor.GetNumberFromCode(PriceScaleCodes.BASECODE_U));
        }

        [Fact]
        public void FractionalPricesFollowThePriceScaleTable()
        {
            Assert.Equal(10.3, DoubleToFractional.ToFractional(10.375, 'h', 1), 6);
            Assert.Equal(10.375, DoubleToFractional.ToDecimal(10.3, 'h', 1), 6);
            Assert.Equal(-1.23, DoubleToFractional.ToFractional(-1.2345, 'm', 1), 6);
            Assert.Equal(0, DoubleToFractional.ToFractional(1.5, 'h', 0));
        }

        [Fact]
        public void NearbyMinuteRequestReportsItsSymbolWithTheNearbyMark()
        {
            var nearby = new bc_api.CBC_HistoryNearbyMinuteRequest { Symbol = "ZC" };
            var minute = new bc_api.CBC_HistoryMinuteRequest { Symbol = "ZC" };
            Assert.Equal("@ZC", nearby.GetReqSymb());
            Assert.Equal("ZC", minute.GetReqSymb());
            Assert.Equal(-1, nearby.GetTransID());
        }

        [Fact]
        public void PaperTradingSettingsAndSymbolsRoundTrip()
        {
            var accounts = AccountsInfoSerializer.Deserialize(AccountsInfoSerializer.Serialize(new[] { new AccountInfo { Name = "SIM 001", Currency = "EUR", Balance = 2500.5 } }));
            Assert.Equal("SIM 001|EUR|2500.5", accounts[0].Name + "|" + accounts[0].Currency + "|" + accounts[0].Balance);
            var settings = ExecutionSettingsSerializer.Deserialize(ExecutionSettingsSerializer.Serialize(new ExecutionSettings { MinCommunicationDelay = 10, MaxCommunicationDelay = 900 }));
            Assert.Equal(900, settings.MaxCommunicationDelay);
            Assert.Null(AccountsInfoSerializer.Serialize(null));

            var info = PaperTrading.Plugin.SymbolInfo.asStruct("EURUSD|eMTPA_MCSC_FOREX|FX|cr_USD");
            Assert.Equal(MTPA_MCSymbolCategories.eMTPA_MCSC_FOREX, info.SymbolCategory);
            Assert.Equal(MTPA_SymbolFields.MTPA_SMF_ALL_FIELDS & ~(MTPA_SymbolFields.MTPA_SMF_BIG_POINT_VALUE | MTPA_SymbolFields.MTPA_SMF_MIN_MOVE | MTPA_SymbolFields.MTPA_SMF_PRICE_SCALE), info.UnsupportedFields);
            Assert.Equal("EURUSD|eMTPA_MCSC_FOREX|FX|cr_USD", PaperTrading.Plugin.SymbolInfo.asString(info));
            Assert.ThrowsAny<Exception>(() => PaperTrading.Plugin.SymbolInfo.asStruct("EURUSD"));
        }

        [Fact]
        public void RequestStateCompletesOrTimesOutAndStops()
        {
            var listener = new HttpListener();
            int port = new Random().Next(20000, 40000);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            try
            {
                var done = new ManualResetEvent(false);
                var state = new RestApi.RequestState { request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + "/rates") };
                string err = null;
                Assert.True(state.Start(ar =>
                {
                    var s = (RestApi.RequestState)ar.AsyncState;
                    s.response = (HttpWebResponse)s.request.EndGetResponse(ar);
                    s.completed = true;
                    done.Set();
                }, ref err));
                var context = listener.GetContext();
                context.Response.Close();
                Assert.True(done.WaitOne(5000));
                Assert.True(state.IsCompleted());
                Assert.False(state.IsTimeouted());

                var slow = new RestApi.RequestState { request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + "/history") };
                slow.request.Timeout = 100;
                Assert.True(slow.Start(ar => { }, ref err));
                Thread.Sleep(300);
                Assert.True(slow.IsTimeouted());
                Assert.True(slow.Stop());
                Assert.False(slow.IsTimeouted());
                Assert.True(slow.IsCompleted());
                Assert.False(new RestApi.RequestState().Start(ar => { }, ref err));
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
