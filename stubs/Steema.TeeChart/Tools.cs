// Stand-in for the chart library Steema.TeeChart.Tools (see README): colour bands behind the series and hover tips on points.
using System.Drawing;
using System.Windows.Forms;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart.Tools
{
    public abstract class Tool
    {
        public bool Active { get; set; } = true;
    }

    /// <summary>Shaded band from Start to End on the (vertical) axis, full plot width, drawn behind the series.</summary>
    public class ColorBand : Tool
    {
        public Axis Axis { get; set; }
        public Color Color { get; set; } = Color.Gray;
        public ChartPen Pen { get; } = new ChartPen();
        public int Transparency { get; set; }
        public double Start { get; set; }
        public double End { get; set; }
    }

    public class MarksTipGetTextEventArgs : System.EventArgs
    {
        public string Text { get; set; }
    }

    public delegate void MarksTipGetTextEventHandler(MarksTip sender, MarksTipGetTextEventArgs e);

    /// <summary>Shows a tooltip while the mouse is over a point of Series; the text comes from GetText.</summary>
    public class MarksTip : Tool
    {
        private readonly TChart _chart;
        private readonly ToolTip _toolTip = new ToolTip();
        private string _shown;

        public MarksTip(TChart chart)
        {
            _chart = chart;
            chart.HoverTips.Add(this);
        }

        public Series Series { get; set; }
        public MarksStyles Style { get; set; }

        public event MarksTipGetTextEventHandler GetText;

        /// <summary>Called by the chart after its MouseMove handlers ran.</summary>
        internal void Hover(MouseEventArgs e)
        {
            string text = null;
            int index = Series == null || !Active ? -1 : Series.Clicked(e.X, e.Y);
            if (index >= 0)
            {
                var args = new MarksTipGetTextEventArgs { Text = Series.XValues[index] + " " + Series.YValues[index] };
                GetText?.Invoke(this, args);
                text = args.Text;
            }
            if (string.IsNullOrEmpty(text))
            {
                if (_shown != null)
                {
                    _toolTip.Hide(_chart);
                    _shown = null;
                }
            }
            else if (text != _shown)
            {
                _toolTip.Show(text, _chart, e.X + 12, e.Y + 12);
                _shown = text;
            }
        }
    }
}
