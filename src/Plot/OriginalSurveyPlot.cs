/*
 * Draws a survey trajectory as horizontal distance against true vertical depth, on a line created
 * by ChartHelper.CreateLine. Initialize styles the line and adds it to the chart, and it has to
 * run before the line is shown. The line can be rebuilt from geometry items or from ready-made
 * points, edited in place from a given index, or changed one point at a time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using O4W.DataViewLayer;
using Steema.TeeChart;
using Steema.TeeChart.Styles;

namespace O4W.Plot
{
    public class OriginalSurveyPlot
    {
        #region Constructors

        public OriginalSurveyPlot()
        {
            Line = ChartHelper.CreateLine();
        }

        #endregion // Constructors

        #region Public work functions

        public void Initialize(TChart tChart)
        {
            // The default title and top axis serve the geometry chart; the heat transfer chart
            // passes its own title.
            Initialize(tChart, @"Complete trajectory", HorizontalAxis.Top);
        }

        public void Initialize(TChart tChart, string title, HorizontalAxis horizontalAxis)
        {
            _tChart = tChart;

            Line.Brush.Color = Color.FromArgb(68, 102, 163);
            Line.Color = Color.FromArgb(68, 102, 163);


            Line.LinePen.Color = Color.FromArgb(41, 61, 98);
            Line.LinePen.EndCap = System.Drawing.Drawing2D.LineCap.Round;

            Line.Pointer.Brush.Color = System.Drawing.Color.Red;
            Line.Pointer.Style = PointerStyles.Rectangle;

            Line.Title = title;
            Line.ValueFormat = @"0";
            Line.HorizAxis = horizontalAxis;


            _tChart.Series.Add(Line);
        }

        public void Update(int? fromIndex, IList<IGeometryPlotItem> items)
        {
            // Each item maps to one point, X as horizontal distance and Y as Tvd, in the items'
            // order.
            List<ChartDrawLineData> lineData = items.Select(item => new ChartDrawLineData(item.HorizontalDistance, item.Tvd)).ToList();
            // With a start index only existing points are overwritten, so a changed item count
            // needs a full rebuild with a null index.
            if(fromIndex.HasValue)
            {
                ChartHelper.UpdateLine(Line, fromIndex.Value, lineData);
            }
            else
            {
                Line.UpdateLine(lineData);
            }
        }

        public void UpdatePoint(int index, double x, double y)
        {
            Line.UpdateLinePoint(index, x, y);
        }

        public void Update(List<ChartDrawLineData> lineData)
        {
            Line.UpdateLine(lineData);
        }

        #endregion // Public member functions

        #region Properties

        /// <summary>
        /// Gets the line data line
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
