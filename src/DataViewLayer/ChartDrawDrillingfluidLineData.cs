using System.Drawing;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// One point of a drilling fluid line, coloured by the fluid.
    /// </summary>
    public class ChartDrawDrillingfluidLineData
    {
        public ChartDrawDrillingfluidLineData(double x, double y, Color drawColor)
        {
            X = x;
            Y = y;
            DrawColor = drawColor;
        }

        public double X { get; private set; }

        public double Y { get; private set; }

        public Color DrawColor { get; private set; }
    }
}
