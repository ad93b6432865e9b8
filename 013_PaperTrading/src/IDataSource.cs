/*
 * Exposes the names of the data feeds a source can offer.
 */
namespace PaperTrading
{
    public interface IDataSource
    {
        string[] DataFeedsList { get; }
    }
}
