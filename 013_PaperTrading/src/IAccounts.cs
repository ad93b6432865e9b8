/*
 * The broker's account store: an Account collection that also processes queries.
 */
namespace PaperTrading
{
    public interface IAccounts : ICollection<Account>, IQueryProcessor
    {
    }
}
