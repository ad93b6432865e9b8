/*
 * Declares four change kinds numbered 0 to 3, and an assembly-internal interface giving a change's
 * kind, strategy id and items.
 */
namespace PMAdapterInterface
{
    public enum ChangeType
    {
        Insert = 0,
        Delete = 1,
        Change = 2,
        Move = 3
    }
    interface IChangeInfo<T>
    {
        ChangeType ChangeType{get;}
        int StrategyId { get;}
        T First { get;}
        T Second { get;}
        T LowerMoveBound { get;}
    }
}
