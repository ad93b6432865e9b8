/*
 * Represents the preferred currency as one code from a fixed list, paired by index with a display
 * sign. A default code is kept with RegistryUtils under the "DefaultCurrency" key and read by the
 * constructor. The Value setter accepts only listed codes and raises Changed on a real change.
 * Serialization writes just the code.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PMAdapterInterface.portfolio;

namespace PortfolioCommon
{
	[Serializable]
	public sealed class PrefCurrency : IPrefCurrency, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// The two lists are index-aligned: the sign for s_items[k] is s_items_sign[k], so "EUR" at
		/// index 2 maps to the third sign.
		/// </summary>
		[NonSerialized]
		static readonly List<string> s_items = new List<string> { "None", "USD", "EUR", "AUD", "GBP", "NZD", "CAD", "CHF", "HKD", "JPY", "NOK", "SEK", "SGD", "TRY", "ZAR" };
		[NonSerialized]
    static readonly List<string> s_items_sign = new List<string> { "¤", "$", "€", "$", "£", "$", "C$", "Fr.", "HK$", "¥", "kr", "kr", "S$", "TRY", "R" };
		const string DefaultCurrencyKey = "DefaultCurrency";

		/// <summary>
		/// True when nothing is stored or the stored value is empty.
		/// </summary>
		public static bool DefaultIsEmpty { get { return string.IsNullOrEmpty(RegistryUtils.LoadParam<string>(DefaultCurrencyKey, string.Empty)); } }

		/// <summary>
		/// Stores any string unchecked; the constructor later ignores a stored code that is not in
		/// the list.
		/// </summary>
		public static void SaveAsDefault(string value) { RegistryUtils.SaveParam<string>(DefaultCurrencyKey, value); }

		/// <summary>
		/// With no stored default, or one not in the list, the first item, "None", is used.
		/// </summary>
		public PrefCurrency() { string stored = RegistryUtils.LoadParam<string>(DefaultCurrencyKey, s_items[0]); m_value = s_items.Contains(stored) ? stored : s_items[0]; }

		#region IPrefCurrency Members

		public IEnumerable<string> Items { get { return s_items; } }
		
		string m_value;

		/// <summary>
		/// Subscribers are not serialized, so a deserialized instance starts with none.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler Changed;

		public string Value
		{
			get
			{
				return m_value;
			}
			set
			{
				if (!s_items.Contains(value))
					throw new ArgumentOutOfRangeException(value, string.Format("Unknown currency string: {0}", value));

				// Changed fires only when the code actually differs from the current one.
				if (ReferenceEquals(null, m_value) || !m_value.Equals(value))
				{
					m_value = value;
					if (!ReferenceEquals(null, Changed))
						Changed(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// An unknown code gives IndexOf -1, and the list indexer then throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static string GetValueSign(string _val)
		{
			return s_items_sign[s_items.IndexOf(_val)];
		}

		public string ValueSign
		{
			get
			{
				return GetValueSign(this.Value);
			}
		}


		#endregion
		#region ISerializable Members

		/// <summary>
		/// The code is written under the auto-property backing-field name, which the deserializing
		/// constructor reads back.
		/// </summary>
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("<Value>k__BackingField", this.Value);
		}

		/// <summary>
		/// Chaining to this() loads the stored default first; a missing entry keeps it, while an
		/// unlisted code makes the Value setter throw.
		/// </summary>
		private PrefCurrency(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: this()
		{
			try
			{
				this.Value = info.GetString("<Value>k__BackingField");
			}
			catch (System.Runtime.Serialization.SerializationException)
			{
			}
		}

		#endregion
	}
}
