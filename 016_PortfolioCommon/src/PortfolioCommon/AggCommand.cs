/*
 * Aggregates child commands into a single command. AddCmd subscribes the aggregate to each child's
 * Changed event, so a change in any child runs the aggregate's own update and fires its Changed.
 * The aggregate is enabled while at least one child is enabled, and Do forwards the call to the
 * first enabled child only. Dispose detaches from every child before running the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PMAdapterInterface.commands;
using PMAdapterInterface.environment;

namespace PortfolioCommon {
public class AggCommand : BaseCommand {
	private readonly List<ICommand> m_items = 
			new List<ICommand>();

	public AggCommand(IEnvironment _environment) : base (_environment) {
	}

#region IDisposable implementation
	public override void Dispose () {
		if (disposed) return;

		foreach (var cmd in m_items) {
			cmd.Changed -= OnChangeEvent;
		}

		base.Dispose ();
	}
#endregion


#region Command implementation
	protected void AddCmd(ICommand _cmd) {
		_cmd.Changed += OnChangeEvent;

		m_items.Add (_cmd);
	}

	public override bool Enabled {
		get {
		    return m_items.Any(command => command.Enabled);
		}
	}

	public override void Do() {
		// The break stops after the first enabled child, so later enabled children never run; if
		// no child is enabled, nothing happens.
		foreach (ICommand cmd in m_items.Where(command => command.Enabled)) 	{	cmd.Do (); break; }
	}
	public override void Do(Object _data) {
		foreach (ICommand cmd in m_items.Where(command => command.Enabled)) 	{	cmd.Do (_data); break; }
	}
#endregion
}
}
