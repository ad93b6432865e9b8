/*
 * Collects class, interface and ProgID identifier strings as compile-time constants, so attributes
 * and registration code can share the same values instead of repeating the literals.
 */
namespace IxteTo.GuidsDefinitions
{
    public static class GUIDS
    {
        public const string CLSID_CLMAXDataFeedProxy = "E7B32B8B-B44C-4d32-AA14-C662260C0847";
        public const string CLSID_CServerHost = "79AC1DCC-F0D8-4D5F-9058-9DEF14C6D50A";
        public const string CLSID_DORSANIXDataFeedImpl = "6C60E5CA-558F-40B0-9B24-3124799DBD57";
        /// <summary>
        /// Unlike the other identifiers, the two module values are written with surrounding braces,
        /// so code that compares or parses them must allow for that form.
        /// </summary>
        public const string CLSID_DORSANIXDataFeedProxy_MODULE = "{ABC2D8F8-931E-40B8-AA5F-B3EF79642105}";
        public const string CLSID_DORSANIXServerHost_MODULE = "{51019E57-9A30-4A51-AEED-41A5C24031B9}";
        public const string CLSID_DORSANIXTradingPlugin = "52FFA436-3902-4E75-B450-1F02D587F816";
        public const string CLSID_DORSANIXTradingPluginPropWindow = "91F68757-34B3-4192-8A03-1DDEB3511D76";
        public const string PROG_ID_DORSANIXDataFeedImpl = "MC.DORSANIXDataFeed.1";
        public const string PROG_ID_DORSANIXTradingPlugin = "MC.DORSANIXTradingPlugin.1";
        public const string UUID_ILMAXDataFeedIniter = "9AEE6997-E364-46c2-B779-68DFB0AAEF91";
        public const string UUID_ILMAXServerHost = "4B7955B5-0945-4F73-83BD-6643C67C5BEA";
    }
}
