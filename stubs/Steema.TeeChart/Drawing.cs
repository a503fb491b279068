// Stand-in for the chart library Steema.TeeChart.Drawing (see README): pens, brushes, fonts and the paint surface of the chart.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Steema.TeeChart.Drawing
{
    public enum BufferStyle
    {
        None,
        DoubleBuffer
    }

    public enum BevelStyles
    {
        None
    }

    public class ChartPen
    {
        public Color Color { get; set; } = Color.Empty;
        public int Width { get; set; } = 1;
        public bool Visible { get; set; } = true;
        public LineCap EndCap { get; set; } = LineCap.Flat;
        public int Transparency { get; set; }
        public DashStyle Style { get; set; } = DashStyle.Solid;
    }

    public class ChartBrush
    {
        public Color Color { get; set; } = Color.Empty;
        public bool Solid { get; set; } = true;
        public HatchStyle Style { get; set; }
        public Color ForegroundColor { get; set; } = Color.Empty;
        public bool Visible { get; set; } = true;
    }

    public class ChartFont
    {
        public bool Bold { get; set; }
        public ChartBrush Brush { get; } = new ChartBrush { Color = Color.Black };
    }

    public class ShadowFormat
    {
        public bool Visible { get; set; }
    }

    public class BevelFormat
    {
        public BevelStyles Outer { get; set; }
    }

    /// <summary>The paint surface; holds the Graphics of the paint in progress.</summary>
    public class Graphics3D
    {
        internal Graphics Current;

        /// <summary>
        /// Not read: the control always double-buffers through its ControlStyles, whereas TeeChart
        /// honours this setting.
        /// </summary>
        public BufferStyle BufferStyle { get; set; } = BufferStyle.DoubleBuffer;

        public void FillRectangle(Brush brush, int x, int y, int width, int height)
        {
            Current?.FillRectangle(brush, x, y, width, height);
        }
    }

    public class SymbolDrawEventArgs : System.EventArgs
    {
        public SymbolDrawEventArgs(Steema.TeeChart.Styles.Series series, Rectangle rect)
        {
            Series = series;
            Rect = rect;
        }

        public Rectangle Rect { get; }
        public Steema.TeeChart.Styles.Series Series { get; }
    }

    public delegate void SymbolDrawEventHandler(object sender, SymbolDrawEventArgs e);
}
