/*
 * Checks whether grid selections spread over several strategies' symbol grids form whole-row
 * blocks in matching columns. If they do, the selection is rebuilt as row bands. RangesMerger
 * builds one StrategyInterval per strategy and merges each selected range into the interval for
 * its owner ID. It then checks the strategies from the lowest to the highest one that has a
 * selection. Each StrategyInterval keeps the bounding box of its ranges and also a cell map of the
 * cells actually selected, so gaps inside the box can be told apart from selected rows.
 */
using System;
using PMAdapterInterface;
using PMAdapterInterface.portfolio;
using System.Collections.Generic;
using System.Linq;
using PMAdapterInterface.environment;

namespace PortfolioCommon.grid {

  public class StrategyInterval {

    private GridRange m_range;
    private bool is_initialized = false;
    private ISymbolsGrid m_grid;
    bool[,] m_select_map;

    public StrategyInterval(ISymbolsGrid _grid) {
      InitSelectMap(_grid);
      Reset();
    }

    public StrategyInterval(GridRange range, ISymbolsGrid _grid) {
      InitSelectMap(_grid);
      Initialize(current(range));
    }

    /// <summary>
    /// Grows the bounding box to cover both boxes: (2,1)-(3,3) merged with (5,2)-(6,4) becomes
    /// (2,1)-(6,4). The cell map still marks only the cells actually selected.
    /// </summary>
    public void Merge(GridRange other_range) {
      GridRange range = current(other_range);
      if(is_initialized) {
        m_range.From = new GridRC(Math.Min(m_range.From.Row, range.From.Row), Math.Min(m_range.From.Column, range.From.Column));
        m_range.To = new GridRC(Math.Max(m_range.To.Row, range.To.Row), Math.Max(m_range.To.Column, range.To.Column));
      }
      else Initialize(range);
    }

    /// <summary>
    /// Turns an end marker on To into the last row or column of the grid, and marks every cell of
    /// the resolved range in the map. It needs m_grid and m_select_map, so InitSelectMap must run
    /// first, as both constructors do.
    /// </summary>
    GridRange current(GridRange other_range) {
      GridRange range = new GridRange(other_range.From, other_range.To);
      int to_row = range.To.RowIsEnd ? m_grid.RowCount - 1 : range.To.Row;
      int to_col = range.To.ColumnIsEnd ? m_grid.ColumnCount - 1 : range.To.Column;
      range.To = new GridRC(to_row, to_col);
      for (int i = range.From.Row; i <= range.To.Row; ++i)
        for (int j = range.From.Column; j <= range.To.Column; ++j)
          m_select_map[i, j] = true;
      return range;
    }

    public GridRange MergedInterval { get { return m_range; } }
    public bool IsInitialized { get { return is_initialized; } }
    public bool IsFirstRowSelected { get { return m_range.From.Row == 0; } }
    public bool IsLastRowSelected { get { return m_range.To.Row == m_grid.RowCount - 1; } }

    public bool IsSelectedRow(int row_number) {
      for (int i = m_range.From.Column; i <= m_range.To.Column; ++i)
        if (!m_select_map[row_number, i])
          return false;
      return true;
    }

    bool IsNotSelectedRow(int row_number) {
      for (int i = m_range.From.Column; i <= m_range.To.Column; ++i)
        if (m_select_map[row_number, i])
          return false;
      return true;
    }

    /// <summary>
    /// True when every row of the bounding box is either fully selected or fully unselected across
    /// the box columns; the row's first column decides which test applies. With box rows 2..5,
    /// columns 1..3 and rows 2, 3 and 5 full, the result is true. A row with only column 2 selected
    /// makes it false.
    /// </summary>
    public bool IsCorossLineSelection() {
      if (!IsInitialized)
        return false;

      for (int i = m_range.From.Row; i <= m_range.To.Row; ++i) {
        if (m_select_map[i, m_range.From.Column]) {
          if (!IsSelectedRow(i)) return false;
        }
        else {
          if (!IsNotSelectedRow(i)) return false;
        }
      }
      return true;
    }

    private void Reset() {
      m_range.From = new GridRC(-1, -1);
      m_range.To = new GridRC(-1, -1);
      is_initialized = false;
    }

    private void Initialize(GridRange range) {
      m_range = new GridRange(range.From, range.To);
      is_initialized = true;
    }

    private void InitSelectMap(ISymbolsGrid _grid) {

      m_grid = _grid;
      m_select_map = new bool[m_grid.RowCount, m_grid.ColumnCount];
    }
  }

  public class RangesMerger {

    List<StrategyInterval> m_Intervals = new List<StrategyInterval>();
    IPortfolioStrategies m_strategies = null;
    ICurrentSymbols m_ranges = null;
    bool m_is_merged = false;

    public RangesMerger(ICurrentSymbols _ranges, IPortfolioManager _pm) {
      m_strategies = _pm.Strategies;
      m_ranges = _ranges;
      PrepareIntervals();
      int from = FirstInterval();
      int to = CheckStrategies(from);
      if (m_is_merged)
        m_is_merged = Check_Intervals(from, to);
      if (m_is_merged)
        m_ranges = new _ICurrentSelectionImpl(m_Intervals);
    }

    /// <summary>
    /// Each range's ID indexes m_Intervals, so it must be below the strategy count. Returns the
    /// smallest ID that has a range, or -1 when there are no ranges.
    /// </summary>
    private int FirstInterval() {
      int from = -1;
      for (int i = 0; i < m_ranges.Count; ++i) {
        GridRangeOwned range = m_ranges[i];
        ISymbolsGrid grid = m_strategies[range.ID].Grid;
        GridRange strat_range = range.Range;
        if (i == 0)
          from = range.ID;
        else
          from = Math.Min(from, range.ID);
        m_Intervals[range.ID].Merge(strat_range);
      }
      return from;
    }

    private void PrepareIntervals() {
      for (int i = 0; i < m_strategies.Count; ++i)
        m_Intervals.Add(new StrategyInterval(m_strategies[i].Grid));
    }

    /// <summary>
    /// to becomes the highest initialized interval at or after from. With no ranges, the selection
    /// is reported as not merged.
    /// </summary>
    private int CheckStrategies(int from) {
      int to = from;
      if (from < 0)
        m_is_merged = false;
      else {
        m_is_merged = true;
        for (int i = from; i < m_Intervals.Count; ++i) {
          if (m_Intervals[i].IsInitialized)
            to = i;
        }
      }
      return to;
    }

    int _from_col = -1;
    int _to_col = -1;

    private bool Check_Columns(GridRange range) {
      return _from_col == range.From.Column && _to_col == range.To.Column;
    }

    /// <summary>
    /// _from_col and _to_col come from the first interval before any Check_Columns call. Every
    /// initialized interval from from to to must span exactly those columns and pass
    /// IsCorossLineSelection. A single interval needs only the row check.
    /// </summary>
    private bool Check_Intervals(int from, int to) {
      if (from == to)
        return m_Intervals[from].IsCorossLineSelection();

      _from_col = m_Intervals[from].MergedInterval.From.Column;
      _to_col = m_Intervals[from].MergedInterval.To.Column;
      if (!m_Intervals[from].IsCorossLineSelection())
        return false;
      if (!Check_Columns(m_Intervals[to].MergedInterval))
        return false;
      if (!m_Intervals[to].IsCorossLineSelection())
        return false;
      for (int i = from + 1; i < to; ++i) {
        if (m_Intervals[i].IsInitialized) {
          if (!Check_Columns(m_Intervals[i].MergedInterval))
            return false;
          if (!m_Intervals[i].IsCorossLineSelection())
            return false;
        }
      }
      return true;
    }

    public bool IsMerged {
      get { return m_is_merged; }
    }

    /// <summary>
    /// Returns the rebuilt row-band selection when merged, and otherwise the ranges passed to the
    /// constructor.
    /// </summary>
    public ICurrentSymbols CurrentSelection {
      get { return m_ranges; }
    }

    private class _ICurrentSelectionImpl : ICurrentSymbols
    {
      List<GridRangeOwned> m_grid_ranges = new List<GridRangeOwned>();

      /// <summary>
      /// For each initialized interval, walks the box rows and turns each run of fully selected
      /// rows into one range over the box columns. With rows 2, 3 and 5 selected in box rows 2..5,
      /// row 4 closes the run 2..3 and row 5 opens a new one. The end of the loop then adds 5..5.
      /// </summary>
      public _ICurrentSelectionImpl(List<StrategyInterval> _Intervals)
      {
        for (int j = 0; j < _Intervals.Count; ++j)
        {
          if (_Intervals[j].IsInitialized)
          {
            int from = _Intervals[j].MergedInterval.From.Row;
            int actual = from;
            int to = _Intervals[j].MergedInterval.To.Row;
            for (int i = from; i <= to; ++i)
            {
              if (_Intervals[j].IsSelectedRow(i))
              {
                if (from < 0)
                {
                  from = i;
                  actual = from;
                }
                else
                  actual = i;
              }
              else
              {
                if (from >= 0)
                  m_grid_ranges.Add(new GridRangeOwned(j, NewRange(from, actual, _Intervals[j])));
                from = -1;
              }
            }
            if (from >= 0)
              m_grid_ranges.Add(new GridRangeOwned(j, NewRange(from, actual, _Intervals[j])));
          }
        }
      }

      GridRange NewRange(int start_row, int end_row, StrategyInterval _interval) {
        return new GridRange(new GridRC(start_row, _interval.MergedInterval.From.Column), new GridRC(end_row, _interval.MergedInterval.To.Column));
      }

      #region ICurrentSelection Members

      public int Count {
        get { return m_grid_ranges.Count; }
      }

      public GridRangeOwned this[int index] {
        get { return m_grid_ranges[index]; }
      }

      #endregion
    }
  }
}
