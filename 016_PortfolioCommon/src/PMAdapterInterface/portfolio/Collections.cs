namespace PMAdapterInterface.portfolio
{
    // A strategy grid's cells: their texts, their instruments and their attributes.
    public interface ISymbolsGridStrings : IGridDataRead<string> { }
    public interface ISymbolsGridSymbols : IGridData<Instrument> { }
    public interface ISymbolsGridAttributes : IGridDataRead<SymbolAttributes> { }

    /// <summary>The running instances of one portfolio strategy; Changed tells which of them changed.</summary>
    public interface IStrategyATCollection
    {
        int Count { get; }
        IStrategyAT this[int index] { get; }
        event TItemsChanged<IStrategyAT> Changed;
    }
}
