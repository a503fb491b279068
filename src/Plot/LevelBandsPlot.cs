/*
 * Shades depth ranges on a chart's left axis as three semi-transparent bands for air, water and
 * soil. Initialize attaches the bands to the left axis and adds them to the chart as tools. Update
 * then places them from the wellhead type and the surface, mean sea and seabed levels, stretching
 * the outermost bands to the lowest and highest Y values the left axis reports at that moment.
 * Update needs Initialize to have run, since it reads the stored chart.
 */
using System.Drawing;
using Dml;
using Steema.TeeChart;
using Steema.TeeChart.Tools;

using Color = System.Drawing.Color;

namespace O4W.Plot
{
    public class LevelBandsPlot
    {
        #region Private data members

        private readonly ColorBand _bandAir = new ColorBand();
        private readonly ColorBand _bandWater = new ColorBand();
        private readonly ColorBand _bandSoil = new ColorBand();
        private TChart _tChart;

        #endregion // Private data members

        #region Public work functions

        public void Initialize(TChart tChart)
        {
            _tChart = tChart;

            // Adds a one-pixel margin at each end of the left axis.
            _tChart.Axes.Left.MaximumOffset = 1;
            _tChart.Axes.Left.MinimumOffset = 1;

            _bandAir.Axis = _tChart.Axes.Left;
            _bandAir.Active = true;
            _bandAir.Color = Color.LightGray;
            _bandAir.Pen.Color = _bandAir.Color;
            // Transparency 50 lets series drawn over the band stay visible.
            _bandAir.Transparency = 50;

            _bandWater.Axis = _tChart.Axes.Left;
            _bandWater.Active = true;
            _bandWater.Color = Color.LightBlue;
            _bandWater.Pen.Color = _bandWater.Color;
            _bandWater.Transparency = 50;

            _bandSoil.Axis = _tChart.Axes.Left;
            _bandSoil.Active = true;
            _bandSoil.Color = Color.FromArgb(180, 180, 80);
            _bandSoil.Pen.Color = _bandSoil.Color;
            _bandSoil.Transparency = 50;

            _tChart.Tools.Add(_bandAir);
            _tChart.Tools.Add(_bandWater);
            _tChart.Tools.Add(_bandSoil);

        }

        public void Update(WellHeadTypeDef wellHeadType, double surfaceLevel, double meanSeaLevel, double seaBedLevel)
        {
            // These limits come from the data currently on the axis, so calling Update before the
            // series are refilled places the outer band edges at the old data range.
            double minYValue = _tChart.Axes.Left.MinYValue;
            double maxYValue = _tChart.Axes.Left.MaxYValue;

            // The air band is shown only above sea or surface level, and any other wellhead type
            // leaves the bands as they were.
            switch (wellHeadType)
            {
                // Example with mean sea level 0, seabed 120 and an axis range of -10 to 900: air
                // -10 to 0, water 0 to 120, soil 120 to 900.
                case WellHeadTypeDef.Subsea:
                    _bandAir.Active = true;
                    _bandAir.Start = minYValue;
                    _bandAir.End = meanSeaLevel;
                    _bandWater.Active = true;
                    _bandWater.Start = meanSeaLevel;
                    _bandWater.End = seaBedLevel;
                    _bandSoil.Active = true;
                    _bandSoil.Start = seaBedLevel;
                    _bandSoil.End = maxYValue;
                    break;

                case WellHeadTypeDef.Surface:
                    _bandAir.Active = true;
                    _bandAir.Start = minYValue;
                    _bandAir.End = surfaceLevel;
                    _bandWater.Active = false;
                    _bandSoil.Active = true;
                    _bandSoil.Start = surfaceLevel;
                    _bandSoil.End = maxYValue;
                    break;

                // No air band here: water fills from the axis minimum down to the seabed level.
                case WellHeadTypeDef.OnSeabed:
                    _bandAir.Active = false;
                    _bandWater.Active = true;
                    _bandWater.Start = minYValue;
                    _bandWater.End = seaBedLevel;
                    _bandSoil.Active = true;
                    _bandSoil.Start = seaBedLevel;
                    _bandSoil.End = maxYValue;
                    break;

                // Only soil is shown, covering the whole axis range.
                case WellHeadTypeDef.AtAbsoluteDepth:
                    _bandAir.Active = false;
                    _bandWater.Active = false;
                    _bandSoil.Active = true;
                    _bandSoil.Start = minYValue;
                    _bandSoil.End = maxYValue;
                    break;
            }
        }

        #endregion // Public work functions
    }
}
