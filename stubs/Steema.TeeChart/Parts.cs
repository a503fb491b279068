// Stand-in for the chart library Steema.TeeChart (see README): axes, legend, header, panel, walls and the collections of a chart.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
    /// <summary>
    /// Only Bottom is defined here, and DrawLegend puts the legend at the bottom whatever Alignment
    /// holds; TeeChart also offers Left, Right and Top and places the legend by this value.
    /// </summary>
    public enum LegendAlignments
    {
        Bottom
    }

    /// <summary>
    /// View3D, ZOffset and ApplyZOrder are only stored: TChart.Render here draws a flat chart and
    /// reads only SmoothingMode, while TeeChart draws in 3D when View3D is true.
    /// </summary>
    public class ChartAspect
    {
        public bool View3D { get; set; }
        public double ZOffset { get; set; }
        public SmoothingMode SmoothingMode { get; set; } = SmoothingMode.Default;
        public bool ApplyZOrder { get; set; }
    }

    public class AxisGrid
    {
        public DashStyle Style { get; set; } = DashStyle.Dot;
        public double ZPosition { get; set; }
        public bool Centered { get; set; }
    }

    /// <summary>Axis (or chart) title: Caption, Text and Lines write one value.</summary>
    public class AxisTitle
    {
        public string Caption { get; set; } = string.Empty;

        public string Text
        {
            get => Caption;
            set => Caption = value ?? string.Empty;
        }

        public string[] Lines
        {
            get => Caption.Split('\n');
            set => Caption = value == null ? string.Empty : string.Join("\n", value);
        }

        public bool Visible { get; set; } = true;
        public ChartFont Font { get; } = new ChartFont();
    }

    public class AxisLabels
    {
        public string ValueFormat { get; set; } = "#,##0.###";
    }

    public class Axis
    {
        internal TChart Owner;

        public bool Automatic { get; set; } = true;
        /// <summary>The fixed range used while Automatic is off.</summary>
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public AxisGrid Grid { get; } = new AxisGrid();
        public int MaximumOffset { get; set; }
        public int MinimumOffset { get; set; }
        public AxisTitle Title { get; } = new AxisTitle();
        public bool Inverted { get; set; }
        public bool Visible { get; set; } = true;
        public AxisLabels Labels { get; } = new AxisLabels();
        public bool LabelsAsSeriesTitles { get; set; }
        public bool Horizontal { get; set; }
        public double RelativePosition { get; set; }

        /// <summary>Smallest Y value of the visible series of the chart (0 when there is none).</summary>
        public double MinYValue => YRange(true);

        public double MaxYValue => YRange(false);

        private double YRange(bool min)
        {
            bool any = false;
            double result = 0;
            if (Owner != null)
            {
                foreach (Series s in Owner.Series)
                {
                    if (!s.Visible)
                    {
                        continue;
                    }
                    foreach (double v in s.YValues.Values)
                    {
                        if (!double.IsNaN(v) && !double.IsInfinity(v) && (!any || (min ? v < result : v > result)))
                        {
                            result = v;
                            any = true;
                        }
                    }
                }
            }
            return result;
        }
    }

    public class CustomAxes
    {
        internal readonly List<Axis> Items = new List<Axis>();

        public void Add(Axis axis)
        {
            Items.Add(axis);
        }
    }

    public class ChartAxes
    {
        internal ChartAxes(TChart owner)
        {
            Left = new Axis { Owner = owner };
            Right = new Axis { Owner = owner };
            Top = new Axis { Owner = owner, Horizontal = true };
            Bottom = new Axis { Owner = owner, Horizontal = true };
            Depth = new Axis { Owner = owner };
            DepthTop = new Axis { Owner = owner };
        }

        public Axis Left { get; }
        public Axis Right { get; }
        public Axis Top { get; }
        public Axis Bottom { get; }
        public Axis Depth { get; }
        public Axis DepthTop { get; }
        public CustomAxes Custom { get; } = new CustomAxes();
        public bool DrawBehind { get; set; } = true;
        public bool Visible { get; set; } = true;
    }

    public class LegendTitle
    {
        public ChartPen Pen { get; } = new ChartPen();
        public ChartFont Font { get; } = new ChartFont();
    }

    public class LegendSymbol
    {
        public event SymbolDrawEventHandler OnSymbolDraw;

        public bool DefaultPen { get; set; } = true;

        /// <summary>Lets a subscriber paint the symbol; false when nobody does.</summary>
        internal bool Raise(object sender, SymbolDrawEventArgs e)
        {
            if (OnSymbolDraw == null)
            {
                return false;
            }
            OnSymbolDraw(sender, e);
            return true;
        }
    }

    public class ChartLegend
    {
        internal ChartLegend(TChart owner)
        {
            Chart = owner;
        }

        public TChart Chart { get; }
        public Color Color { get; set; } = Color.White;
        public bool Visible { get; set; } = true;
        public LegendAlignments Alignment { get; set; }
        public bool CheckBoxes { get; set; }
        /// <summary>
        /// Stored but not read: DrawLegend wraps entries onto as many rows as they need, where
        /// TeeChart limits the legend to MaxNumRows rows.
        /// </summary>
        public int MaxNumRows { get; set; }
        public ShadowFormat Shadow { get; } = new ShadowFormat();
        public LegendTitle Title { get; } = new LegendTitle();
        public LegendSymbol Symbol { get; } = new LegendSymbol();
    }

    /// <summary>Chart title; Text, Lines and TChart.Text are one value.</summary>
    public class Header
    {
        internal TChart Owner;
        private string _text = string.Empty;

        public string Text
        {
            get => _text;
            set
            {
                _text = value ?? string.Empty;
                Owner?.Invalidate();
            }
        }

        public string[] Lines
        {
            get => _text.Split('\n');
            set => Text = value == null ? string.Empty : string.Join("\n", value);
        }

        public bool Visible { get; set; } = true;
    }

    public class ChartPanel
    {
        public ChartBrush Brush { get; } = new ChartBrush();
        public BevelFormat Bevel { get; } = new BevelFormat();
        public double MarginBottom { get; set; }
        public double MarginTop { get; set; }
    }

    public class WallFormat
    {
        public bool AutoHide { get; set; }
        public ChartBrush Brush { get; } = new ChartBrush();
    }

    /// <summary>
    /// The walls are only stored and TChart.Render here never paints them, while TeeChart paints
    /// the visible walls with their brushes.
    /// </summary>
    public class ChartWalls
    {
        public bool View3D { get; set; }
        public WallFormat Back { get; } = new WallFormat();
        public WallFormat Bottom { get; } = new WallFormat();
        public WallFormat Left { get; } = new WallFormat();
        public WallFormat Right { get; } = new WallFormat();
    }

    /// <summary>The series of a chart, in add order.</summary>
    public class SeriesCollection : IEnumerable<Series>
    {
        private readonly TChart _owner;
        private readonly List<Series> _items = new List<Series>();

        internal SeriesCollection(TChart owner)
        {
            _owner = owner;
        }

        public int Count => _items.Count;
        public Series this[int index] => _items[index];

        public void Add(Series series)
        {
            if (series.Color.IsEmpty)
            {
                Color[] palette = _owner.Palette;
                series.Color = palette[_items.Count % palette.Length];
            }
            series.Chart = _owner;
            _items.Add(series);
            _owner.Invalidate();
        }

        public void Remove(Series series)
        {
            if (_items.Remove(series))
            {
                series.Chart = null;
                _owner.Invalidate();
            }
        }

        public void RemoveAt(int index)
        {
            Remove(_items[index]);
        }

        public void Clear()
        {
            foreach (Series s in _items)
            {
                s.Chart = null;
            }
            _items.Clear();
            _owner.Invalidate();
        }

        public IEnumerator<Series> GetEnumerator() => _items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }

    public class ToolsCollection
    {
        internal readonly List<Tools.Tool> Items = new List<Tools.Tool>();
        private readonly TChart _owner;

        internal ToolsCollection(TChart owner)
        {
            _owner = owner;
        }

        public void Add(Tools.Tool tool)
        {
            Items.Add(tool);
            _owner.Invalidate();
        }
    }

    /// <summary>No zooming in the stand-in, so there is nothing to undo.</summary>
    public class ChartZoom
    {
        public void Undo()
        {
        }
    }
}
