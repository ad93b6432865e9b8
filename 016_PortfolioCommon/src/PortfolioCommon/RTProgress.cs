/*
 * Describes the columns of a strategy performance grid: their kinds, captions, tooltips and header
 * images. It also builds the per-cell value objects that bind each column to a live strategy. Each
 * value object reads its value through a getter delegate on every access, so it reflects the
 * strategy's current state rather than a snapshot. CreateCell builds the SourceGrid cell once, and
 * UpdateCellValue later pushes the object back into that cell. The button columns act on the
 * strategy's Control when clicked.
 */
using System;
using System.Drawing;
using System.Globalization;
using PMAdapterInterface.portfolio;
using PortfolioCommon.dialogs;
using PortfolioCommon.Properties;
using SourceGrid.Cells;
using Font = System.Drawing.Font;

namespace PortfolioCommon
{
    public static class RTProgress
    {
        public enum ePerformanceDataType
        {
            eInstrument,
            ePosition,
            eOPnL,
            eNetProfit,
            eRisk,
            eEquity,
            eMessage,
            ePaused,
            eClose
        }

        /// <summary>
        /// RT_Types and AT_Types list the same nine kinds in the same order; their lengths give the
        /// column counts used by the data sources.
        /// </summary>
        public static ePerformanceDataType[] RT_Types = 
		{
            ePerformanceDataType.eInstrument,
        	ePerformanceDataType.ePosition,
            ePerformanceDataType.eOPnL,
            ePerformanceDataType.eNetProfit,
            ePerformanceDataType.eRisk,
            ePerformanceDataType.eEquity,
            ePerformanceDataType.eMessage,
            ePerformanceDataType.ePaused,
            ePerformanceDataType.eClose
        };

        public static ePerformanceDataType[] AT_Types =
        {
            ePerformanceDataType.eInstrument,
        	ePerformanceDataType.ePosition,
            ePerformanceDataType.eOPnL,
            ePerformanceDataType.eNetProfit,
            ePerformanceDataType.eRisk,
            ePerformanceDataType.eEquity,
            ePerformanceDataType.eMessage,
            ePerformanceDataType.ePaused,
            ePerformanceDataType.eClose
        };

        public static Image ImageForColumn(ePerformanceDataType _d)
		{
			// Only the instrument column has a header image; every other kind gets null.
			switch (_d)
			{
				case ePerformanceDataType.eInstrument:
                    return Resources.symbol;
			    default:
			    	return null;
			}
		}

		public static string ColCaption(ePerformanceDataType type)
        {
            // Kinds outside the enum throw rather than yielding an empty caption.
            switch (type)
            {
                case ePerformanceDataType.eInstrument:
                    return "Instrument";
                case ePerformanceDataType.ePosition:
                    return "Position";
                case ePerformanceDataType.eOPnL:
                    return "Open P/L";
                case ePerformanceDataType.eNetProfit:
                    return "Net Profit";
                case ePerformanceDataType.eRisk:
                    return "Risk Capital";
                case ePerformanceDataType.eEquity:
                    return "Equity";
                case ePerformanceDataType.eMessage:
                    return "Custom Text";
                case ePerformanceDataType.ePaused:
                    return "Pause/Resume";
                case ePerformanceDataType.eClose:
                    return "Close Position";
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        internal static IValueObj ValueObj(ePerformanceDataType dataType, IStrategyAT strat, IPortfolioProperties props)
        {
            // Each lambda captures strat, so the value is re-read from the strategy whenever the
            // cell asks. Equity is computed on the fly: a NetProfit of 120.5 and an OpenPL of
            // -20.5 show as 100.00.
            switch (dataType)
            {
                case ePerformanceDataType.eInstrument:
                    return new TValueObj<string>(() => strat.Instrument);
                case ePerformanceDataType.eMessage:
                    return new TValueObj<string>(() => strat.Status);
                case ePerformanceDataType.ePosition:
                    return new PositionObj(strat);
                case ePerformanceDataType.eOPnL:
                    return new CashObj(() => strat.BackTestPerformance.OpenPL, props);
                case ePerformanceDataType.eNetProfit:
                    return new CashObj(() => strat.BackTestPerformance.NetProfit, props);
                case ePerformanceDataType.eRisk:
                    return new RiskObj(strat, props);
                case ePerformanceDataType.eEquity:
                    return new CashObj(() => strat.BackTestPerformance.NetProfit + strat.BackTestPerformance.OpenPL, props);
                case ePerformanceDataType.ePaused:
                    return new PauseResumeObj(strat);
                case ePerformanceDataType.eClose:
                    return new ClosePositionObj(strat);
                default:
                    throw new ArgumentOutOfRangeException("dataType");
            }
        }

        /// <summary>
        /// A parameterless getter; out makes it covariant in T.
        /// </summary>
        internal delegate T TValueGetter<out T>();

        /// <summary>
        /// CreateCell must be called before UpdateCellValue, because the cell reference is only set
        /// there.
        /// </summary>
        internal interface IValueObj
        {
            Cell CreateCell(GridControls grid);
            void UpdateCellValue();
        }

        internal class TValueObj<TValue> : IValueObj
        {
            protected Cell m_Cell;

            private readonly TValueGetter<TValue> m_getter;

            public TValueObj(TValueGetter<TValue> getter)
            {
                m_getter = getter;
            }


            protected TValue Value
            {
                // Calls the getter on every read, so one ToString may query the strategy several
                // times.
                get { return m_getter(); }
            }

            public virtual Cell CreateCell(GridControls grid)
            {
                // The cell is given this object itself, not a formatted string.
                m_Cell = grid.CreateTextCell(this);

                return m_Cell;
            }

            public virtual void UpdateCellValue()
            {
                // Throws NullReferenceException if CreateCell has not run yet.
                m_Cell.Value = this;
            }

            public override string ToString()
            {
                // A getter that returns null, for example a null string, makes this throw
                // NullReferenceException.
                return Value.ToString();
            }
        }

        private class PositionObj : TValueObj<int>, IColor
        {
            public override string ToString()
            {
                // A position of 3 shows as "+3", -2 as "-2", and 0 as "Flat", using the current UI
                // culture for digits.
                if (Value > 0)
                    return "+" + Value.ToString(CultureInfo.CurrentUICulture);
                else if (Value < 0)
                    return Value.ToString(CultureInfo.CurrentUICulture);
                else
                    return "Flat";
            }

            public Color BGColor(Color _default)
            {
                // Long positions are shaded DodgerBlue, short positions Red, and a flat position
                // keeps the grid's default background.
                if (Value > 0)
                    return Color.DodgerBlue;
                else if (Value < 0)
                    return Color.Red;
                else
                    return _default;
            }

            public Color FGColor(Color _default)
            {
            	return _default;
            }

            public override Cell CreateCell(GridControls grid)
            {
                return m_Cell = grid.CreateColorTextCell(this);
            }

            /// <summary>
            /// Represents a BackTest position
            /// </summary>
            public PositionObj(IStrategyAT strategy)
                : base(() => strategy.BackTestPerformance.Position)
            { }
        }

		/// <summary>
		/// Base for columns drawn as a clickable button over a bool getter. ToString returns an
		/// empty string, so the cell shows no text. m_img and m_tool_tip_text are read when the
		/// button is created.
		/// </summary>
		private abstract class ButtonObj : TValueObj<bool>
        {
			protected Button m_btn;
        	protected readonly IStrategyAT m_at;
			protected Image m_img;
			protected string m_tool_tip_text;

			protected ButtonObj(IStrategyAT strategy, TValueGetter<bool> getter)
				: base (getter)
			{
				m_at = strategy;
			}

			public override Cell CreateCell(GridControls grid)
			{
				// A new button is created on each call and becomes m_Cell. UpdateCellValue then
				// runs so the subclass can set the image or the enabled state before the cell is
				// returned.
				m_btn = new Button("")
						{
							Image = m_img,
							ToolTipText = m_tool_tip_text,
							View = Default
						};

				m_btn.AddController(new ButtonController(this));
				m_Cell = m_btn;
				UpdateCellValue();

				return m_Cell;
			}

			protected abstract void BtnOnClick (object sender, EventArgs eventArgs);

			public override string ToString()
			{
				return string.Empty;
			}

			/// <summary>
			/// Reads and writes the button directly, so it is only usable after CreateCell.
			/// </summary>
			public bool Enabled
			{
				get { return m_btn.Enabled; }
				set { m_btn.Enabled = value; }
			}

            /// <summary>
            /// One static view is shared by all button cells; it centers both image and text.
            /// </summary>
            private static readonly SourceGrid.Cells.Views.Button Default =
                new SourceGrid.Cells.Views.Button
                {
                    ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter,
                    TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter
                };

			/// <summary>
			/// Forwards the grid's Executed event to the owning object's BtnOnClick.
			/// </summary>
			private class ButtonController : SourceGrid.Cells.Controllers.Button
			{
				private readonly ButtonObj m_buttonObj;

				public ButtonController(ButtonObj buttonObj)
				{
					m_buttonObj = buttonObj;
					Executed += 
						(sender, args) => m_buttonObj.BtnOnClick(sender, args);
				}
			}
		} // class ButtonObj

		private class PauseResumeObj : ButtonObj
		{
			protected override void BtnOnClick(object sender, EventArgs eventArgs)
			{
				// Toggles pausing, then picks the icon from the new state: once paused, the Resume
				// icon is shown, and once running, the Pause icon.
				m_at.Control.Pause = !m_at.Control.Pause;
				m_btn.Image = Value ? Resources.Resume : Resources.Pause;
			}

			public override void UpdateCellValue()
			{
				// Applies the same icon rule on refresh, so the button also follows pause changes
				// made elsewhere.
				m_btn.Image = Value ? Resources.Resume : Resources.Pause;
				base.UpdateCellValue();
			}

			public PauseResumeObj(IStrategyAT strategy)
				: base(strategy, () => strategy.Control.Pause)
			{ }
		}

		private class ClosePositionObj : ButtonObj
		{
			protected override void BtnOnClick(object sender, EventArgs eventArgs)
			{
				// Disables the button at once to block repeated clicks; UpdateCellValue enables it
				// again only while a position is open.
				m_at.Control.ClosePosition();
				Enabled = false;
			}

			public override void UpdateCellValue ()
			{
				// A position of 0 disables the button, and any nonzero position, long or short,
				// enables it.
				Enabled = !(0 == m_at.BackTestPerformance.Position);
				base.UpdateCellValue ();
			}

			public ClosePositionObj(IStrategyAT strategy)
				: base(strategy, () => strategy.Control.Pause)
			{ }
		}

        private class RiskObj : TValueObj<double>
        {
            private readonly IPrefCurrency m_cur;

            public override string ToString()
            {
                // Prefixes the currency's ValueSign to the invariant "N" format: 1234.5 becomes
                // ValueSign followed by "1,234.50".
                return m_cur.ValueSign + Value.ToString("N", CultureInfo.InvariantCulture);
            }

        	/// <summary>
        	/// based on BackTestPerformance.Risk
        	/// </summary>
        	public RiskObj(IStrategyAT strategy, IPortfolioProperties props) 
					: base(() => strategy.BackTestPerformance.Risk) {
				m_cur = props.Currency;
        	}
        }

        private class CashObj : TValueObj<double>, IColor
        {
            private readonly IPrefCurrency m_cur;

        	public CashObj
        				(TValueGetter<double> getter, IPortfolioProperties props) 
							: base(getter)
			{
                m_cur = props.Currency;
            }

            public override string ToString()
            {
                return m_cur.ValueSign + Value.ToString("N", CultureInfo.InvariantCulture);
            }

            public Color BGColor(Color _default)
            {
                // Positive amounts are shaded green (60,158,60), negative amounts red (239,67,65),
                // and zero keeps the default color.
                if (Value > 0)
                    return Color.FromArgb(60, 158, 60);
                if (Value < 0)
                    return Color.FromArgb(239, 67, 65);

                return _default;
            }

            public Color FGColor(Color _default)
            {
            	return _default;
            }

            /// <summary>
            /// The color text cell lets the grid ask this object for BGColor and FGColor.
            /// </summary>
            public override Cell CreateCell(GridControls grid)
            {
                m_Cell = grid.CreateColorTextCell(this);
                return m_Cell;
            }

        }

        /// <summary>
        /// Implemented by value objects whose cells come from CreateColorTextCell; each method
        /// receives the grid's default color and may return it unchanged.
        /// </summary>
        internal interface IColor
        {
            Color BGColor(Color _default);
            Color FGColor(Color _default);
        }

        public static string ColToolTip(ePerformanceDataType t)
        {
            // Only the two button columns carry a tooltip; every other kind returns an empty
            // string.
            switch (t)
            {
                case ePerformanceDataType.ePaused:
                    return "Pause/Resume send Orders";
                case ePerformanceDataType.eClose:
                    return "Close Position";
                default:
                    return string.Empty;
            }
        }
    }
}
