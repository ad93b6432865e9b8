/*
 * Holds one ordered selection list of comparable items and lets a derived class decide how a new
 * list is stored. ChangeInner compares lists and stores the new one only when it differs.
 * ChangeOuter does the same and then raises the environment's CurrentSelectionChange event with
 * the context, while ResetInner clears the list with no event. SelectAsync queues a call to the
 * derived ChangeDMSelection on the environment's active object, so the host sees the request later
 * rather than inside the caller.
 */
using System.Collections.Generic;
using System;
using System.Diagnostics;
namespace PortfolioCommon
{
	abstract public class Current<T> : PMAdapterInterface.environment.ICurrentSelectionEx<T> where T : IComparable {
        readonly EventWindowsQueue m_async_call_helper;
		/// <summary>
		/// Lists are equal only when they have the same length and each pair at the same index
		/// compares as zero, so order matters: [1,2] against [2,1] is a change. Equal lists,
		/// including two empty ones, return false and leave the selection alone; an exception from
		/// CompareTo or ChangeSelection is traced and also yields false.
		/// </summary>
		internal bool ChangeInner(List<T> _new)
        {
			try
			{
				bool equals = (selection.Count == _new.Count);
				for(int i = 0; equals && i < _new.Count; ++i)
					equals = (selection[i].CompareTo(_new[i])==0);
				if (!equals)
				{
					ChangeSelection(_new);
					return true;
				}
			}
			catch(Exception x)
			{
				Trace.TraceError(x.ToString());
			}
			return false;
        }
        /// <summary>
        /// The event is raised only when ChangeInner reports a real change, so reselecting the same
        /// items stays silent.
        /// </summary>
        internal void ChangeOuter(CurrentContext<T> _data)
        {
            if (ChangeInner(_data.AsList()))
                 curCellChange.Generate(_data); 
        }
		abstract protected void ChangeSelection(List<T> _new);
        /// <summary>
        /// Clears the selection with no event; an already empty selection is left as is.
        /// </summary>
        internal void ResetInner()
        {
            ChangeInner(new List<T>());
        }

		#region ICurrentSymbols Members
		
		public PMAdapterInterface.portfolio.IPortfolioManager PortfolioManager
		{
			set 
            {
                portfolioManager = value;
            }
		}
		
		public int Count { get { return selection.Count; } }
		public T this[int index] { get { return selection[index]; } }

		#endregion
		
		protected Current(Environment _environment, DataMediator _host)
		{
			selection = new List<T>();
			environment = _environment;
            m_async_call_helper = new EventWindowsQueue(environment.AsyncHelper);
			selectionsHost = _host;
			curCellChange = environment.EventsGenerators.GetGenerator(PMAdapterInterface.environment.EventsID.CurrentSelectionChange);
		}
		/// <summary>
		/// The chained constructor builds a fresh queue and event generator from the source's
		/// environment, then the empty list is replaced by a copy so the two objects do not share
		/// it.
		/// </summary>
		protected Current(Current<T> _from)
			: this(_from.environment, _from.selectionsHost)
		{
			selection = new List<T>(_from.selection);
		}
        #region ICurrentSymbolFacade Members

		protected List<T> selection;
		protected readonly Environment environment;
		protected readonly PMAdapterInterface.environment.IEventGenerator curCellChange;
		protected PMAdapterInterface.portfolio.IPortfolioManager portfolioManager;
		protected readonly DataMediator selectionsHost;

		#endregion
		// call change methods in acceptor

        class EventWindowsQueue
        {
            readonly IxteTo.ActiveObject.ActiveObject m_transport;
            public void CallAsync(Current<T> _acceptor, T _selection)
            {
                m_transport.DoAsync(() => _acceptor.ChangeDMSelection(_selection));
            }
            public void CallAsync(Current<T> _acceptor, List<T> _selection)
            {
                m_transport.DoAsync(() => _acceptor.ChangeDMSelection(_selection));
            }
            public EventWindowsQueue(IxteTo.ActiveObject.ActiveObject mTransport) { m_transport = mTransport; }
        }
        public void SelectAsync(T _selection)
        {
            m_async_call_helper.CallAsync(this, _selection);
        }
        public void SelectAsync(List<T> _selection)
        {
            m_async_call_helper.CallAsync(this, _selection);
        }
        abstract protected void ChangeDMSelection(T _new);
        abstract protected void ChangeDMSelection(List<T> _new);
    }
}
