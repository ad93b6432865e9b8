/*
 * Describes one chart instrument as a serializable value: name, data feed, exchange, category,
 * resolution, field, session and volume types, session name and layout options. A chain of
 * constructors fills the omitted trailing arguments with fixed defaults, each overload forwarding
 * to the next longer one until the full constructor assigns every field. Equality compares every
 * field by value, and the hash combines all of them except one flag. The type and its nested
 * Resolution are marked Obsolete.
 */
using System;

namespace PMAdapterInterface.portfolio
{
    [Serializable]
    [Obsolete("Оставлено тока для обратной совместимости по всп")]
	public struct SymbolInfo : IEquatable<SymbolInfo>
	{
		/// <summary>
		/// A pair of integers compared by value, with public mutable fields.
		/// </summary>
		[Serializable]
		[Obsolete("Оставлено тока для обратной совместимости по всп")]
		public struct Resolution : IEquatable<Resolution>
		{
			public int Type_;
			public int Size_;

			public Resolution(int _Type, int _Size)
			{
				Type_ = _Type;
				Size_ = _Size;
			}

			#region boolean operators
			public static bool operator ==(Resolution first, Resolution second)
			{
				return first.Equals(second);
			}

			public static bool operator !=(Resolution first, Resolution second)
			{
				return !(first == second);
			}

			public bool Equals(Resolution obj)
			{
				return obj.Type_ == Type_
					&& obj.Size_ == Size_;
			}

			public override bool Equals(Object obj)
			{
				if (obj.GetType() != typeof(Resolution))
				{
					return false;
				}

				return Equals((Resolution)obj);
			}

			public override int GetHashCode()
			{
				unchecked
				{
					// The unchecked block lets Type_ * 397 wrap instead of throwing in checked
					// builds.
					return (Type_ * 397) ^ Size_;
				}
			}
			#endregion
		}

		public string Name_;
		public string DataFeed_;
		public string Exchange_;
		public int Category_;
		public Resolution Resolution_;
		public int FieldType_;
		public int SessionType_;
		public int VolumeType_;
		public string SessionName_;
		public bool BuildDayFromMinutes_;
		public bool BreakOnSession_;
		public int LineBreaks_;
		public int ChartType_;

		/// <summary>
		/// Defaults the data feed to a fixed provider name.
		/// </summary>
		public SymbolInfo(string _Name)
			: this(_Name, "Interactive Brokers")
		{
		}

		public SymbolInfo(string _Name, string _DataFeed)
			: this(_Name, _DataFeed, "")
		{
		}

		/// <summary>
		/// Defaults the exchange to "" and the category to 254.
		/// </summary>
		public SymbolInfo(string _Name, string _DataFeed, string _Exchange)
			: this(_Name, _DataFeed, _Exchange, 254)
		{
		}

		/// <summary>
		/// Defaults the resolution to Resolution(4, 1).
		/// </summary>
		public SymbolInfo(string _Name, string _DataFeed, string _Exchange, int _Category)
			: this(_Name, _DataFeed, _Exchange, _Category, new Resolution(4, 1))
		{
		}

		/// <summary>
		/// Defaults the field type to 201.
		/// </summary>
		public SymbolInfo(string _Name, string _DataFeed, string _Exchange, int _Category, Resolution _Resolution)
			: this(_Name, _DataFeed, _Exchange, _Category, _Resolution, 201)
		{
		}

		/// <summary>
		/// Defaults the session type to 0 and the session name to "".
		/// </summary>
		public SymbolInfo(string _Name, string _DataFeed, string _Exchange, int _Category, Resolution _Resolution, int _FieldType)
			: this(_Name, _DataFeed, _Exchange, _Category, _Resolution, _FieldType, 0, "")
		{
		}

		/// <summary>
		/// Defaults the volume type to 0, both flags to false, line breaks to 3 and chart type to
		/// 0.
		/// </summary>
		public SymbolInfo(string _Name, string _DataFeed, string _Exchange, int _Category, Resolution _Resolution, int _FieldType, int _SessionType, string _SessionName)
			: this(_Name, _DataFeed, _Exchange, _Category, _Resolution, _FieldType, _SessionType, _SessionName, 0, false, false, 3, 0)
		{
		}

		public SymbolInfo(string _Name, string _DataFeed, string _Exchange, int _Category, Resolution _Resolution, int _FieldType, int _SessionType, string _SessionName, int _VolumeType, bool buildDayFromMinutes, bool breakOnSession, int lineBreaks, int chartType)
		{
			Name_ = _Name;
			DataFeed_ = _DataFeed;
			Exchange_ = _Exchange;
			Category_ = _Category;
			Resolution_ = _Resolution;
			FieldType_ = _FieldType;

			SessionType_ = _SessionType;
			SessionName_ = _SessionName;
			VolumeType_ = _VolumeType;
			BuildDayFromMinutes_ = buildDayFromMinutes;
			BreakOnSession_ = breakOnSession;
			LineBreaks_ = lineBreaks;
			ChartType_ = chartType;
		}

		/// <summary>
		/// Only Name_ and DataFeed_ decide emptiness; if either is null or "", the other fields are
		/// ignored.
		/// </summary>
		public bool Empty
		{
			get { return String.IsNullOrEmpty(Name_) || String.IsNullOrEmpty(DataFeed_); }
		}

		#region boolean operators
		public static bool operator ==(SymbolInfo first, SymbolInfo second)
		{
			return first.Equals(second);
		}

		public static bool operator !=(SymbolInfo first, SymbolInfo second)
		{
			return !(first == second);
		}

		/// <summary>
		/// Object.Equals on the strings treats two nulls as equal without throwing.
		/// </summary>
		public bool Equals(SymbolInfo obj)
		{
			return Object.Equals(obj.Name_, Name_)
				&& Object.Equals(obj.DataFeed_, DataFeed_)
				&& Object.Equals(obj.Exchange_, Exchange_)
				&& obj.Category_ == Category_
				&& obj.Resolution_.Equals(Resolution_)
				&& obj.FieldType_ == FieldType_
				&& obj.SessionType_ == SessionType_
				&& Object.Equals(obj.SessionName_, SessionName_)
				&& obj.VolumeType_ == VolumeType_
				&& obj.BuildDayFromMinutes_ == BuildDayFromMinutes_
				&& obj.BreakOnSession_ == BreakOnSession_
				&& obj.LineBreaks_ == LineBreaks_
				&& obj.ChartType_ == ChartType_;
		}

		public override bool Equals(Object obj)
		{
			if (obj.GetType() != typeof(SymbolInfo))
			{
				return false;
			}

			return Equals((SymbolInfo)obj);
		}

		/// <summary>
		/// BuildDayFromMinutes_ is not mixed in, so values that differ only in that flag share a
		/// hash while Equals still tells them apart.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int result = (Name_ != null ? Name_.GetHashCode() : 0);
				result = (result * 397) ^ (DataFeed_ != null ? DataFeed_.GetHashCode() : 0);
				result = (result * 397) ^ (Exchange_ != null ? Exchange_.GetHashCode() : 0);
				result = (result * 397) ^ Category_;
				result = (result * 397) ^ Resolution_.GetHashCode();
				result = (result * 397) ^ FieldType_;
				result = (result * 397) ^ SessionType_;
				result = (result * 397) ^ (SessionName_ != null ? SessionName_.GetHashCode() : 0);
				result = (result * 397) ^ VolumeType_;
				result = (result * 397) ^ BreakOnSession_.GetHashCode();
				result = (result * 397) ^ LineBreaks_.GetHashCode();
				result = (result * 397) ^ ChartType_.GetHashCode();
				return result;
			}
		}
		#endregion
	}
}
