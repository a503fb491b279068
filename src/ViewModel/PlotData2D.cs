using System.Drawing;

namespace O4W.ViewModel
{
    /// <summary>
    /// One plotted point with its colour, mark label and tooltip.
    /// </summary>
    public class PlotData2D
    {
        public double X { get; set; }

        public double Y { get; set; }

        public Color LineColor { get; set; }

        public string MarksText { get; set; }

        public string TooltipText { get; set; }
    }
}
