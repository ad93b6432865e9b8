/*
 * Base for commands tied to an environment. Subclasses call AddChangeCategory to subscribe to
 * categories on the environment's changes notifier. Each notification, and each Refresh, runs
 * UpdateState and then raises Changed with the notification data. Any exception from either step
 * is traced rather than thrown. Dispose undoes every recorded subscription and drops the
 * environment.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using PMAdapterInterface.commands;
using PMAdapterInterface.environment;

namespace PortfolioCommon {
public abstract class BaseCommand : ICommand, IDisposable {
	public event ChangesHandler Changed {
		// Add and remove are synchronized on the instance, so concurrent subscribers cannot lose
		// each other's handlers.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add { m_changed += value; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove { m_changed -= value; }
	}
    private ChangesHandler m_changed;

	protected readonly List<ChangesCategory> m_subscribed_events = 
				new List<ChangesCategory>();

    protected IEnvironment m_environment = null;

	protected BaseCommand(IEnvironment _environment) {
		m_environment = _environment;
	}

	public void Refresh () {
		do_update(null);
	}

    public TExternalCommandEnabler ExternalEnabler {
		private get;
		set;
	}

	public virtual bool Enabled {
		get {
		    // Both conditions must hold. With no external enabler, only m_enabled decides; with
		    // one, the environment is passed to it on every read.
		    return m_enabled && (ExternalEnabler == null || ExternalEnabler(m_environment));
		}
	}

	protected bool m_enabled;

	public virtual void Do() {
		// Subclasses that can run must override Do; the data overload below ignores its argument
		// and falls back to this.
		throw new Exception("The method or operation is not implemented.");
	}

	public virtual void Do(Object _data) {
		Do ();
	}


	protected void AddChangeCategory(ChangesCategory category) {
		m_environment.ChangesNotifier.Subscribe(
			category, OnChangeEvent);
		// The category is recorded so that Dispose can unsubscribe exactly what was subscribed.
		m_subscribed_events.Add (category);
	}

	protected virtual void OnChangeEvent(object data) {
		do_update (data);
	}


	protected void do_update(Object data) {
		try {
            // If UpdateState throws, FireChanges is skipped for that update and the exception is
            // only written to the trace.
            UpdateState();
			FireChanges(data);
		} catch (Exception e) {
			Trace.TraceError (e.ToString ());
		}
	}

	protected void FireChanges(Object data) {
		// m_changed is null while nobody is subscribed.
		if(null != m_changed) m_changed (data);
	}

	public virtual bool UpdateState() { return false; }

#region IDisposable implementation
	public virtual void Dispose () {
		if (disposed) {
			return;
		}
		disposed = true;

		try {
			IChangesNotifier notifier = m_environment.ChangesNotifier;
			foreach (ChangesCategory category in m_subscribed_events) {
				notifier.UnSubscribe (category, OnChangeEvent);
			}
			m_subscribed_events.Clear();
			// The environment reference is cleared, so any member that reads m_environment cannot
			// be used after Dispose.
			m_environment = null;
		} catch (ApplicationException ) {
		// swallow all exceptions, generated during app termination.
		}
	}

	protected volatile bool disposed;
#endregion
}
}
