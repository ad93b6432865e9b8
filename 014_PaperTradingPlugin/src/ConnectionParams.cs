/*
 * Holds the data source name and data ID of a connection, and converts the pair to and from one
 * "source|id" string so it can pass through the host as text. Equality and hashing both use both
 * fields, so two instances holding the same pair compare equal.
 */
using System;

namespace PaperTrading.Plugin
{
    [Serializable]
    public sealed class ConnectionParams : IEquatable<ConnectionParams>
    {
        public string DataID { get; set; }
        public string DataSource { get; set; }

        /// <summary>
        /// True only when both fields are non-empty; null or "" in either field makes it false.
        /// </summary>
        public bool IsFull
        {
            get { return !string.IsNullOrEmpty(DataID) && !string.IsNullOrEmpty(DataSource); }
        }

        /// <summary>
        /// Each read builds a new instance with a fresh random GUID as its data ID, so successive
        /// reads give different IDs and do not compare equal.
        /// </summary>
        public static ConnectionParams DEFAULT
        {
            get
            {
                return new ConnectionParams {DataSource = "IQFeed", DataID = Guid.NewGuid().ToString()};
            }
        }
        /// <summary>
        /// The first part becomes DataSource and the second DataID, e.g. "Feed|abc" gives
        /// DataSource "Feed" and DataID "abc". Parts after the second are dropped. A string with no
        /// '|' has one part, so parts[1] throws IndexOutOfRangeException.
        /// </summary>
        public static ConnectionParams FromString(string Source)
        {
            var parts = Source.Split('|');
            return new ConnectionParams
                       {
                           DataSource = parts[0],
                           DataID = parts[1]
                       };
        }
        /// <summary>
        /// Round-trips through FromString only while neither field contains '|'.
        /// </summary>
        public string AsString()
        {
            return DataSource + '|' + DataID;
        }

        public bool Equals(ConnectionParams other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.DataID, DataID) && Equals(other.DataSource, DataSource);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is ConnectionParams && Equals((ConnectionParams) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Null fields count as 0. Unchecked makes an overflowing multiply by 397 wrap
                // around instead of throwing.
                return ((DataID != null ? DataID.GetHashCode() : 0)*397) ^ (DataSource != null ? DataSource.GetHashCode() : 0);
            }
        }
    }
}
