// Stand-in for the SourceGrid grid library's cells, views and controllers, which are not available
// here: what the portfolio grid sets on them, drawn and handled by the Grid of this folder.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevAge.Drawing;
using ContentAlignment = DevAge.Drawing.ContentAlignment;

namespace SourceGrid
{
    /// <summary>What a view draws a cell from.</summary>
    public class CellContext
    {
        internal CellContext(Cells.Cell cell) { Cell = cell; }
        internal Cells.Cell Cell { get; private set; }
        public object Value { get { return Cell.Value; } }
    }
}

namespace SourceGrid.Cells
{
    public interface ICell
    {
        Views.Cell View { get; set; }
        Grid Grid { get; }
        Image Image { get; set; }
        int ColumnSpan { get; set; }
    }

    /// <summary>A cell: its value, shown as text by its view, an image, a tool tip and the controllers that handle it.</summary>
    public class Cell : ICell
    {
        readonly List<Controllers.ControllerBase> m_controllers = new List<Controllers.ControllerBase>();
        object m_value;

        public Cell(object value)
        {
            m_value = value;
            View = new Views.Cell();
        }

        /// <summary>Setting it, even to the same value, draws the cell again.</summary>
        public object Value
        {
            get { return m_value; }
            set { m_value = value; Redraw(); }
        }

        public Views.Cell View { get; set; }
        public Grid Grid { get; internal set; }
        public Image Image { get; set; }
        public int ColumnSpan { get; set; } = 1;
        public string ToolTipText { get; set; }
        internal IEnumerable<Controllers.ControllerBase> Controllers { get { return m_controllers; } }

        public void AddController(Controllers.ControllerBase controller) { m_controllers.Add(controller); }

        internal bool Has<T>() { return m_controllers.Exists(c => c is T); }

        protected void Redraw()
        {
            if (Grid != null)
                Grid.Invalidate();
        }
    }

    /// <summary>A cell drawn as a button; a disabled one is greyed and its clicks do nothing.</summary>
    public class Button : Cell
    {
        bool m_enabled = true;

        public Button(object value) : base(value) { View = new Views.Button(); }

        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; Redraw(); }
        }
    }
}

namespace SourceGrid.Cells.Views
{
    /// <summary>How cells look: colours, font, alignments and border; it draws them.</summary>
    public class Cell
    {
        public static readonly Color DefaultBackColor = SystemColors.Window;
        public static readonly Color DefaultForeColor = SystemColors.WindowText;

        public Font Font { get; set; }
        public Color BackColor { get; set; } = DefaultBackColor;
        public Color ForeColor { get; set; } = DefaultForeColor;
        public ContentAlignment TextAlignment { get; set; }
        public ContentAlignment ImageAlignment { get; set; }
        public bool WordWrap { get; set; }
        public RectangleBorder Border { get; set; }

        public Font GetDrawingFont(Grid grid) { return Font ?? grid.Font; }

        /// <summary>Called before a cell's text is drawn; a view that colours cells by their value sets its colours here.</summary>
        protected virtual void PrepareVisualElementText(CellContext context) { }

        protected virtual void DrawBackground(Graphics g, Rectangle r, Cells.Cell cell)
        {
            using (var brush = new SolidBrush(BackColor))
                g.FillRectangle(brush, r);
        }

        internal void Draw(Graphics g, Rectangle r, Cells.Cell cell, Grid grid)
        {
            PrepareVisualElementText(new CellContext(cell));
            DrawBackground(g, r, cell);
            var button = cell as Cells.Button;
            if (cell.Image != null)
            {
                var at = ImageAlignment == ContentAlignment.MiddleCenter ? r.Left + (r.Width - cell.Image.Width) / 2 : r.Left + 2;
                var where = new Point(at, r.Top + (r.Height - cell.Image.Height) / 2);
                if (button != null && !button.Enabled)
                    ControlPaint.DrawImageDisabled(g, cell.Image, where.X, where.Y, BackColor);
                else
                    g.DrawImage(cell.Image, where);
            }
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis
                | (TextAlignment == ContentAlignment.MiddleCenter ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left)
                | (WordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
            TextRenderer.DrawText(g, Convert.ToString(cell.Value), GetDrawingFont(grid), r, ForeColor, flags);
            if (Border != null)
                Border.Draw(g, r);
        }
    }

    public class ColumnHeader : Cell
    {
        public DevAge.Drawing.VisualElements.ColumnHeader Background { get; set; }

        protected override void DrawBackground(Graphics g, Rectangle r, Cells.Cell cell)
        {
            if (Background != null)
                Background.Draw(g, r);
            else
                base.DrawBackground(g, r, cell);
        }
    }

    public class Button : Cell
    {
        protected override void DrawBackground(Graphics g, Rectangle r, Cells.Cell cell)
        {
            base.DrawBackground(g, r, cell);
            ControlPaint.DrawButton(g, Rectangle.Inflate(r, -1, -1), ((Cells.Button)cell).Enabled ? ButtonState.Normal : ButtonState.Inactive);
        }
    }
}

namespace SourceGrid.Cells.Controllers
{
    /// <summary>What a cell does when the grid's user handles it.</summary>
    public abstract class ControllerBase
    {
        internal virtual void OnClick(Cell cell) { }
    }

    /// <summary>Clicking the cell leaves the selection as it is.</summary>
    public class Unselectable : ControllerBase
    {
        public static readonly Unselectable Default = new Unselectable();
    }

    /// <summary>The grid shows the cell's tool tip text while the mouse is over it.</summary>
    public class ToolTipText : ControllerBase
    {
        public static readonly ToolTipText Default = new ToolTipText();
    }

    /// <summary>Dragging the cell's right edge changes its column's width.</summary>
    public class Resizable : ControllerBase
    {
        public static readonly Resizable ResizeWidth = new Resizable();
    }

    /// <summary>Clicking an enabled cell raises Executed, with the cell as the sender.</summary>
    public class Button : ControllerBase
    {
        public event EventHandler Executed;

        internal override void OnClick(Cell cell)
        {
            var button = cell as Cells.Button;
            if ((button == null || button.Enabled) && Executed != null)
                Executed(cell, EventArgs.Empty);
        }
    }
}
