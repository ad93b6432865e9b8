/*
 * Holds the data behind a portfolio performance chart: a time axis of OLE Automation dates built
 * from bar timestamps, and four lines (initial capital, net profit, equity, buying power) that
 * read one bar performance source. Initialize must run first, because it sets the source and
 * builds the time line and the lines. UpdateLines then folds in new or changed bars. The rescale
 * methods choose the visible index window, and UpdateViewPortion pushes that window into every
 * line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PLTypes;
using PortfolioCommon.dialogs.controls;
using PMAdapterInterface.portfolio;
using System.Diagnostics;

namespace PortfolioCommon.dialogs.controls
{
  class LinesContainer
  {
    double initial_capital;
    IPortfolioBarPerformance performance;
    PerformanceLines line_styles;
    List<double> m_time_line;
    public IList<double> TimeLine { get { return m_time_line; } }

    /// <summary>
    /// Both return 0 when there are no bars instead of failing on an empty list.
    /// </summary>
    public double MinTime { get { if (m_time_line.Count == 0) return 0; return m_time_line[0]; } }
    public double MaxTime { get { if (m_time_line.Count == 0) return 0; return m_time_line[m_time_line.Count-1]; } }

    Dictionary<PerformanceLines.PerformanceValue, PerformanceLineBase> lines
      = new Dictionary<PerformanceLines.PerformanceValue, PerformanceLineBase>();

    /// <summary>
    /// Only visible lines widen the range. If no line is visible, min stays double.MaxValue and max
    /// stays double.MinValue, so min &gt; max means nothing was found.
    /// </summary>
    public void CalcMinMax(out double min, out double max)
    {
      min = double.MaxValue;
      max = double.MinValue;
      LineProperties lp;
      foreach (KeyValuePair<PerformanceLines.PerformanceValue, PerformanceLineBase> kv in lines)
      {
          lp = LineStyle(kv.Key);
          if (lp.Visible)
          {
            kv.Value.UpdateMinMax(ref min, ref max);
          }
      }
    }

    int from = 0;
    int count;
    bool is_all_visible = true;

    /// <summary>
    /// performance.Update returns the first bar that may have changed, so only bars from there up
    /// to the new count are rewritten. An index equal to the time line length is appended. A lower
    /// index is overwritten, and counts as a change only if its time differs. Each line then
    /// refreshes the same range. Returns true if any time or line changed; a null source or any
    /// exception gives false.
    /// </summary>
    public bool UpdateLines()
    {
      bool res = false;
      try
      {
        if (performance != null)
        {
          int old_size = performance.Update();
          if( 0 <= old_size)
          {
            int new_size = performance.Count;
            for(int i=old_size; i<new_size; ++i)
            {
              PortfolioBarPerformance my_val = performance[i];
              if(i == m_time_line.Count)
              {
                m_time_line.Add(new DateTime(my_val.TimeInTicks).ToOADate());
                res = true;
              }
              else
              {
                Trace.Assert(i < m_time_line.Count);
                double old = m_time_line[i];
                double new_val = new DateTime(my_val.TimeInTicks).ToOADate();
                m_time_line[i] = new_val;
                if(old != new_val)
                  res = true;
              }
            }

            foreach (KeyValuePair<PerformanceLines.PerformanceValue, PerformanceLineBase> kv in AllLines)
            {
                if(kv.Value.Update(old_size, new_size))
                  res = true;
            }
            return res;
          }
        }
      }
      catch (Exception)
      {
      }
      return false;
    }

    /// <summary>
    /// Builds the four chart lines, all sharing m_time_line and the same performance source. With
    /// no bars the lines are built over an empty time line.
    /// </summary>
    void CreateLines()
    {
      int len = 0;
      TPerformanceGetter capital = null;
      TPerformanceGetter equity = null;
      TPerformanceGetter buying_power = null;
      lines.Clear();
      performance.Update();
      len = performance.Count;
      if (len >= 0)
      {
        m_time_line = 0 < len ? performance.Select((PortfolioBarPerformance v) => new DateTime(v.TimeInTicks).ToOADate() ).ToList() : new List<double>();
        lines.Add(PerformanceLines.PerformanceValue.InitialCapital,
          new HorizLine(performance, initial_capital, m_time_line));
        // With initial capital 100000, closed equity 5000, open profit -2000 and risk capital
        // 30000, net profit plots 105000, equity 103000 and buying power 73000.
        lines.Add(PerformanceLines.PerformanceValue.NetProfit,
          new PerformanceLine(performance, capital ?? (capital = (PortfolioBarPerformance pf) => pf.ClosedEquity + initial_capital), m_time_line));
        lines.Add(PerformanceLines.PerformanceValue.Equity,
          new PerformanceLine(performance, equity ?? (equity = (PortfolioBarPerformance pf) => pf.OpenProfit + initial_capital + pf.ClosedEquity), m_time_line));
        lines.Add(PerformanceLines.PerformanceValue.BuyingPower,
          new PerformanceLine(performance, buying_power ?? (buying_power = (PortfolioBarPerformance pf) => pf.OpenProfit + initial_capital + pf.ClosedEquity - pf.RiskCapital), m_time_line));
      }
    }

    /// <summary>
    /// Throws for any value other than these four; CalcMinMax calls this for every key in lines.
    /// </summary>
    public LineProperties LineStyle(PerformanceLines.PerformanceValue val)
    {
      switch (val)
      {
        case PerformanceLines.PerformanceValue.InitialCapital: return line_styles.InitialCapital;
        case PerformanceLines.PerformanceValue.NetProfit: return line_styles.NetProfit;
        case PerformanceLines.PerformanceValue.BuyingPower: return line_styles.BuyingPower;
        case PerformanceLines.PerformanceValue.Equity: return line_styles.Equity;
        default: throw new ArgumentOutOfRangeException("val");
      }
    }

    public IDictionary<PerformanceLines.PerformanceValue, PerformanceLineBase> AllLines
    {
      get { return lines; }
    }

    public PerformanceLines Style
    {
      get { return line_styles; }
      set { line_styles = value; }
    }

    public bool Empty { get { return lines.Count == 0 || m_time_line.Count == 0; } }

    /// <summary>
    /// Keeps m_time_line, so TimeLine, MinTime and MaxTime still report the old bars while Empty
    /// becomes true.
    /// </summary>
    public void Clear()
    {
      lines.Clear();
    }

    /// <summary>
    /// Clamps the window to the time line but does not call UpdateViewPortion. With 50 points, min
    /// -3 and max 60 give from 0 and count 61, which is cut to 50, so all points are visible.
    /// </summary>
    public void OnRescleIndexes(int min, int max)
    {
      from = min;
      if( from < 0)
        from = 0;
      count = max - from + 1;
      if(from+count > m_time_line.Count)
        count = m_time_line.Count - from;
      is_all_visible = from == 0 && count == m_time_line.Count;
    }
    /// <summary>
    /// idx_from is the first point at or after from_time. idx_to is the first point after to_time,
    /// so one point past the range is kept. For times 1..5 with from 2 and to 3.5, this gives from
    /// 1 and count 3. If no point reaches from_time, nothing changes.
    /// </summary>
    public void OnRescle(double from_time, double to_time)
    {
      if(Empty)
        return;
      int idx_from = m_time_line.FindIndex(0, d=>d>=from_time);
      if(idx_from < 0)
        return;
      int idx_to = m_time_line.FindIndex(idx_from, d=>d>to_time);
      if(idx_to < 0)
        idx_to = m_time_line.Count-1;
      count = idx_to-idx_from+1;
      if(count>0)
      {
          from = idx_from;
          is_all_visible = count == m_time_line.Count;
      }
      else
      {
        is_all_visible = true;
      }
      UpdateViewPortion();
    }

    public void UpdateViewPortion()
    {
      foreach(KeyValuePair<PerformanceLines.PerformanceValue, PerformanceLineBase> kv in lines)
      {
        if(is_all_visible)
          kv.Value.ResetViewPortion();
        else
        {
          kv.Value.From = from;
          kv.Value.Length = count;
        }
      }
    }

    public void ResetScale()
    {
        from = 0;
        count = TimeLine.Count;
        is_all_visible = true;
        UpdateViewPortion();
    }

    /// <summary>
    /// The lambdas built in CreateLines read initial_capital each time they run, and HorizLine
    /// receives it when built, so it is set before CreateLines.
    /// </summary>
    public void Initialize(IPortfolioManager manager, PerformanceLines _line_styles)
    {
      performance = manager.ATRT.BarPerformance;
      initial_capital = manager.PortfolioProperties.InitialCapital;
      line_styles = _line_styles;
      // create lines
      CreateLines();
    }
  }
}
