/*
 * Declares two small contracts: one that asks for updates and one that names its data feed.
 */
using System.Xml.Serialization;

namespace PaperTrading
{
    public interface IQueryProcessor
    {
        void RequestUpdates();
    }

    public interface IDataFeedProvider
    {
        string DataFeed { get; }
    }
}
