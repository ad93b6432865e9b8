/*
 * The broker's order store: an Order collection that also processes queries.
 */
namespace PaperTrading
{
    public interface IOrders : ICollection<Order>, IQueryProcessor
    {
    }
}
