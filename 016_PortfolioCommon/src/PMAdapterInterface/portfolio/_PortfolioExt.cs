/*
 * Extension helpers that build display names for signals (name, a space, then the inputs text) and
 * strategies (name only). FireChangeForAll raises an asynchronous StrategyChange event of kind
 * Change for each strategy index.
 */
using PMAdapterInterface.environment;

namespace PMAdapterInterface.portfolio
{
	public static class _PortfolioExt
	{
		#region Refactoring oportunities
		public static string ReadeableName(this ISignal signal)
		{
			return string.Format("{0} {1}", signal.Name, signal.InputsStr);
		}
		public static string ReadeableName(this IPortfolioStrategy strat)
		{
			return strat.Name;
		}
		public static void FireChangeForAll(this IPortfolioStrategies _coll, IEnvironment _env)
		{
			IEventGenerator evg = _env.EventsGenerators.GetGenerator(EventsID.StrategyChange);
			// An empty collection raises nothing.
			for (int idx = 0; idx < _coll.Count; ++idx)
				evg.GenerateAsync(new StrategyChangeInfo(idx, ChangeType.Change));
		}
		#endregion
	}
}
