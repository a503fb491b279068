/*
 * Draws one velocity profile as a line colored and titled by the caller, so the same class serves
 * the air and water curves of the heat transfer chart. Initialize must run before Update or
 * UpdatePoint; Update rebuilds the whole line, while UpdatePoint changes one existing point and
 * ignores bad indices or NaN coordinates.
 */
using System.Drawing;
using O4W.DataViewLayer;
using Steema.TeeChart;
using Steema.TeeChart.Styles;

namespace O4W.Plot
{
    public class VelocityPlot
    {
        #region Constructors

        public VelocityPlot()
        {
            // CreateLine puts the line on the top axis by default.
            Line = ChartHelper.CreateLine();
        }

        #endregion // Constructors

        #region Public work functions

        public void Initialize(TChart tChart, Color color, string title)
        {
            _tChart = tChart;

            Line.Brush.Color = color;
            Line.Pointer.Brush.Color = color;
            Line.Color = color;

            Line.Title = title;
            Line.ValueFormat = @"0.00";

            _tChart.Series.Add(Line);
        }

        public void Update(System.Collections.Generic.List<ChartDrawLineData> lineData)
        {
            Line.UpdateLine(lineData);
        }

        public void UpdatePoint(int index, double x, double y)
        {
            Line.UpdateLinePoint(index, x, y);
        }

        #endregion // Public work functions

        #region Properties

        /// <summary>
        /// Gets the line data line;
        /// </summary>
        public Line Line { get; private set; }

        /// <summary>
        /// Gets the number of points in the trajectory being displayed
        /// </summary>
        public int NumOfPoints => Line.XValues.Count;

        #endregion // Properties

        #region Private data members

        private TChart _tChart;

        #endregion
    }
}
