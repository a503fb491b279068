/*
 * Builds a default host, puts the wellhead on a seabed at level 120 and gives the case two water
 * velocity sections, then switches the host to the oil-field unit set, which makes the heat
 * transfer page redraw its chart. The chart is read through the page's private field, and every
 * series is cast to a TeeChart Line.
 */
using System.Linq;
using Dml;
using O4W.Plot;
using OLGACustomProperty;
using Xunit;

namespace O4W.Tests
{
    public class HeatTransferTests
    {
        [Fact]
        public void ChartGetsTheCaseAmbientSectionsInClientUnits()
        {
            using (var host = new TestHost())
            {
                var dmlCase = host.Manager.Case;
                dmlCase.Well.WellTopology.WellHeadType = WellHeadTypeDef.OnSeabed;
                dmlCase.Well.WellTopology.SeaBedLevel = 120;
                dmlCase.TemperatureProperties.AmbientConditions.WaterVelocitySection.Add(new VelocitySection { Depth = 30, Velocity = 1 });
                dmlCase.TemperatureProperties.AmbientConditions.WaterVelocitySection.Add(new VelocitySection { Depth = 100, Velocity = 0.5 });

                // The page draws its chart again on the switch of units.
                host.Callback.ChangeDefaultUnitSet(DefaultUnitSet_e.OilField);

                var chart = (HeatTransferPlotChart)TestModel.Field(TestModel.Page<HeatTransferUserControl>(host.Manager), "_chart");
                var series = Enumerable.Range(0, chart.Series.Count).Select(i => (Steema.TeeChart.Styles.Line)chart.Series[i]).ToList();
                var temperature = series.First(s => s.Title == "Ambient Temperature");
                // 50 and 176 are 10 °C and 80 °C in Fahrenheit (9/5 × 10 + 32 = 50, 9/5 × 80 + 32
                // = 176). The depth of 1700 m and the velocities are divided by 0.3048 to give
                // feet.
                Assert.Equal(50, temperature.XValues[0], 6);
                Assert.Equal(176, temperature.XValues[1], 6);
                Assert.Equal(1700 / 0.3048, temperature.YValues[1], 6);
                var water = series.First(s => s.Title == "Water Velocity");
                Assert.Equal(1 / 0.3048, water.XValues[0], 6);
                Assert.Equal(100 / 0.3048, water.YValues[1], 6);
                Assert.True(chart.IsWaterVisible);
                Assert.False(chart.IsAirVisible);
            }
        }
    }
}
