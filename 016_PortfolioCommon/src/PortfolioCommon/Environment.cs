/*
 * Holds the shared services of the portfolio: an EventsMediator that serves as event generator
 * factory and as change notifiers, a DataMediator that owns the current selection objects, and an
 * ActiveObject for asynchronous work. The portfolio manager must be assigned after construction;
 * the setter hands it to the DataMediator. The current mode is one of Original, RT or AT, and
 * changing it raises ModeChanged. Dispose releases the three owned objects once.
 */
using System;

using PMAdapterInterface;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;

using IxteTo.ActiveObject;

namespace PortfolioCommon
{
	public class Environment : IEnvironment, IDisposable
	{
		#region construction
		readonly EventsMediator eventsMediator;
		IPortfolioManager portfolioManager;
		readonly DataMediator dataMediator;

		readonly ActiveObject m_async_helper = new ActiveObjectOnWindowMessages(true);
		public ActiveObject AsyncHelper { get { return m_async_helper; } }

		public Environment()
		{
			eventsMediator = new EventsMediator();
			// DataMediator receives this while the constructor is still running; eventsMediator is
			// already set, but the mode has not yet been assigned.
			dataMediator = new DataMediator(this);

			// Writing the field directly means no ModeChanged event is raised at construction.
			m_mode = Mode.Original;
		}

		/// <summary>
		/// Write-only; the DataMediator must get the same manager, or the selection objects would
		/// work against a different portfolio.
		/// </summary>
		public IPortfolioManager PortfolioManager
		{
			set
			{
				portfolioManager = value;
				dataMediator.PortfolioManager = portfolioManager;
			}
		}

		public DataMediator DataMediator { get { return dataMediator; } }

		/// <summary>
		/// Each pair returns the same DataMediator object, once as an interface and once as the
		/// concrete class.
		/// </summary>
		public ICurrentSymbolsEx CurrentSymbols { get { return dataMediator.currentSymbolsObj; } }
		public CurrentSymbols CurrentSymbolsObj { get { return dataMediator.currentSymbolsObj; } }

		public ICurrentStrategiesEx CurrentStrategies { get { return dataMediator.currentStrategiesObj; } }
		public CurrentStrategies CurrentStrategiesObj { get { return dataMediator.currentStrategiesObj; } }

		public ICurrentSymbolListEx CurrentSymbolList { get { return dataMediator.currentSymbolListObj; } }
		public CurrentSymbolList CurrentSymbolListObj { get { return dataMediator.currentSymbolListObj; } }

		public IEventsGeneratorsFactory EventsGenerators { get { return eventsMediator; } }
		public IChangesNotifier ChangesNotifier { get { return eventsMediator; } }

		/// <summary>
		/// The base class throws on every read, so a derived class has to override it to supply a
		/// window handle.
		/// </summary>
		public virtual IntPtr MainHwnd
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

		#endregion

		#region current mode

		public Mode CurrentMode
		{
			set
			{
				// Any value other than the three listed modes throws before the stored mode
				// changes.
				switch (value)
				{
					case Mode.Original:
					case Mode.RT:
					case Mode.AT:
						break;
					default:
						throw new ArgumentOutOfRangeException("Invalid mode value");
				}

				// ModeChanged is raised asynchronously, and only when the value really differs, so
				// setting the current mode again is silent.
				bool changed = m_mode != value;
				m_mode = value;
				if (changed)
					EventsGenerators.GetGenerator(EventsID.ModeChanged).GenerateAsync(null);
			}
			get
			{
				return m_mode;
			}
		}

		public bool IsCurrentModeATorRT
		{
			get
			{
				return Mode.AT == CurrentMode || Mode.RT == CurrentMode;
			}
		}

		Mode m_mode;

		#endregion

		#region Disposable support

		/// <summary>
		/// A second call to Dispose returns at once because of this flag.
		/// </summary>
		volatile bool disposed = false;
		#endregion
		#region Disposable support

		public void Dispose()
		{
			if (disposed)
				return;
			disposed = true;
			eventsMediator.Dispose();
			m_async_helper.Dispose();
			dataMediator.Dispose();
		}


		#endregion

		#region Fields

		/// <summary>
		/// Plain stored string; it is null until assigned.
		/// </summary>
		public string WspName
		{
			get => cp;
			set => cp = value;
		}
		private string cp;

		#endregion

		#region IEnvironment Members

		public ICurrentSignalsEx CurrentSignals
		{
			get
			{
				return dataMediator.currentSignalsObj;
			}
		}

		public ICurrentSignalListEx CurrentSignalList
		{
			get
			{
				return dataMediator.currentSignalListObj;
			}
		}

		#endregion

		#region IEnvironment Members


		/// <summary>
		/// The same EventsMediator, exposed under a third interface.
		/// </summary>
		public IChangesNotifierHighPriority ChangesNotifierEx
		{
			get
			{
				return eventsMediator;
			}
		}

		#endregion
	}
}
