/*
 * Declares the operation that applies filters, synchronously or not.
 */
namespace ZendeDor.TradeManager
{
    internal interface IFilterApplier
    {
        void Apply(bool sync);
    }
}
