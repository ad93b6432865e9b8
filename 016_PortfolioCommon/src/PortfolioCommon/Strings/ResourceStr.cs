namespace PortfolioCommon.Strings
{
    /// <summary>The texts of the progress windows' captions.</summary>
    public static class ResourceStr
    {
        public static string RTBackTestCaption { get { return "Real-Time Backtesting"; } }
        public static string AutoTradingCpation { get { return "Automated Trading"; } }
    }
}
