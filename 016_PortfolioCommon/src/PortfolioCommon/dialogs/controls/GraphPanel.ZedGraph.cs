using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ZedGraph;

// What the graph panel calls beyond the ZedGraph package: zoom limits on the scales, zoom by
// dragging an axis and by the wheel within those limits, a restore-scale event, pane title
// alignment and grid line dash styles. GraphPanel's names for them lead here: its control type
// (ZedGraph.ZedGraphControl and ZedGraphControl), ZedGraph.ZoomState.LimitType and ZedGraph.Scale.
namespace PortfolioCommon.dialogs.controls
{
    public class ZedGraphControl : global::ZedGraph.ZedGraphControl
    {
        public enum eRelativePos { None, Chart, X, Y, Legend }

        public new delegate bool ZedMouseEventHandler(ZedGraphControl sender, MouseEventArgs e);
        public new delegate void ZoomEventHandler(ZedGraphControl sender, ZoomState oldState, ZoomState newState);
        public new delegate void ContextMenuBuilderEventHandler(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ContextMenuObjectState objState);

        public new event ZedMouseEventHandler MouseDownEvent, MouseMoveEvent, MouseUpEvent;
        public new event ZoomEventHandler ZoomEvent;
        public new event ContextMenuBuilderEventHandler ContextMenuBuilder;
        /// <summary>Raised when the user sets the scales back to their defaults from the context menu.</summary>
        public event EventHandler RestoreScaleEvent;

        eRelativePos m_scale_zoom;
        double m_scale_zoom_center;

        public ZedGraphControl()
        {
            // The wheel zooms through OnZoom, within the limits.
            IsEnableWheelZoom = false;
            base.MouseDownEvent += (sender, e) => MouseDownEvent != null && MouseDownEvent(this, e);
            base.MouseMoveEvent += (sender, e) => MouseMoveEvent != null && MouseMoveEvent(this, e);
            base.MouseUpEvent += (sender, e) => MouseUpEvent != null && MouseUpEvent(this, e);
            base.ZoomEvent += (sender, old_state, new_state) => Zoomed(GraphPane, old_state);
            base.ContextMenuBuilder += (sender, menu, point, state) =>
            {
                foreach (var item in menu.Items.OfType<ToolStripMenuItem>().Where(i => "set_default".Equals(i.Tag)))
                    item.Click += (s, e) => { if (RestoreScaleEvent != null) RestoreScaleEvent(this, EventArgs.Empty); };
                if (ContextMenuBuilder != null)
                    ContextMenuBuilder(this, menu, point, state);
            };
        }

        /// <summary>Where the point is: over the chart, an axis below or left of it, or the legend.</summary>
        public eRelativePos GetMousePosRelativeChart(MouseEventArgs e)
        {
            var chart = GraphPane.Chart.Rect;
            if (chart.Contains(e.Location))
                return eRelativePos.Chart;
            if (GraphPane.Legend.Rect.Contains(e.Location))
                return eRelativePos.Legend;
            if (e.X >= chart.Left && e.X <= chart.Right && e.Y > chart.Bottom)
                return eRelativePos.X;
            if (e.Y >= chart.Top && e.Y <= chart.Bottom && e.X < chart.Left)
                return eRelativePos.Y;
            return eRelativePos.None;
        }

        /// <summary>Starts zooming the axis under the point, around the value there.</summary>
        public void OnStartScaleZoom(PointF point)
        {
            double x, y;
            GraphPane.ReverseTransform(point, out x, out y);
            m_scale_zoom = GetMousePosRelativeChart(new MouseEventArgs(MouseButtons.None, 0, (int)point.X, (int)point.Y, 0));
            m_scale_zoom_center = m_scale_zoom == eRelativePos.X ? x : y;
        }

        public void OnStopScaleZoom()
        {
            m_scale_zoom = eRelativePos.None;
        }

        /// <summary>
        /// Zooms in for a positive delta and out for a negative one: the axis being dragged by the
        /// pixels moved, or both axes around the point by a wheel step. The scales stay within
        /// their limits, and ZoomEvent tells the change.
        /// </summary>
        public void OnZoom(object sender, MouseEventArgs e, bool is_scale_zoom)
        {
            var pane = GraphPane;
            var old_state = new ZoomState(pane, ZoomState.StateType.Zoom);
            if (is_scale_zoom)
            {
                var axis = m_scale_zoom == eRelativePos.X ? (Axis)pane.XAxis : m_scale_zoom == eRelativePos.Y ? pane.YAxis : null;
                if (axis == null || e.Delta == 0)
                    return;
                var pixels = axis == pane.XAxis ? pane.Chart.Rect.Width : pane.Chart.Rect.Height;
                ZoomScale(axis, Math.Max(0.1, 1 - e.Delta / pixels), m_scale_zoom_center, true);
            }
            else
            {
                double x, y;
                pane.ReverseTransform(e.Location, out x, out y);
                var fraction = e.Delta > 0 ? 1 - ZoomStepFraction : 1 + ZoomStepFraction;
                ZoomScale(pane.XAxis, fraction, x, true);
                ZoomScale(pane.YAxis, fraction, y, true);
            }
            Zoomed(pane, old_state);
        }

        /// <summary>Keeps the scales within their limits, then tells the zoom with where Y now stands.</summary>
        void Zoomed(GraphPane pane, ZoomState old_state)
        {
            ZedGraphExtensions.Limit(pane.XAxis.Scale);
            var y_limit = ZedGraphExtensions.Limit(pane.YAxis.Scale);
            double y_min = double.MaxValue, y_max = double.MinValue;
            foreach (var curve in pane.CurveList.Where(c => c.IsVisible))
            {
                double x_from, x_to, y_from, y_to;
                curve.GetRange(out x_from, out x_to, out y_from, out y_to, false, false, pane);
                y_min = Math.Min(y_min, y_from);
                y_max = Math.Max(y_max, y_to);
            }
            if (y_min <= y_max && pane.YAxis.Scale.Min <= y_min && pane.YAxis.Scale.Max >= y_max)
                y_limit = ZedGraph.ZoomState.LimitType.UpperGraph;
            var new_state = new ZoomState(pane, ZoomState.StateType.Zoom);
            ZedGraphExtensions.YLimits.Add(new_state, new ZedGraphExtensions.Box<ZedGraph.ZoomState.LimitType> { Value = y_limit });
            pane.AxisChange();
            Invalidate();
            if (ZoomEvent != null)
                ZoomEvent(this, old_state, new_state);
        }

        /// <summary>Gives the other panes the pane's X scale.</summary>
        public void SynchronizeAllPanes(GraphPane pane)
        {
            foreach (var other in MasterPane.PaneList.Where(p => p != pane))
            {
                other.XAxis.Scale.Min = pane.XAxis.Scale.Min;
                other.XAxis.Scale.Max = pane.XAxis.Scale.Max;
            }
        }

        /// <summary>Draws the pane's title where its alignment puts it, over the room the pane keeps for it.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            var title = GraphPane.Title;
            var align_h = GraphPane.TitleAlignH;
            if (!title.IsVisible || align_h == AlignH.Center)
            {
                base.OnPaint(e);
                return;
            }
            var spec = title.FontSpec;
            title.FontSpec = new FontSpec(spec) { FontColor = Color.Transparent, Fill = new Fill(Color.Transparent) };
            title.FontSpec.Border.IsVisible = false;
            base.OnPaint(e);
            title.FontSpec = spec;
            var scale = GraphPane.CalcScaleFactor();
            var rect = GraphPane.Rect;
            var top = rect.Top + GraphPane.Margin.Top * scale;
            var height = spec.BoundingBox(e.Graphics, title.Text, scale).Height;
            var align_v = GraphPane.TitleAlignV;
            spec.Draw(e.Graphics, GraphPane, title.Text,
                align_h == AlignH.Left ? rect.Left + GraphPane.Margin.Left * scale : rect.Right - GraphPane.Margin.Right * scale,
                align_v == AlignV.Top ? top : align_v == AlignV.Center ? top + height / 2 : top + height, align_h, align_v, scale);
        }
    }

    public static class ZedGraphExtensions
    {
        internal class Box<T> { public T Value; }

        internal class Limits
        {
            public double Min, Max, ViewRange;
            public bool Enabled;
        }

        static readonly ConditionalWeakTable<Scale, Limits> s_limits = new ConditionalWeakTable<Scale, Limits>();
        static readonly ConditionalWeakTable<GraphPane, Box<AlignH>> s_align_h = new ConditionalWeakTable<GraphPane, Box<AlignH>>();
        static readonly ConditionalWeakTable<GraphPane, Box<AlignV>> s_align_v = new ConditionalWeakTable<GraphPane, Box<AlignV>>();
        internal static readonly ConditionalWeakTable<ZoomState, Box<ZedGraph.ZoomState.LimitType>> YLimits = new ConditionalWeakTable<ZoomState, Box<ZedGraph.ZoomState.LimitType>>();

        static T Get<K, T>(ConditionalWeakTable<K, Box<T>> table, K key, T default_value) where K : class
        {
            Box<T> box;
            return table.TryGetValue(key, out box) ? box.Value : default_value;
        }

        extension(Scale scale)
        {
            /// <summary>While limits are enabled, the scale shows nothing left of MinLimit or right of MaxLimit.</summary>
            public double MinLimit { get { return s_limits.GetOrCreateValue(scale).Min; } set { s_limits.GetOrCreateValue(scale).Min = value; } }
            public double MaxLimit { get { return s_limits.GetOrCreateValue(scale).Max; } set { s_limits.GetOrCreateValue(scale).Max = value; } }
            public bool IsLimitEnabled { get { return s_limits.GetOrCreateValue(scale).Enabled; } set { s_limits.GetOrCreateValue(scale).Enabled = value; } }
            /// <summary>A zoom shows no less than this range.</summary>
            public double MinViewRange { get { return s_limits.GetOrCreateValue(scale).ViewRange; } set { s_limits.GetOrCreateValue(scale).ViewRange = value; } }
        }

        /// <summary>
        /// Widens the scale to its least range, then moves it within its limits (or narrows it to
        /// them); tells LowerGraph when the least range stopped the zoom.
        /// </summary>
        internal static ZedGraph.ZoomState.LimitType Limit(Scale scale)
        {
            var result = ZedGraph.ZoomState.LimitType.None;
            if (scale.Max - scale.Min < scale.MinViewRange)
            {
                var center = (scale.Min + scale.Max) / 2;
                scale.Min = center - scale.MinViewRange / 2;
                scale.Max = center + scale.MinViewRange / 2;
                result = ZedGraph.ZoomState.LimitType.LowerGraph;
            }
            if (scale.IsLimitEnabled)
            {
                var range = Math.Min(scale.Max - scale.Min, scale.MaxLimit - scale.MinLimit);
                scale.Min = Math.Max(scale.MinLimit, Math.Min(scale.Min, scale.MaxLimit - range));
                scale.Max = scale.Min + range;
            }
            scale.MinAuto = scale.MaxAuto = false;
            return result;
        }

        extension(GraphPane pane)
        {
            public AlignH TitleAlignH { get { return Get(s_align_h, pane, AlignH.Center); } set { s_align_h.GetOrCreateValue(pane).Value = value; } }
            public AlignV TitleAlignV { get { return Get(s_align_v, pane, AlignV.Top); } set { s_align_v.GetOrCreateValue(pane).Value = value; } }
        }

        extension(MajorGrid grid)
        {
            /// <summary>Solid draws whole lines; any other style the dashes of DashOn and DashOff.</summary>
            public DashStyle DashStyle
            {
                get { return grid.DashOff > 0 ? DashStyle.Custom : DashStyle.Solid; }
                set { if (value == DashStyle.Solid) grid.DashOff = 0; }
            }
        }

        extension(ZoomState state)
        {
            /// <summary>Where the zoom left the Y scale: at its least range, past all the graph, or neither.</summary>
            public ZedGraph.ZoomState.LimitType YLimit { get { return Get(YLimits, state, ZedGraph.ZoomState.LimitType.None); } }
        }
    }

    public partial class GraphPanel
    {
        /// <summary>The tip over a point: its line, date and value.</summary>
        string MyPointValueHandler(global::ZedGraph.ZedGraphControl sender, GraphPane pane, CurveItem curve, int point)
        {
            var value = curve[point];
            return string.Format("{0}\n{1:g}\n{2:N2}", curve.Label.Text, DateTime.FromOADate(value.X), value.Y);
        }
    }
}

namespace PortfolioCommon.dialogs.controls.ZedGraph
{
    public class ZedGraphControl : controls.ZedGraphControl { }

    public static class ZoomState
    {
        public enum LimitType { None, LowerGraph, UpperGraph }
    }

    /// <summary>Only so that ZedGraph.Scale.Default names the package's scale defaults here.</summary>
    public abstract class Scale : global::ZedGraph.Scale
    {
        Scale() : base((Axis)null) { }
    }
}
