// Stand-in for the SourceGrid grid control, which is not available here: a WinForms grid that lays
// out rows and columns, draws its cells with their views, keeps fixed rows on top while the others
// scroll, keeps the selection, and lets the cells' controllers handle clicks, tool tips and the
// dragging of column edges.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SourceGrid.Cells;

namespace SourceGrid
{
    public enum CellOptimizeMode { ForRows }

    public enum GridSelectionMode { Cell, Row, Column }

    public struct Position
    {
        public static readonly Position Empty = new Position(-1, -1);

        public Position(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }
        public bool IsEmpty() { return Row < 0 || Column < 0; }
    }

    public class RangeRegionChangedEventArgs : EventArgs { }

    public delegate void RangeRegionChangedEventHandler(object sender, RangeRegionChangedEventArgs e);

    public class ColumnInfoEventArgs : EventArgs { }

    public delegate void ColumnInfoEventHandler(object sender, ColumnInfoEventArgs e);

    /// <summary>The grid's selection: the cell last clicked, and with it its row, column or itself as the selection mode says.</summary>
    public class Selection
    {
        public event RangeRegionChangedEventHandler SelectionChanged;

        public Position ActivePosition { get; private set; } = Position.Empty;

        internal void Select(Position position)
        {
            ActivePosition = position;
            if (SelectionChanged != null)
                SelectionChanged(this, new RangeRegionChangedEventArgs());
        }
    }

    /// <summary>
    /// Only vertical scrolling is done here, by whole rows below FixedRows, and the selection is a
    /// single position. SourceGrid's grid also scrolls horizontally and keeps selected ranges.
    /// </summary>
    public class Grid : UserControl
    {
        const int EdgeWidth = 3;

        public class GridRow
        {
            readonly Grid m_grid;
            int m_height;

            internal GridRow(Grid grid)
            {
                m_grid = grid;
                m_height = grid.Font.Height + 7;
                Cells = new ICell[grid.Columns.Count];
            }

            internal ICell[] Cells;
            public object Tag { get; set; }

            public int Height
            {
                get { return m_height; }
                set { m_height = value; m_grid.Relayout(); }
            }
        }

        public class GridRows
        {
            readonly Grid m_grid;
            internal readonly List<GridRow> Items = new List<GridRow>();

            internal GridRows(Grid grid) { m_grid = grid; }

            public int Count { get { return Items.Count; } }
            public GridRow this[int index] { get { return Items[index]; } }

            public void Insert(int index)
            {
                Items.Insert(index, new GridRow(m_grid));
                m_grid.Relayout();
            }

            /// <summary>The first row below the fixed ones that is scrolled into view; none when there is no such row.</summary>
            public int? FirstVisibleScrollableRow
            {
                get { return Count > m_grid.FixedRows ? m_grid.FixedRows + m_grid.VScrollBar.Value : (int?)null; }
            }

            public int? LastVisibleScrollableRow
            {
                get
                {
                    var first = FirstVisibleScrollableRow;
                    return first == null ? first : Math.Max(first.Value, m_grid.VisibleRows().Last().Key);
                }
            }
        }

        public class GridColumns
        {
            readonly Grid m_grid;
            readonly List<int> m_widths = new List<int>();

            internal GridColumns(Grid grid) { m_grid = grid; }

            public event ColumnInfoEventHandler ColumnWidthChanged;

            public int Count { get { return m_widths.Count; } }

            public void SetCount(int count)
            {
                while (m_widths.Count < count)
                    m_widths.Add(80);
                m_widths.RemoveRange(count, m_widths.Count - count);
                foreach (var row in m_grid.Rows.Items)
                    Array.Resize(ref row.Cells, count);
                m_grid.Invalidate();
            }

            public int GetWidth(int column) { return m_widths[column]; }

            public void SetWidth(int column, int width)
            {
                m_widths[column] = width;
                m_grid.Invalidate();
                if (ColumnWidthChanged != null)
                    ColumnWidthChanged(this, new ColumnInfoEventArgs());
            }

            /// <summary>Makes each column as wide as its widest text and image, and no narrower than the grid's minimum.</summary>
            public void AutoSizeView()
            {
                for (int c = 0; c < Count; ++c)
                {
                    int width = m_grid.MinimumWidth;
                    foreach (var row in m_grid.Rows.Items)
                    {
                        var cell = row.Cells[c] as Cell;
                        if (cell == null || cell.ColumnSpan != 1)
                            continue;
                        int content = TextRenderer.MeasureText(Convert.ToString(cell.Value), cell.View.GetDrawingFont(m_grid)).Width + 8;
                        width = Math.Max(width, Math.Max(content, cell.Image == null ? 0 : cell.Image.Width + 8));
                    }
                    SetWidth(c, width);
                }
            }

            internal int Left(int column) { return m_widths.Take(column).Sum(); }
        }

        readonly ToolTip m_tool_tip = new ToolTip();
        string m_tip_shown;
        int m_resizing = -1;

        public Grid()
        {
            DoubleBuffered = true;
            Rows = new GridRows(this);
            Columns = new GridColumns(this);
            VScrollBar = new VScrollBar { Dock = DockStyle.Right, Visible = false };
            VScrollBar.ValueChanged += (s, e) => Invalidate();
            Controls.Add(VScrollBar);
        }

        public GridRows Rows { get; private set; }
        public GridColumns Columns { get; private set; }
        public Selection Selection { get; } = new Selection();
        public VScrollBar VScrollBar { get; private set; }
        public int MinimumWidth { get; set; }
        public CellOptimizeMode OptimizeMode { get; set; }
        public GridSelectionMode SelectionMode { get; set; }
        public string ToolTipText { get; set; }

        int m_fixed_rows;
        public int FixedRows
        {
            get { return m_fixed_rows; }
            set { m_fixed_rows = value; Relayout(); }
        }

        public ICell this[int row, int column]
        {
            get { return Rows[row].Cells[column]; }
            set
            {
                Rows[row].Cells[column] = value;
                ((Cell)value).Grid = this;
                Invalidate();
            }
        }

        int FixedHeight { get { return Rows.Items.Take(FixedRows).Sum(r => r.Height); } }

        /// <summary>Shows the scroll bar when the rows below the fixed ones don't fit, and draws again.</summary>
        void Relayout()
        {
            int scrollable = Math.Max(0, Rows.Count - FixedRows);
            int fit = 0;
            for (int y = FixedHeight, r = FixedRows; r < Rows.Count && y + Rows[r].Height <= ClientSize.Height; y += Rows[r++].Height)
                ++fit;
            VScrollBar.Visible = fit < scrollable;
            VScrollBar.Maximum = Math.Max(0, scrollable - 1);
            VScrollBar.LargeChange = Math.Max(1, fit);
            VScrollBar.Value = Math.Min(VScrollBar.Value, Math.Max(0, scrollable - fit));
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (Rows != null)
                Relayout();
        }

        /// <summary>The rows in view, with their tops: the fixed ones, then the scrolled ones.</summary>
        IEnumerable<KeyValuePair<int, int>> VisibleRows()
        {
            int y = 0;
            for (int r = 0; r < Rows.Count && y < ClientSize.Height; ++r)
            {
                if (r >= FixedRows && r < FixedRows + VScrollBar.Value)
                    continue;
                yield return new KeyValuePair<int, int>(r, y);
                y += Rows[r].Height;
            }
        }

        Rectangle CellBounds(int row, int top, int column, ICell cell)
        {
            int right = Columns.Left(Math.Min(Columns.Count, column + cell.ColumnSpan));
            int left = Columns.Left(column);
            return new Rectangle(left, top, right - left, Rows[row].Height);
        }

        /// <summary>The cell at a point of the grid, with its row, column and bounds.</summary>
        bool CellAt(Point point, out Position position, out Rectangle bounds)
        {
            foreach (var row in VisibleRows())
                for (int c = 0; c < Columns.Count; ++c)
                {
                    var cell = Rows[row.Key].Cells[c];
                    if (cell == null)
                        continue;
                    bounds = CellBounds(row.Key, row.Value, c, cell);
                    if (bounds.Contains(point))
                    {
                        position = new Position(row.Key, c);
                        return true;
                    }
                }
            position = Position.Empty;
            bounds = Rectangle.Empty;
            return false;
        }

        bool Selected(int row, int column)
        {
            var active = Selection.ActivePosition;
            if (active.IsEmpty() || row < FixedRows)
                return false;
            return SelectionMode == GridSelectionMode.Column ? column == active.Column
                : SelectionMode == GridSelectionMode.Row ? row == active.Row : row == active.Row && column == active.Column;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var row in VisibleRows())
                for (int c = 0; c < Columns.Count; ++c)
                {
                    var cell = Rows[row.Key].Cells[c] as Cell;
                    if (cell == null)
                        continue;
                    var bounds = CellBounds(row.Key, row.Value, c, cell);
                    cell.View.Draw(e.Graphics, bounds, cell, this);
                    if (Selected(row.Key, c))
                        using (var brush = new SolidBrush(Color.FromArgb(60, SystemColors.Highlight)))
                            e.Graphics.FillRectangle(brush, bounds);
                }
        }

        bool OnResizableEdge(Point point, out int column)
        {
            Position position;
            Rectangle bounds;
            column = -1;
            if (!CellAt(point, out position, out bounds) || !((Cell)this[position.Row, position.Column]).Has<Cells.Controllers.Resizable>())
                return false;
            column = position.Column;
            return point.X >= bounds.Right - EdgeWidth;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            if (OnResizableEdge(e.Location, out m_resizing))
                return;
            m_resizing = -1;
            Position position;
            Rectangle bounds;
            if (!CellAt(e.Location, out position, out bounds))
                return;
            var cell = (Cell)this[position.Row, position.Column];
            if (!cell.Has<Cells.Controllers.Unselectable>())
            {
                Selection.Select(position);
                Invalidate();
            }
            foreach (var controller in cell.Controllers.ToList())
                controller.OnClick(cell);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int column;
            if (m_resizing >= 0)
            {
                Columns.SetWidth(m_resizing, Math.Max(EdgeWidth * 2, e.X - Columns.Left(m_resizing)));
                return;
            }
            Cursor = OnResizableEdge(e.Location, out column) ? Cursors.VSplit : Cursors.Default;
            Position position;
            Rectangle bounds;
            string tip = ToolTipText ?? "";
            if (CellAt(e.Location, out position, out bounds) && ((Cell)this[position.Row, position.Column]).Has<Cells.Controllers.ToolTipText>())
                tip = ((Cell)this[position.Row, position.Column]).ToolTipText ?? "";
            if (tip != m_tip_shown)
                m_tool_tip.SetToolTip(this, m_tip_shown = tip);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_resizing = -1;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (VScrollBar.Visible)
                VScrollBar.Value = Math.Max(0, Math.Min(VScrollBar.Maximum - VScrollBar.LargeChange + 1, VScrollBar.Value - Math.Sign(e.Delta)));
        }
    }
}
