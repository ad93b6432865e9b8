using System;
using System.Collections.Generic;

using ZendeDor;
using PMAdapterInterface;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;

namespace PortfolioCommon
{
	/// <summary>
	/// Holds the selection as a list; AsList returns that list itself, so changes through it change
	/// this selection.
	/// </summary>
	public abstract class CurrentContext<T> : ICurrentSelection<T> where T : IComparable
	{
		protected List<T> data;
		/// <summary>
		/// Keeps the caller's list rather than copying it, so the caller and this context share
		/// later changes.
		/// </summary>
		protected CurrentContext(List<T> _data)
		{
			data = _data;
		}

		public CurrentContext(T _data)
		{
			List<T> data = new List<T>();
			data.Add(_data);
			this.data = data;
		}

		/// <summary>
		/// Copies item by item, so later changes to the source selection do not reach this one.
		/// </summary>
		protected CurrentContext(ICurrentSelection<T> _from)
		{
			data = new List<T>(_from.Count);
			for (int i = 0; i < _from.Count; i++)
				data.Add(_from[i]);
		}

		#region ICurrentSelection<T> Members

		public int Count
		{
			get { return data.Count; }
		}

		public T this[int index]
		{
			get { return data[index]; }
		}

		public List<T> AsList()
		{
			return data;
		}

		#endregion
	}

	public class CurrentStrategyContext : CurrentContext<int>, ICurrentStrategies
	{
		public CurrentStrategyContext(int _data) : base(_data) { }
	}

	public class CurrentSymbolsContext : CurrentContext<GridRangeOwned>, ICurrentSymbols
	{
		public CurrentSymbolsContext(GridRangeOwned _data) : base(_data) { }
		public CurrentSymbolsContext(List<GridRangeOwned> _data) : base(_data) { }
	}

	public class CurrentSignalsContext : CurrentContext<SignalIdOwned>, ICurrentSignals
	{
		public CurrentSignalsContext(SignalIdOwned _data) : base(_data) { }
		public CurrentSignalsContext(List<SignalIdOwned> _data) : base(_data) { }
	}

	public class CurrentSymbolListContext : CurrentContext<int>, ICurrentSymbolList
	{
		public CurrentSymbolListContext(int _data) : base(_data) { }
	}

	public class CurrentSignalListContext : CurrentContext<int>, ICurrentSignalList
	{
		public CurrentSignalListContext(int _data) : base(_data) { }
	}

	/// <summary>
	/// Полный путь до символа в портфеле.
	/// Включает StrategyID, положение ячейки в грида, и сам объект - hole path
	/// </summary>
	public class SelectedSymbol
	{
		public SelectedSymbol(int strategyID, int row, int col, Instrument symbol)
		{
			m_StrategyID = strategyID;
			m_row = row;
			m_col = col;
			m_Symbol = symbol;
		}

		public int StrategyID { get { return m_StrategyID; } }

		public int Row { get { return m_row; } }

		public int Col { get { return m_col; } }

		public Instrument Symbol
		{
			get
			{
				return m_Symbol;
			}
			set
			{
				m_Symbol = value;
			}
		}

		#region Fields

		readonly int m_row;
		readonly int m_col;
		readonly int m_StrategyID;
		Instrument m_Symbol;

		#endregion
	}

	/// <summary>
	/// Хранит массив всех пар "стратегия, выбранный символ"
	/// </summary>
	public class SelectedSymbolsWrap
	{
		readonly IPortfolioStrategies m_strategies = null;
		List<SelectedSymbol> m_current_selection = new List<SelectedSymbol>();

		/// <summary>
		/// Из выделенных ячеек в гридах извлекает пары 
		/// </summary>
		/// <param name="_symbols"></param>
		/// <param name="_pm"></param>
		public SelectedSymbolsWrap(ICurrentSymbols _symbols, IPortfolioManager _pm)
		{
			m_strategies = _pm.Strategies;

			for (int i = 0; i < _symbols.Count; i++)
			{
				GridRangeOwned current = _symbols[i];
				ISymbolsGrid grid = m_strategies[current.ID].Grid;
				GridRange range = current.Range;
				extract_range(current.ID, grid, range);

			}
			sort_selection();
		}

		/// <summary>
		/// из строки таблицы сигналов извлекаем пары
		/// </summary>
		/// <param name="_pm"></param>
		/// <param name="symbol_list"></param>
		public SelectedSymbolsWrap( IPortfolioManager _pm, List<SelectedSymbol> symbol_list )
		{
			m_strategies = _pm.Strategies;
			// Keeps the given list itself, without copying or sorting.
			m_current_selection = symbol_list;
		}

		public List<SelectedSymbol> SelectedSymbols
		{
			get { return m_current_selection; }
			set { m_current_selection = value; }
		}

		/// <summary>
		/// Применяем hole path на пути до символа в порфтеле симовл, сохраненный в путе.
		/// По сути заносим обратно в портфель символ - hole path
		/// </summary>
		public void Apply()
		{
			SelectedSymbol cell;
			ISymbolsGrid grid;

			for (int i = 0; i < m_current_selection.Count; i++)
			{
				cell = (SelectedSymbol)m_current_selection[i];
				grid = m_strategies[cell.StrategyID].Grid;
				grid.Symbols[cell.Row, cell.Col] = cell.Symbol;
			}
		}

		/// <summary>
		///  Удаляем из массива пар пустые пути
		/// </summary>
		public void EraseEmptySymbols()
		{
			// сначал удаляем эл-ты по одному
			for (int i = 0; i < m_current_selection.Count; )
			{
				if (((SelectedSymbol)m_current_selection[i]).Symbol.Empty)
					m_current_selection.RemoveAt(i);
				else
					i++;
			}

			// затем проходим по массиву и если там еще остались пустые, то удаляем и их
			foreach (SelectedSymbol cell in m_current_selection.ToArray())
				if (cell.Symbol.Empty)
					m_current_selection.Remove(cell);
		}

		#region Implementation

		private static int compare_items_by_cell(SelectedSymbol left, SelectedSymbol right)
		{
			if (left.Row < right.Row) return -1;
			else if (left.Row > right.Row) return 1;
			else if (left.Col < right.Col) return -1;
			else if (left.Col > right.Col) return 1;
			else return 0;
		}

		private void sort_selection()
		{
			m_current_selection.Sort(compare_items_by_cell);
		}
		
		/// <summary>
		/// Из выделенной ячейки в гриде на символе извлекаем хоул-паф
		/// </summary>
		/// <param name="strategyID"></param>
		/// <param name="_grid"></param>
		/// <param name="_range"></param>
		private void extract_range(int strategyID, ISymbolsGrid _grid, GridRange _range)
		{
			int from_row = _range.From.Row;
			int from_col = _range.From.Column;

			// To is inclusive, so one is added for the exclusive bound: a range from row 2 to row
			// 4 gives rows 2, 3 and 4.
			int to_row = _range.To.Row + 1;
			int to_col = _range.To.Column + 1;

			for (int i = from_row; i < to_row; i++)
				for (int j = from_col; j < to_col; j++)
					m_current_selection.Add(new SelectedSymbol(strategyID, i, j, _grid.Symbols[i, j]));
		}
		#endregion
	}
}
