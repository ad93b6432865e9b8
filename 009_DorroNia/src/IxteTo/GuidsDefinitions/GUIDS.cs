/*
 * Collects type library and class identifiers as string constants. Because they are const, they
 * can appear in attribute arguments such as Guid, and their values are copied into each assembly
 * that uses them when that assembly is compiled.
 */
namespace IxteTo.GuidsDefinitions
{
    public static class GUIDS
    {
        public const string UUID_DEFINE_NorveNixTypeLib = "89F986F7-7810-4086-AAA4-70BEF4BB34F7";
        public const string UUID_DEFINE_AlvoLinTypeLib = "B5C084C4-9516-4327-9357-E026190B2ED4";
        public const string CLSID_LannoViaConnectionParams = "cf9f6e58-ad2f-457d-9e90-7e4d1ff0f9a4";
        public const string CLSID_LannoViaAdditionalParams = "81491484-32af-4001-90c2-6139263fd8d6";
        public const string CLSID_LannoViaSolasProAT = "60e8db01-db1f-404c-897e-e52f34f14054";
        public const string CLSID_LannoViaPropWnd = "3036d70f-fbd3-48b3-aebc-bf2331157d69";
        public const string CLSID_NorveNix = "7098750c-5f8f-4aca-ada6-6b77d27c29f2";
        /// <summary>
        /// This entry is upper case, unlike the CLSID entries above it. GUID parsing ignores case,
        /// so both forms name the same identifier.
        /// </summary>
        public const string CLSID_TSLogger = "EB7E90ED-56BE-4068-9216-3F599061C31D";
    }
} // namespace IxteTo.GuidsDefinitions
