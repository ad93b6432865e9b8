/*
 * Tracks one account's holding in one instrument. MP is the signed market position: positive means
 * long, negative means short and zero means flat. Contracts gives its size. The ID joins the
 * account name and the instrument ID. Equality covers symbol, account, MP, average price and both
 * P/L values, and ordering goes by ID text.
 */
using System;
using ATPluginInterfaceInterop;

namespace PaperTrading
{
    [Serializable]
    public class Position : IEntity<Position>
    {

        public Position(Instrument symbol, string accountName)
        {
            this.Symbol = symbol;
            this.AccountName = accountName;
        }

        public Instrument Symbol { get; private set; }
        public string AccountName { get; private set; }

        public int MP { get; set; }

        public double AvgPrice { get; set; }

        public double OpenPL { get; set; }

        public double RealizedPL { get; set; }

        /// <summary>
        /// Plain concatenation with no separator, so a lookup key can be built from an account name
        /// and an instrument ID without a Position instance.
        /// </summary>
        public static string MakeID(string account_name, string symbol_id) { return account_name + symbol_id; }

        #region IEntity<Position> members

        /// <summary>
        /// Symbol must not be null here, since its ID is read directly.
        /// </summary>
        public string ID { get { return MakeID(this.AccountName, this.Symbol.ID); } }

        public bool IsFlat { get { return 0 == this.MP; } }

        public bool IsLong { get { return 0 < MP; } }

        /// <summary>
        /// For example, MP -3 gives IsFlat false, IsLong false and Contracts 3.
        /// </summary>
        public int Contracts { get { return System.Math.Abs(MP); } }

        #region IEquatable<Position> members
        
        public bool Equals(Position other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // The static Equals here tolerates a null Symbol on either side.
            return Equals(Symbol, other.Symbol) && string.Equals(AccountName, other.AccountName) && MP == other.MP && AvgPrice.Equals(other.AvgPrice) && OpenPL.Equals(other.OpenPL) && RealizedPL.Equals(other.RealizedPL);
        }
        #endregion

        #region IComparable<Position> members

        /// <summary>
        /// Compares ID text under invariant culture, so positions sort first by account name and
        /// then by instrument ID.
        /// </summary>
        public int CompareTo(Position other)
        {
            return string.Compare(this.ID, other.ID, StringComparison.InvariantCulture);
        }
        #endregion

        #region IEquatable<Position> members

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((Position) obj);
        }
        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same fields Equals compares, with null symbol or account treated as
                // 0.
                var hashCode = (Symbol != null ? Symbol.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (AccountName != null ? AccountName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ MP;
                hashCode = (hashCode * 397) ^ AvgPrice.GetHashCode();
                hashCode = (hashCode * 397) ^ OpenPL.GetHashCode();
                hashCode = (hashCode * 397) ^ RealizedPL.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(Position left, Position right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Position left, Position right)
        {
            return !Equals(left, right);
        }
        #endregion

        #endregion
    }
}
