using ATPluginInterfaceInterop;

namespace IxteTo.GuidsDefinitions
{
    /// <summary>
    /// These registration identifiers must stay stable; changing them makes the plugin register as
    /// a different component.
    /// </summary>
    public static class GUIDS
    {
        /// <summary>
        /// Property Window CLSID
        /// </summary>
        public const string CLSID_PaperTradingPluginPropWindow = "853C77AE-21BD-4205-AF76-A3FC8BC738DF";

        /// <summary>
        /// Plugins Prog ID 
        /// </summary>
        public const string PROG_ID_PaperTradingPlugin = "MC.PaperTradingPlugin.1";

        /// <summary>
        /// Plugin CLSID
        /// </summary>
        public const string CLSID_PaperTradingPlugin = "3B804379-F133-473c-8153-647ACACD0FE2";

        /// <summary>
        /// Default data feed we can subscribe for data and it will be used
        /// </summary>
        public const string PaperTradingDefaultDataFeed = "IQFeed";
    }
}
