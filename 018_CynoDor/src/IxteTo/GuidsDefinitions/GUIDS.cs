/*
 * Gathers the COM identifiers that the program's components refer to, as string constants: type
 * library IDs, class IDs, interface IDs, application IDs and one ProgID. Nothing here runs; each
 * value is fixed text, and the file holds no logic. Entries are grouped by kind, and the brace
 * form differs between groups, so a new value should be written in the same form as its
 * neighbours.
 */
namespace IxteTo.GuidsDefinitions
{
    /// <summary>
    /// The class is static so it cannot be instantiated. Every member is a const, so C# copies each
    /// value into any assembly that reads it, and a changed value reaches other assemblies only
    /// after they are rebuilt.
    /// </summary>
    public static class GUIDS
    {

        /// <summary>
        /// This library ID is written with braces, while the class IDs just below are bare. Guid
        /// parsing accepts both forms, but code that compares these as plain strings sees the two
        /// forms as different.
        /// </summary>
        public const string LIBID_DEFINE_tsBridaRoDatafeed = "{5E4052CF-8719-47b9-908F-95F08F337E41}";
        /// <summary>
        /// Bare 36-character form: 32 hex digits in groups of 8-4-4-4-12 separated by hyphens, with
        /// mixed letter case, which Guid parsing ignores.
        /// </summary>
        public const string CLSID_DEFINE_BridaRoDataFeedPlugin = "AE3CC39F-C4C3-45b4-B53A-E61408C4F4AF";
        public const string CLSID_DEFINE_BridaRoDataFeedProxy = "5918835F-ED17-4cb9-BDAE-39F9B27A0679";
        public const string CLSID_DEFINE_CynoDor = "16909017-3E96-4e9b-BD3C-B0AB056596C8";

        /// <summary>
        /// A ProgID, not a GUID: dotted text naming a COM class, which COM resolves to a class ID
        /// through the registry, so it must match the registered spelling exactly.
        /// </summary>
        public const string BridaRoProgID = "CynoDor.BridaRoDataFeed.2";

		/// <summary>
		/// The server class ID is braced while the two host IDs that follow are bare, so the brace
		/// form is set per constant, not per group.
		/// </summary>
		public const string CLSID_BridaRoServer       = "{2A1DA350-7C98-40d7-98E3-1A48EEC582EE}";
		/// <summary>
		/// Both host identifiers must differ from each other and from every other constant here,
		/// since a GUID works as an identifier only while it is unique.
		/// </summary>
		public const string UUID_IBridaRoServerHost = "3664AC59-953A-4f7c-BE15-150773946881";
		public const string UUID_CBridaRoServerHost = "3850717A-FB00-4e00-88EE-9EB304DA7F2D";

        /// <summary>
        /// These two carry braces like the library IDs, unlike the plugin class IDs that follow.
        /// </summary>
        public const string CLSID_DEFINE_QuoteManagerApp = "{AA8E4142-43B9-45FE-88AB-B53FC0EAC9ED}";
        public const string CLSID_DEFINE_QuoteManagerUniqueEvent = "{E6209FC3-28C1-4055-B853-807554932D49}";

        /// <summary>
        /// Plugin class IDs, one per plugin, all in bare form; adding a plugin means adding a new
        /// unique value here, not reusing one.
        /// </summary>
        public const string CLSID_DEFINE_CqmAscMappingPlugin = "BF4674BD-9879-482A-9021-2E215B811A98";
        public const string CLSID_DEFINE_CqmAddSymbolPlugin = "CA928AD4-4D57-4627-919E-8DBB5DD191BB";
        public const string CLSID_DEFINE_CqmAscExportPlugin = "BEDC0B4D-DE37-4CD8-BCDA-3E34248F5E25";
        public const string CLSID_DEFINE_CqmAscImportPlugin = "7D37CE72-396C-49C9-A1CE-1AD449777A92";
        public const string CLSID_DEFINE_CqmDownloaderPlugin = "76E64EF1-5E6D-4C16-A4A6-365B3BCFAEF7";
        public const string CLSID_DEFINE_CqmDataFeedsPlugin = "3ABCBE95-2E8F-4DB1-867A-B84DD7A44AF2";
        public const string CLSID_DEFINE_CqmDFAddSymbolPlugin = "2B7B7D91-7942-4FBC-98EA-329BC044EE1A";
        public const string CLSID_DEFINE_CqmEditSymbolPlugin = "8B61C471-5AC0-4A62-9EC1-FDDE99AECDEF";
        public const string CLSID_DEFINE_CqmExchangesPlugin = "D9C0D45E-8815-49d2-983C-7C17FA9B179A";
        public const string CLSID_DEFINE_CqmSessionTemplatesPlugin = "6BB67F37-29CF-4ADE-AB5E-669DE5ED56A6";
        public const string CLSID_DEFINE_CqmEditDataPlugin = "E7098BF1-861A-42C7-A0E6-263C7D171398";
        public const string CLSID_DEFINE_CqmHolidaysPlugin = "AE25CA00-2E92-4900-8F6A-1BF28DDC8CF5";
        public const string CLSID_DEFINE_CqmImportSymbolsPlugin = "923FBE11-803E-4db9-9F2F-8712BD13497E";
        public const string CLSID_DEFINE_CqmSymbolDictionaryPlugin = "E09EED03-900B-45ac-AB47-306F253BFD56";
        public const string CLSID_DEFINE_CqmExpirationRulePlugin = "857B2290-4692-4602-9F7A-706856EEB13B";
        public const string CLSID_DEFINE_CqmImportExportPlugin = "0A7BADE5-C8B1-4BCF-9E82-9B7A64F7D290";

        public const string CLSID_DEFINE_CCustomStorageNotifySink_AscMapping = "CDAC0112-448A-4862-81B3-7454F3336C53";
        /// <summary>
        /// This ID and the next differ only in their final hex digit, so a one-character slip would
        /// merge them into a single identifier.
        /// </summary>
        public const string CLSID_DEFINE_CtsPreviewListener_qmExportData = "13D60551-FE40-4A08-BE24-D5D11B8C1222";
        public const string CLSID_DEFINE_CtsStorageListener_qmExportData = "13D60551-FE40-4A08-BE24-D5D11B8C1223";
        public const string CLSID_DEFINE_CConnectionStatusListener_qmDataFeeds = "99769AE4-ED3D-4E4A-9BDB-5F491404A25F";
        public const string CLSID_DEFINE_CItsStorageListener_qmEditData = "7731FA82-49CC-4DF0-AAE2-27597D47CBFA";
        public const string CLSID_DEFINE_CCustomStorageNotifySink_DataCollect = "A6FDD8E0-7A3C-4069-A722-982FA831D8B1";
        public const string CLSID_DEFINE_CSymbolDownloaderListener = "43CAFAE2-D033-448A-A4E1-384C47082B2E";
        public const string CLSID_DEFINE_CIqmDataSink_AscMapping = "FA5467BE-3763-4143-8655-D980E47D7F24";
        public const string CLSID_DEFINE_CItemStateInfoHolder = "EDF99C51-4989-4cfe-A9E2-B7C1A11A1DB5";
        public const string CLSID_DEFINE_CSymbolList = "EA9A5CA0-31D6-4AF1-BA75-DA77B5AD48C3";
        public const string CLSID_DEFINE_CtsSubMenu = "69FE39D4-3099-4bd4-8D9C-502243FBCB93";

        /// <summary>
        /// Bare class IDs like the groups above; the interface IDs that follow use the same bare
        /// form.
        /// </summary>
        public const string CLSID_DEFINE_CLogReader = "D4F7DF9B-259E-479A-955A-4A19B8C965A1";
        public const string CLSID_DEFINE_CLogWriter = "EB7E90ED-56BE-4068-9216-3F599061C31D";
        public const string CLSID_DEFINE_CtsPlugins = "AAF9D1F9-4099-4E1D-85DC-0EB1A53472C3";

        /// <summary>
        /// Interface IDs; COM finds an interface by this value, so each must stay unique and
        /// unchanged once registered.
        /// </summary>
        public const string UUID_DEFINE_ItsEditSymbolPlugin = "77B4F5CB-49F4-4445-945B-5F9EC49A1E5E";
        public const string UUID_DEFINE_ISessionTemplatesPlugin = "1AAFEA3E-B2E7-493E-9E6E-499E2DA8DD95";
        public const string UUID_DEFINE_ILogReader = "FC603E1D-A027-4E26-95A3-C96924194A2A";
        public const string UUID_DEFINE_ILogWriter = "FEEE4B5A-8D16-4ACB-941D-698AF21296F6";
        public const string UUID_DEFINE_ItsPlugins = "8A317851-5FB0-4CA8-B5D5-A93981B8C08D";
        public const string UUID_DEFINE_ItsPlugin = "6CAF4E18-D965-4187-ADF9-98EAE405FCC1";
        public const string UUID_DEFINE_ItsColumnProvider = "71880C2F-6308-4f63-BC94-61779891049F";
        public const string UUID_DEFINE_ItsColumnContainer = "5C841E2B-F080-44c3-9AB1-747FA9E56398";

        public const string UUID_DEFINE_IqmExpirationRulesPlugin = "E47A35DB-3686-4262-B5EF-936276ACFF46";
        public const string UUID_DEFINE_IqmViewInfo = "435C15E0-4328-4091-BB2A-E2D55BDB955A";


        // Define LIB
        public const string LIBID_DEFINE_AscMapping = "{AAA791F8-9778-4283-B5DC-C98088603B5B}";
        /// <summary>
        /// Every library ID from here to the end of the group is braced, matching the one at the
        /// top of the class.
        /// </summary>
        public const string LIBID_DEFINE_qmAddSymbol = "{AAE7A3DF-F883-407B-8E1D-C258F6363AA1}";
        public const string LIBID_DEFINE_qmExportData = "{7A1B215E-9790-4560-AB01-0A941CC706C4}";
        public const string LIBID_DEFINE_qmImportData = "{BC5BB1F8-0E8F-428C-95A5-ED538BCFF6EC}";
        public const string LIBID_DEFINE_qmSymbolDownLoader = "{2DABD2EF-196B-4D8B-829D-9C97B93019DA}";
        public const string LIBID_DEFINE_qmDataFeeds = "{932D055D-372E-4A4E-94C0-A2B340ACBC52}";
        public const string LIBID_DEFINE_qmDFAddSymbol = "{FBDDA6A6-E096-4ACB-9CC8-43393C2F9867}";
        public const string LIBID_DEFINE_qmEditSymbol = "{D1524B53-4042-4728-80A5-BFC96DDAE4CC}";
        public const string LIBID_DEFINE_qmExchanges = "{987CD0FC-25B6-42ab-A37C-3BBA86F6B565}";
        public const string LIBID_DEFINE_qmSessionTemplates = "{4833A2A6-C507-49C4-A57D-A44FFDC0AAA9}";
        public const string LIBID_DEFINE_qmtsEditData = "{B97438F4-24D5-441F-8438-900599DC1FDC}";
        public const string LIBID_DEFINE_qmHolidays = "{62E8CA7E-63E6-4565-B707-45FBB15CD5D0}";
        public const string LIBID_DEFINE_qmImportSymbols = "{70376B46-FD9C-4014-B1B1-3520FE709166}";
        public const string LIBID_DEFINE_qmSymbolDictionary = "{7C9BA8F6-2C5C-453a-AFC8-E769669E3637}";
        public const string LIBID_DEFINE_qmExpirationRules = "{0705128B-F70B-4031-9A83-DEACED25550E}";
        public const string LIBID_DEFINE_qmIEPlugin = "{147644DC-663A-4dbc-9E0C-736521FADFD0}";
        public const string LIBID_DEFINE_qmPortfolio = "{5786F91C-E76E-4E6D-ADDE-90323445CE2B}";
        public const string LIBID_DEFINE_tsLogger = "{5AE77355-CE39-4722-AB9F-BDBF5A47CE0A}";
        public const string LIBID_DEFINE_tsPlugins = "{B117932A-EB85-4226-ABFA-85EAEDFF4F30}";

        /// <summary>
        /// Application IDs, all six braced; there are fewer of them than library IDs above, so not
        /// every library has a matching APPID here.
        /// </summary>
        public const string APPID_DEFINE_qmAscMapping = "{E24AEE41-680C-45A1-B589-A5F0F09A470D}";
        public const string APPID_DEFINE_qmExportData = "{4F2CB581-C691-4FAD-B66C-16912B900E4C}";
        public const string APPID_DEFINE_qmSymbolDownLoader = "{FE40C0EA-6E26-4877-A762-FCE626C8AB95}";
        public const string APPID_DEFINE_qmDataFeeds = "{F6C97CEC-BDFC-4290-842B-73E2342EE255}";
        public const string APPID_DEFINE_qmDFAddSymbol = "{11B6EF93-14BC-4740-AF94-C45DAC6030CE}";
        public const string APPID_DEFINE_qmtsEditData = "{41DBF78B-75BB-4E44-ACE1-417A85233DD0}";


    }
}
