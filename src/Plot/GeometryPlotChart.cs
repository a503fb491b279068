/*
 * A TeeChart control that shows the well geometry: the full survey trajectory, the simplified
 * trajectory, and colored level bands for air, water and soil. Initialize must run once before any
 * update; it applies the default theme, hands the chart to each plot so it can add its series or
 * tools, and then applies shared settings. The public update methods only forward to the matching
 * plot.
 */
using System.Collections.Generic;
using Dml;
using O4W.DataViewLayer;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using SPTToolBox;
using UnitConversion;

namespace O4W.Plot
{
    public class GeometryPlotChart : Steema.TeeChart.TChart
    {
        #region data members

        private readonly LevelBandsPlot _levelBandsPlot = new LevelBandsPlot();

        private readonly OriginalSurveyPlot _originalSurveyPlot = new OriginalSurveyPlot();

        private readonly SimplifiedSurveyPlot _simplifiedSurveyPlot = new SimplifiedSurveyPlot();

        #endregion // data members

        #region public member functions

        public void Initialize()
        {
            new Steema.TeeChart.Themes.TeeChartTheme(Chart).Apply();

            Aspect.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // The original survey is added before the simplified one, so it comes first in the
            // series collection and the legend; the bands are tools, not series.
            _originalSurveyPlot.Initialize(this);
            _simplifiedSurveyPlot.Initialize(this);
            _levelBandsPlot.Initialize(this);

            BackColor = BackColor; // used for update color of section nodes
            TChartSupport.HandleCrashUnhide(this);
            TChartSupport.SetCommonProperties(this);
        }

        public void UpdateSimplifiedSurveyLine(bool simplified, Case dmlCase, IUnitHandler unitHandler)
        {
            _simplifiedSurveyPlot.Update(simplified, dmlCase, unitHandler);
        }

        /// <summary>
        /// A null fromIndex rebuilds the whole line; a value edits existing points in place from
        /// that index on.
        /// </summary>
        public void UpdateOriginalSurveyLine(int? fromIndex, IList<IGeometryPlotItem> items)
        {
            _originalSurveyPlot.Update(fromIndex, items);
        }

        public void UpdateOriginalSurveyPoint(int index, double x, double y)
        {
            _originalSurveyPlot.UpdatePoint(index, x, y);
        }

        public void UpdateLevelBands(WellHeadTypeDef wellHeadType, double surfaceLevel, double meanSeaLevel, double seaBedLevel)
        {
            _levelBandsPlot.Update(wellHeadType, surfaceLevel, meanSeaLevel, seaBedLevel);
        }

        #endregion // public member functions

        #region Properties

        /// <summary>
        /// Gets the number of points in the original trajectory being displayed
        /// </summary>
        public int NumOfOriginalSurveyPoints => _originalSurveyPlot.NumOfPoints;
        #endregion // Properties
    }
}
