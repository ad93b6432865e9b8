/*
 * Uses the AT column set and a longer caption: a strategy named S with profile P, account A and
 * mode M shows as "S ( P, A, M )".
 */
using PMAdapterInterface.portfolio;

namespace PortfolioCommon
{
    internal class StrategyDataAT : StrategyData
    {
        public override string Caption
        {
            get { return string.Format("{0} ( {1}, {2}, {3} )", m_strategy.Name, m_strategy.Profile, m_strategy.Account, m_strategy.ATMode); }
        }


        public StrategyDataAT(IPortfolioStrategyAT str, IPortfolioProperties props)
            : base(str, props)
        { }

        protected virtual RTProgress.ePerformanceDataType[] cols { get { return RTProgress.AT_Types; }}
        public override int Cols { get { return RTProgress.AT_Types.Length; } }
        /// <summary>
        /// The base constructor calls this override, so every row is built with the AT_Types
        /// columns.
        /// </summary>
        public override RTProgress.ePerformanceDataType[] PerformanceData { get { return RTProgress.AT_Types; } }
    }
}
