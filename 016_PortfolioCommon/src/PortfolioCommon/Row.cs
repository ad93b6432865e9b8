/*
 * Represents one grid row for one strategy, holding a value object for each requested column.
 * Refreshes are lazy: an update while the row is hidden only marks it dirty. A visible update, or
 * EnsureUpdated on a dirty row, pushes current values into every cell.
 */
using System.Collections.Generic;
using PMAdapterInterface.portfolio;

namespace PortfolioCommon
{
    internal class Row
    {
        private readonly Dictionary<RTProgress.ePerformanceDataType, RTProgress.IValueObj> cells
														= new Dictionary<RTProgress.ePerformanceDataType, RTProgress.IValueObj>();
        private readonly IStrategyAT m_strategy_at;

        public Row(IEnumerable<RTProgress.ePerformanceDataType> cols, IStrategyAT perData, IPortfolioProperties _props)
        {
            m_strategy_at = perData;
            // A column that appears twice in cols makes Dictionary.Add throw ArgumentException.
            foreach (var c in cols)
                cells.Add(c, RTProgress.ValueObj(c, m_strategy_at, _props));
        }

        public RTProgress.IValueObj this[RTProgress.ePerformanceDataType type]
        {
            get { return cells[type]; }
        }

        /// <summary>
        /// Starts dirty, so the first EnsureUpdated always refreshes the row.
        /// </summary>
        private bool m_is_dirty = true;
        public void UpdateValues (bool visible_now) {
        	if (!visible_now) {
        		m_is_dirty = true;
				return;
        	}

        	do_update ();
        }
		
		public void EnsureUpdated () {
			if (m_is_dirty) {
				do_update ();
			}
		}
		
		
		void do_update () {
			// The flag is cleared before the cells update, so an exception from a cell still
			// leaves the row marked clean.
			m_is_dirty = false;
				
            foreach (var cell in cells.Values)
            {
                cell.UpdateCellValue();
            }
        }

		public IStrategyAT StrategyAT {
			get { return m_strategy_at; }
		}

    }
}
