/*
 * Reads per-bar values from a portfolio performance series through a getter delegate, either as a
 * min/max pair or as a plain list over an index window.
 */
using System;
using System.Collections.Generic;
using System.Linq;




namespace PortfolioCommon.dialogs.controls
{
	internal static class TPerformanceExtracter
	{
		/// <summary>
		/// Calc min max on the specific time segment
		/// </summary>
		public static void CalcMinMax( PMAdapterInterface.portfolio.IPortfolioBarPerformance performance, TPerformanceGetter getter, int from_idx, int count, out double min_val, out double max_val )
		{
			// The sentinels stay in place for an empty window, so a caller's min < current check
			// leaves its own bounds unchanged. from_idx is clamped to the last bar, and a
			// non-positive or too-large count means "to the end": with 10 bars, from 12 and count
			// 5 become 9 and 1.
			min_val = Double.MaxValue;
			max_val = Double.MinValue;
			if( from_idx >= performance.Count )
				from_idx = performance.Count - 1;
			if( count <= 0 || (performance.Count - from_idx) < count )
				count = performance.Count - from_idx;

			foreach( double v in performance.Skip( from_idx ).Take( count ).Select( pf => getter( pf ) ) )
			{
                double val = (double)v;
				if( val > max_val )
					max_val = val;
				if( val < min_val )
					min_val = val;
			}
		}

		/// <summary>
		/// Create a list of plain data
		/// </summary>
		public static System.Collections.Generic.List<double> ExtractPoints( PMAdapterInterface.portfolio.IPortfolioBarPerformance performance, TPerformanceGetter getter, int from_idx, int count )
		{
            // Skip and Take clip silently, so a window past the end yields a shorter or empty
            // list.
            if (count > 0)
                return performance.Skip(from_idx).Take(count)
                    .Select(pf => getter(pf)).ToList();
            else
                return new System.Collections.Generic.List<double>();
        }
	}
}
