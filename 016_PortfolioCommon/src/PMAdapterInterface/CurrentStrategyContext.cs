/*
 * Keeps one shared record of which strategy is current and tells subscribers only when that record
 * changes. SetCurrent takes a snapshot of the strategy's id, profile and serialized chart content
 * as a StrategyCtx. It compares the snapshot by value with the last one it sent and raises
 * EChanged only when they differ. When nothing is subscribed, no snapshot is taken or stored.
 */
using System;
using PMAdapterInterface.portfolio;

namespace PMAdapterInterface
{
    public sealed class CurrentStrategyContext
    {
        #region synglet
        public static CurrentStrategyContext Instance { get { return s_instance; } }

        static readonly CurrentStrategyContext s_instance = new CurrentStrategyContext();
        #endregion synglet

        /// <summary>
        /// Compares by value, so two snapshots of the same strategy state are equal even when they
        /// are different objects.
        /// </summary>
        public sealed class StrategyCtx:IEquatable<StrategyCtx>
        {
            /// <summary>
            /// use "null", if empty current
            /// </summary>
            public StrategyCtx(IStrategyAT _strategy)
            {
                // A null strategy leaves id 0 and both strings null, so any two null snapshots
                // compare equal.
                if (null == _strategy)
                    return;
                id = _strategy.ELTraderID;
                this.Profile = _strategy.Profile;
                this.SerializedSymbol = _strategy.SerializedInstrumentChartContent;
            }
            public bool Equals(StrategyCtx other)
            {
                if (ReferenceEquals(null, other)) return false;
                if (ReferenceEquals(this, other)) return true;
                return id == other.id && string.Equals(SerializedSymbol, other.SerializedSymbol) && string.Equals(Profile, other.Profile);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                if (ReferenceEquals(this, obj)) return true;
                return obj is StrategyCtx && Equals((StrategyCtx) obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    int result = id;
                    // Mixes in the same three fields that Equals compares, so equal snapshots
                    // always give equal hashes.
                    result = (result*397) ^ (SerializedSymbol != null ? SerializedSymbol.GetHashCode() : 0);
                    result = (result*397) ^ (Profile != null ? Profile.GetHashCode() : 0);
                    return result;
                }
            }

            public static bool operator ==(StrategyCtx left, StrategyCtx right)
            {
                // The static object.Equals handles null on either side before it calls the
                // overridden Equals.
                return Equals(left, right);
            }

            public static bool operator !=(StrategyCtx left, StrategyCtx right)
            {
                return !Equals(left, right);
            }


            int m_id;
            public int id
            {
                get { return m_id; }
                private  set { m_id = value; }
            }
            string m_SerializedSymbol;
            public string SerializedSymbol
            {
                get { return m_SerializedSymbol; }
                private set { m_SerializedSymbol = value; }
            }
            string m_Profile;
            public string Profile
            {
                get { return m_Profile; }
                private set { m_Profile = value; }
            }
        }
        /// <summary>
        /// The last snapshot passed to EChanged; it stays null until the first event is raised.
        /// </summary>
        private StrategyCtx m_last_sended;
        public void SetCurrent(IStrategyAT _current)
        {
            if (!ReferenceEquals(null, EChanged))
            {
                var tmp = new StrategyCtx(_current);
                // The first call with subscribers always raises, because null never equals a new
                // snapshot, even one built from a null strategy.
                if (!Equals(m_last_sended, tmp))
                {
                    // The stored value is updated before the handlers run, so a handler that calls
                    // SetCurrent again with the same strategy does not raise the event twice.
                    m_last_sended = tmp;
                    EChanged(tmp);
                }
            }
        }

        public delegate void Changed(StrategyCtx _new);
        public event Changed EChanged;
    }

}
