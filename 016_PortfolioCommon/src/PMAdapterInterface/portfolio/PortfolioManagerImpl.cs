/*
 * Abstract base for a portfolio manager. Subclasses supply the commands, strategies, settings and
 * AT objects, and the base owns an active object that runs posted work asynchronously. OnCalcError
 * and OnSwitchedAT each post a job that runs the FinishRT command if it is enabled. Each uses its
 * own flag to skip requests while such a job is running. Dispose runs once and then disposes the
 * active object.
 */
using System;
using adapterCommon;
using PMAdapterInterface.commands;
using System.Runtime.CompilerServices;

namespace PMAdapterInterface.portfolio
{
	#region PortfolioManagerImpl
	public abstract class PortfolioManagerImpl : IPortfolioManager, IDisposable
	{
		/// <summary>
		/// Set only by Dispose, which checks it so a second call does nothing.
		/// </summary>
		protected volatile bool disposed;
		readonly IxteTo.ActiveObject.ActiveObject m_events = new IxteTo.ActiveObject.ActiveObjectOnWindowMessages(true);
		/// <summary>
		/// True only while the job posted by OnCalcError is running FinishRT.
		/// </summary>
		bool m_on_calc_error_executing;
		bool m_switching_AT_executing;

		#region Internal State
		protected PortfolioManagerImpl()
		{
		}
		#endregion

		public abstract ICommandsCollection Commands { get; }

		public abstract IPortfolioStrategies Strategies { get; }

		public abstract ISymbolsProperties SymbolsCommonSettings { get; }

		public abstract IPortfolioProperties PortfolioProperties { get; }

		public abstract IDefaultSymbolsInfo DefaultSymbolInfo { get; }

		public abstract IPortfolioAT ATRT { get; }

		public abstract string PMMSignal { get; }


		#region IDisposable interface
		public virtual void Dispose()
		{
			if (disposed)
				return;

			disposed = true;
			m_events.Dispose();
		}
		#endregion

		protected void OnCalcError()
		{
			if (m_on_calc_error_executing)
				return;
			// The command runs later on the active object, not on the caller's stack.
			m_events.DoAsync(delegate
			{
				m_on_calc_error_executing = true;
				try
				{
					ICommand cmd = Commands.GetCommand(CommandID.FinishRT);
					if (cmd.Enabled)
						cmd.Do();
				}
				finally
				{
					m_on_calc_error_executing = false;
				}
			});
		}

		protected void OnSwitchedAT(int ctx)
		{
			if (m_switching_AT_executing)
				return;
			m_events.DoAsync(delegate
			{
				// Checked again here because several jobs may have been queued before the first
				// one set the flag.
				if (m_switching_AT_executing)
					return;
				m_switching_AT_executing = true;
				try
				{
					ICommand cmd = Commands.GetCommand(CommandID.FinishRT);
					// Unlike the calc-error path, this passes the switch context to the command.
					if (cmd.Enabled)
						cmd.Do(ctx);
				}
				finally
				{
					m_switching_AT_executing = false; ;
				}
			});
		}
	};
	#endregion
}
