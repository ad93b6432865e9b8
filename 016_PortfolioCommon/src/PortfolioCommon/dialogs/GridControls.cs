/*
 * A SourceGrid grid that builds a small set of shared cell views, hands out cells bound to them,
 * and provides column-width helpers. The constructor creates the strategy-header, column-header,
 * plain-text and colored-text views once. The Create* methods attach these same view objects to
 * every new cell, so changing a view's colors or border affects all cells that use it.
 * CalcColsWidths captures the current widths with the last two columns marked fixed.
 * AutoResizeColumns(list) later restores those widths and gives the leftover client width to the
 * column just before them.
 */
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using static PortfolioCommon.RTProgress;

using System.Drawing;
using DevAge.Drawing;
using DevAge.Drawing.VisualElements;

namespace PortfolioCommon.dialogs
{
	internal sealed class GridControls : SourceGrid.Grid
	{
		public static readonly Color DefaultCellsBackColor = SystemColors.Window;
		public static readonly Color DefaultHeaderBackColor = SystemColors.Control;
		private static readonly Color header_border_line = SystemColors.ControlDarkDark;
		private static readonly Color cell_border_line = SystemColors.ControlLight;
		private const int minWidth = 50;

		public SourceGrid.Cells.Views.Cell StrategyHeaderView
		{
			get { return m_strategyHeaderView; }
		}
		private readonly SourceGrid.Cells.Views.Cell m_strategyHeaderView;
		private readonly SourceGrid.Cells.Views.Cell m_cellsHeaderView;
		private readonly SourceGrid.Cells.Views.Cell textView;
		private readonly ColoredTextView colored_text_view;

		/// <summary>
		/// Updates both shared data views, so existing and future cells pick up the new color;
		/// header views keep their own colors.
		/// </summary>
		public Color CellsBackColor 
		{
			get { return m_cells_back_color; }
			set 
			{
				m_cells_back_color = value;
				colored_text_view.BackColor = value;
				textView.BackColor = value;
			}
		}
		private Color m_cells_back_color = DefaultCellsBackColor;

		public GridControls()
        {
            m_strategyHeaderView = new SourceGrid.Cells.Views.ColumnHeader()
			{
				Font = new Font(this.Font, FontStyle.Regular),
				Background = new DevAge.Drawing.VisualElements.ColumnHeader()
				{
                    BackColor = DefaultHeaderBackColor,
                    BackgroundColorStyle = DevAge.Drawing.BackgroundColorStyle.Linear
				},
				ForeColor = Color.Black,
				TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter,
                ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter,
				WordWrap = true
			};
			m_cellsHeaderView = new SourceGrid.Cells.Views.ColumnHeader()
			{
				Font = new Font(this.Font, FontStyle.Regular),
				Background = new DevAge.Drawing.VisualElements.ColumnHeader()
				{
                    BackColor = DefaultHeaderBackColor,
                    BackgroundColorStyle = DevAge.Drawing.BackgroundColorStyle.Linear,
                    Border = CreateBorder(SystemColors.ControlDarkDark)
				},
				ForeColor = Color.Black,
				TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter,
                ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter
			};

			// Created before colored_text_view because that view copies its font, foreground color
			// and alignment from this one.
			textView = new SourceGrid.Cells.Views.Cell
			{
				Font = new Font(this.Font, FontStyle.Regular),
				BackColor = m_cells_back_color,
				ForeColor = SystemColors.WindowText,
                TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter,
                ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter,
				WordWrap = false
			};
			colored_text_view = new ColoredTextView()
			{
				Font = textView.Font,
				BackColor = m_cells_back_color,
				ForeColor = textView.ForeColor,

				TextAlignment = textView.TextAlignment
			};

			this.MinimumWidth = minWidth;
		}

		public SourceGrid.Cells.Views.Cell CellView { get { return textView; } }
		internal Cell CreateColorTextCell(IValueObj data)
		{
			Cell cell = new Cell(data);
            cell.View = colored_text_view;
			return cell;
		}

		/// <summary>
		/// A null value is shown as an "n/a" text cell; otherwise the value object chooses its own
		/// kind of cell by calling back into this grid.
		/// </summary>
		internal Cell CreateDataCell(ePerformanceDataType type, IValueObj data)
		{
			if(data == null)
				return CreateTextCell(new TValueObj<string>(()=>"n/a") );
			return data.CreateCell( this ); 
		}

        /// <summary>
        /// Takes its colors from the cell value on each paint, so every value shown through it must
        /// implement IColor or the cast throws InvalidCastException.
        /// </summary>
        private class ColoredTextView : SourceGrid.Cells.Views.Cell
        {
            protected override void PrepareVisualElementText(SourceGrid.CellContext context)
            {
                base.PrepareVisualElementText(context);
                IColor colored = (IColor)context.Value;
                BackColor = colored.BGColor(DefaultBackColor);
                ForeColor = colored.FGColor(DefaultForeColor);
            }
        }

		/// <summary>
		/// Clears the list, fills it with the current width of each column in order, and returns
		/// their sum.
		/// </summary>
		private int CalcColsWidth(ref System.Collections.Generic.List<int> cols)
		{
			cols.Clear(); 
			int cols_cnt = Columns.Count;
			int full_w = 0;
			for( int i = 0; i < cols_cnt; ++i)
			{
				int width = Columns.GetWidth(i);
				cols.Add( width );
				full_w += width;
			}
			return full_w;			
		}


		/// <summary>
		/// Layout is suspended and resumed on both paths; an empty grid returns without sizing.
		/// </summary>
		public void AutoResizeColumns()
		{
			SuspendLayout(); 
			int cols_cnt = Columns.Count;
			if(cols_cnt == 0)
			{
				ResumeLayout();
				return ;
			}
			Columns.AutoSizeView(); 
			ResumeLayout(); 
		}


		/// <summary>
		/// Sums all row heights, used to tell whether the rows will overflow the grid and need the
		/// vertical scroll bar.
		/// </summary>
		private int CalcHeight()
		{
			int h = 0;
			int rows_count = Rows.Count; 
			for (int i = 0; i < rows_count; ++i)
			{
				 h+= Rows[i].Height;
			}
			return h;
		}

		/// <summary>
		/// The column at index count-3 takes whatever width is left; every other column gets its
		/// stored width, raised to minWidth unless it is marked fixed. For example, a client width
		/// of 600 with a 17-pixel scroll bar gives 583; widths 100, 40 (not fixed), scaled, 60 and
		/// 60 give 100+50+60+60 = 270, so the scaling column becomes 583-270-2 = 311. The list
		/// needs at least three entries for that index to exist.
		/// </summary>
		public void AutoResizeColumns( System.Collections.Generic.List<ColWidth> mColWidths )
		{
			SuspendLayout();
			// marginal columns may have around 50 pixels - fixed width
			int cols_cnt = mColWidths.Count; 
			int scaling_col = cols_cnt-3;
			int fixed_width = 0;
			int client_w = this.ClientRectangle.Width;
            // Reserves the scroll bar width when the bar is shown now or when the total row height
            // will need it.
            if (VScrollBar.Visible || CalcHeight() >= Height)
            {
                client_w -= VScrollBar.Width;
            }
			int i = cols_cnt -1 ;
			int col_w, new_w;

			for(; i >= 0; --i)
			{
				ColWidth w = mColWidths[i];
				col_w = w.Width; 
				if( i != scaling_col )
				{
					if( !w.IsFixed && col_w < minWidth )
						new_w = minWidth ;
					else
						new_w = col_w;

					Columns.SetWidth(i, new_w ); // default
					fixed_width += (int)new_w ;
				}

			}

			Columns.SetWidth( scaling_col, client_w - fixed_width - 2);

			ResumeLayout();
		}


		/// <summary>
		/// The last two columns are flagged fixed, matching the scaling column at count-3 in
		/// AutoResizeColumns. Pcnt is each width's share of the total, so widths 100 and 300 give
		/// 0.25 and 0.75; a zero total gives NaN under double division.
		/// </summary>
		internal System.Collections.Generic.List<ColWidth> CalcColsWidths()
		{
			int cols_cnt = Columns.Count;
			System.Collections.Generic.List<ColWidth> tmp = new System.Collections.Generic.List<ColWidth>();
			System.Collections.Generic.List<int> cols_width = new System.Collections.Generic.List<int>();
			int full_width = CalcColsWidth(ref cols_width);

			for( int i = 0; i < cols_cnt; ++i) 
			{
				bool IsFixed = ( i >= cols_cnt-2 );
				double pcnt =  ( double ) cols_width[i] / (double) full_width;
				tmp.Add( new ColWidth() { IsFixed = IsFixed, 
                                          Width = cols_width[i], 
                                          Pcnt = pcnt } );
			}

			return tmp;
		}

		/// <summary>
		/// Cretd text cell
		/// </summary>
		internal Cell CreateTextCell(IValueObj str)
		{
			Cell cell = new Cell(str);
			cell.View = textView;
            // Because textView is shared, this border assignment applies to every text cell, not
            // only the new one.
            cell.View.Border = CreateBorder(cell_border_line);
			return cell;
		}
		/// <summary>
		/// Create header cell 
		/// </summary>		
		internal Cell CreateStrategyHeader(string str)
		{
			Cell cell = new Cell(str);
            cell.View = m_strategyHeaderView;
            cell.View.Border = CreateBorder(header_border_line);
            // The strategy header cannot be selected and shows the strategy resource image beside
            // its text.
            cell.AddController(SourceGrid.Cells.Controllers.Unselectable.Default);
            cell.SetImageAndText(PortfolioCommon.Properties.Resources.strategy, str, m_strategyHeaderView.Font);
			return cell;
		}
		/// <summary>
		/// CReate header cell
		/// </summary>
		/// <param name="t"></param>
		/// <returns></returns>
		internal Cell CreateHeader(ePerformanceDataType t)
		{			
            string text = RTProgress.ColCaption(t);
            Cell cell = new Cell(text);
            cell.View = m_cellsHeaderView;
            cell.AddController(SourceGrid.Cells.Controllers.Unselectable.Default);
            cell.AddController(SourceGrid.Cells.Controllers.ToolTipText.Default);
            var tooltip = RTProgress.ColToolTip(t);
            // Falls back to the caption when the column has no tooltip text.
            cell.ToolTipText = string.IsNullOrEmpty(tooltip) ? text : tooltip;

			// Pause and close columns keep a fixed width; all other header types get a
			// width-resize controller.
			switch(t)
			{
			case  ePerformanceDataType.ePaused : break;
			case  ePerformanceDataType.eClose  : break;
            default:
                cell.AddController(SourceGrid.Cells.Controllers.Resizable.ResizeWidth);
                break;
			}
			 
			var image = RTProgress.ImageForColumn( t);
            if (null != image)
                cell.SetImageAndText(image, text, cell.View.Font);
			return cell;
		}

        /// <summary>
        /// Cells made by this class share their views, so setting the border here changes it for
        /// every cell that uses those views.
        /// </summary>
        public void DrawLastRowBorder()
        {
            // resets borders for the bottom edge of the grid
            int rowFormilaIdx = Rows.Count - 1;
            int colsCount = Columns.Count;
            for( int i = 0; i < colsCount; i++)
            {
                var cell = this[rowFormilaIdx, i];
                if( cell != null )
                 cell.View.Border =  CreateBorder(cell_border_line);
            }
        }

        /// <summary>
        /// Both border lines passed to RectangleBorder use the same color.
        /// </summary>
        private static RectangleBorder CreateBorder(System.Drawing.Color style)
        {
            return new RectangleBorder(new BorderLine(style), new BorderLine(style));
        }
	}
}
