/*
 * Draws the current case's well path on a GeometryPlotChart, with the vertical axis labelled as
 * TVD. The public constructor builds the chart and the private one hands that same instance to the
 * base class and keeps it in _chart. The UpdateChart override then labels both axes with the
 * selected units, passes in the survey stations, the simplified line and the level bands, and
 * finally invalidates the chart so it repaints.
 */
using System.Collections.Generic;
using System.Linq;
using O4W.DataViewLayer;
using O4W.Plot;

namespace O4W
{
    /// <summary>
    /// Shows the well path of the current case against true vertical depth: the complete survey
    /// and, when the case limits the survey points, the simplified one, over the level bands.
    /// </summary>
    internal class SurveyUserControl : ChartPageUserControl
    {
        private readonly GeometryPlotChart _chart;

        /// <summary>
        /// Chaining lets one new chart be passed to the base constructor and also kept in _chart; a
        /// field initializer could not share that instance with the base call.
        /// </summary>
        public SurveyUserControl(Manager manager) : this(manager, new GeometryPlotChart())
        {
        }

        private SurveyUserControl(Manager manager, GeometryPlotChart chart) : base(manager, chart)
        {
            _chart = chart;
            _chart.Axes.Left.Inverted = true;
            _chart.Initialize();
        }

        protected override void UpdateChart()
        {
            var dmlCase = Manager.Case;
            var units = Manager.UnitHandler;
            _chart.Axes.Left.Title.Caption = "Tvd [" + units.GetSelectedUnit(O4WConversionToken.LengthUnitToken) + "]";
            _chart.Axes.Bottom.Title.Caption = "Horizontal distance [" + units.GetSelectedUnit(O4WConversionToken.HorizontalDistanceUnitToken) + "]";
            IList<IGeometryPlotItem> items = dmlCase.Well.Survey.SurveySection
                .Select(section => (IGeometryPlotItem)new GeometryPlotItem(section, units)).ToList();
            _chart.UpdateOriginalSurveyLine(null, items);
            _chart.UpdateSimplifiedSurveyLine(true, dmlCase, units);
            // The levels are converted with the same length token as the TVD axis, so the bands
            // line up with the plotted depths.
            _chart.UpdateLevelBands(dmlCase.Well.WellTopology.WellHeadType,
                units.ConvertToClient(O4WConversionToken.LengthUnitToken, dmlCase.SurfaceLevel),
                units.ConvertToClient(O4WConversionToken.LengthUnitToken, dmlCase.MeanSeaLevel),
                units.ConvertToClient(O4WConversionToken.LengthUnitToken, dmlCase.SeaBedLevel));
            // Requested once, after every series has been updated.
            _chart.Invalidate();
        }
    }
}
