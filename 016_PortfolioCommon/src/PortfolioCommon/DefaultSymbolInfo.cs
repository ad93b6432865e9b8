/*
 * Keeps the default Instrument that serves as a template for new symbols and raises the
 * DefaultSymbolInfoChange event when it is replaced. Binary serialization stores only the
 * Instrument; the event generator is taken from the environment in the main constructor and is not
 * serialized.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using ZendeDor;
using PMAdapterInterface.portfolio;
using PMAdapterInterface.environment;

namespace PortfolioCommon
{
	/// <summary>
	/// Summary description for DefaultSymbolInfo.
	/// </summary>
	[Serializable()]
	public class DefaultSymbolInfo : PMAdapterInterface.portfolio.IDefaultSymbolsInfo, IDisposable, ISerializable
	{
		#region Construction
		public DefaultSymbolInfo(IEnvironment _environment) : this(_environment, "") { }

		/// <summary>
		/// Reads the Instrument stored under "data"; if that entry is absent, the stream is read as
		/// a SymbolInfo under "m_data" and wrapped in a new Instrument. m_change stays null here,
		/// so a deserialized instance raises no change events.
		/// </summary>
		protected DefaultSymbolInfo(SerializationInfo info, StreamingContext context)
		{
			try
			{
				m_data = (Instrument)info.GetValue("data", typeof(Instrument));
			}
			catch (SerializationException)
			{
				m_data = new Instrument((SymbolInfo)info.GetValue("m_data", typeof(SymbolInfo)));
			}
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("data", m_data);
		}

		/// <summary>
		/// Only the data feed comes from the caller; every other Instrument field is a fixed value
		/// passed positionally.
		/// </summary>
		public DefaultSymbolInfo(IEnvironment _environment, string _data_feed)
			: this(_environment, new Instrument(
				string.Empty,
				_data_feed,
				string.Empty,
				ESymbolCategory.None,
				new Resolution(EResolution.Day, 1),
				string.Empty,
				string.Empty,
				DateTime.MinValue,
				RequestTimeZone.GMT,
				RequestQuoteField.Trade,
				string.Empty,
				0,
				OptionType.None,
				BuildVolumeOn.Sell,
				0,
				100, 1, 1, false, false, 3, 0)) { }

		public DefaultSymbolInfo(IEnvironment _environment, Instrument _data)
		{
			m_change = _environment.EventsGenerators.GetGenerator(EventsID.DefaultSymbolInfoChange);
			m_data = _data;
		}
		#endregion
		public void ResetSessionType()
		{
			m_data.SessionName = "";
		}

		public Instrument Defaults
		{
			get
			{
				return m_data;
			}
			// Setting the same instance raises nothing; otherwise the change is announced
			// asynchronously with a null argument, and only while a generator is held.
			set
			{
				Instrument old_data = m_data;
				m_data = value;

				Debug.Assert(!string.IsNullOrEmpty(m_data.DataFeed));

				if (old_data != value && !ReferenceEquals(null, m_change))
					m_change.GenerateAsync(null);
			}
		}

		/// <summary>
		/// Copies the other object's Instrument by reference without raising the change event.
		/// </summary>
		public void Assign(DefaultSymbolInfo _other)
		{
			m_data = _other.Defaults;
		}

		#region fields
		Instrument m_data;
		[NonSerialized]
		IEventGenerator m_change;
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Dropping the generator means later Defaults assignments no longer raise events.
		/// </summary>
		public void Dispose()
		{
			m_change = null;
		}

		#endregion
	}
}
