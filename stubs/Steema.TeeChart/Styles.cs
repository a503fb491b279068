// Stand-in for the chart library Steema.TeeChart.Styles (see README): series that keep their points for real.
using System.Collections.Generic;
using System.Drawing;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart.Styles
{
    public enum HorizontalAxis
    {
        Top,
        Bottom,
        Custom
    }

    public enum PointerStyles
    {
        Rectangle,
        Circle,
        Triangle,
        DownTriangle,
        Cross,
        Diamond,
        Nothing
    }

    public enum ArrowHeadStyles
    {
        None
    }

    public enum TreatNullsStyle
    {
        Ignore
    }

    public enum ValueListOrder
    {
        None
    }

    public enum MarksStyles
    {
        XY
    }

    /// <summary>One coordinate of every point of a series, in insertion order (never sorted).</summary>
    public class ValueList
    {
        private readonly Series _owner;
        internal readonly List<double> Values = new List<double>();

        internal ValueList(Series owner, string name)
        {
            _owner = owner;
            Name = name;
        }

        public int Count => Values.Count;

        public double this[int index]
        {
            get => Values[index];
            set
            {
                Values[index] = value;
                _owner.Changed();
            }
        }

        public string DataMember { get; set; }
        /// <summary>
        /// Always None here, because None is the only member of ValueListOrder, and it is never
        /// read, so points keep their add order; TeeChart also has Ascending and Descending and
        /// keeps X values sorted in ascending order by default.
        /// </summary>
        public ValueListOrder Order { get; set; }
        public string Name { get; set; }
    }

    public class ValuesLists
    {
        private readonly ValueList[] _lists;

        internal ValuesLists(params ValueList[] lists)
        {
            _lists = lists;
        }

        public int Count => _lists.Length;
        public ValueList this[int index] => _lists[index];
    }

    public class SeriesXYPoint
    {
        internal SeriesXYPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public class MarksCallout
    {
        public ArrowHeadStyles ArrowHead { get; set; }
        public int ArrowHeadSize { get; set; }
        public ChartBrush Brush { get; } = new ChartBrush();
        public int Distance { get; set; }
        public bool Draw3D { get; set; }
        public int Length { get; set; }
        public PointerStyles Style { get; set; }
        public bool Visible { get; set; }
    }

    public class MarksSymbol
    {
        public ChartPen Pen { get; } = new ChartPen();
    }

    /// <summary>Point labels; no caller turns them on, so they are never drawn.</summary>
    public class SeriesMarks
    {
        public MarksStyles Style { get; set; }
        public bool Visible { get; set; }
        public int ArrowLength { get; set; }
        public ChartBrush Brush { get; } = new ChartBrush();
        public ChartPen Pen { get; } = new ChartPen();
        public MarksSymbol Symbol { get; } = new MarksSymbol();
        public MarksCallout Callout { get; } = new MarksCallout();
    }

    public class SeriesPointer
    {
        public PointerStyles Style { get; set; } = PointerStyles.Rectangle;
        public bool Visible { get; set; }
        public int HorizSize { get; set; } = 4;
        public int VertSize { get; set; } = 4;
        public Color Color { get; set; } = Color.Empty;
        public ChartBrush Brush { get; } = new ChartBrush();
        public ChartPen Pen { get; } = new ChartPen { Color = Color.Black };
    }

    /// <summary>A series of (x, y) points with an optional colour per point.</summary>
    public abstract class Series
    {
        internal TChart Chart;
        internal readonly List<Color> PointColors = new List<Color>();
        private int _updating;
        private bool _visible = true;

        protected Series()
        {
            XValues = new ValueList(this, "X");
            YValues = new ValueList(this, "Y");
            ValuesLists = new ValuesLists(XValues, YValues);
        }

        public Color Color { get; set; } = Color.Empty;
        public string Title { get; set; } = string.Empty;
        public bool ShowInLegend { get; set; } = true;

        public bool Visible
        {
            get => _visible;
            set
            {
                _visible = value;
                Changed();
            }
        }

        public ValueList XValues { get; }
        public ValueList YValues { get; }
        public ValuesLists ValuesLists { get; }
        public SeriesMarks Marks { get; } = new SeriesMarks();
        public SeriesPointer Pointer { get; } = new SeriesPointer();
        public ChartPen LinePen { get; } = new ChartPen();
        public ChartBrush Brush { get; } = new ChartBrush();
        public ChartPen OutLine { get; } = new ChartPen();
        public HorizontalAxis HorizAxis { get; set; } = HorizontalAxis.Bottom;
        public Axis CustomHorizAxis { get; set; }
        public bool ColorEach { get; set; }
        public bool ColorEachLine { get; set; }
        public TreatNullsStyle TreatNulls { get; set; }
        public string ValueFormat { get; set; }

        public SeriesXYPoint this[int index] => new SeriesXYPoint(XValues[index], YValues[index]);

        /// <summary>True when the series joins its points with a line.</summary>
        internal abstract bool DrawsLine { get; }

        public void Add(double x, double y)
        {
            Add(x, y, Color.Empty);
        }

        public void Add(double x, double y, Color color)
        {
            XValues.Values.Add(x);
            YValues.Values.Add(y);
            PointColors.Add(color);
            Changed();
        }

        public void Clear()
        {
            XValues.Values.Clear();
            YValues.Values.Clear();
            PointColors.Clear();
            Changed();
        }

        public void BeginUpdate()
        {
            _updating++;
        }

        public void EndUpdate()
        {
            if (_updating > 0)
            {
                _updating--;
            }
            Changed();
        }

        /// <summary>Index of the point drawn under client pixel (x, y) at the last paint, else -1.</summary>
        public int Clicked(int x, int y)
        {
            var layout = Chart?.LastLayout;
            if (layout == null || !Visible)
            {
                return -1;
            }
            for (int i = 0; i < XValues.Count; i++)
            {
                PointF p = layout.Map(this, i);
                if (System.Math.Abs(p.X - x) <= Pointer.HorizSize + 1 && System.Math.Abs(p.Y - y) <= Pointer.VertSize + 1)
                {
                    return i;
                }
            }
            return -1;
        }

        internal Color PointColor(int index)
        {
            Color c = ColorEach ? PointColors[index] : Color.Empty;
            return c.IsEmpty ? Color : c;
        }

        internal void Changed()
        {
            if (_updating == 0)
            {
                Chart?.Invalidate();
            }
        }
    }

    /// <summary>Points joined by a line; markers too when Pointer.Visible.</summary>
    public class Line : Series
    {
        internal override bool DrawsLine => true;
    }

    /// <summary>Markers only.</summary>
    public class Points : Series
    {
        public Points()
        {
            Pointer.Visible = true;
        }

        internal override bool DrawsLine => false;
    }

    public class FastLine : Series
    {
        internal override bool DrawsLine => true;

        public void Add(float[] x, float[] y)
        {
            BeginUpdate();
            for (int i = 0; i < x.Length; i++)
            {
                Add(x[i], y[i]);
            }
            EndUpdate();
        }
    }
}
