/*
 * Provides value types that address grid cells and ranges, plus change records for grid ranges,
 * signals and strategy indexes, which implement IChangeInfo<T>. GridRC packs a row and a column
 * into a ulong, with the row in the high 32 bits and the column in the low 32 bits; -1 in either
 * coordinate marks an open end. Ordering compares coordinates as unsigned, so -1 sorts after every
 * real index, and GridRange relies on that order for its from ≤ to check. GridRangeOwned and
 * SignalIdOwned tag a range or an optional signal id with a strategy id and sort by strategy
 * first. The change-info classes carry a ChangeType, the affected item and, for moves, a
 * destination.
 */
using System;
using System.Diagnostics;
using System.Linq;


namespace PMAdapterInterface
{
    #region GridRC
    public struct GridRC
    {
        /// <summary>
        /// End is (-1,-1); under the unsigned ordering it is greater than any cell with
        /// non-negative coordinates.
        /// </summary>
        public static readonly GridRC End = new PMAdapterInterface.GridRC(-1, -1);
        public static readonly GridRC Start = new PMAdapterInterface.GridRC(0, 0);
        const int EndVal = -1;
        private int row;
        private int column;

        public GridRC(int _row, int _column)
        {
            this.row = _row;
            this.column = _column;
        }

        /// <summary>
        /// The low 32 bits become the column and the high 32 bits the row. For example,
        /// 0x0000000200000005 gives row 2, column 5. An all-ones value round-trips back to End.
        /// </summary>
        public GridRC(ulong _val)
        {
            this.column = (int)_val;
            this.row = (int)(_val >> 32);
        }

        public int Row
        {
            get { return row; }
            set { row = value; }
        }
        public uint RowU
        {
            get { return (uint)row; }
        }
        public uint ColumnU
        {
            get { return (uint)column; }
        }

        public int Column
        {
            get { return column; }
            set { column = value; }
        }

        public ulong ToUInt64()
        {
            // Casting a negative row sign-extends it, and the shift then drops the extra high
            // bits, so -1 becomes 0xFFFFFFFF in the row half. Example: row 3, column 7 gives
            // 3·2^32 + 7 = 12884901895. The numeric order of the result matches operator <.
            ulong res = (ulong)row;
            // columns in my grids aren't so many (max 2^16)
            res <<= 32;
            // The column is added as a uint below 2^32, so it never carries into the row half.
            res += (uint)column;
            return res;
        }

        public bool RowIsEnd
        {
            get { return EndVal == Row; }
        }
        public bool ColumnIsEnd
        {
            get { return EndVal == Column; }
        }
        #region boolean opearators
        public static bool operator ==(GridRC left, GridRC right)
        {
            if (left.row != right.row)
                return false;
            if (left.column != right.column)
                return false;
            return true;
        }
        public static bool operator !=(GridRC left, GridRC right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Compares rows first, then columns, both as uint. So (2,-1) is greater than (2,100),
        /// because -1 reads as 4294967295.
        /// </summary>
        public static bool operator <(GridRC left, GridRC right)
        {
            if (left.RowU != right.RowU)
                return left.RowU < right.RowU;
            return left.ColumnU < right.ColumnU;
        }

        public static bool operator >(GridRC left, GridRC right)
        {
            // Defined as "not less and not equal", so it stays consistent with < and ==.
            return !(left < right) && (left != right);
        }

        public bool Equals(GridRC obj)
        {
            return (obj.row == row && obj.column == column);
        }
        public override bool Equals(Object obj)
        {
            if (obj.GetType() != typeof(GridRC))
            {
                return false;
            }
            return Equals((GridRC)obj);
        }

        public override int GetHashCode()
        {
            // Multiplication binds tighter than ^, so this computes (row*397) ^ column.
            return row * 397 ^ column;
        }
        #endregion
    }
    #endregion GridRC
    #region GridRange
    /// <summary>
    /// A rectangle from one cell to another, inclusive at both ends; a To of End means it runs to
    /// the last row or column.
    /// </summary>
    public struct GridRange
    {
        /// <summary>
        /// Full spans from (0,0) to the open end. Start is the single cell (0,0).
        /// </summary>
        public static readonly GridRange Full = new GridRange(GridRC.Start, GridRC.End);
        public static readonly GridRange Start = new GridRange(GridRC.Start, GridRC.Start);
        private GridRC from;
        private GridRC to;
        public GridRange(GridRC _from, GridRC _to)
        {
            from = _from;
            to = _to;
            verify();
        }
        private void verify()
        {
            // Debug.Assert runs only in DEBUG builds, so a reversed range passes silently in
            // release. The From and To setters do not re-check; the count properties do.
            Debug.Assert(from < to || from == to);
        }

        /// <summary>
        /// Leaves the range open in both directions from _from.
        /// </summary>
        public GridRange(GridRC _from)
            : this(_from, GridRC.End)
        {
        }

        public GridRC From
        {
            get { return from; }
            set { from = value; }
        }
        public GridRC To
        {
            get { return to; }
            set { to = value; }
        }

        /// <summary>
        /// Counts are inclusive: columns 2 through 5 give 4. An End coordinate enters the
        /// arithmetic as -1, so Full gives -1 - 0 + 1 = 0. Check IsSemiOpen before relying on
        /// either count.
        /// </summary>
        public int ColumnsCount
        {
            get
            {
                verify();
                return To.Column - From.Column + 1;
            }
        }

        public int RowsCount
        {
            get
            {
                verify();
                return To.Row - From.Row + 1;
            }
        }

        /// <summary>
        /// True when either coordinate of To is the -1 marker.
        /// </summary>
        public bool IsSemiOpen
        {
            get { return to.RowIsEnd || to.ColumnIsEnd; }
        }

        public bool IsSingleCell
        {
            // End..End also has from == to, but it is excluded here.
            get { verify(); return from == to && from != GridRC.End; }
        }
        #region boolean opearators
        public static bool operator ==(GridRange left, GridRange right)
        {
            if (left.from != right.from)
                return false;
            if (left.to != right.to)
                return false;
            return true;
        }
        public static bool operator !=(GridRange left, GridRange right)
        {
            return !(left == right);
        }

        public bool Equals(GridRange obj)
        {
            return (obj.from == from && obj.to == to);
        }
        public override bool Equals(Object obj)
        {
            if (obj.GetType() != typeof(GridRange))
            {
                return false;
            }
            return Equals((GridRange)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines both corners, so ranges with the same cells but swapped corners hash
                // differently.
                return (from.GetHashCode() * 397) ^ to.GetHashCode();
            }
        }
        #endregion
    }
    #endregion GridRange
    /// <summary>
    /// A mutable reference type whose hash depends on Range and ID. Changing either while the
    /// object is a key in a hashed collection makes it unreachable there.
    /// </summary>
    public class GridRangeOwned:IComparable<GridRangeOwned>,IComparable
    {
        private GridRange range;
        private int StrategyID;

        public GridRangeOwned(int _StrategyID,GridRange _range)
        {
            range = _range;
            StrategyID = _StrategyID;
        }
        public GridRange Range
        {
            get { return range; }
            set { range = value; }
        }
        public int ID
        {
            get { return StrategyID; }
            set { StrategyID = value; }
        }
        #region boolean operators
        public static bool operator !=(GridRangeOwned left, GridRangeOwned right)
        {
            return !(left == right);
        }
        public static bool operator ==(GridRangeOwned left, GridRangeOwned right)
        {
            // The ReferenceEquals checks avoid recursing into this operator. Two nulls compare
            // equal, and one null compares unequal.
            if (object.ReferenceEquals(left, right))    return true;
            if (object.ReferenceEquals(left, null)) return false;
            if (object.ReferenceEquals(right, null)) return false;
            if (left.StrategyID != right.StrategyID) return false;
            if (left.range != right.range) return false;
            return true;
        }
        public bool Equals(GridRangeOwned obj)
        {
            return this == obj;
        }
        public override bool Equals(Object obj)
        {
            if (object.ReferenceEquals(null, obj))
            {
                return false;
            }
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(GridRangeOwned))
            {
                return false;
            }
            return Equals((GridRangeOwned)obj);
        }
        public override int GetHashCode()
        {
            return range.GetHashCode() * 397 ^ StrategyID;
        }
        #endregion
        #region IComparable<GridRangeOwned> Members
        /// <summary>
        /// Orders by strategy id, then From, then To. Example: strategy 1 with (0,0)-(0,3) sorts
        /// before strategy 1 with (0,0)-(0,5). Reaching the final line means From is equal and the
        /// ranges differ, so To decides.
        /// </summary>
        public int CompareTo(GridRangeOwned other)
        {
            if (this == other) return 0;
            if (object.ReferenceEquals(other, null)) return 1;
            if (StrategyID != other.StrategyID) return StrategyID < other.StrategyID ? -1 : 1;
            if (range.From != other.range.From) return range.From < other.range.From ? -1 : 1;
            return range.To < other.range.To ? -1 : 1;
        }
        #endregion
        #region IComparable Members

        public int CompareTo(object obj)
        {
            // A null argument casts to null and yields 1. An object of another type throws
            // InvalidCastException.
            return CompareTo((GridRangeOwned)obj);
        }

        #endregion
    }
    /// <summary>
    /// Records a change to one strategy's grid range. The destination is set only through the Move
    /// constructor and is otherwise null.
    /// </summary>
    public class GridRangeOwnedChanging : IChangeInfo<GridRangeOwned>
    {
        readonly GridRangeOwned range;
        readonly GridRangeOwned destinition;
        private ChangeType changeType;

        public GridRangeOwnedChanging(int _StrategyID,GridRange _range, ChangeType _changeType)
        {
            changeType = _changeType;
            range = new GridRangeOwned(_StrategyID, _range);
        }

        public GridRangeOwnedChanging(int _StrategyID,GridRange _range, ChangeType _changeType, GridRangeOwned _destinition)
            : this(_StrategyID,_range, _changeType)
        {
            // The chained constructor has already stored the change type, so this asserts on the
            // stored value.
            Debug.Assert(changeType == ChangeType.Move);
            destinition = _destinition;
        }
        #region IChangeInfo<GridRangeOwned> Members

        public ChangeType ChangeType
        {
            get { return changeType; }
            set { changeType = value; }
        }

        public int StrategyId
        {
            get { return range.ID; }
        }

        public GridRangeOwned First
        {
            get { return range; }
        }

        public GridRangeOwned Second
        {
            get { return destinition; }
        }

        public GridRangeOwned LowerMoveBound
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion
    }

    /// <summary>
    /// An immutable pair of a strategy id and an optional signal id.
    /// </summary>
    public struct SignalIdOwned:
        IComparable<SignalIdOwned>,IComparable

    {
        #region IComparable<SignalIdOwned> Members

        public int CompareTo(SignalIdOwned other)
        {
            // Built on == and <, so equal pairs compare as 0 and all others as -1 or 1.
            if (this == other) return 0;
            return this < other ? -1 : 1;
        }

        #endregion

        readonly int? m_id;

        public SignalIdOwned(int _StrategyID)
            :this(_StrategyID,null)
        {
        }

        public SignalIdOwned(int _StrategyID,int? _id)
        {
            m_id = _id;
            m_StrategyID = _StrategyID;
        }
        public int? Id { get { return m_id; } }

        readonly int m_StrategyID;

        public int StrategyID { get { return m_StrategyID; } }
        /// <summary>
        /// Within one strategy, a null Id sorts after any value. Example: (2,7) &lt; (2,null) is
        /// true, and (2,null) &lt; (2,7) is false. The lifted != treats two nulls as equal, so they
        /// fall through to false.
        /// </summary>
        public static bool operator <(SignalIdOwned left, SignalIdOwned right)
        {
            if (left.StrategyID != right.m_StrategyID)
                return left.StrategyID < right.m_StrategyID;
            if (left.Id != right.Id)
            {
                if (null==left.Id)
                    return false;
                if (null == right.Id)
                    return true;
                return left.Id.Value < right.Id.Value;
            }
            return false;
        }

        public static bool operator >(SignalIdOwned left, SignalIdOwned right)
        {
            return !(left < right) && (left != right);
        }
        #region boolean operators
        public static bool operator !=(SignalIdOwned left, SignalIdOwned right)
        {
            return !(left == right);
        }
        public static bool operator ==(SignalIdOwned left, SignalIdOwned right)
        {
            return left.Equals(right);
        }
        public bool Equals(SignalIdOwned obj)
        {
            // Nullable.Equals counts two nulls as equal and a null as unequal to any value.
            return obj.m_id.Equals(m_id) && obj.m_StrategyID == m_StrategyID;
        }
        public override bool Equals(Object obj)
        {
            if (obj.GetType() != typeof(SignalIdOwned))
            {
                return false;
            }
            return Equals((SignalIdOwned)obj);
        }

        public override int GetHashCode()
        {
            // A null id hashes like 0, so (s,null) and (s,0) share a hash while remaining unequal.
            return (m_id??0) * 397 ^ m_StrategyID;
        }
        #endregion
        #region IComparable Members

        public int CompareTo(object obj)
        {
            return CompareTo((SignalIdOwned)obj);
        }

        #endregion
    }

    /// <summary>
    /// An immutable change record for one signal. Unless a destination is given, Second is
    /// default(SignalIdOwned), meaning strategy 0 with a null id.
    /// </summary>
    public class SignalChangeInfo : IChangeInfo<SignalIdOwned>
    {
        readonly SignalIdOwned signalId;
        readonly ChangeType changeType;
        readonly SignalIdOwned destinition;
        public SignalChangeInfo(int _StrategyID,int? _id,ChangeType _changeType):
            this(new SignalIdOwned(_StrategyID,_id),_changeType)
        {

        }
        public SignalChangeInfo(int _StrategyID, ChangeType _changeType):
            this(new SignalIdOwned(_StrategyID),_changeType)
        {

        }
        public SignalChangeInfo(SignalIdOwned _id, ChangeType _changeType)
        {
            signalId = _id;
            changeType = _changeType;
        }
        /// <summary>
        /// Unlike the other move constructors, this one does not check that the change type is
        /// Move.
        /// </summary>
        public SignalChangeInfo(SignalIdOwned _id, ChangeType _changeType, SignalIdOwned _destinition)
        {
            signalId = _id;
            changeType = _changeType;
            this.destinition = _destinition;
        }
        #region IChangeInfo Members

        public ChangeType ChangeType
        {
            get { return changeType; }
        }

        public SignalIdOwned First
        {
            get { return signalId; }
        }

        public int StrategyId
        {
            get { return signalId.StrategyID; }
        }

        public SignalIdOwned Second
        {
            get { return destinition; }
        }

        public SignalIdOwned LowerMoveBound
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion
    }
    /// <summary>
    /// A change record keyed only by a strategy index, which serves as both First and StrategyId.
    /// </summary>
    public class StrategyChangeInfo : IChangeInfo<int>
    {
        readonly ChangeType type;
        readonly int index;
        readonly int? moveDestinitionIndex;

        public StrategyChangeInfo(int _index, ChangeType _type)
        {
            this.type = _type;
            this.index = _index;
        }
        public StrategyChangeInfo(int _index, ChangeType _type, int? _moveDestinitionIndex)
        {
            this.type = _type;
            this.index = _index;
            Debug.Assert(type == ChangeType.Move);
            this.moveDestinitionIndex = _moveDestinitionIndex;
        }
        #region IChangeInfo Members

        public ChangeType ChangeType
        {
            get { return type; }
        }

        public int StrategyId
        {
            get { return index; }
        }

        public int First
        {
            get { return index; }
        }

        /// <summary>
        /// Valid only for a Move built with a non-null destination. Otherwise .Value throws
        /// InvalidOperationException.
        /// </summary>
        public int Second
        {
            get { Debug.Assert(type == ChangeType.Move); return moveDestinitionIndex.Value; }
        }

        public int LowerMoveBound
        {
            // Returns the smaller of the source and destination indexes: a move from 5 to 2 gives
            // 2.
            get { Debug.Assert(type == ChangeType.Move); return index > moveDestinitionIndex.Value ? moveDestinitionIndex.Value : index; }
        }

        #endregion
    }
}
