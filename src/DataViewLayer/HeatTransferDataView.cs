/*
 * Takes a one-time snapshot of a case for the heat transfer chart. The constructor reads the
 * ambient temperature sections, the air and water velocity sections, the exposure flags, the well
 * head type, the three levels and the survey, and converts lengths to client units as it goes.
 * Nothing is hooked to the case or to the unit handler, so later edits or unit changes are not
 * reflected; a new view must be built to see them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Dml;
using SPTToolBox.DataViewLayer;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// The case's ambient conditions for the heat transfer chart: ambient temperature, air and
    /// water velocities, the survey and the level bands, in client units.
    /// </summary>
    public class HeatTransferDataView : DataViewBase
    {
        public HeatTransferDataView(Case dmlCase, IUnitHandler unitHandler)
        {
            UnitHandler = unitHandler;
            var ambient = dmlCase.TemperatureProperties.AmbientConditions;
            // Each section list is copied with ToList, so adding or removing sections in the case
            // afterwards does not change these collections.
            AmbientTemperatureItems = new Collection<AmbientTemperatureDataViewItem>(
                ambient.TemperatureSection.Select(s => new AmbientTemperatureDataViewItem(s, unitHandler)).ToList());
            AirVelocityItems = ambient.AirVelocitySection.Select(s => new VelocityDataViewItem(s, unitHandler)).ToList();
            WaterVelocityItems = ambient.WaterVelocitySection.Select(s => new VelocityDataViewItem(s, unitHandler)).ToList();
            IsAirVisible = dmlCase.Well.IsExposedToAir;
            IsWaterVisible = dmlCase.Well.IsExposedToWater;
            WellHeadType = dmlCase.Well.WellTopology.WellHeadType;
            // The levels are depths, so all three use the length token and not the horizontal
            // distance token used for the survey's x values.
            SurfaceLevel = unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, dmlCase.SurfaceLevel);
            MeanSeaLevel = unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, dmlCase.MeanSeaLevel);
            SeaBedLevel = unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, dmlCase.SeaBedLevel);
            // Each survey section goes through GeometryPlotItem for the unit conversion and then
            // becomes a chart point (horizontal distance, TVD), keeping the survey order.
            SurveyPlotData = dmlCase.Well.Survey.SurveySection.Select(s => new GeometryPlotItem(s, unitHandler))
                .Select(item => new ChartDrawLineData(item.HorizontalDistance, item.Tvd)).ToList();
        }

        public Collection<AmbientTemperatureDataViewItem> AmbientTemperatureItems { get; private set; }

        public IList<VelocityDataViewItem> AirVelocityItems { get; private set; }

        public IList<VelocityDataViewItem> WaterVelocityItems { get; private set; }

        public bool IsAirVisible { get; private set; }

        public bool IsWaterVisible { get; private set; }

        public WellHeadTypeDef WellHeadType { get; private set; }

        public double SurfaceLevel { get; private set; }

        public double MeanSeaLevel { get; private set; }

        public double SeaBedLevel { get; private set; }

        public List<ChartDrawLineData> SurveyPlotData { get; private set; }
    }
}
