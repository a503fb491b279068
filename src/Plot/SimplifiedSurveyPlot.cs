/*
 * Plots a simplified well trajectory from the well geometry nodes of a case, as a separate line
 * that can be switched on or off. Initialize binds the line to a node collection and adds it to
 * the chart. Update sets whether the line is active and refreshes the chart; when a case is given,
 * it also empties the collection and refills it with one converted point per geometry node.
 */
using System.Collections.Concurrent;
using Dml;
using O4W.DataViewLayer;
using System.Drawing;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using UnitConversion;

namespace O4W.Plot
{
    public class SimplifiedSurveyPlot
    {
        #region Constructors

        public SimplifiedSurveyPlot()
        {
            Line = ChartHelper.CreateLine();
        }

        #endregion // Constructors

        #region Public work functions

        public void Initialize(TChart tChart)
        {
            _tChart = tChart;

            Line.Brush.Color = Color.FromArgb(222, 222, 222);
            Line.Color = Color.FromArgb(222, 222, 222);
            Line.LinePen.Color = Color.Black;
            Line.LinePen.Width = 3;
            Line.Pointer.Brush.Color = Color.Black;
            Line.Title = @"Simplified";
            Line.ValueFormat = @"0";
            Line.DataSource = _nodes;

            _tChart.Series.Add(Line);
        }

        public void Update(bool simplified, Case dmlCase, IUnitHandler unitHandler)
        {
            // Activation and refresh happen even for a null case, and then the earlier nodes stay
            // in place.
            Line.Active = simplified;
            _tChart.Refresh();

            if(dmlCase == null)
            {
                return;
            }

            ChartDrawLineData removedNode;
            // Empties the bound collection before refilling it, so nodes from an earlier case do
            // not remain.
            while (_nodes.TryTake(out removedNode))
            {
            }

            foreach (GeometryNode item in dmlCase.WellGeometry)
            {
                // The deviation is a horizontal distance and EndTvd a length, each converted with
                // its own unit token.
                double x = unitHandler.ConvertToClient(O4WConversionToken.HorizontalDistanceUnitToken, item.Deviation);
                double depth = unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, item.EndTvd);
                _nodes.Add(new ChartDrawLineData(x, depth));
            }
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
        readonly BlockingCollection<ChartDrawLineData> _nodes = new BlockingCollection<ChartDrawLineData>();

        #endregion
    }
}
