/*
 * Copies Instruments from strategy grids into a rectangular array for clipboard copy and paste,
 * and writes them back. One constructor takes a whole grid except its last row; the other takes
 * the current selection, merged by RangesMerger, and accepts it only if every range has the same
 * column count, stacking the ranges vertically. Apply either fills every selected range with one
 * instrument or pastes the block at the first selected range.
 */
using System;

using ZendeDor;
using PMAdapterInterface;
using PMAdapterInterface.portfolio;
using PMAdapterInterface.environment;

namespace PortfolioCommon.grid
{
	[Serializable]
	public sealed class GridModel
	{
		/// <summary>
		/// Вычисляет наличие единственного столбца для union of rectangle-s в массиве
		/// </summary>
		private static bool calc_columns_count(ICurrentSymbols _symbols, out int _rows, out int _columns)
		{
			_rows = 0;
			_columns = 0;

			// An empty selection gives false, with both counts zero.
			if (0 == _symbols.Count) return false;

			GridRange r = _symbols[0].Range;

			_columns = r.ColumnsCount;
			_rows = r.RowsCount;

			// Rows add up while columns must match the first range: ranges of 2x3 and 4x3 give 6
			// rows and 3 columns, while 2x3 followed by 1x2 gives false.
			for (int i = 1; i < _symbols.Count; i++)
			{
				GridRangeOwned cur = _symbols[i];

				_rows += cur.Range.RowsCount;

				if (cur.Range.ColumnsCount != _columns) return false;
			}

			return (_rows > 0 && _columns > 0);
		}

		/// <summary>
		/// Выделяет из грида определенный диапазон и записывает его в новый массив
		/// </summary>
		private static Instrument[,] extract_cells(ICurrentSymbols _symbols, IPortfolioManager _pm)
		{
			Instrument[,] result = new Instrument[0, 0];
			int rows;
			int cols;

			// If merging fails or the shape check fails, the result is a 0x0 array, which Empty
			// reports as empty.
			RangesMerger merged = new RangesMerger(_symbols, _pm);
			if (!merged.IsMerged) return result;
			if (!calc_columns_count(merged.CurrentSelection, out rows, out cols)) return result;

			result = new Instrument[rows, cols];

			IPortfolioStrategies strategies = _pm.Strategies;

			// rc is the destination row where the next range starts, so each range is placed below
			// the one before.
			int rc = 0;
			for (int i = 0; i < merged.CurrentSelection.Count; i++)
			{
				GridRangeOwned ro = merged.CurrentSelection[i];
				ISymbolsGrid grid = strategies[ro.ID].Grid;
				GridRange r = ro.Range;

				fill_range(grid, result, rc, r);

				rc += r.RowsCount;
			}

			// If the copied rows do not add up to the computed total, the whole block is discarded
			// as 0x0.
			return rows == rc ? result : new Instrument[0, 0];
		}

		/// <summary>
		/// Заполняет выбранный диапазон cell-ами из объекта грида
		/// </summary>
		private static void fill_range(ISymbolsGrid _grid, Instrument[,] _result, int _row_offset, GridRange _range)
		{
			int from_row = _range.From.Row;
			int from_col = _range.From.Column;

			// To is inclusive, and an open end runs to the grid edge: From row 2 to To row 4
			// copies 3 rows.
			int cnt_row = (_range.To.RowIsEnd ? _grid.RowCount : _range.To.Row + 1) - from_row;
			int cnt_col = (_range.To.ColumnIsEnd ? _grid.ColumnCount : _range.To.Column + 1) - from_col;

			for (int i = 0; i < cnt_row; i++)
				for (int j = 0; j < cnt_col; j++)
					_result[i + _row_offset, j] = _grid.Symbols[from_row + i, from_col + j];
		}

		/// <summary>
		/// Сохраняет в массив 2d-размерности выбранный грид
		/// </summary>
		private static Instrument[,] extract_cells(int strategy_id, IPortfolioManager _pm)
		{
			// A grid with one row gives a 0-row array, which Empty reports as empty.
			ISymbolsGrid grid = _pm.Strategies[strategy_id].Grid;
			// последний ряд пуст всегда, нужен для добавления инструментов, поэтому его не берем
			Instrument[,] result = new Instrument[grid.RowCount - 1, grid.ColumnCount];

			int rows = result.GetLength(0);
			int cols = result.GetLength(1);

			for (int i = 0; i < rows; i++)
				for (int j = 0; j < cols; j++)
					result[i, j] = grid.Symbols[i, j];

			return result;
		}

		#region Construction

		public GridModel(int strategy_id, IPortfolioManager _pm)
		{
			m_symbols = extract_cells(strategy_id, _pm);
		}

		public GridModel(ICurrentSymbols _symbols, IPortfolioManager _pm)
		{
			m_symbols = extract_cells(_symbols, _pm);
		}
		#endregion

		#region Attributes

		/// <summary>
		/// Empty when there is no array or it has zero elements.
		/// </summary>
		public bool Empty
		{
			get
			{
				if (null == m_symbols) return true;
				else return 0 == m_symbols.Length;
			}
		}
		/// <summary>
		/// True only for exactly one row and one column.
		/// </summary>
		public bool IsSingle
		{
			get
			{
				if (Empty)
					return false;

				if (1 < Symbols.GetLength(0) || 1 < Symbols.GetLength(1))
					return false;

				return true;
			}
		}
		readonly Instrument[,] m_symbols;

		public Instrument[,] Symbols
		{
			get { return m_symbols; }
		}
		#endregion

		#region Operations

		/// <summary>
		/// The block path uses only the first selected range as the paste origin, so the selection
		/// needs at least one range.
		/// </summary>
		public void Apply(ICurrentSymbols _symbols, IPortfolioManager _pm)
		{
			if (IsSingle)
				ApplySingle(_symbols, _pm);
			else
				ApplyBlock(_symbols[0], _pm);
		}

		private void ApplyBlock(GridRangeOwned _insert_pos, IPortfolioManager _pm)
		{
			ISymbolsGrid grid = _pm.Strategies[_insert_pos.ID].Grid;
			GridRC start_cell = _insert_pos.Range.From;

			int start_column = start_cell.Column;
			// Columns are clipped at the grid edge: with 5 grid columns, start column 3 and a
			// block 4 wide, 2 columns are written.
			int cols_count = Math.Min(Symbols.GetLength(1), grid.ColumnCount - start_column);

			for (int i = 0; i < Symbols.GetLength(0); i++)
				for (int j = 0; j < cols_count; j++)
					grid.Symbols[i + start_cell.Row, j + start_column] = Symbols[i, j];
		}

		private void ApplySingle(ICurrentSymbols _symbols, IPortfolioManager _pm)
		{
			IPortfolioStrategies strategies = _pm.Strategies;
			// The same Instrument reference is written into every cell of every selected range.
			Instrument data = Symbols[0, 0];

			for (int i = 0; i < _symbols.Count; i++)
			{
				GridRangeOwned ro = _symbols[i];

				ISymbolsGrid grid = strategies[ro.ID].Grid;
				apply_range(grid, ro.Range, data);
			}
		}

		private static void apply_range(ISymbolsGrid _grid, GridRange _range, Instrument _symbol)
		{
			ISymbolsGridSymbols symbols = _grid.Symbols;

			// To is inclusive here; a range open to the end runs to the grid's edge, as in fill_range.
			for (int i = _range.From.Row; i < (_range.To.RowIsEnd ? _grid.RowCount : _range.To.Row + 1); i++)
				for (int j = _range.From.Column; j < (_range.To.ColumnIsEnd ? _grid.ColumnCount : _range.To.Column + 1); j++)
					symbols[i, j] = _symbol;
		}

		/// <summary>
		/// Clipboard storage relies on the class being [Serializable].
		/// </summary>
		private const string FormatName = "MCPortfolio Grid Clipboard Format Name 1.0";
		public static void SaveMeToClipboard(GridModel _grid)
		{
			System.Windows.Forms.Clipboard.SetData(FormatName, _grid);
		}

		public static GridModel RestoreMeFromClipboard()
		{
			return (GridModel)System.Windows.Forms.Clipboard.GetData(FormatName);
		}

		/// <summary>
		/// Any exception from clipboard access is reported as false.
		/// </summary>
		public static bool IsMeInClipboard()
		{
			bool result = false;
			try
			{
				result = System.Windows.Forms.Clipboard.ContainsData(FormatName);
			}
			catch (Exception) { }

			return result;
		}

		#endregion
	}
}
