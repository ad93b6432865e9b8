/*
 * Holds common data settings for symbols: date and back intervals with their anchor flags, time
 * zone, data server mode and interval type. The constructor fills every field through MakeDefault,
 * which can also be called later to restore the defaults. Assign copies all settings from another
 * instance. AssignOnSerialize copies the same way but keeps the current data server mode and
 * passes each interval's Assign a flag that depends on the copied anchor.
 */
namespace PortfolioCommon
{
    using portfolio=PMAdapterInterface.portfolio;
    [System.Serializable]
    public class SymbolsCommonSettings : portfolio.ISymbolsProperties
    {
        /// <summary>
        /// Both ends of the default date interval are the current time, and the interval is not
        /// anchored.
        /// </summary>
        void DefaultDateInterval() {
            m_date_interval = new portfolio.SDateInterval { From = System.DateTime.Now, To = System.DateTime.Now };
            AnchorDateInterval = false;
        }

        /// <summary>
        /// The default back interval counts 500 bars back from the current time and is not
        /// anchored.
        /// </summary>
        void DefaultBackInterval() {
            m_back_interval = new portfolio.SBackInterval
            {
                From = System.DateTime.Now,
                Count = 500,
                BT = portfolio.SBackInterval.BackType.BarsBack
            };
            AnchorBackInterval = false;
        }

        void DefaultTimeZone() {
            m_time_zone_mode = portfolio.TimeZoneMode.Local;
        }
        void DefaultServerMode() {
            m_data_server_mode = portfolio.DataServerMode.OnDemand;
        }
        void DefaultIntervalType() {
            m_interval_type = portfolio.IntervalType.Back;
        }
            public SymbolsCommonSettings()
        {
            MakeDefault();
        }
        public void MakeDefault()
        {
            DefaultDateInterval();
            DefaultBackInterval();
            DefaultTimeZone();
            DefaultServerMode();
            DefaultIntervalType();
        }


		public void AssignOnSerialize(SymbolsCommonSettings _other)
		{
			AssignImpl(_other, true);
		}

        public void Assign(SymbolsCommonSettings _other) {
			AssignImpl(_other, false);
        }

		private void AssignImpl(SymbolsCommonSettings _other, bool _on_serialize)
		{
			// Anchor flags are copied first because the two interval Assign calls below read the
			// newly copied values, not the old ones.
			AnchorBackInterval = _other.AnchorBackInterval;
			AnchorDateInterval = _other.AnchorDateInterval;
			// The flag is true for a plain Assign; on serialize it equals the copied anchor, so
			// with AnchorDateInterval false the call receives false.
			m_date_interval.Assign(_other.DateInterval, (!_on_serialize) || AnchorDateInterval);
			m_back_interval.Assign(_other.BackInterval, (!_on_serialize) || AnchorBackInterval);
			m_time_zone_mode = _other.TimeZone;
			// On serialize the current data server mode is kept; only a plain Assign copies it.
			if (!_on_serialize)
				m_data_server_mode = _other.ServerMode;
			m_interval_type = _other.IntervalType;
		}

        public portfolio.SDateInterval DateInterval { get { return m_date_interval; } set { m_date_interval = value; } }
		public portfolio.SBackInterval BackInterval { get { return m_back_interval; } set { m_back_interval = value; } }
        public portfolio.TimeZoneMode TimeZone { get { return m_time_zone_mode; } set { m_time_zone_mode = value; } }
        public portfolio.DataServerMode ServerMode { get { return m_data_server_mode; } set { m_data_server_mode = value; } }
        public portfolio.IntervalType IntervalType { get { return m_interval_type; } set { m_interval_type = value; } }
		public bool AnchorBackInterval { get => m_anchor_back_interval; set => m_anchor_back_interval=value; }
		public bool AnchorDateInterval { get => m_anchor_date_interval; set => m_anchor_date_interval=value; }

        private portfolio.SDateInterval m_date_interval;
        private portfolio.SBackInterval m_back_interval;
        private portfolio.TimeZoneMode m_time_zone_mode;
        private portfolio.DataServerMode m_data_server_mode;
        private portfolio.IntervalType m_interval_type;
        private bool m_anchor_back_interval;
        private bool m_anchor_date_interval;
    }
}
