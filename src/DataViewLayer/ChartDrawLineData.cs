namespace O4W.DataViewLayer
{
    /// <summary>
    /// One point of a chart line; a coordinate may be NaN.
    /// </summary>
    public class ChartDrawLineData
    {
        public ChartDrawLineData(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; private set; }

        public double Y { get; private set; }
    }
}
