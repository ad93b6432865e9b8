/*
 * Holds portfolio-wide sizing, ratio, margin, potential-loss and currency settings and persists
 * them through ISerializable. Both constructors start from MakeDefault, so every field has a value
 * before anything else runs. The deserializing constructor then overwrites fields from stored
 * keys, and GetObjectData writes the same keys back. Assign copies another instance's values while
 * keeping this instance's rule and currency objects.
 */
using System;
using System.Runtime.Serialization;
using PMAdapterInterface.portfolio;
namespace PortfolioCommon
{
    [Serializable]
    public class PortfolioProperties : IPortfolioProperties, ISerializable
    {
        private double m_total_position_size;
        private double m_position_size;
        private double m_initial_capital;
        private uint m_StdDevCount;
        private double m_MinAcceptRateReturn;
        private uint m_RiskAversion;
        private double m_InterestRate;
        private PotentialLossRules m_marginPerCtrct= new PotentialLossRules();
        private PotentialLossRules m_potentialLossPerCtrct= new PotentialLossRules();
        private PrefCurrency m_pref_cur;

        public PortfolioProperties()
        {
            MakeDefault();
        }
        /// <summary>
        /// Resets only the four ratio fields; also the fallback when stored data lacks any of them.
        /// </summary>
        private void MakeDefaultRatiosCoeff()
        {
            m_StdDevCount = 1;
            m_MinAcceptRateReturn = 2;
            m_RiskAversion = 3;
            m_InterestRate = 2;
        }
        /// <summary>
        /// Replaces m_pref_cur with a new PrefCurrency, so anything still holding the previous
        /// Currency object, such as a Changed subscriber, is left on the old instance.
        /// </summary>
        public void MakeDefault()
        {
            m_total_position_size = 100;
            m_position_size = 100;
            m_initial_capital = 100000;
            MakeDefaultRatiosCoeff();
            // Each rule gets a value for both Absolute and Relative before Current is set to
            // Relative: margin 0 and 0, potential loss 0.001 and 5.
            m_marginPerCtrct.SetValue(PotentialLossRules.EPotLossPerCntrctMode.Absolute, 0);
            m_marginPerCtrct.SetValue(PotentialLossRules.EPotLossPerCntrctMode.Relative, 0);
            m_marginPerCtrct.Current = PotentialLossRules.EPotLossPerCntrctMode.Relative;

            m_potentialLossPerCtrct.SetValue(PotentialLossRules.EPotLossPerCntrctMode.Absolute, 0.001);
            m_potentialLossPerCtrct.SetValue(PotentialLossRules.EPotLossPerCntrctMode.Relative, 5);
            m_potentialLossPerCtrct.Current = PotentialLossRules.EPotLossPerCntrctMode.Relative;

            m_pref_cur = new PrefCurrency();
        }
        public void Assign(PortfolioProperties _other)
        {
            // The rule objects themselves are kept; their contents come from the other instance
            // through their own Assign.
            m_marginPerCtrct.Assign(_other.m_marginPerCtrct);
            m_potentialLossPerCtrct.Assign(_other.m_potentialLossPerCtrct);
            m_total_position_size = _other.m_total_position_size;
            m_position_size = _other.m_position_size;
            m_initial_capital = _other.m_initial_capital;
            m_StdDevCount= _other.m_StdDevCount;
            m_RiskAversion= _other.m_RiskAversion;
            m_InterestRate= _other.m_InterestRate;
            m_MinAcceptRateReturn = _other.m_MinAcceptRateReturn;
            // Only the currency value is copied, through the Currency property, which first
            // creates a PrefCurrency if the field is null.
            Currency.Value = _other.Currency.Value;
        }

        #region IPortfolioProperties members
        public double TotalPositionSize
        {
            get { return m_total_position_size; }
            set { m_total_position_size = value; }
        }
        public double PositionSize
        {
            get { return m_position_size; }
            set { m_position_size = value; }
        }
        public double InitialCapital
        {
            get { return m_initial_capital; }
            set { m_initial_capital = value; }
        }
        public uint StdDevCount
        {
            get { return m_StdDevCount; }
            set { m_StdDevCount = value; }
        }
        public double MinAcceptRateReturn
        {
            get { return m_MinAcceptRateReturn; }
            set { m_MinAcceptRateReturn = value; }
        }
        public uint RiskAversion
        {
            get { return m_RiskAversion; }
            set { m_RiskAversion = value; }
        }
        public double InterestRate
        {
            get { return m_InterestRate; }
            set { m_InterestRate = value; }
        }
        /// <summary>
        /// These setters replace the rule object itself, unlike Assign; they exist only on the
        /// class, since IPortfolioProperties declares getters only.
        /// </summary>
        public PotentialLossRules PotentialLossPerCtrct
        {
            get { return m_potentialLossPerCtrct; }
            set { m_potentialLossPerCtrct = value; }
        }
        public PotentialLossRules MarginPerCtrct
        {
            get { return m_marginPerCtrct; }
            set { m_marginPerCtrct = value; }
        }
        /// <summary>
        /// Creates the currency object on first use if the field is null, so this getter never
        /// returns null.
        /// </summary>
        public IPrefCurrency Currency
        {
            get { return m_pref_cur ?? (m_pref_cur = new PrefCurrency()); }
        }
        #endregion

        #region serialization
        public PortfolioProperties(SerializationInfo info, StreamingContext context)
        {
            // MakeDefault must run first: the reads below call m_marginPerCtrct.GetType() and
            // m_pref_cur.GetType() for the expected types, which needs those objects to exist, and
            // it leaves defaults for anything not read.
            MakeDefault();
            m_marginPerCtrct = (PotentialLossRules)info.GetValue("m_marginPerCtrct", m_marginPerCtrct.GetType());
            m_potentialLossPerCtrct = (PotentialLossRules)info.GetValue("m_potentialLossPerCtrct", m_potentialLossPerCtrct.GetType());
            // These five keys are read outside any try, so if one is missing, GetValue throws
            // SerializationException and construction fails.
            m_total_position_size = (double)info.GetValue("m_total_position_size", m_total_position_size.GetType());
            m_position_size = (double)info.GetValue("m_position_size", m_position_size.GetType());
            m_initial_capital = (double)info.GetValue("m_initial_capital", m_initial_capital.GetType());
            try
            {
                // Data without a currency entry falls back to a fresh PrefCurrency instead of
                // failing.
                m_pref_cur = (PrefCurrency)info.GetValue("m_pref_cur", m_pref_cur.GetType());
            }
            catch (SerializationException)
            {
                m_pref_cur = new PrefCurrency();
            }
            try
            {
                // The four ratios succeed or fail together. If m_StdDevCount = 4 is stored but
                // m_InterestRate is missing, StdDevCount is first read as 4; the missing key then
                // throws, and MakeDefaultRatiosCoeff sets it back to 1 along with the other three.
                m_StdDevCount = (uint)info.GetValue("m_StdDevCount", m_StdDevCount.GetType());
                m_MinAcceptRateReturn = (double)info.GetValue("m_MinAcceptRateReturn", m_MinAcceptRateReturn.GetType());
                m_RiskAversion = (uint)info.GetValue("m_RiskAversion", m_RiskAversion.GetType());
                m_InterestRate = (double)info.GetValue("m_InterestRate", m_InterestRate.GetType());
            }
            catch (SerializationException)
            {
                MakeDefaultRatiosCoeff();
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Key strings must match the deserializing constructor exactly, since it looks values
            // up by these names.
            info.AddValue("m_marginPerCtrct", m_marginPerCtrct, m_marginPerCtrct.GetType());
            info.AddValue("m_potentialLossPerCtrct", m_potentialLossPerCtrct, m_potentialLossPerCtrct.GetType());
            info.AddValue("m_total_position_size", m_total_position_size, m_total_position_size.GetType());
            info.AddValue("m_position_size", m_position_size, m_position_size.GetType());
            info.AddValue("m_initial_capital", m_initial_capital, m_initial_capital.GetType());
            info.AddValue("m_pref_cur", m_pref_cur, m_pref_cur.GetType());
            info.AddValue("m_StdDevCount", m_StdDevCount, m_StdDevCount.GetType());
            info.AddValue("m_MinAcceptRateReturn", m_MinAcceptRateReturn, m_MinAcceptRateReturn.GetType());
            info.AddValue("m_RiskAversion", m_RiskAversion, m_RiskAversion.GetType());
            info.AddValue("m_InterestRate", m_InterestRate, m_InterestRate.GetType());
        }
        #endregion
    }
}
