/*
 * Declares a delegate that renders an entity of any type as a string.
 */
namespace ZendeDor.TradeManager.Binding
{
    internal delegate string EntityAsString<TEntity>(TEntity _entity);
}
