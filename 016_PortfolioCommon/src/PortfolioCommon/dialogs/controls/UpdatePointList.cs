/*
 * Supplies ZedGraph with cached point lists for performance charts. UpdatePointList keeps the
 * cache and returns a default point for any index outside it instead of throwing.
 * PerformanceLineBase adds the data sources and a From/Length view window. HorizLine fills its
 * cache with one constant value, while PerformanceLine reads values from the series through a
 * getter. Update extends or refreshes the cache and reports whether the chart needs redrawing, and
 * UpdateMinMax widens the caller's bounds.
 */
using ZedGraph;
using System.Collections.Generic;

namespace PortfolioCommon.dialogs.controls
{
   internal abstract class UpdatePointList : IPointList
   {
      protected List<PointPair> m_cache = new System.Collections.Generic.List<PointPair>();

      public PointPair this[int index]
      {
         get 
         {
            if( index >= 0 && index < m_cache.Count )
               return m_cache[index];
            else
               return new PointPair();
         }
      }

      /// <summary>
      /// reruns true if cache has been updated
      /// </summary>
      public abstract bool Update( int idx, int to_idx);
      
      public int Count { get { return m_cache.Count; } }
      public abstract object Clone();
   }



	internal abstract class PerformanceLineBase : UpdatePointList
	{
      protected PMAdapterInterface.portfolio.IPortfolioBarPerformance performance;
      protected System.Collections.Generic.IList<double> time_line;

      public PerformanceLineBase( PMAdapterInterface.portfolio.IPortfolioBarPerformance _performance, System.Collections.Generic.IList<double> _time_line )
		{
			time_line = _time_line;
			performance = _performance;
			_from = 0;
		}


		public void ResetViewPortion()
		{
			_from = 0;
			_length = Count;
		}

		public int From
		{
			get  { return _from; }
			set { _from = value; }
		}
		protected int _from =0;


		/// <summary>
		/// Clamps to the points left after From and turns zero into one when any points exist: with
		/// 10 points and From 7, a value of 5 becomes 3 and 0 becomes 1. Later changes to From do
		/// not re-clamp it.
		/// </summary>
		public int Length
		{
			set
			{
				_length = value;
				int max = Count - _from;
				if( _length > max )
					_length = max;

				if( _length == 0 )
				{
					_length = (Count>0?1:0);
				}
			}
			get { return _length; }
		}
		protected int _length=0;

		public abstract void UpdateMinMax( ref double min, ref double max ); 
	}

	internal class HorizLine : PerformanceLineBase
	{
		private double fixed_value;

		public HorizLine( PMAdapterInterface.portfolio.IPortfolioBarPerformance _performance, double _fixed_value, System.Collections.Generic.IList<double> time_line ): base( _performance, time_line )
		{
			fixed_value = _fixed_value;
		}

		public  double FixedValue{ get { return fixed_value; } set { fixed_value = value;} }

		public override void UpdateMinMax( ref double min, ref double max )
		{
			if( fixed_value < min ) min = fixed_value;
			if( fixed_value > max ) max = fixed_value;
		}

		/// <summary>
		/// Starts at 0 for an empty cache, appends when i reaches the cache end, and overwrites
		/// earlier points; from_idx must not pass Count, and time_line needs to_idx entries. Only
		/// appends count as an update, so rewriting points after FixedValue changes returns false.
		/// </summary>
		public override bool Update( int from_idx, int to_idx)
		{
			bool b_updated = false;
			int updt_start = from_idx;

			if( Count == 0)
				updt_start = 0;

			for(int i = updt_start; i < to_idx; ++i )
			{
				if( i == m_cache.Count ) 
				{
					m_cache.Add( new PointPair(time_line[i], fixed_value) );
					b_updated = true;
				}
				else
				{
					m_cache[i] = new PointPair(time_line[i], fixed_value);
				}
			}
			return b_updated;
		}

		public override object Clone()
		{
			return new HorizLine( performance, fixed_value, time_line);
		}
	}

	internal class PerformanceLine : PerformanceLineBase
	{
		private readonly TPerformanceGetter m_getter;

		public PerformanceLine( PMAdapterInterface.portfolio.IPortfolioBarPerformance _performance, TPerformanceGetter getter, System.Collections.Generic.IList<double> time_line ) : base( _performance, time_line )
		{
			m_getter = getter;
		}

		public override void UpdateMinMax( ref double _min, ref double _max )
		{
			double min, max;
			// The window is From and Length in the series; a Length of 0 makes CalcMinMax use all
			// bars from From onward.
			TPerformanceExtracter.CalcMinMax( performance, m_getter, From, Length, out min, out max );
			if( min < _min ) 
				_min = min;
			if( max > _max ) 
				_max = max;
		}

		/// <summary>
		/// Returns true when a point is appended or a recomputed value differs from the cached one,
		/// so unchanged refreshes do not force a redraw.
		/// </summary>
		public override bool Update( int from_idx, int to_idx)
		{
			bool b_updated = false;
			int updt_start = from_idx;

			if( Count == 0)
				updt_start = 0;

			for(int i = updt_start; i < to_idx; ++i )
			{
				if( i == m_cache.Count ) 
				{
					m_cache.Add( new PointPair(time_line[i], m_getter(performance[i]) ) );
					b_updated = true;
				}
				else
				{
					double old_v = m_cache[i].Y;
					double new_v = m_getter(performance[i]);
					m_cache[i] = new PointPair(time_line[i], new_v);
					if( old_v != new_v)
						b_updated = true;
				}
			}
			return b_updated;
		}

		/// <summary>
		/// The copy starts with an empty cache and the default window; only the data sources and
		/// the getter are shared.
		/// </summary>
		public override object Clone()
		{
			return new PerformanceLine( performance, m_getter, time_line);
		}
	}
 
}
