/*
 * Bundles an environment and a portfolio manager into one read-only object; both references are
 * set in the constructor and only exposed through getters.
 */
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;

namespace PortfolioCommon {
public class CommandContext {
	private readonly IEnvironment environment;
	private readonly IPortfolioManager portfolioManager;
	public CommandContext 
					( IEnvironment _environment, 
					 IPortfolioManager _portfolioManager ) 
	{
		environment = _environment;
		portfolioManager = _portfolioManager;
	}

	public IEnvironment Environment {
		get { return environment; }
	}

	public IPortfolioManager PortfolioManager {
		get { return portfolioManager; }
	}
}
}
