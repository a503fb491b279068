/*
 * A chart page that, on each UpdateChart call, builds a new HeatTransferDataView from the
 * manager's current case and unit handler. It then pushes the axis labels, survey, ambient
 * temperature, air and water velocity lines and level bands into one HeatTransferPlotChart, and
 * redraws it.
 */
using O4W.DataViewLayer;
using O4W.Plot;

namespace O4W
{
    /// <summary>
    /// Shows the current case's ambient temperature and air and water velocities against depth,
    /// with the survey and the level bands.
    /// </summary>
    internal class HeatTransferUserControl : ChartPageUserControl
    {
        private readonly HeatTransferPlotChart _chart;

        public HeatTransferUserControl(Manager manager) : this(manager, new HeatTransferPlotChart())
        {
        }

        /// <summary>
        /// The private constructor lets one chart instance reach both the base class and the _chart
        /// field. The left axis is inverted, so depth grows downward.
        /// </summary>
        private HeatTransferUserControl(Manager manager, HeatTransferPlotChart chart) : base(manager, chart)
        {
            _chart = chart;
            _chart.Axes.Left.Inverted = true;
            _chart.Initialize();
        }

        protected override void UpdateChart()
        {
            var dataView = new HeatTransferDataView(Manager.Case, Manager.UnitHandler);
            _chart.UpdateAxisLabel(dataView);
            _chart.UpdateOriginalSurveyLine(dataView.SurveyPlotData);
            _chart.UpdateAmbientTemperatureLine(dataView.AmbientTemperatureItems);
            _chart.UpdateAirVelocityLine(dataView);
            _chart.UpdateWaterVelocityLine(dataView);
            _chart.UpdateLevelBands(dataView);
            _chart.Invalidate();
        }
    }
}
