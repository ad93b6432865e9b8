/*
 * Assembly-internal delegate that reads one double from a PortfolioBarPerformance value.
 */
using PMAdapterInterface.portfolio;

namespace PortfolioCommon.dialogs.controls
{
    internal delegate double TPerformanceGetter(PortfolioBarPerformance pf);
}
