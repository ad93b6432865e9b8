/*
 * Holds the "All" marker used by string list filters to mean no restriction.
 */
namespace ZendeDor.TradeManager.Binding
{
    internal static class StringResources
    {
        private const string c_All = "All";

        public static string AllValue
        {
            get { return c_All; }
        }

        /// <summary>
        /// Plain string equality, so it is case-sensitive and false for null.
        /// </summary>
        public static bool IsAllValue(string _val)
        {
            return AllValue == _val;
        }
    }
}
