/*
 * Extends a well geometry interval with a planar bottom position and the offset to its top, from
 * which the top point is derived. MoveBottom and MoveTop stretch the interval to meet a neighbour
 * while keeping the opposite end fixed. GetSectionCenterYpoints splits the vertical offset across
 * PipeDef's section lengths.
 */
using System;
using System.Collections.Generic;
using Dml;
using SPT.Olga.PipeDiscretization;

namespace O4W.DmlToOlga
{
    public class PipeInterval : WellGeometryInterval
    {
        public PipeInterval(WellGeometryInterval wellGeometryInterval) : base(wellGeometryInterval)
        {
        }

        public double XBottom { get; set; }
        public double YBottom { get; set; }
        public double DeltaX { get; set; }
        public double DeltaY { get; set; }
        public double XTop => XBottom - DeltaX;
        public double YTop => YBottom - DeltaY;

        /// <summary>
        /// DeltaX/DeltaY are computed while XTop still reflects the old bottom, so the top stays
        /// put. E.g. XBottom 10 and DeltaX 4 (top 6) with next XBottom 15 give DeltaX 9 and XBottom
        /// 15, top still 6.
        /// </summary>
        public void MoveBottom(PipeInterval nextInterval)
        {
            DeltaX = nextInterval.XBottom - XTop;
            DeltaY = nextInterval.YBottom - YTop;
            XBottom = nextInterval.XBottom;
            YBottom = nextInterval.YBottom;
        }

        /// <summary>
        /// Bottom stays fixed and the top moves to the previous interval's top.
        /// </summary>
        public void MoveTop(PipeInterval previousInterval)
        {
            DeltaX = XBottom - previousInterval.XTop;
            DeltaY = YBottom - previousInterval.YTop;
        }

        public double Length => Math.Sqrt(DeltaX * DeltaX + DeltaY * DeltaY);
        public PipeDef PipeDef { get; set; }

        /// <summary>
        /// Needs PipeDef set. E.g. YTop 0, DeltaY 10, PipeDef.Length 10 and sections [4, 6] give
        /// centres [2, 7].
        /// </summary>
        public List<double> GetSectionCenterYpoints()
        {
            var points = new List<double>();
            var standardHolePipeLength = PipeDef.Length;
            var yTop = YTop;
            foreach (var pipeLength in PipeDef.SectionLengths)
            {
                var yBottom = yTop + DeltaY * pipeLength / standardHolePipeLength;
                var yCenter = (yTop + yBottom) / 2.0;
                points.Add(yCenter);
                yTop = yBottom;
            }
            return points;
        }
    }
}
