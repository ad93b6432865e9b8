/*
 * Models a trading account with its name, balance, open profit or loss, equity and currency, plus
 * a reduced name, currency and balance record for exchange as XML. Equality and hashing use Name,
 * Balance, OpenPL and Currency but not Equity, and ordering goes by name alone.
 * AccountsInfoSerializer turns an AccountInfo array into an XML string and back, and passes null
 * through unchanged in both directions.
 */
using System;
using ATPluginInterfaceInterop;

namespace PaperTrading
{
    [Serializable]
    public class Account : IEntity<Account>
    {
        public string Name { get; set; }
        public double Balance { get; set; }
        public double OpenPL { get; set; }
        public double Equity { get; set; }
        public string Currency { get; set; }

        #region IEntity members
        /// <summary>
        /// Unique ID will be the same as account name
        /// </summary>
        public string ID { get { return this.Name; } }
        #endregion

        #region IComparable<Account> members

        public int CompareTo(Account other)
        {
            // Orders accounts by name under invariant culture; other must not be null, because
            // other.Name is read without a check.
            return string.Compare(this.Name, other.Name, StringComparison.InvariantCulture);
        }
        #endregion
        #region IEquatable<Account> members
        
        public bool Equals(Account other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Equity is left out, so two accounts that differ only in Equity compare equal, which
            // matches GetHashCode.
            return string.Equals(Name, other.Name) && Balance.Equals(other.Balance) && OpenPL.Equals(other.OpenPL) && string.Equals(Currency, other.Currency);
        }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so an instance of a derived type never equals a
            // plain Account.
            if (obj.GetType() != GetType()) return false;
            return Equals((Account) obj);
        }

        public override int GetHashCode()
        {
            // The multiply-and-xor steps may overflow; unchecked makes them wrap instead of
            // throwing when overflow checking is turned on.
            unchecked
            {
                var hashCode = (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ Balance.GetHashCode();
                hashCode = (hashCode*397) ^ OpenPL.GetHashCode();
                hashCode = (hashCode*397) ^ (Currency != null ? Currency.GetHashCode() : 0);
                return hashCode;
            }
        }
        public static bool operator ==(Account left, Account right)
        {
            // The static object.Equals returns true when both are null and false when only one is;
            // otherwise it calls the Equals override.
            return Equals(left, right);
        }

        public static bool operator !=(Account left, Account right)
        {
            return !Equals(left, right);
        }
        #endregion
    }

    [Serializable]
    public class AccountInfo
    {
        public string Name { get; set; }
        public string Currency { get; set; }
        public double Balance { get; set; }
    }

    public class AccountsInfoSerializer
    {
        public static string Serialize(AccountInfo[] Data)
        {
            if (Data == null)
                return null;
            // FromTypes returns one serializer per requested type, so index 0 is the serializer
            // for AccountInfo[].
            var _s = System.Xml.Serialization.XmlSerializer.FromTypes(new Type[] { typeof(AccountInfo[]) })[0];
            using(var writer = new System.IO.StringWriter())
            {
                _s.Serialize(writer, Data);
                return writer.ToString();
            }
        }

        /// <summary>
        /// The input must be XML in the shape Serialize writes; malformed text makes XmlSerializer
        /// throw InvalidOperationException.
        /// </summary>
        public static AccountInfo[] Deserialize(string Data)
        {
            if (Data == null)
                return null;

            var _s = System.Xml.Serialization.XmlSerializer.FromTypes(new Type[] { typeof(AccountInfo[]) })[0];
            using(var reader = new System.IO.StringReader(Data))
                return (AccountInfo[])_s.Deserialize(reader);
        }
    }
}
