/*
 * A TeeChart control for the heat transfer view: ambient temperature, air and water velocity and
 * the survey trajectory plotted against true vertical depth, over the same level bands as the
 * geometry chart. Initialize must run once first; it adds the series and bands, then sets
 * horizontal axes so temperature uses the bottom axis, velocities the top, and the survey a hidden
 * axis of its own. Update methods take data from a HeatTransferDataView, convert depths to the
 * user's length unit where they build the points themselves, and pass the points to the plot
 * objects.
 */
using System;
using System.Collections.Generic;
using O4W.DataViewLayer;
using Steema.TeeChart.Styles;
using SPTToolBox;

namespace O4W.Plot
{
    public class HeatTransferPlotChart : Steema.TeeChart.TChart
    {
        #region data members

        private readonly OriginalSurveyPlot _originalSurveyPlot = new OriginalSurveyPlot();

        private readonly AmbientTemperaturePlot _ambientTemperaturePlot = new AmbientTemperaturePlot();

        private readonly VelocityPlot _airVelocityPlot = new VelocityPlot();

        private readonly VelocityPlot _waterVelocityPlot = new VelocityPlot();

        private readonly LevelBandsPlot _levelBandsPlot = new LevelBandsPlot();

        #endregion // data members

        #region public member functions

        public void Initialize()
        {
            new Steema.TeeChart.Themes.TeeChartTheme(Chart).Apply();

            Aspect.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            _ambientTemperaturePlot.Initialize(this);
            _airVelocityPlot.Initialize(this, System.Drawing.Color.LimeGreen, @"Air Velocity");
            _waterVelocityPlot.Initialize(this, System.Drawing.Color.SkyBlue, @"Water Velocity");
            _originalSurveyPlot.Initialize(this, @"Survey", HorizontalAxis.Top);
            _levelBandsPlot.Initialize(this);

            // Temperature and velocities have different units, so they are kept on separate
            // horizontal axes, the bottom and top ones whose captions UpdateAxisLabel sets.
            _ambientTemperaturePlot.Line.HorizAxis = HorizontalAxis.Bottom;
            _airVelocityPlot.Line.HorizAxis = HorizontalAxis.Top;
            _waterVelocityPlot.Line.HorizAxis = HorizontalAxis.Top;

            // The survey's horizontal distance gets its own invisible axis at the middle of the
            // chart, so its scale is not shared with the velocity axis it would otherwise use.
            var customAxis = new Steema.TeeChart.Axis { Horizontal = true, RelativePosition = 50.0, Visible = false };
            Axes.Custom.Add(customAxis);

            _originalSurveyPlot.Line.CustomHorizAxis = customAxis;
            _originalSurveyPlot.Line.HorizAxis = HorizontalAxis.Custom;

            Legend.Visible = true;
            Legend.Alignment = Steema.TeeChart.LegendAlignments.Bottom;

            BackColor = BackColor; // used for update color of section nodes

            TChartSupport.HandleCrashUnhide(this);
            TChartSupport.SetCommonProperties(this);
        }

        public void UpdateAxisLabel(HeatTransferDataView dataView)
        {
            // Captions follow the units currently selected in the data view's unit handler, so
            // they change only when this is called again.
            string lenUnit = dataView.UnitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken);
            Axes.Left.Title.Caption = $"Tvd [{lenUnit}]";

            string temperatureUnit = dataView.UnitHandler.GetSelectedUnit(O4WConversionToken.TemperatureUnitToken);
            Axes.Bottom.Title.Caption = $@"Ambient Temperature [{temperatureUnit}]";

            string velocityUnit = dataView.UnitHandler.GetSelectedUnit(O4WConversionToken.VelocityUnitToken);
            Axes.Top.Title.Caption = $@"Velocity [{velocityUnit}]";
        }

        public void UpdateOriginalSurveyLine(List<ChartDrawLineData> lineData)
        {
            _originalSurveyPlot.Update(lineData);
        }

        public void UpdateAmbientTemperatureLine(System.Collections.ObjectModel.Collection<AmbientTemperatureDataViewItem> items)
        {
            _ambientTemperaturePlot.Update(items);
        }

        public void UpdateAmbientTemperaturePoint(int index, double x, double y)
        {
            _ambientTemperaturePlot.UpdatePoint(index, x, y);
        }

        public void UpdateAirVelocityLine(HeatTransferDataView dataView)
        {
            var lineData = new List<ChartDrawLineData>();
            foreach(VelocityDataViewItem velocityItem in dataView.AirVelocityItems)
            {
                // Velocity is plotted as the item holds it; only depth is converted to the client
                // length unit before plotting.
                double x = velocityItem.Velocity;
                double depth = dataView.UnitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, velocityItem.VelocitySection.Depth);
                lineData.Add(new ChartDrawLineData(x, depth));
            }
            _airVelocityPlot.Update(lineData);
        }

        public void UpdateAirVelocityPoint(HeatTransferDataView dataView, int index, IList<VelocityDataViewItem> items)
        {
            // The index is checked against the given items; UpdatePoint then also ignores it if
            // the line has fewer points.
            if(index >= 0 && index < items.Count)
            {
                double x = items[index].Velocity;
                double depth = dataView.UnitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, items[index].VelocitySection.Depth);
                _airVelocityPlot.UpdatePoint(index, x, depth);
            }
        }

        public void UpdateWaterVelocityLine(HeatTransferDataView dataView)
        {
            var lineData = new List<ChartDrawLineData>();
            foreach(VelocityDataViewItem velocityItem in dataView.WaterVelocityItems)
            {
                double x = velocityItem.Velocity;
                double depth = dataView.UnitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, velocityItem.VelocitySection.Depth);
                lineData.Add(new ChartDrawLineData(x, depth));
            }
            _waterVelocityPlot.Update(lineData);
        }

        public void UpdateWaterVelocityPoint(HeatTransferDataView dataView, int index, IList<VelocityDataViewItem> items)
        {
            if(index >= 0 && index < items.Count)
            {
                double x = items[index].Velocity;
                double depth = dataView.UnitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, items[index].VelocitySection.Depth);
                _waterVelocityPlot.UpdatePoint(index, x, depth);
            }
        }

        public void UpdateLevelBands(HeatTransferDataView dataView)
        {
            // Air and water velocity lines are shown or hidden to match the data view before the
            // bands are placed.
            IsAirVisible = dataView.IsAirVisible;
            IsWaterVisible = dataView.IsWaterVisible;
            _levelBandsPlot.Update(dataView.WellHeadType, dataView.SurfaceLevel, dataView.MeanSeaLevel, dataView.SeaBedLevel);
        }

        #endregion // public member functions

        #region Properties

        public bool IsAirVisible
        {
            get => _airVelocityPlot.Line.Visible;
            // Visibility and the legend entry are set together, so a hidden line also leaves the
            // legend; the getter reads only Visible.
            set { _airVelocityPlot.Line.ShowInLegend = _airVelocityPlot.Line.Visible = value; }
        }

        public bool IsWaterVisible
        {
            get => _waterVelocityPlot.Line.Visible;
            set { _waterVelocityPlot.Line.ShowInLegend = _waterVelocityPlot.Line.Visible = value; }
        }

        #endregion
    }
}
