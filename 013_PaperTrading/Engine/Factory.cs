using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace PaperTrading.Engine
{
    /// <summary>
    /// Entry points the plug-in's EngineWrapper looks up by reflection: a broker bound to the plug-in's
    /// data feed, and the list of data feeds. The host program registers its real-time sources in
    /// DataFeeds by name before the plug-in asks for them.
    /// </summary>
    public static class Factory
    {
        public static readonly ConcurrentDictionary<string, ISymbolsProviderProxy> DataFeeds =
            new ConcurrentDictionary<string, ISymbolsProviderProxy>();

        public static IBroker Create(IDataFeedProvider Provider)
        {
            return new Broker(Provider);
        }

        public static IDataSource Create()
        {
            return new DataSource();
        }

        class DataSource : IDataSource, IDisposable
        {
            public string[] DataFeedsList { get { return DataFeeds.Keys.ToArray(); } }

            public void Dispose()
            {
            }
        }
    }
}
