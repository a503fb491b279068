/*
 * Draws ambient temperature against depth as one line series on a chart supplied by the owner. The
 * constructor builds the line with ChartHelper.CreateLine, Initialize must then style it and add
 * it to the chart, and after that Update refills it or UpdatePoint edits one point.
 */
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using O4W.DataViewLayer;

namespace O4W.Plot
{
    public class AmbientTemperaturePlot
    {
        #region Constructors

        public AmbientTemperaturePlot()
        {
            Line = ChartHelper.CreateLine();
        }

        #endregion // Constructors

        #region Public work functions

        public void Initialize(TChart tChart)
        {
            _tChart = tChart;

            Line.Color = Color.Black;
            Line.Pointer.Brush.Color = Color.Red;
            Line.Pointer.Style = PointerStyles.Circle;
            Line.Brush.Color = Color.Black;

            Line.Title = @"Ambient Temperature";
            Line.ValueFormat = @"0.#";
            // Overrides the top axis that CreateLine sets, placing temperature on the bottom axis.
            Line.HorizAxis = HorizontalAxis.Bottom;

            _tChart.Series.Add(Line);
        }

        public void Update(Collection<AmbientTemperatureDataViewItem> items)
        {
            // Null or empty input clears the line rather than leaving old points, since UpdateLine
            // clears before adding.
            if (null == items || items.Count == 0)
            {
                ChartHelper.UpdateLine(Line, new ChartDrawLineData[0]);
                return;
            }

            // Empty items are skipped, so line index n matches item index n only when no earlier
            // item is empty; UpdatePoint uses the index as given.
            ChartDrawLineData[] lineData = (from item in items 
                                            where !item.IsEmpty 
                                            select new ChartDrawLineData(item.Temperature, 
                                            item.AmbientTemperatureSection.Depth)).ToArray();

            ChartHelper.UpdateLine(Line, lineData);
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

        #endregion // Properties

        #region Private data members

        private TChart _tChart;

        #endregion
    }
}
