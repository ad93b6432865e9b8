/*
 * Checks shared library pieces one by one: assembly resolution from the plugin folder, price-scale
 * codes and fractional price conversion, protobuf round-trips of order messages, history request
 * symbols, paper-trading serializers and symbol strings, and a REST request state driven against a
 * local HttpListener. The tests share no state; only the last one opens a port, and it closes it
 * in finally.
 */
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
            // The full assembly name resolves by its simple name; "Not.Here" yields null while
            // "missing" throws an IO exception, so a caller of the handler must expect both
            // outcomes for names it cannot load.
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
            // Worked pairs from the table: with 'h' the fraction .375 is written .3 and read back,
            // with 'u' .12 reads as .375, 'm' leaves 1.25 as is and turns -1.2345 into -1.23, and
            // a last argument of 0 gives 0.
            Assert.Equal(10.3, DoubleToFractional.ToFractional(10.375, 'h', 1), 6);
            Assert.Equal(10.375, DoubleToFractional.ToDecimal(10.3, 'h', 1), 6);
            Assert.Equal(10.375, DoubleToFractional.ToDecimal(10.12, 'u', 1), 6);
            Assert.Equal(1.25, DoubleToFractional.ToDecimal(1.25, 'm', 1), 6);
            Assert.Equal(-1.23, DoubleToFractional.ToFractional(-1.2345, 'm', 1), 6);
            Assert.Equal(0, DoubleToFractional.ToFractional(1.5, 'h', 0));
        }

        [Fact]
        public void ProtobufMessagesRoundTrip()
        {
            // Covers a negative signed id, a long time, an unsigned contract id and the duration
            // enum carried as a uint, each of which must survive the protobuf round-trip.
            var sent = new WebAPI_1.NewOrder
            {
                order = new WebAPI_1.Order { account_id = -5, when_utc_time = 1234567, contract_id = 7, cl_order_id = "c1", order_type = 2, duration = (uint)WebAPI_1.Order.Duration.GTC },
                suspend = true
            };
            var stream = new System.IO.MemoryStream();
            ProtoBuf.Serializer.Serialize(stream, sent);
            stream.Position = 0;
            var read = ProtoBuf.Serializer.Deserialize<WebAPI_1.NewOrder>(stream);
            Assert.Equal(WebAPI_1.Order.Duration.GTC, (WebAPI_1.Order.Duration)read.order.duration);
            Assert.Equal(new object[] { -5, 1234567L, 7u, "c1", true }, new object[] { read.order.account_id, read.order.when_utc_time, read.order.contract_id, read.order.cl_order_id, read.suspend });

            var structure = new WebAPI_1.CompoundOrderStructure { type = 1, cl_compound_id = "oco" };
            // An entry with every field at its default still comes back as one element of the
            // repeated field.
            structure.compound_order_entry.Add(new WebAPI_1.CompoundOrderStructureEntry());
            stream = new System.IO.MemoryStream();
            ProtoBuf.Serializer.Serialize(stream, structure);
            stream.Position = 0;
            Assert.Single(ProtoBuf.Serializer.Deserialize<WebAPI_1.CompoundOrderStructure>(stream).compound_order_entry);
        }

        [Fact]
        public void NearbyMinuteRequestReportsItsSymbolWithTheNearbyMark()
        {
            var nearby = new bc_api.CBC_HistoryNearbyMinuteRequest { Symbol = "ZC" };
            var minute = new bc_api.CBC_HistoryMinuteRequest { Symbol = "ZC" };
            // Only the nearby request adds the @ mark to its symbol, and a fresh request carries
            // the transaction id -1.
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
            // Serializing a null account list gives null rather than an empty text.
            Assert.Null(AccountsInfoSerializer.Serialize(null));

            // A symbol string has four fields split by '|'; the category is read from the second
            // field's enum name, the other fields are listed as unsupported, asString rebuilds the
            // same text, and a one-field string throws.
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
            // Random.Next excludes its upper bound, so the port lies in 20000..39999.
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
                // GetContext blocks until the request arrives; closing the response lets
                // EndGetResponse in the callback finish.
                var context = listener.GetContext();
                context.Response.Close();
                Assert.True(done.WaitOne(5000));
                Assert.True(state.IsCompleted());
                Assert.False(state.IsTimeouted());

                var slow = new RestApi.RequestState { request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + "/history") };
                // Nobody answers this request, so after 300 ms its 100 ms timeout has passed; Stop
                // then ends it, after which it counts as completed and no longer as timed out.
                slow.request.Timeout = 100;
                Assert.True(slow.Start(ar => { }, ref err));
                Thread.Sleep(300);
                Assert.True(slow.IsTimeouted());
                Assert.True(slow.Stop());
                Assert.False(slow.IsTimeouted());
                Assert.True(slow.IsCompleted());
                // A state without a request refuses to start.
                Assert.False(new RestApi.RequestState().Start(ar => { }, ref err));
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
