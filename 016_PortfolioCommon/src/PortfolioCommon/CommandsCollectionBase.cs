/*
 * Keeps a registry of commands keyed by CommandID. When a command is added, reflection checks
 * whether its enum member carries CalcModeDependenceAttribute. If it does, the command receives an
 * external enabler that allows it only while the environment is in Mode.Original. Refresh and
 * Dispose are passed on to every registered command.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PMAdapterInterface.commands;
using PMAdapterInterface.environment;

namespace PortfolioCommon {
	public abstract class CommandsCollectionBase : ICommandsCollection, IDisposable {

		private readonly Dictionary<CommandID, BaseCommand> m_cmds =
			new Dictionary<CommandID, BaseCommand>();

		private volatile bool disposed;

		protected CommandsCollectionBase()
		{ }

		public abstract IDynamicCommand CreateDynamicCommand(CommandID id, ICurrentContext _context);

		public ICommand GetCommand(CommandID id) {
			// Throws KeyNotFoundException for an id that was never added.
			return m_cmds[id];
		}

		protected void Add(CommandID _id, BaseCommand _cmd) {
			CheckForExternalEnabler(_id, _cmd);
			// A duplicate id throws ArgumentException here, after the enabler has already been
			// assigned to the command.
			m_cmds.Add (_id, _cmd);
		}

		private static bool CheckForExternalEnabler(CommandID commandId) {
			Type enumType = typeof (CommandID);
			// Looks up the enum field by its name so that its attributes can be read; inherited
			// attributes are not considered.
			var members = enumType.GetMember(commandId.ToString());
			var attrs = members[0].GetCustomAttributes(
				typeof (CalcModeDependenceAttribute), false);
			return 0 < attrs.Length;
		}

		private static void CheckForExternalEnabler
			(CommandID commandId, BaseCommand cmd) {
			if (CheckForExternalEnabler(commandId))
				cmd.ExternalEnabler =
					env => env.CurrentMode == Mode.Original;
		}

		protected static bool CheckForExternalEnablerNow
			(CommandID commandId, IEnvironment env) {
			// Applies the same rule once, against the given environment, without attaching a
			// delegate: unmarked ids are always allowed, and marked ids only in Mode.Original.
			var res = 
				CheckForExternalEnabler(commandId)
				? env.CurrentMode == Mode.Original
				: true;
			return res;
		}

		public virtual void Dispose() {
			if (disposed) return;
			disposed = true;

			foreach (BaseCommand item in m_cmds.Values) {
				item.Dispose ();
			}
			m_cmds.Clear();
		}

		public void Refresh() {
		    foreach (BaseCommand item in m_cmds.Values) {
		        item.Refresh();
		    }
		}
	}
}
