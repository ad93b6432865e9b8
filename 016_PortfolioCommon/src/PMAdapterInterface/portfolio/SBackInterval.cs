/*
 * Value type describing an interval by kind (BarsBack or DaysBack), start date and count. Equality
 * and hashing compare all three fields.
 */
using System;

namespace PMAdapterInterface.portfolio
{
	[Serializable]
	public struct SBackInterval : IEquatable<SBackInterval>
	{
		public enum BackType { BarsBack = 2, DaysBack = 3 };

		public BackType BT;
		public DateTime From;
		public int Count;

		public SBackInterval(BackType _BT, DateTime _From, int _Count)
		{
			BT = _BT;
			From = _From;
			Count = _Count;
		}

		public void Assign(SBackInterval _other)
		{
			Assign(_other, false);
		}
		/// <summary>
		/// Kind and count are always copied, but From only when anchor_from_date is true; the
		/// one-argument overload passes false and keeps this instance's date.
		/// </summary>
		public void Assign(SBackInterval _other, bool anchor_from_date)
		{
			BT = _other.BT;
			Count = _other.Count;
			if (anchor_from_date)
				From = _other.From;
		}

		#region Operators
		public static bool operator ==(SBackInterval _left, SBackInterval _right)
		{
			return _left.Equals(_right);
		}
		public static bool operator !=(SBackInterval _left, SBackInterval _right)
		{
			return !(_left == _right);
		}
		#endregion

		#region IEquatable<BackInterval> Members
		public bool Equals(SBackInterval obj)
		{
			return obj.BT == BT && obj.From.Equals(From) && obj.Count == Count;
		}
		#endregion

		#region System.Object override
		public override bool Equals(object obj)
		{
			// Requires the exact boxed type, so any other object or null gives false.
			if (obj == null || !(obj.GetType() == typeof(SBackInterval)))
				return false;
			else
				return Equals((SBackInterval)obj);
		}

		public override int GetHashCode()
		{
			// Unchecked so the multiplications wrap instead of throwing under overflow checking;
			// for DaysBack, res starts at 3 and becomes 1191 XOR the date hash before Count is
			// mixed in.
			unchecked
			{
				int res = (int)BT;
				res = (res * 397) ^ From.GetHashCode();
				res = (res * 397) ^ Count;
				return res;
			}
		}
		#endregion
	}
}
