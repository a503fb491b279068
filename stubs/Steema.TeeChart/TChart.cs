// Stand-in for the chart library Steema.TeeChart (see README): keeps series and points, draws plain lines, markers, bands, legend and titles.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Export;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace Steema.TeeChart
{
    public class TChart : Control
    {
        private readonly Header _header = new Header();
        internal readonly List<MarksTip> HoverTips = new List<MarksTip>();
        internal Color[] Palette = Themes.Theme.TeeChartPalette;
        internal ChartLayout LastLayout;

        public TChart()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            _header.Owner = this;
            Axes = new ChartAxes(this);
            Legend = new ChartLegend(this);
            Series = new SeriesCollection(this);
            Tools = new ToolsCollection(this);
            Export = new ChartExport(this);
        }

        /// <summary>The owner (the creating object) is not used.</summary>
        public TChart(object owner) : this()
        {
        }

        public TChart Chart => this;
        public ChartAspect Aspect { get; } = new ChartAspect();
        public ChartAxes Axes { get; }
        public ChartLegend Legend { get; }
        public Header Header => _header;
        public ChartPanel Panel { get; } = new ChartPanel();
        public ChartWalls Walls { get; } = new ChartWalls();
        public ChartZoom Zoom { get; } = new ChartZoom();
        public Graphics3D Graphics3D { get; } = new Graphics3D();
        public ToolsCollection Tools { get; }
        public ChartExport Export { get; }
        public SeriesCollection Series { get; }

        /// <summary>Raised with sender = Header on a click in the title area.</summary>
        public event MouseEventHandler ClickTitle;
        /// <summary>
        /// Neither event is raised here, since this chart does no zooming; TeeChart raises Zoomed
        /// after a zoom and UndoneZoom after Zoom.Undo.
        /// </summary>
        public event EventHandler Zoomed;
        public event EventHandler UndoneZoom;

        public override string Text
        {
            get => _header.Text;
            set
            {
                _header.Text = value;
                OnTextChanged(EventArgs.Empty);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            LastLayout = Render(e.Graphics, ClientRectangle, false);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            foreach (MarksTip tip in HoverTips)
            {
                tip.Hover(e);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            ChartLayout layout = LastLayout;
            if (layout == null)
            {
                return;
            }
            if (layout.HeaderRect.Contains(e.Location))
            {
                ClickTitle?.Invoke(Header, e);
                return;
            }
            if (Legend.CheckBoxes)
            {
                foreach (KeyValuePair<Rectangle, Series> entry in layout.LegendEntries)
                {
                    if (entry.Key.Contains(e.Location))
                    {
                        entry.Value.Visible = !entry.Value.Visible;
                        Invalidate();
                        return;
                    }
                }
            }
        }

        /// <summary>The chart drawn into a new bitmap of the given size (white where the chart is transparent).</summary>
        internal Bitmap RenderImage(int width, int height)
        {
            var bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(BackColor.A == 255 ? BackColor : Color.White);
                Render(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height), true);
            }
            return bitmap;
        }

        private ChartLayout Render(Graphics g, Rectangle bounds, bool export)
        {
            var layout = new ChartLayout();
            g.SmoothingMode = Aspect.SmoothingMode;
            Graphics3D.Current = g;
            Font bold = new Font(Font, FontStyle.Bold);
            try
            {
                // Only the panel brush colour is painted; Panel.Bevel, MarginTop and MarginBottom
                // are not read, while TeeChart draws the bevel and keeps those margins around the
                // chart.
                if (Panel.Brush.Color.A > 0)
                {
                    using (var b = new SolidBrush(Panel.Brush.Color))
                    {
                        g.FillRectangle(b, bounds);
                    }
                }
                int lineHeight = Font.Height;
                int top = bounds.Top + 4;
                if (Header.Visible && Header.Text.Length > 0)
                {
                    SizeF size = g.MeasureString(Header.Text, bold);
                    layout.HeaderRect = new Rectangle(bounds.Left, top, bounds.Width, (int)size.Height + 4);
                    using (var format = new StringFormat { Alignment = StringAlignment.Center })
                    {
                        g.DrawString(Header.Text, bold, Brushes.Black, layout.HeaderRect, format);
                    }
                    top = layout.HeaderRect.Bottom;
                }
                int bottom = bounds.Bottom - 4 - DrawLegend(g, bounds, layout);

                ComputeScales(layout);
                bool axes = Axes.Visible;
                AxisScale left = layout.Scale(Axes.Left);
                AxisScale topScale = layout.Scale(Axes.Top);
                AxisScale bottomScale = layout.Scale(Axes.Bottom);
                int leftMargin = 12;
                if (axes && Axes.Left.Visible)
                {
                    int labelWidth = 0;
                    if (left != null)
                    {
                        foreach (double v in Ticks(left))
                        {
                            labelWidth = Math.Max(labelWidth, (int)g.MeasureString(Format(Axes.Left, v), Font).Width);
                        }
                    }
                    leftMargin = 8 + labelWidth + (HasTitle(Axes.Left) ? lineHeight + 4 : 0);
                }
                int topMargin = axes ? AxisMargin(Axes.Top, topScale, lineHeight) : 8;
                int bottomMargin = axes ? AxisMargin(Axes.Bottom, bottomScale, lineHeight) : 8;
                Rectangle plot = Rectangle.FromLTRB(bounds.Left + leftMargin, top + topMargin, bounds.Right - 16, bottom - bottomMargin);
                if (plot.Width < 10 || plot.Height < 10)
                {
                    return layout;
                }
                layout.Plot = plot;
                foreach (KeyValuePair<Axis, AxisScale> pair in layout.Scales)
                {
                    AxisScale s = pair.Value;
                    if (pair.Key.Horizontal)
                    {
                        s.Start = plot.Left + pair.Key.MinimumOffset;
                        s.End = plot.Right - pair.Key.MaximumOffset;
                    }
                    else
                    {
                        s.Start = plot.Bottom - pair.Key.MinimumOffset;
                        s.End = plot.Top + pair.Key.MaximumOffset;
                    }
                }

                GraphicsState state = g.Save();
                g.SetClip(plot);
                DrawBands(g, layout);
                if (axes)
                {
                    DrawGrid(g, plot, left, Axes.Left);
                    DrawGrid(g, plot, bottomScale ?? topScale, bottomScale != null ? Axes.Bottom : Axes.Top);
                }
                foreach (Series series in Series)
                {
                    if (series.Visible)
                    {
                        DrawSeries(g, layout, series);
                    }
                }
                g.Restore(state);
                g.DrawRectangle(Pens.Gray, plot);
                if (axes)
                {
                    // Only Left, Top and Bottom get labels and titles here, and only the left axis
                    // and one horizontal axis get a grid; TeeChart also draws the Right axis and
                    // custom axes when series use them.
                    DrawAxis(g, plot, left, Axes.Left, bold);
                    DrawAxis(g, plot, topScale, Axes.Top, bold);
                    DrawAxis(g, plot, bottomScale, Axes.Bottom, bold);
                }
                return layout;
            }
            finally
            {
                bold.Dispose();
                Graphics3D.Current = null;
            }
        }

        private static bool HasTitle(Axis axis) => axis.Title.Visible && axis.Title.Caption.Length > 0;

        private static int AxisMargin(Axis axis, AxisScale scale, int lineHeight)
        {
            if (!axis.Visible)
            {
                return 8;
            }
            return 8 + (scale != null ? lineHeight + 2 : 0) + (HasTitle(axis) ? lineHeight + 4 : 0);
        }

        private Axis HorizontalAxisOf(Series series)
        {
            switch (series.HorizAxis)
            {
                case HorizontalAxis.Top:
                    return Axes.Top;
                case HorizontalAxis.Custom:
                    return series.CustomHorizAxis ?? Axes.Bottom;
                default:
                    return Axes.Bottom;
            }
        }

        /// <summary>Y of every visible series on the left axis; X per horizontal axis (Top, Bottom, each custom axis); fixed range when not Automatic.</summary>
        private void ComputeScales(ChartLayout layout)
        {
            foreach (Series series in Series)
            {
                if (!series.Visible || series.XValues.Count == 0)
                {
                    continue;
                }
                Axis horizontal = HorizontalAxisOf(series);
                layout.SeriesAxis[series] = horizontal;
                for (int i = 0; i < series.XValues.Count; i++)
                {
                    layout.Extend(horizontal, series.XValues[i]);
                    // Every Y value goes on the left axis, because series here have no
                    // vertical-axis setting; TeeChart series can be placed on the right axis or on
                    // a custom vertical axis instead.
                    layout.Extend(Axes.Left, series.YValues[i]);
                }
            }
            foreach (KeyValuePair<Axis, AxisScale> pair in layout.Scales)
            {
                pair.Value.Inverted = pair.Key.Inverted;
                if (!pair.Key.Automatic)
                {
                    pair.Value.Min = pair.Key.Minimum;
                    pair.Value.Max = pair.Key.Maximum;
                }
                if (pair.Value.Max <= pair.Value.Min)
                {
                    double pad = Math.Abs(pair.Value.Min) > 0 ? Math.Abs(pair.Value.Min) * 0.1 : 1;
                    pair.Value.Min -= pad;
                    pair.Value.Max += pad;
                }
            }
            layout.Left = Axes.Left;
        }

        private void DrawBands(Graphics g, ChartLayout layout)
        {
            foreach (Tool tool in Tools.Items)
            {
                var band = tool as ColorBand;
                AxisScale scale = band == null || band.Axis == null ? null : layout.Scale(band.Axis);
                if (band == null || !band.Active || scale == null)
                {
                    continue;
                }
                float a = scale.ToPixel(band.Start);
                float b = scale.ToPixel(band.End);
                RectangleF rect = band.Axis.Horizontal
                    ? RectangleF.FromLTRB(Math.Min(a, b), layout.Plot.Top, Math.Max(a, b), layout.Plot.Bottom)
                    : RectangleF.FromLTRB(layout.Plot.Left, Math.Min(a, b), layout.Plot.Right, Math.Max(a, b));
                using (var brush = new SolidBrush(WithTransparency(band.Color, band.Transparency)))
                {
                    g.FillRectangle(brush, rect);
                }
            }
        }

        private void DrawGrid(Graphics g, Rectangle plot, AxisScale scale, Axis axis)
        {
            if (scale == null)
            {
                return;
            }
            using (var pen = new Pen(Color.LightGray) { DashStyle = axis.Grid.Style })
            {
                foreach (double v in Ticks(scale))
                {
                    float p = scale.ToPixel(v);
                    if (axis.Horizontal)
                    {
                        g.DrawLine(pen, p, plot.Top, p, plot.Bottom);
                    }
                    else
                    {
                        g.DrawLine(pen, plot.Left, p, plot.Right, p);
                    }
                }
            }
        }

        private void DrawAxis(Graphics g, Rectangle plot, AxisScale scale, Axis axis, Font titleFont)
        {
            if (!axis.Visible)
            {
                return;
            }
            bool isTop = axis == Axes.Top;
            int lineHeight = Font.Height;
            if (scale != null)
            {
                using (var format = new StringFormat { Alignment = axis.Horizontal ? StringAlignment.Center : StringAlignment.Far, LineAlignment = StringAlignment.Center })
                {
                    foreach (double v in Ticks(scale))
                    {
                        float p = scale.ToPixel(v);
                        string text = Format(axis, v);
                        if (axis.Horizontal)
                        {
                            float y = isTop ? plot.Top - 4 - lineHeight / 2f : plot.Bottom + 4 + lineHeight / 2f;
                            g.DrawString(text, Font, Brushes.Black, p, y, format);
                        }
                        else
                        {
                            g.DrawString(text, Font, Brushes.Black, plot.Left - 4, p, format);
                        }
                    }
                }
            }
            if (!HasTitle(axis))
            {
                return;
            }
            Color color = axis.Title.Font.Brush.Color.IsEmpty ? Color.Black : axis.Title.Font.Brush.Color;
            using (var brush = new SolidBrush(color))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                string title = axis.Title.Caption.Replace("\n", " ");
                int labels = scale != null ? lineHeight + 2 : 0;
                if (axis.Horizontal)
                {
                    float y = isTop ? plot.Top - 6 - labels - lineHeight / 2f : plot.Bottom + 6 + labels + lineHeight / 2f;
                    g.DrawString(title, titleFont, brush, plot.Left + plot.Width / 2f, y, format);
                }
                else
                {
                    GraphicsState state = g.Save();
                    g.TranslateTransform(ClientRectangle.Left + 4 + lineHeight / 2f, plot.Top + plot.Height / 2f);
                    g.RotateTransform(-90);
                    g.DrawString(title, titleFont, brush, 0, 0, format);
                    g.Restore(state);
                }
            }
        }

        private void DrawSeries(Graphics g, ChartLayout layout, Series series)
        {
            int count = series.XValues.Count;
            if (count == 0 || !layout.SeriesAxis.ContainsKey(series))
            {
                return;
            }
            var points = new PointF[count];
            for (int i = 0; i < count; i++)
            {
                points[i] = layout.Map(series, i);
            }
            if (series.DrawsLine)
            {
                using (var pen = new Pen(WithTransparency(series.Color, series.LinePen.Transparency), Math.Max(1, series.LinePen.Width)))
                {
                    pen.StartCap = series.LinePen.EndCap;
                    pen.EndCap = series.LinePen.EndCap;
                    pen.DashStyle = series.LinePen.Style;
                    var run = new List<PointF>();
                    for (int i = 0; i < count; i++)
                    {
                        if (!Finite(points[i]))
                        {
                            DrawRun(g, pen, run);
                            continue;
                        }
                        if (series.ColorEachLine && i > 0 && Finite(points[i - 1]))
                        {
                            pen.Color = WithTransparency(series.PointColor(i), series.LinePen.Transparency);
                            g.DrawLine(pen, points[i - 1], points[i]);
                        }
                        run.Add(points[i]);
                    }
                    if (!series.ColorEachLine)
                    {
                        DrawRun(g, pen, run);
                    }
                }
            }
            if (series.Pointer.Visible && series.Pointer.Style != PointerStyles.Nothing)
            {
                for (int i = 0; i < count; i++)
                {
                    if (Finite(points[i]))
                    {
                        Color color = series.Pointer.Color.IsEmpty ? series.PointColor(i) : series.Pointer.Color;
                        DrawPointer(g, series.Pointer, points[i], color);
                    }
                }
            }
        }

        private static void DrawRun(Graphics g, Pen pen, List<PointF> run)
        {
            if (run.Count > 1)
            {
                g.DrawLines(pen, run.ToArray());
            }
            run.Clear();
        }

        private static void DrawPointer(Graphics g, SeriesPointer pointer, PointF p, Color color)
        {
            float w = pointer.HorizSize;
            float h = pointer.VertSize;
            Color outline = pointer.Pen.Color.IsEmpty ? Color.Black : pointer.Pen.Color;
            using (var brush = new SolidBrush(color.IsEmpty ? Color.Black : color))
            using (var pen = new Pen(outline))
            {
                PointF[] shape = null;
                switch (pointer.Style)
                {
                    case PointerStyles.Cross:
                        pen.Color = brush.Color;
                        g.DrawLine(pen, p.X - w, p.Y, p.X + w, p.Y);
                        g.DrawLine(pen, p.X, p.Y - h, p.X, p.Y + h);
                        return;
                    case PointerStyles.Circle:
                        g.FillEllipse(brush, p.X - w, p.Y - h, 2 * w, 2 * h);
                        g.DrawEllipse(pen, p.X - w, p.Y - h, 2 * w, 2 * h);
                        return;
                    case PointerStyles.Triangle:
                        shape = new[] { new PointF(p.X, p.Y - h), new PointF(p.X + w, p.Y + h), new PointF(p.X - w, p.Y + h) };
                        break;
                    case PointerStyles.DownTriangle:
                        shape = new[] { new PointF(p.X - w, p.Y - h), new PointF(p.X + w, p.Y - h), new PointF(p.X, p.Y + h) };
                        break;
                    case PointerStyles.Diamond:
                        shape = new[] { new PointF(p.X, p.Y - h), new PointF(p.X + w, p.Y), new PointF(p.X, p.Y + h), new PointF(p.X - w, p.Y) };
                        break;
                    default:
                        shape = new[] { new PointF(p.X - w, p.Y - h), new PointF(p.X + w, p.Y - h), new PointF(p.X + w, p.Y + h), new PointF(p.X - w, p.Y + h) };
                        break;
                }
                g.FillPolygon(brush, shape);
                g.DrawPolygon(pen, shape);
            }
        }

        /// <summary>Draws the legend (series with ShowInLegend) at the bottom; returns the height it takes.</summary>
        private int DrawLegend(Graphics g, Rectangle bounds, ChartLayout layout)
        {
            var entries = new List<Series>();
            foreach (Series series in Series)
            {
                if (series.ShowInLegend)
                {
                    entries.Add(series);
                }
            }
            if (!Legend.Visible || entries.Count == 0)
            {
                return 0;
            }
            int rowHeight = Font.Height + 4;
            int box = Legend.CheckBoxes ? 14 : 0;
            int maxWidth = bounds.Width - 20;
            var rects = new List<Rectangle>();
            int x = 0;
            int y = 0;
            int width = 0;
            foreach (Series series in entries)
            {
                int w = box + 24 + (int)g.MeasureString(series.Title, Font).Width + 8;
                if (x > 0 && x + w > maxWidth)
                {
                    x = 0;
                    y += rowHeight;
                }
                rects.Add(new Rectangle(x, y, w, rowHeight));
                x += w;
                width = Math.Max(width, x);
            }
            int height = y + rowHeight + 6;
            var frame = new Rectangle(bounds.Left + Math.Max(4, (bounds.Width - width - 6) / 2), bounds.Bottom - 4 - height, width + 6, height);
            using (var back = new SolidBrush(Legend.Color))
            {
                g.FillRectangle(back, frame);
            }
            g.DrawRectangle(Pens.Gray, frame);
            for (int i = 0; i < entries.Count; i++)
            {
                Series series = entries[i];
                Rectangle r = rects[i];
                r.Offset(frame.Left + 3, frame.Top + 3);
                layout.LegendEntries.Add(new KeyValuePair<Rectangle, Series>(r, series));
                int cx = r.Left;
                int cy = r.Top + r.Height / 2;
                if (Legend.CheckBoxes)
                {
                    ControlPaint.DrawCheckBox(g, cx, cy - 6, 12, 12, series.Visible ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                    cx += box;
                }
                var symbol = new Rectangle(cx + 2, cy - 4, 16, 8);
                if (!Legend.Symbol.Raise(Legend, new SymbolDrawEventArgs(series, symbol)))
                {
                    using (var brush = new SolidBrush(series.Color))
                    {
                        g.FillRectangle(brush, symbol);
                    }
                }
                g.DrawString(series.Title, Font, series.Visible ? Brushes.Black : Brushes.Gray, cx + 22, cy - Font.Height / 2f);
            }
            return height + 4;
        }

        /// <summary>
        /// The step is always near a fifth of the range, rounded to 1, 2, 5 or 10 times a power of
        /// ten. For example, Min 0 and Max 37 give raw 7.4, magnitude 1 and f 7.4, so the step is
        /// 10 and the ticks are 0, 10, 20 and 30. TeeChart instead fits the step to the room its
        /// labels need.
        /// </summary>
        private static IEnumerable<double> Ticks(AxisScale scale)
        {
            double raw = (scale.Max - scale.Min) / 5;
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double f = raw / magnitude;
            double step = (f < 1.5 ? 1 : f < 3 ? 2 : f < 7 ? 5 : 10) * magnitude;
            for (double v = Math.Ceiling(scale.Min / step) * step; v <= scale.Max + step * 1e-9; v += step)
            {
                yield return Math.Abs(v) < step * 1e-9 ? 0 : v;
            }
        }

        private static string Format(Axis axis, double v)
        {
            return v.ToString(string.IsNullOrEmpty(axis.Labels.ValueFormat) ? "g6" : axis.Labels.ValueFormat);
        }

        private static bool Finite(PointF p) => !float.IsNaN(p.X) && !float.IsNaN(p.Y) && !float.IsInfinity(p.X) && !float.IsInfinity(p.Y);

        private static Color WithTransparency(Color color, int transparency)
        {
            if (color.IsEmpty)
            {
                color = Color.Black;
            }
            return Color.FromArgb(color.A * Math.Max(0, Math.Min(100, 100 - transparency)) / 100, color);
        }
    }

    /// <summary>Value-to-pixel mapping of one axis.</summary>
    internal class AxisScale
    {
        public double Min;
        public double Max;
        public bool Inverted;
        public float Start;
        public float End;

        public float ToPixel(double v)
        {
            double t = (v - Min) / (Max - Min);
            if (Inverted)
            {
                t = 1 - t;
            }
            return (float)(Start + t * (End - Start));
        }
    }

    /// <summary>Where the last paint put things: plot area, axis scales, title and legend hit areas.</summary>
    internal class ChartLayout
    {
        public Rectangle Plot;
        public Rectangle HeaderRect;
        public Axis Left;
        public readonly Dictionary<Axis, AxisScale> Scales = new Dictionary<Axis, AxisScale>();
        public readonly Dictionary<Series, Axis> SeriesAxis = new Dictionary<Series, Axis>();
        public readonly List<KeyValuePair<Rectangle, Series>> LegendEntries = new List<KeyValuePair<Rectangle, Series>>();

        public AxisScale Scale(Axis axis)
        {
            Scales.TryGetValue(axis, out AxisScale scale);
            return scale;
        }

        public void Extend(Axis axis, double v)
        {
            if (double.IsNaN(v) || double.IsInfinity(v))
            {
                return;
            }
            AxisScale scale = Scale(axis);
            if (scale == null)
            {
                Scales[axis] = new AxisScale { Min = v, Max = v };
            }
            else
            {
                scale.Min = Math.Min(scale.Min, v);
                scale.Max = Math.Max(scale.Max, v);
            }
        }

        /// <summary>Pixel of point i of a drawn series (NaN when the series was not drawn).</summary>
        public PointF Map(Series series, int i)
        {
            AxisScale x = SeriesAxis.TryGetValue(series, out Axis axis) ? Scale(axis) : null;
            AxisScale y = Left == null ? null : Scale(Left);
            if (x == null || y == null)
            {
                return new PointF(float.NaN, float.NaN);
            }
            return new PointF(x.ToPixel(series.XValues[i]), y.ToPixel(series.YValues[i]));
        }
    }
}
