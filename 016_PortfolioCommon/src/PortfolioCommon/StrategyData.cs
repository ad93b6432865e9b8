/*
 * Serves grid data for one portfolio strategy, with one Row per child strategy and the columns
 * given by PerformanceData. The collection's Changed event only marks the affected rows dirty; a
 * row's cells are refreshed later, through EnsureUpdated. IStrategyData is the abstract contract
 * that the grid code relies on: captions, cell lookup by row and column, sizes, and the grid
 * interval.
 */
using System;
using System.Collections.Generic;
using PMAdapterInterface.portfolio;
using ZendeDor;

namespace PortfolioCommon
{
    internal abstract class IStrategyData {
        public abstract string Caption { get; }
        public abstract RTProgress.IValueObj this[int row, RTProgress.ePerformanceDataType data_type] { get; }
        public abstract int Rows { get; }
        public abstract int Cols { get; }
        public abstract RTProgress.ePerformanceDataType[] PerformanceData { get; }
        public abstract void SetGridInterval(int begin, int end);
		public abstract void EnsureUpdated(int row);
		public abstract IStrategyAT RawItem(int row);
    }

    internal class StrategyData : IStrategyData, IDisposable
    {
        protected readonly IPortfolioStrategyAT m_strategy;
        private readonly List<Row> m_rows = new List<Row>();
		private volatile bool disposed;
		private Pair<int> m_grid_bounds;

        public StrategyData(IPortfolioStrategyAT str, IPortfolioProperties props)
        {
            m_strategy = str;

            var atCollection = str.Strategies;
            // Rows are created only here, one for each strategy present at construction, in
            // collection order, so row i matches Strategies[i].
            for (int i = 0, C = str.Strategies.Count; i < C; ++i)
            {
				
                IStrategyAT atData = atCollection[i];
				// PerformanceData is virtual and is called from this constructor, so a subclass
				// override already applies here; StrategyDataAT builds its rows with AT_Types.
				var r = new Row(PerformanceData, atData, props);
                m_rows.Add(r);
            }
			m_strategy.Strategies.Changed += Strategies_Changed;
        }

		void Strategies_Changed(IStrategyAT[] items, int[] indexes) {
			try {
				// Each index must be a valid row position; an index beyond m_rows throws
				// ArgumentOutOfRangeException.
				foreach (var item in indexes)
				{
					m_rows[item].UpdateValues (false);
				}
			} finally {
			}
		}
		
		int _2grid_index(int index) {
			// Maps a row index to a grid index by adding the interval's start: with First at 2,
			// row 3 becomes 5.
			return (index + m_grid_bounds.First);
		}
		
		#region IDisposable implementation
		public void Dispose ()
		{
			if (disposed)
				return;
			disposed = true;

			// Detaching stops the collection from calling back into a disposed object.
			m_strategy.Strategies.Changed -= Strategies_Changed;
		}
		#endregion

		

        #region IStrategyData members

        public override string Caption { get { return m_strategy.Name; } }

        public override RTProgress.IValueObj this[int row, RTProgress.ePerformanceDataType data_type]
		{
			// Throws for a row out of range, or for a column kind that is not in PerformanceData.
			get { return m_rows[row][data_type]; }
		}

        public override int Rows { get { return m_rows.Count; } }

        /// <summary>
        /// Here Cols and PerformanceData both come from RT_Types, so they agree in length.
        /// </summary>
        public override int Cols { get { return RTProgress.RT_Types.Length; } }
        public override RTProgress.ePerformanceDataType[] PerformanceData { get { return RTProgress.RT_Types; } }

        public override void SetGridInterval(int begin, int end) {
            m_grid_bounds = new Pair<int>(begin, end);
        }
		public override void EnsureUpdated(int row)
		{
			m_rows [row].EnsureUpdated ();
		}

		public override IStrategyAT RawItem (int row)
		{
			// Reads the collection directly rather than the Row, relying on rows keeping the
			// collection's order.
			return m_strategy.Strategies [row];
		}
        #endregion
    }
}
