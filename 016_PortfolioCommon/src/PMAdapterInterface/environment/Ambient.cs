/*
 * Declares the shared environment through which portfolio code reaches the current selections, the
 * current mode and change notifications. Listeners register a ChangesHandler per ChangesCategory
 * with IChangesNotifier. Producers get an IEventGenerator per EventsID from
 * IEventsGeneratorsFactory and call Generate or GenerateAsync with any object as payload.
 * IEnvironment bundles the selection objects, the notifier, the generator factory, the main window
 * handle, and the settable mode and workspace name.
 */
using System;
using System.Collections.Generic;
using PMAdapterInterface.portfolio;

namespace PMAdapterInterface.environment
{
    public enum ChangesCategory
    {
        GridContentChange,
        StrategiesCollectionChange,
        CurrentSelectionChange,
        StrategyNameChanged,
        CalculationExecutionChange,
        CalculationResultsChange,
        DefaultSymbolInfoChange,
        GridErroneousRows,
        WorkspaceChange,
        WorkspaceNameChange,
        ClipBoardContentChange,
        SignalsCollectionChange,
        StartRTCalc,
        StopRTCalc,
        PMMSignalChanged,
        CurrentModeChanged,
        ProbablySignalsInputsChanged,
        ArchiveStorageChanged,
        StrategyModeChanges,
    }
    /// <summary>
    /// Numbered by position independently of ChangesCategory, so equal names do not mean equal
    /// values. StrategyNameChanged is 3 there but 4 here, and a plain cast between the two enums
    /// maps by number, not by name.
    /// </summary>
    public enum EventsID
    {
        GridContentChange,
        StrategiesCollectionChange,
        CurrentSelectionChange,
        StrategyChange,
        StrategyNameChanged,
        DefaultSymbolInfoChange,
        GridErroneousRows,
        CalculationResultsChange,
        WorkspaceChange,
        WorkspaceNameChange,
        ClipBoardContentChange,
        SignalsCollectionChange,
        StartRTCalc,
        StopRTCalc,
        PMMSignalChanged,
        ModeChanged,
        ProbablySignalsInputsChanged,
        ArchiveStorageChanged,
    }
    public delegate void ChangesHandler(Object data);
    public interface IChangesNotifier
    {
        void Subscribe(ChangesCategory cat, ChangesHandler subscriber);
        void UnSubscribe(ChangesCategory cat, ChangesHandler subscriber);
    }
    public interface IChangesNotifierHighPriority
    {
        void SubscribeHighPriority(ChangesCategory cat, ChangesHandler subscriber);
        void UnSubscribeHighPriority(ChangesCategory cat, ChangesHandler subscriber);
    }
    public interface IEventGenerator
    {
        event ChangesHandler Changes;
        void Generate(Object data);
        void GenerateAsync(Object data);
    }

    public interface ICurrentContext
    {
        int Count { get; }
    }
    public interface ICurrentSelectionEx<T>
    {
        void SelectAsync(T _selection);
        void SelectAsync(List<T> _selection);
   }
    /// <summary>
    /// Adds an index over the items to the Count from ICurrentContext, so a selection can be passed
    /// wherever a command context is expected.
    /// </summary>
    public interface ICurrentSelection<T> : ICurrentContext
    {
        T this[int index] { get; }
    }

    public interface IEnvironment
    {
        ICurrentSymbolsEx CurrentSymbols { get; }
        ICurrentSignalsEx CurrentSignals { get; }
        ICurrentStrategiesEx CurrentStrategies { get; }
        ICurrentSymbolListEx CurrentSymbolList { get; }
        ICurrentSignalListEx CurrentSignalList { get; }
        IEventsGeneratorsFactory EventsGenerators { get; }
        IChangesNotifier ChangesNotifier { get; }
        IntPtr MainHwnd { get; }
        Mode CurrentMode { get; set; }
        bool IsCurrentModeATorRT { get; }
        string WspName { get; set; }

    }
    public interface IEventsGeneratorsFactory
    {
        IEventGenerator GetGenerator(EventsID ID);
    }

    /// <summary>
    /// Invariant is 0x7, the union Original | RT | AT, so testing (mode &amp; Mode.RT) != 0 is true
    /// for both RT and Invariant.
    /// </summary>
    [Flags]
    public enum Mode
    {
        Original=0x1,
        RT=0x2,
        AT=0x4,
        Invariant=0x7,

    }


}
