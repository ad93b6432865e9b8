// Stand-in for the DevAge drawing library that the SourceGrid grid draws with, which is not
// available here: the alignments, backgrounds and borders that the portfolio grid sets.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevAge.Drawing
{
    public enum ContentAlignment
    {
        MiddleLeft,
        MiddleCenter
    }

    public enum BackgroundColorStyle
    {
        Solid,
        Linear
    }

    public class BorderLine
    {
        public BorderLine(Color color) { Color = color; }
        public Color Color { get; private set; }
    }

    /// <summary>A cell's border: the horizontal line below it and the vertical line at its right.</summary>
    public class RectangleBorder
    {
        readonly BorderLine m_horizontal, m_vertical;

        public RectangleBorder(BorderLine horizontal, BorderLine vertical)
        {
            m_horizontal = horizontal;
            m_vertical = vertical;
        }

        public void Draw(Graphics g, Rectangle r)
        {
            using (var pen = new Pen(m_horizontal.Color))
                g.DrawLine(pen, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
            using (var pen = new Pen(m_vertical.Color))
                g.DrawLine(pen, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
        }
    }
}

namespace DevAge.Drawing.VisualElements
{
    /// <summary>A column header's background: plain, or shaded from light at the top to its colour.</summary>
    public class ColumnHeader
    {
        public Color BackColor { get; set; }
        public BackgroundColorStyle BackgroundColorStyle { get; set; }
        public RectangleBorder Border { get; set; }

        public void Draw(Graphics g, Rectangle r)
        {
            if (BackgroundColorStyle == BackgroundColorStyle.Linear && r.Height > 0)
                using (var brush = new LinearGradientBrush(r, ControlPaint.Light(BackColor), BackColor, LinearGradientMode.Vertical))
                    g.FillRectangle(brush, r);
            else
                using (var brush = new SolidBrush(BackColor))
                    g.FillRectangle(brush, r);
            if (Border != null)
                Border.Draw(g, r);
        }
    }

    static class ControlPaint
    {
        public static Color Light(Color c) { return System.Windows.Forms.ControlPaint.LightLight(c); }
    }
}
