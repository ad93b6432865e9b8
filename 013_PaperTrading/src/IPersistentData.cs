namespace PaperTrading
{
    /// <summary>
    /// Serialized to AS external file as whole
    /// </summary>
public interface IPersistentData
{
    /// <summary>
    /// Each array holds a snapshot of the entities that are stored.
    /// </summary>
    Account[] Accounts { get; set; }
    Position[] Positions { get; set; }
    Order[] Orders { get; set; }

    /// <summary>
    /// Stored as XML -usr editable
    /// </summary>
    ExecutionSettings Settings { get; set; }
}
}
