/*
 * Holds the default account name as the trader's additional-parameters string. The string form is
 * just the account text, with no separators or other fields. Equality compares only that text,
 * ordinally and case-sensitively.
 */
using System;

namespace PaperTrading.Plugin
{
    using PaperTrading;

    [Serializable]
    public sealed class AdditionalParams : IEquatable<AdditionalParams>
    {
        // Properties
        public String DefaultAccount { get; set; }

        public bool Equals(AdditionalParams other)
        {
            return DefaultAccount.Equals(other.DefaultAccount);
        }

        // Methods
        public AdditionalParams()
        {
            DefaultAccount = "";
        }
        public AdditionalParams(String acc)
        {
            DefaultAccount = acc;
        }
        /// <summary>
        /// FromString and AsString are inverses, so "Main" round-trips unchanged.
        /// </summary>
        public static AdditionalParams FromString(String Source)
        {
            return new AdditionalParams(Source);
        }
        public String AsString()
        {
            return DefaultAccount;
        }
    }
}
