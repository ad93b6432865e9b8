/*
 * Coordinates five selection objects so that a Select call leaves only its own kind set: the other
 * four are cleared silently with ResetInner and the target is changed with ChangeOuter, which
 * raises the selection-change event. Each change category from the environment gets an
 * EventTranslator that registers a mediator handler at high priority and passes the data on to
 * views that subscribed here. Model-change handlers revalidate the strategy selection, notify
 * views under a lock counter that makes every public Select method do nothing, and then raise one
 * selection-change event with null if revalidation ran.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;


namespace PortfolioCommon
{
    using environment=PMAdapterInterface.environment;

    /// <summary>
    /// Pairs one change category with a mediator handler: the handler is registered with the
    /// environment's notifier, while views attach to the separate af event through subsc and are
    /// reached only when the handler calls Invoke.
    /// </summary>
    class EventTranslator : IDisposable {
        event environment.ChangesHandler af;
        public event environment.ChangesHandler subsc {
            add { af += value; }
            remove { af -= value; }
        }
        readonly Environment m_env;
        readonly environment.ChangesHandler m_handler;
        readonly environment.ChangesCategory m_cat;
        public EventTranslator(Environment env, 
            Dictionary<environment.ChangesCategory, EventTranslator> categories, 
            environment.ChangesCategory _cat, 
            environment.ChangesHandler _handler) {
            // The shared dictionary keeps the translator reachable after construction; a category
            // added twice throws from Dictionary.Add before anything is subscribed.
            categories.Add(_cat, this);
            m_handler = _handler;
            m_cat = _cat;
            m_env = env;
            m_env.ChangesNotifierEx.SubscribeHighPriority(m_cat, m_handler);
        }
        /// <summary>
        /// With no view subscribed the call does nothing.
        /// </summary>
        public void Invoke(object data) {
            if(af != null)
                af(data);
        }
        #region IDisposable Members

        /// <summary>
        /// Removes only the environment subscription; views attached through subsc stay on af.
        /// </summary>
        public void Dispose() {
            m_env.ChangesNotifierEx.UnSubscribeHighPriority(m_cat, m_handler);
        }

        #endregion
    }

    public class DataMediator : environment.IChangesNotifier, IDisposable
    {
        /// <summary>
        /// One translator per category, filled by the constructor; a category never registered here
        /// throws KeyNotFoundException on lookup.
        /// </summary>
        private readonly Dictionary<environment.ChangesCategory, EventTranslator> categories = new Dictionary<environment.ChangesCategory,EventTranslator>();
        
        private readonly Environment env;
        
        public readonly CurrentSymbols currentSymbolsObj;
		public readonly CurrentStrategies currentStrategiesObj;
        public readonly CurrentSymbolList currentSymbolListObj;
        public readonly CurrentSignalList currentSignalListObj;
        public readonly CurrentSignals currentSignalsObj;

        /// <summary>
        /// Nesting depth of CallViewsUpdate calls; selections count as locked while it is above
        /// zero.
        /// </summary>
        private int selectinLockCount;
        /// <summary>
        /// Set when the strategy selection was revalidated or a strategy move selected one, so
        /// NotifyUpdate knows to raise the null selection-change event.
        /// </summary>
        private bool wasUpdate;
        protected readonly environment.IEventGenerator curCellChange;
        private PMAdapterInterface.portfolio.IPortfolioManager portfolioManager;

		public DataMediator(Environment _env) {
            env = _env;
            
            currentSymbolsObj = new CurrentSymbols(env, this);
            currentStrategiesObj = new CurrentStrategies(env, this);
            currentSymbolListObj = new CurrentSymbolList(env, this);
            currentSignalListObj = new CurrentSignalList(env, this);
            currentSignalsObj = new CurrentSignals(env, this);

            // Seven categories are registered; the last has no mediator work, so its handler only
            // passes the data to this category's own subscribers, looked up at call time.
            new EventTranslator(env, categories, environment.ChangesCategory.CurrentSelectionChange, OnSelectionChangeHandler);
            new EventTranslator(env, categories, environment.ChangesCategory.GridContentChange, GridContentChangeHandler);
            new EventTranslator(env, categories, environment.ChangesCategory.StrategiesCollectionChange,
                StrategiesCollectionChangeHandler);
            new EventTranslator(env, categories, environment.ChangesCategory.GridErroneousRows,
                GridErroneousRowsHandler);
            new EventTranslator(env, categories, environment.ChangesCategory.StrategyNameChanged,
                StrategyNameChangedHandler);
            new EventTranslator(env, categories, environment.ChangesCategory.SignalsCollectionChange,
                SignalsCollectionChangeHandler);
            new EventTranslator(env, categories, environment.ChangesCategory.ProbablySignalsInputsChanged,
                (data) => categories[environment.ChangesCategory.ProbablySignalsInputsChanged].Invoke(data));

			curCellChange = env.EventsGenerators.GetGenerator(environment.EventsID.CurrentSelectionChange);
		}

        #region SelectionsContext Management

        /// <summary>
        /// Subscribers go on the translator's af event, so they are called only after the
        /// mediator's own handler for that category has run.
        /// </summary>
        public void Subscribe(environment.ChangesCategory cat, environment.ChangesHandler subscriber)
        {
            categories[cat].subsc += subscriber;
        }

        public void UnSubscribe(environment.ChangesCategory cat, environment.ChangesHandler subscriber)
        {
            categories[cat].subsc -= subscriber;
        }
        #endregion

        #region Selections Locking
        
        private void LockSelections() {
            ++selectinLockCount;
        }

        /// <summary>
        /// The assert catches, in debug builds, an unlock with no matching lock.
        /// </summary>
        private void UnlockSelections() {
            --selectinLockCount;
            Debug.Assert(selectinLockCount >= 0);
        }
        
        public bool AreSelectionsLocked
        {
            get { return selectinLockCount != 0; }
        }
        
        #endregion

        /// <summary>
        /// Raises at most one null selection-change event per dispatch and clears the flag either
        /// way, so the next dispatch starts clean.
        /// </summary>
        protected void NotifyUpdate()
        {
            if (wasUpdate)
            {
				curCellChange.Generate(null);
            }
			wasUpdate = false;
        }

		/// <summary>
		/// Leaves the event to NotifyUpdate, which runs after the views were told.
		/// </summary>
		protected void Update() {
            currentStrategiesObj.Update();
			wasUpdate = true;
		}

        #region Dispatching

        /// <summary>
        /// The lock is taken before views are called, so any Select request a view makes in
        /// response is ignored. The finally block unlocks and raises the pending event even if a
        /// subscriber throws; the exception still reaches the caller. Example: a strategy removal
        /// calls Update, views run with the counter at 1, the counter returns to 0 and one null
        /// event is raised.
        /// </summary>
        protected void CallViewsUpdate(environment.ChangesCategory _cat, object data)
		{
			LockSelections();
			try
			{
                categories[_cat].Invoke(data);
			}
			finally
			{
				UnlockSelections();
				NotifyUpdate();
			}
		}

        /// <summary>
        /// Forwards without locking, so views reacting to a selection change may select in turn.
        /// </summary>
        protected void OnSelectionChangeHandler(object data)
        {
            categories[environment.ChangesCategory.CurrentSelectionChange].Invoke(data);
        }

        private void GridContentChangeHandler(object data)
        {
            PMAdapterInterface.GridRangeOwnedChanging ch = (PMAdapterInterface.GridRangeOwnedChanging)data;
            // Every grid content change, with or without data, revalidates the strategy selection
            // before views are notified.
            if (data == null || ch.ChangeType != PMAdapterInterface.ChangeType.Change)
            {
                Update();
            }
            else
            {
                Update();
            }
            CallViewsUpdate(environment.ChangesCategory.GridContentChange, data);
        }

        private void StrategiesCollectionChangeHandler(object data)
        {
            PMAdapterInterface.StrategyChangeInfo ch = (PMAdapterInterface.StrategyChangeInfo)data;
            // A null payload or an add, remove or clear revalidates the selection; a plain Change
            // goes straight to the views.
            if (data == null)
            {
                Update();
            }
            else if (ch.ChangeType == PMAdapterInterface.ChangeType.Move)
            {
                // The strategy at ch.Second is selected before the lock is taken, and wasUpdate is
                // set here because SelectStrategy does not set it.
                SelectStrategy(ch.Second);
                wasUpdate = true;
            }
            else if (ch.ChangeType != PMAdapterInterface.ChangeType.Change) // add, remove, clear
            {
                Update();
            }
            CallViewsUpdate(environment.ChangesCategory.StrategiesCollectionChange, data);
        }

        private void SignalsCollectionChangeHandler(object data)
        {
            PMAdapterInterface.SignalChangeInfo ch = (PMAdapterInterface.SignalChangeInfo)data;
            if (data == null)
            {
                // The strategy selection's Update is called directly, so wasUpdate is not set and
                // NotifyUpdate raises no null event for this revalidation.
                currentStrategiesObj.Update();
            }
            else if (ch.ChangeType == PMAdapterInterface.ChangeType.Move)
            {
                // A move selects the signal list of the strategy owning the moved signal, taken
                // from ch.Second.StrategyID.
                SelectSignalList(ch.Second.StrategyID);
            }
            else if (ch.ChangeType != PMAdapterInterface.ChangeType.Change) // add, remove, clear
            {
                currentStrategiesObj.Update();
            }
            CallViewsUpdate(environment.ChangesCategory.SignalsCollectionChange, data);
        }
        
        /// <summary>
        /// No selection work here: views are simply notified under the lock.
        /// </summary>
        private void GridErroneousRowsHandler(object data)
        {
            CallViewsUpdate(environment.ChangesCategory.GridErroneousRows, data);
        }

        private void StrategyNameChangedHandler(object data)
        {
            CallViewsUpdate(environment.ChangesCategory.StrategyNameChanged, data);
        }
        #endregion
		
		#region IChangesNotifier Members
		
		public PMAdapterInterface.portfolio.IPortfolioManager PortfolioManager
		{
			set  
            { 
                // The mediator keeps its own reference for the index-based selectors and hands the
                // same manager to each of the five selection objects.
                portfolioManager = value;
                currentSymbolsObj.PortfolioManager = value;
                currentStrategiesObj.PortfolioManager = value;
                currentSymbolListObj.PortfolioManager = value;
                currentSignalListObj.PortfolioManager = value;
                currentSignalsObj.PortfolioManager = value; 
            }
		}
		
		#endregion
		
		public void SelectSymbolList( int index )
		{
            // Each public selector returns early like this while views are being notified, so no
            // selection change starts in the middle of a dispatch.
            if (AreSelectionsLocked)
                return;

			// The other four selections are cleared with no events, so only the symbol list can
			// raise one.
			currentStrategiesObj.ResetInner();
			currentSymbolsObj.ResetInner();
			currentSignalListObj.ResetInner();
			currentSignalsObj.ResetInner();

			currentSymbolListObj.ChangeOuter(new CurrentSymbolListContext(index));
		}

        /// <summary>
        /// The symbols are cleared and then set to a one-item list, so their event is raised every
        /// time, while the symbol list event is raised only if the index changed.
        /// </summary>
        public void SelectSymbolListWithSymbols( int index )
		{
            if (AreSelectionsLocked)
                return;
			currentStrategiesObj.ResetInner();
			currentSignalListObj.ResetInner();
			currentSignalsObj.ResetInner();
            currentSymbolsObj.ResetInner();
            
            currentSymbolListObj.ChangeOuter(new CurrentSymbolListContext(index));
            SelectionRangeFirstStrategySymbool(index);
		}

        /// <summary>
        /// Builds a one-item symbol selection owned by index, starting at GridRange.Start, and
        /// passes it straight to ChangeOuter, bypassing the lock check and the resets in
        /// SelectSymbols so the list or strategy just selected survives.
        /// </summary>
        private void SelectionRangeFirstStrategySymbool(int index)
        {
            PMAdapterInterface.GridRange rng = PMAdapterInterface.GridRange.Start;
            List<PMAdapterInterface.GridRangeOwned> lst = new List<PMAdapterInterface.GridRangeOwned>();
            lst.Add(new PMAdapterInterface.GridRangeOwned(index, rng));
			currentSymbolsObj.ChangeOuter(new CurrentSymbolsContext(lst));
        }

        public void SelectStrategy(int index)
		{
            if (AreSelectionsLocked)
                return;
			currentSymbolsObj.ResetInner(); 
			currentSymbolListObj.ResetInner();
			currentSignalListObj.ResetInner();
			currentSignalsObj.ResetInner();
			
			currentStrategiesObj.ChangeOuter(new CurrentStrategyContext(index));
		}

        /// <summary>
        /// Unlike SelectStrategy, symbols are not cleared first, so the symbols event is raised
        /// only if the range differs from the current symbol selection.
        /// </summary>
        public void SelectStrategyWithSymbols(int index)
        {
            if (AreSelectionsLocked)
                return;
            currentSymbolListObj.ResetInner();
            currentSignalListObj.ResetInner();
            currentSignalsObj.ResetInner();

            currentStrategiesObj.ChangeOuter(new CurrentStrategyContext(index));
            SelectionRangeFirstStrategySymbool(index);
        }
        
        /// <summary>
        /// Selects column columnID in every strategy, each range covering rows 0 to RowCount - 1 of
        /// that strategy's grid. With two strategies of 5 and 3 rows and column 2, the list holds
        /// rows 0 to 4 owned by 0 and rows 0 to 2 owned by 1. The lock check is left to
        /// SelectSymbols.
        /// </summary>
        public void SelectColumn(int columnID)
		{
			List<PMAdapterInterface.GridRangeOwned> symbols = new List<PMAdapterInterface.GridRangeOwned>();
			for (int i = 0; i < portfolioManager.Strategies.Count; ++i)
			{
				PMAdapterInterface.GridRange rng = new PMAdapterInterface.GridRange(new PMAdapterInterface.GridRC(0, columnID),
					new PMAdapterInterface.GridRC(portfolioManager.Strategies[i].Grid.RowCount - 1, columnID));
				symbols.Add(new PMAdapterInterface.GridRangeOwned(i, rng));
			}
			SelectSymbols(symbols);
		}

		public void SelectTrSymbol(int strategy, int index)
		{
            if (AreSelectionsLocked)
                return;
			// The range spans the whole row, from column 0 to the last column; with 4 columns and
			// index 7 it runs from (7,0) to (7,3).
			PMAdapterInterface.GridRange rng = new PMAdapterInterface.GridRange(new PMAdapterInterface.GridRC(index, 0), 
				new PMAdapterInterface.GridRC(index, portfolioManager.Strategies[strategy].Grid.ColumnCount - 1));
            List<PMAdapterInterface.GridRangeOwned> lst = new List<PMAdapterInterface.GridRangeOwned>();
            lst.Add(new PMAdapterInterface.GridRangeOwned(strategy, rng));
			SelectSymbols(lst);
		}

        public void SelectTrSymbols(List<PMAdapterInterface.GridRangeOwned> _list)
        {
            if (AreSelectionsLocked)
                return;
            List<PMAdapterInterface.GridRangeOwned> lst = new List<PMAdapterInterface.GridRangeOwned>();
            foreach (PMAdapterInterface.GridRangeOwned gro in _list)
            {
                // Each range keeps its own rows but is widened to every column of its owner's
                // grid, so a cell (3,2) in a 6-column grid becomes (3,0) to (3,5).
                int max_column = portfolioManager.Strategies[gro.ID].Grid.ColumnCount - 1;
                PMAdapterInterface.GridRange rng = new PMAdapterInterface.GridRange(new PMAdapterInterface.GridRC(gro.Range.From.Row, 0),
                    new PMAdapterInterface.GridRC(gro.Range.To.Row, max_column));
                lst.Add(new PMAdapterInterface.GridRangeOwned(gro.ID, rng));
            }
            SelectSymbols(lst);
        }

		/// <summary>
		/// Scans rows from index to the end of the grid and selects, as a single cell, the first
		/// row whose column-0 string is non-empty. It returns false when locked or when no such row
		/// exists. Example: with rows 3 and 4 empty and row 5 not, index 3 selects (5,0).
		/// </summary>
		public bool SelectNextNonEmptyTrSymbol(int strategy, int index)
		{
            if (AreSelectionsLocked)
                return false;
			int curIndex = index;
			while (portfolioManager.Strategies[strategy].Grid.RowCount > curIndex)
			{
				if (portfolioManager.Strategies[strategy].Grid.Strings[curIndex, 0].Length != 0)
				{
					PMAdapterInterface.GridRange rng = new PMAdapterInterface.GridRange(new PMAdapterInterface.GridRC(curIndex, 0), 
						new PMAdapterInterface.GridRC(curIndex, 0));
					List<PMAdapterInterface.GridRangeOwned> lst = new List<PMAdapterInterface.GridRangeOwned>();
                    lst.Add(new PMAdapterInterface.GridRangeOwned(strategy, rng));
					SelectSymbols(lst);
					return true;
				}
				++curIndex;
			}
			return false;
		}

        public void SelectInfSymbol(int strategy, int r, int c)
        {
            if (AreSelectionsLocked)
                return;
            PMAdapterInterface.GridRange rng = new PMAdapterInterface.GridRange(new PMAdapterInterface.GridRC(r, c),
                new PMAdapterInterface.GridRC(r, c));
            List<PMAdapterInterface.GridRangeOwned> lst = new List<PMAdapterInterface.GridRangeOwned>();
            lst.Add(new PMAdapterInterface.GridRangeOwned(strategy, rng));
            SelectSymbols(lst);
        }

        /// <summary>
        /// The same scan along row r, moving right from column c to the first non-empty cell.
        /// </summary>
        public bool SelectNextNonEmptyInfSymbol(int strategy, int r, int c)
        {
            if (AreSelectionsLocked)
                return false;
            int curColumn = c;
            while (portfolioManager.Strategies[strategy].Grid.ColumnCount > curColumn)
            {
                if (portfolioManager.Strategies[strategy].Grid.Strings[r,curColumn].Length != 0)
                {
                    PMAdapterInterface.GridRange rng = new PMAdapterInterface.GridRange(new PMAdapterInterface.GridRC(r, curColumn),
                        new PMAdapterInterface.GridRC(r, curColumn));
                    List<PMAdapterInterface.GridRangeOwned> lst = new List<PMAdapterInterface.GridRangeOwned>();
                    lst.Add(new PMAdapterInterface.GridRangeOwned(strategy, rng));
                    SelectSymbols(lst);
                    return true;
                }
                ++curColumn;
            }
            return false;
        }

		public void SelectStrategySymbols(int strategy)
		{
            if (AreSelectionsLocked)
                return;
			// Covers the strategy's whole grid, from GridRC.Start to its last row and column.
			PMAdapterInterface.GridRange rng = new PMAdapterInterface.GridRange(PMAdapterInterface.GridRC.Start, 
				new PMAdapterInterface.GridRC(portfolioManager.Strategies[strategy].Grid.RowCount - 1, portfolioManager.Strategies[strategy].Grid.ColumnCount - 1));
            List<PMAdapterInterface.GridRangeOwned> lst = new List<PMAdapterInterface.GridRangeOwned>();
            lst.Add(new PMAdapterInterface.GridRangeOwned(strategy, rng));
			SelectSymbols(lst);
		}
        
		public void SelectSymbol(PMAdapterInterface.GridRangeOwned _item)
		{
			List<PMAdapterInterface.GridRangeOwned> lCurList = new List<PMAdapterInterface.GridRangeOwned>(1);
			lCurList.Add(_item);
			SelectSymbols(lCurList);
		}

		/// <summary>
		/// Central path for symbol selection. It clears the other four selections silently and
		/// raises the event only if the new list differs from the current one in content or order.
		/// </summary>
		public void SelectSymbols(List<PMAdapterInterface.GridRangeOwned> _list)
		{
            if (AreSelectionsLocked)
                return;
			currentStrategiesObj.ResetInner();
			currentSymbolListObj.ResetInner();
			currentSignalListObj.ResetInner();
			currentSignalsObj.ResetInner();
			
			currentSymbolsObj.ChangeOuter(new CurrentSymbolsContext(_list));
		}

        public void SelectSignalList(int index)
        {
            if (AreSelectionsLocked)
                return;

            currentStrategiesObj.ResetInner();
            currentSymbolListObj.ResetInner();
            currentSymbolsObj.ResetInner();
            currentSignalsObj.ResetInner();

            currentSignalListObj.ChangeOuter(new CurrentSignalListContext(index));
        }

        public void SelectSignal(PMAdapterInterface.SignalIdOwned _signal)
        {
            List<PMAdapterInterface.SignalIdOwned> lCurList = new List<PMAdapterInterface.SignalIdOwned>();
			lCurList.Add(_signal);
			SelectSignals(lCurList);
        }
        
        /// <summary>
        /// The same pattern for signals: only the signals selection can raise an event.
        /// </summary>
        public void SelectSignals(List<PMAdapterInterface.SignalIdOwned> _signals)
        {
            if (AreSelectionsLocked)
                return;

            currentStrategiesObj.ResetInner();
			currentSymbolListObj.ResetInner();
			currentSymbolsObj.ResetInner();
			currentSignalListObj.ResetInner();

			currentSignalsObj.ChangeOuter(new CurrentSignalsContext(_signals));
        }

        #region IDisposable Members

        /// <summary>
        /// Unsubscribes each translator from the environment and empties the dictionary, after
        /// which Subscribe and UnSubscribe throw for lack of a category entry.
        /// </summary>
        public void Dispose()
        {
            foreach (EventTranslator et in categories.Values)
                et.Dispose();
            categories.Clear();
        }

        #endregion
    }
}
