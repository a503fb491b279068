using System.Collections.Generic;
using System.Drawing.Drawing2D;
using O4W.DataViewLayer;
using O4W.DmlToOlga;
using O4W.ViewModel;
using Steema.TeeChart.Styles;
using SPTToolBox;
using UnitConversion;

namespace O4W.Plot
{
    /// <summary>
    /// Chart of the survey over the level bands with the equipment and, after a discretization
    /// preview, the pipe and section boundaries and where each piece of equipment was placed.
    /// </summary>
    public class EquipmentPlotChart : Steema.TeeChart.TChart
    {
        #region data members

        private readonly OriginalSurveyPlot _originalSurveyPlot = new OriginalSurveyPlot();

        private readonly LevelBandsPlot _levelBandsPlot = new LevelBandsPlot();

        private readonly SectionAndBoundariesPlot _sectionAndBoundariesPlot = new SectionAndBoundariesPlot();

        private readonly EquipmentsPlot _equipmentsPlot = new EquipmentsPlot();

        private HorizontalAxis _horizontalAxis = HorizontalAxis.Top;

        #endregion // data members

        #region public member functions

        /// <summary>
        /// Must run once before any Update call. The survey goes on the given horizontal axis; the
        /// series order puts the boundaries and the equipment over the survey.
        /// </summary>
        public void Initialize(HorizontalAxis horizontalAxis)
        {
            _horizontalAxis = horizontalAxis;

            new Steema.TeeChart.Themes.TeeChartTheme(Chart).Apply();

            Aspect.SmoothingMode = SmoothingMode.HighQuality;

            _originalSurveyPlot.Initialize(this, @"Survey", horizontalAxis);
            _levelBandsPlot.Initialize(this);
            _sectionAndBoundariesPlot.Initialize(this);
            _equipmentsPlot.Initialize(this);

            BackColor = BackColor; // used for update color of section nodes
            TChartSupport.HandleCrashUnhide(this);
            TChartSupport.SetCommonProperties(this);
        }

        public void UseDashLineForOriginalSurvey(bool useDashLine)
        {
            _originalSurveyPlot.Line.LinePen.Style = useDashLine ? DashStyle.Dash : DashStyle.Solid;
        }

        /// <summary>
        /// Axis captions follow the units the user selected, so call this again after a unit
        /// change.
        /// </summary>
        public void UpdateAxisLabel(DiscretizationDataView dataView)
        {
            var lengthUnit = dataView.UnitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken);
            Axes.Left.Title.Caption = $"TVD [{lengthUnit}]";

            var horizontalDistanceUnit = dataView.UnitHandler.GetSelectedUnit(O4WConversionToken.HorizontalDistanceUnitToken);
            var horizontalAxis = _horizontalAxis == HorizontalAxis.Bottom ? Axes.Bottom : Axes.Top;
            horizontalAxis.Title.Caption = $"Horizontal Distance [{horizontalDistanceUnit}]";
        }

        /// <summary>
        /// A null fromIndex rebuilds the whole line; a value rewrites points in place from that
        /// index on.
        /// </summary>
        public void UpdateOriginalSurveyLine(int? fromIndex, IList<IGeometryPlotItem> items)
        {
            _originalSurveyPlot.Update(fromIndex, items);
        }

        /// <summary>
        /// Call after the series are loaded: the bands reach to the data's depth range.
        /// </summary>
        public void UpdateLevelBands(DiscretizationDataView dataView)
        {
            _levelBandsPlot.Update(dataView.WellHeadType, dataView.SurfaceLevel, dataView.MeanSeaLevel, dataView.SeaBedLevel);
        }

        public void UpdatePipeAndSectionBoundariesInSureveyPlot(WellGeometry wellGeometry, IUnitHandler unitHandler)
        {
            _sectionAndBoundariesPlot.Update(wellGeometry, unitHandler);
        }

        public void DrawDiscretizedEquipments(List<PlotData2D> discretizedEquipmentData)
        {
            _equipmentsPlot.DrawDiscretizedEquipments(discretizedEquipmentData);
        }

        public void ClearDiscretization()
        {
            _sectionAndBoundariesPlot.Clear();
            _equipmentsPlot.ClearDiscretizedEquipment();
        }

        #endregion // public member functions

        #region Properties

        /// <summary>
        /// Half the vertical gap between the two markers around an equipment's depth: one percent
        /// of the depth range shown.
        /// </summary>
        public double EquipmentSymbolDelta
        {
            get { return (Axes.Left.MaxYValue - Axes.Left.MinYValue) * 0.01; }
        }

        #endregion // Properties
    }
}
