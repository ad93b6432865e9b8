/*
 * Defines the command identifiers, the drop-position flags and the interfaces that look up and run
 * commands. A caller asks ICommandsCollection for a fixed ICommand by CommandID, checks Enabled,
 * then calls Do or listens to Changed. For drag-and-drop style actions the caller instead creates
 * an IDynamicCommand for a given context, asks it for the allowed DropDirection, and calls Do with
 * a chosen direction. Dynamic commands are disposable, so whoever creates one owns it and disposes
 * it after use.
 */
using System;
using PMAdapterInterface.environment;
using PMAdapterInterface.commands;
using PMAdapterInterface.portfolio;

namespace PMAdapterInterface.commands
{
    /// <summary>
    /// Values follow declaration order from None = 0, so inserting or reordering members renumbers
    /// every later member. Some members carry CalcModeDependence and others, such as BackTest or
    /// CopySignal, do not.
    /// </summary>
    public enum CommandID
    {
        None=0,
        [CalcModeDependence()]
        FormatSymbolsWithoutAdding,
        [CalcModeDependence()]
        FormatInstrumentsWithAdding,
        [CalcModeDependence()]
        ManualEditSymbol,
        [CalcModeDependence()]
        InsertTradeableSymbol,
        [CalcModeDependence()]
        FormatTradeableInstrument,
        [CalcModeDependence()]
        InsertInformationalSymbol,
        [CalcModeDependence()]
        DeleteRow,
        [CalcModeDependence()]
        AddStrategy,
        [CalcModeDependence()]
        RemoveStrategy,
        [CalcModeDependence()]
        MoveStrategyDown,
        [CalcModeDependence()]
        MoveStrategyUp,
        [CalcModeDependence()]
        ShowStrategyProperties,
        [CalcModeDependence()]
        ShowStrategySignals,
        [CalcModeDependence()]
        CloneStrategy,
        [CalcModeDependence()]
        MoveTradeableSymbolDown,
        [CalcModeDependence()]
        MoveTradeableSymbolUp,
        [CalcModeDependence()]
        MoveInformationSymbolUp,
        [CalcModeDependence()]
        MoveInformationSymbolDown,
        [CalcModeDependence()]
        RemoveTradeableInstrument,
        [CalcModeDependence()]
        ClearInstrument,
        BackTest,
        RTBackTest,
        AutoTrade,
        Optimize,
        FinishRT,
        CopyGridSymbolsToClipboard,
        [CalcModeDependence()]
        PasteGridSymbolsFromClipboard,
        ShowPerformanceReport,
        ShowOptimizationReport,
        ShowRTProgress,
        ShowATProgress,
        [CalcModeDependence()]
        ImportInstrumentList,
        ExportInstrumentList,
        [CalcModeDependence()]
        AddSignals,
        [CalcModeDependence()]
        SelectPMMSignals,
        [CalcModeDependence()]
        FormatPMMSignal,
        [CalcModeDependence()]
        RemoveSignal,
        [CalcModeDependence()]
        FormatSignal,
        [CalcModeDependence()]
        RemovePMMSignal,
        [CalcModeDependence()]
        MoveSignalUp,
        [CalcModeDependence()]
        MoveSignalDown,
        OpenSignal,
        CopySignal,
        [CalcModeDependence()]
        PasteToSignalList,
        CopySignalList,
        CopySymbolList,
        [CalcModeDependence()]
        PasteToStrategy,
        CopySymbolsRow,
        [CalcModeDependence()]
        PasteToSymbolList,
        [CalcModeDependence()]
        PasteToTradeableSymbol,
        [CalcModeDependence()]
        DragDropStrategy,
        [CalcModeDependence()]
        DragDropSignalList,
        [CalcModeDependence()]
        DragDropSymbolList,
        [CalcModeDependence()]
        DragDropSignal,
        [CalcModeDependence()]
        DragDropTradeableSymbol,
        [CalcModeDependence()]
        DragDropInformationSymbol,
    }

    /// <summary>
    /// Each member is a separate bit, so one value can hold several directions, for example Up |
    /// Down = 5.
    /// </summary>
    [Flags]
    public enum DropDirection
    {
        None = 0,
        Up = 1,
        Into = 2,
        Down = 4,
    }

    #region interaces

    public interface ICommand
    {
        event ChangesHandler Changed;
        bool Enabled { get; }
        void Do();
        void Do(object _data);
    }
    /// <summary>
    /// Do takes the same kind of context as GetDropDirection plus one direction, so the result of
    /// GetDropDirection can be checked before calling Do.
    /// </summary>
    public interface IDynamicCommand : IDisposable
    {
        DropDirection GetDropDirection(ICurrentContext _context);
        void Do(ICurrentContext _context, DropDirection _destination);
    }
    public interface ICommandsCollection
    {
        ICommand GetCommand(CommandID id);
        IDynamicCommand CreateDynamicCommand(CommandID id,ICurrentContext _context);
        void Refresh();
    }
    #endregion
}
