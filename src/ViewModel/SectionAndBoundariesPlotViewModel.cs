using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using O4W.DmlToOlga;
using UnitConversion;

namespace O4W.ViewModel
{
    /// <summary>
    /// Turns the pipes of a previewed well geometry into chart points in client units: the
    /// polyline through the pipe boundaries and the section boundaries inside the pipes. Y is
    /// plotted as depth (positive downwards), while the geometry's Y falls with depth.
    /// </summary>
    public class SectionAndBoundariesPlotViewModel
    {
        public WellGeometry WellGeometryData { private get; set; }

        public IUnitHandler UnitHandler { private get; set; }

        /// <summary>
        /// The top of every pipe and the bottom of the last one.
        /// </summary>
        public List<PlotData2D> GenerateDiscretizationProfilePlot()
        {
            var points = new List<PlotData2D>();
            if (WellGeometryData == null || WellGeometryData.PipeIntervals.Count == 0)
            {
                return points;
            }

            foreach (var pipe in WellGeometryData.PipeIntervals)
            {
                points.Add(CreatePoint(pipe.XTop, pipe.YTop, Color.DimGray));
            }
            var last = WellGeometryData.PipeIntervals.Last();
            points.Add(CreatePoint(last.XBottom, last.YBottom, Color.DimGray));
            return points;
        }

        /// <summary>
        /// The boundaries between the sections of each pipe, placed along the pipe in proportion
        /// to the section lengths; the pipe ends are left out (they are pipe boundaries).
        /// </summary>
        public List<PlotData2D> GenerateSectionBoundaryPlot()
        {
            var points = new List<PlotData2D>();
            if (WellGeometryData == null)
            {
                return points;
            }

            foreach (var pipe in WellGeometryData.PipeIntervals)
            {
                var sections = pipe.PipeDef == null ? new List<double>() : pipe.PipeDef.SectionLengths;
                var total = sections.Sum();
                var length = 0.0;
                for (var i = 0; i < sections.Count - 1; i++)
                {
                    length += sections[i];
                    var fraction = length / total;
                    points.Add(CreatePoint(pipe.XTop + fraction * pipe.DeltaX, pipe.YTop + fraction * pipe.DeltaY, Color.Green));
                }
            }
            return points;
        }

        private PlotData2D CreatePoint(double x, double y, Color color)
        {
            return new PlotData2D
            {
                X = UnitHandler.ConvertToClient(O4WConversionToken.HorizontalDistanceUnitToken, x),
                Y = UnitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, -y),
                LineColor = color
            };
        }
    }
}
