/*
 * Gives each kind of selection its own interface, so a selection of cell ranges, strategy indices
 * or signals can't stand in for another. Each Ex interface extends its plain one, so an Ex
 * selection serves wherever the plain one is wanted.
 */
namespace PMAdapterInterface.environment
{
    // The selections that the environment keeps: what they hold, and (Ex) how a view selects.
    public interface ICurrentSymbols : ICurrentSelection<GridRangeOwned> { }
    public interface ICurrentStrategies : ICurrentSelection<int> { }
    public interface ICurrentSignals : ICurrentSelection<SignalIdOwned> { }
    public interface ICurrentSymbolList : ICurrentSelection<int> { }
    public interface ICurrentSignalList : ICurrentSelection<int> { }

    public interface ICurrentSymbolsEx : ICurrentSymbols, ICurrentSelectionEx<GridRangeOwned> { }
    public interface ICurrentStrategiesEx : ICurrentStrategies, ICurrentSelectionEx<int> { }
    public interface ICurrentSignalsEx : ICurrentSignals, ICurrentSelectionEx<SignalIdOwned> { }
    public interface ICurrentSymbolListEx : ICurrentSymbolList, ICurrentSelectionEx<int> { }
    public interface ICurrentSignalListEx : ICurrentSignalList, ICurrentSelectionEx<int> { }
}
