/*
 * Groups the line settings for four performance series (initial capital, net profit, buying power
 * and equity) for editing in a property grid. Replacing any of them raises LinePropertyChanged.
 * PerformanceValue2string gives display text for each PerformanceValue, including UnrealizedPnL,
 * which has no line property here.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace PortfolioCommon.dialogs.controls
{
	[Serializable]
	public class PerformanceLines
	{
        #region Friendly helper for classes which implements IPerformanceLinesExt interface
        public static string PerformanceValue2string(PerformanceValue val)
        {
            switch (val)
            {
                case PerformanceValue.InitialCapital: return "Initial Capital";
                case PerformanceValue.NetProfit: return "Net Profit";
                case PerformanceValue.UnrealizedPnL: return "Unrealized Profit/Loss";
                case PerformanceValue.BuyingPower: return "Buying Power";
                case PerformanceValue.Equity: return "Equity";
                default:
                    // Any value outside the five defined members throws.
                    throw new ArgumentOutOfRangeException("val");
            }
        }
        #endregion

        LineProperties _initialCapital = new LineProperties(Color.Black);
		/// <summary>
		/// Net profit starts at width 2 and buying power starts hidden, unlike the other lines.
		/// </summary>
		LineProperties _NetProfit = new LineProperties(Color.Green) { Width = 2 };
		LineProperties _BuyingPower = new LineProperties(Color.Red) { Visible = false };
		LineProperties _Equity = new LineProperties(Color.Gray);

		/// <summary>
		/// Keeps subscribers out of serialization, since only the backing field of the event would
		/// be written.
		/// </summary>
		[field: NonSerialized]
		[Browsable(false)]
		public event EventHandler LinePropertyChanged;
		/// <summary>
		/// Passes null as the event args, so handlers must not use e.
		/// </summary>
		void NotifyPropertyChanged() { if (LinePropertyChanged != null) LinePropertyChanged(this, null); }


		[Category("Performance Lines")]
		[DisplayName("Initial Capital")]
		[DefaultValue("Visible; Black; Solid; 1")]
		public LineProperties InitialCapital { get { return _initialCapital; } set { _initialCapital = value; NotifyPropertyChanged(); } }
		[Category("Performance Lines")]
		[DisplayName("Net Profit")]
		[DefaultValue("Visible; Green; Solid; 1")]
		public LineProperties NetProfit { get { return _NetProfit; } set { _NetProfit = value; NotifyPropertyChanged(); } }
		[Category("Performance Lines")]
		[DisplayName("Buying Power")]
		[DefaultValue("Visible; Red; Solid; 1")]
		public LineProperties BuyingPower { get { return _BuyingPower; } set { _BuyingPower = value; NotifyPropertyChanged(); } }
		[Category("Performance Lines")]
		[DisplayName("Equity")]
		[DefaultValue("Visible; Gray; Solid; 1")]
		public LineProperties Equity { get { return _Equity; } set { _Equity = value; NotifyPropertyChanged(); } }

        #region Performance Value enumerator
        /// <summary>
        /// PerformanceValue2string maps these members to display text.
        /// </summary>
        public enum PerformanceValue { InitialCapital, NetProfit, UnrealizedPnL, BuyingPower, Equity }
        #endregion
    }
}
