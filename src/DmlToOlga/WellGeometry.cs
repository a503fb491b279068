/*
 * Turns an ordered list of well intervals, each with a top and bottom measured depth and an
 * inclination, into pipe intervals placed in a 2-D plane. It can then merge intervals that are too
 * short and map a depth to a pipe and section. The constructor and MergeSmallIntervalsPreservingMd
 * rebuild PipeIntervals from _intervals, chaining coordinates down from the start point.
 * MergeSmallPipeIntervals instead merges PipeIntervals directly and then restacks their depths
 * from the first original top. The lookup methods index PipeIntervals[0], so they need at least
 * one pipe. Short intervals that are kept or discarded are reported as warnings.
 */
using System.Collections.Generic;
using Dml;
using Dml.Extensions;
using SPT.Olga.PipeDiscretization;
using SPT.Olga.PluginUtils;

namespace O4W.DmlToOlga
{
    /// <summary>
    /// The interval vector passed in is stored as given, and MergeSmallIntervalsPreservingMd edits
    /// it in place.
    /// </summary>
    public class WellGeometry
    {
        private readonly vector<WellGeometryInterval> _intervals;
        private readonly O4WDataConversion _o4WDataConversion;
        /// <summary>
        /// The minimum length of one numerical section. Multiplied by the minimum section count, it
        /// gives the length at or below which a short interval is discarded into a neighbour
        /// instead of being kept.
        /// </summary>
        private readonly double _minNumericalSectionLength;
        private readonly double _xStart;
        private readonly double _yStart;
        private readonly IReportMessage _reportMessage;

        public WellGeometry(vector<WellGeometryInterval> intervals, 
            O4WDataConversion o4WDataConversion,
            double minNumericalSectionLength, 
            double xStart, double yStart, IReportMessage reportMessage)
        {
            _intervals = intervals;
            _o4WDataConversion = o4WDataConversion;
            _minNumericalSectionLength = minNumericalSectionLength;
            _xStart = xStart;
            _yStart = yStart;
            _reportMessage = reportMessage;
            // Called here so that PipeIntervals is ready as soon as the object is built.
            CalculateXyPoints();
        }

        /// <summary>
        /// CalculateXyPoints replaces this list, so a later MergeSmallIntervalsPreservingMd
        /// discards any merges made by MergeSmallPipeIntervals.
        /// </summary>
        public List<PipeInterval> PipeIntervals { get; private set; }

        /// <summary>
        /// Walks the intervals from the top down and keeps any interval whose length reaches the
        /// minimum pipe length for its depth range. A short interval is absorbed by a neighbour,
        /// which takes over its top or bottom and the matching fixed flag, so the whole depth span
        /// is kept. The loop stops when one interval is left, and the pipe geometry is rebuilt at
        /// the end.
        /// </summary>
        public void MergeSmallIntervalsPreservingMd()
        {
            // i moves on only when an interval is kept. After a removal the same index is checked
            // again, because the list has shifted or the merged interval may still be short.
            var i = 0;
            while (i < _intervals.size() && _intervals.size() > 1)
            {
                var interval = _intervals[i];
                var length = (interval.Bottom - interval.Top);
                var discretizationParameters = _o4WDataConversion.FindMinimumDiscretizationParametersInInterval(interval.Top, interval.Bottom);
                var minIntervalLength = discretizationParameters.MinPipeLength;
                // Example: a section minimum of 0.5 with at least 4 sections gives 2.0. With a
                // minimum pipe length of 10, a 2.0-long interval is discarded into a neighbour
                // with warning 14, while a 3.0-long one is kept with warning 12.
                var minNumericalLength = _minNumericalSectionLength * discretizationParameters.MinNumbOfSections;
                if (Scientific.IsLess(length, minIntervalLength))
                {
                    // The last interval has no next neighbour, so it goes straight to the handling
                    // against the previous interval.
                    var canDoNothing = i == _intervals.size() - 1;
                    // A fixed bottom must not move, so the interval cannot grow downward. It is
                    // handled only against the previous interval, except at index 0, where there
                    // is none.
                    if (interval.BottomFixed)
                    {
                        canDoNothing = true;
                        // At the top, the loop condition of at least two intervals makes i + 1
                        // valid. The next interval takes over this top only if the interval is too
                        // short to discretize; otherwise it is kept and reported. The continue
                        // skips the later branches.
                        if (i == 0)
                        {
                            if (Scientific.IsLessEqual(interval.Bottom - interval.Top, minNumericalLength))
                            { 
                                ReportIntervalDiscardedDueToNumericalIssues(interval.Top, interval.Bottom);
                                var intervalInfo = _intervals[i + 1];
                                intervalInfo.Top = interval.Top;
                                intervalInfo.TopFixed = interval.TopFixed;
                                _intervals.RemoveAt(i);
                            }
                            else
                            {
                                ++i;
                                ReportIntervalLessThanMinimumPipeLength(interval.Top, interval.Bottom, minIntervalLength);
                            }
                            continue;
                        } 
                    }
                    if (canDoNothing == false)
                    {
                        var nextInterval = _intervals[i + 1];
                        var nextIntervalLength = (nextInterval.Bottom - nextInterval.Top);
                        // Same-type neighbours merge so that the longer one survives. With lengths
                        // 3 and 8, the second starts at the first's top. With lengths 3 and 2, the
                        // first extends to the second's bottom.
                        if (interval.IsSameType(nextInterval))
                        {
                            if (Scientific.IsLess(length, nextIntervalLength))
                            {
                                nextInterval.Top = interval.Top;
                                nextInterval.TopFixed = interval.TopFixed;
                                _intervals.RemoveAt(i);
                            }
                            else
                            {
                                interval.Bottom = nextInterval.Bottom;
                                interval.BottomFixed = nextInterval.BottomFixed;
                                _intervals.RemoveAt(i + 1);
                            }
                        }
                        else if (interval.IsGap() && nextInterval.IsGap() == false)
                        {
                            nextInterval.Top = interval.Top;
                            nextInterval.TopFixed = interval.TopFixed;
                            _intervals.RemoveAt(i);
                        }
                        else if (interval.IsGap() == false && nextInterval.IsGap() && Scientific.IsLess(nextIntervalLength, minIntervalLength))
                        {
                            interval.Bottom = nextInterval.Bottom;
                            interval.BottomFixed = nextInterval.BottomFixed;
                            _intervals.RemoveAt(i + 1); 
                        }
                        else if (i > 0)
                        {
                            canDoNothing = true;
                        }
                        else if (Scientific.IsLessEqual(interval.Bottom - interval.Top, minNumericalLength))
                        {
                            ReportIntervalDiscardedDueToNumericalIssues(interval.Top, interval.Bottom);
                            nextInterval.Top = interval.Top;
                            nextInterval.TopFixed = interval.TopFixed;
                            _intervals.RemoveAt(i);
                        }
                        else
                        {  
                            ++i;
                            ReportIntervalLessThanMinimumPipeLength(interval.Top, interval.Bottom, minIntervalLength);
                        }
                    }
                    // This block is reached only for the last interval, a fixed-bottom interval
                    // below the top, or an unresolved case below the top. In every one of these i
                    // is at least 1, so i - 1 is valid.
                    if (canDoNothing)
                    {
                        var prevInterval = _intervals[i-1];
                        // A same-type interval whose top is not fixed is absorbed by the previous
                        // one, which takes its bottom and bottom-fixed flag.
                        if (interval.IsSameType(prevInterval) && interval.TopFixed==false)
                        {
                            prevInterval.Bottom = interval.Bottom;
                            prevInterval.BottomFixed = interval.BottomFixed;
                            _intervals.RemoveAt(i);
                        }
                        else if (Scientific.IsLessEqual(interval.Bottom - interval.Top, minNumericalLength))
                        {
                            ReportIntervalDiscardedDueToNumericalIssues(interval.Top, interval.Bottom);
                            prevInterval.Bottom = interval.Bottom;
                            prevInterval.BottomFixed = interval.BottomFixed;
                            _intervals.RemoveAt(i);
                        }
                        else
                        {
                            ++i;
                            ReportIntervalLessThanMinimumPipeLength(interval.Top, interval.Bottom, minIntervalLength);
                        } 
                    }
                }
                else
                    ++i;
            }
           
            // Rebuilds PipeIntervals and their coordinates from the merged intervals.
            CalculateXyPoints();
        }

        /// <summary>
        /// Applies the same merge rules as MergeSmallIntervalsPreservingMd, but to PipeIntervals,
        /// shifting boundaries through MoveTop and MoveBottom. It leaves _intervals unchanged and
        /// does not call CalculateXyPoints.
        /// </summary>
        public void MergeSmallPipeIntervals()
        {
            var i = 0;
            while (i < PipeIntervals.Count && PipeIntervals.Count > 1)
            {
                var interval = PipeIntervals[i];
                var length = interval.Length;
                var discretizationParameters = _o4WDataConversion.FindMinimumDiscretizationParametersInInterval(interval.Top, interval.Bottom);
                var minIntervalLength = discretizationParameters.MinPipeLength;
                var minNumericalLength = _minNumericalSectionLength * discretizationParameters.MinNumbOfSections;
                if (Scientific.IsLess(length, minIntervalLength))
                {
                    var canDoNothing = i == PipeIntervals.Count - 1;
                    if (interval.BottomFixed)
                    {
                        canDoNothing = true; 
                        if (i == 0)
                        {
                            if (Scientific.IsLessEqual(interval.Length, minNumericalLength))
                            { 
                                ReportIntervalDiscardedDueToNumericalIssues(interval.Top, interval.Bottom);
                                var intervalInfo = PipeIntervals[i + 1];
                                // This interval is too short to discretize and its bottom is
                                // fixed, so the next pipe takes over its top and the interval is
                                // removed.
                                intervalInfo.MoveTop(interval);
                                intervalInfo.TopFixed = interval.TopFixed;
                                PipeIntervals.RemoveAt(i);
                            }
                            else
                            {
                                ++i;
                                ReportIntervalLessThanMinimumPipeLength(interval.Top, interval.Bottom, minIntervalLength);
                            }
                            //we know the bottom is fixed so we skip the case of not having enough space to do anything
                            // and skip the last case since the specific case of the bottom fixed is already handled here.
                            continue;
                        } 
                    }
                    if (canDoNothing == false)
                    {
                        var nextInterval = PipeIntervals[i + 1];
                        var nextIntervalLength = nextInterval.Length;
                        if (interval.IsSameType(nextInterval))
                        {
                            if (Scientific.IsLess(length, nextIntervalLength))
                            {
                                nextInterval.MoveTop(interval);
                                nextInterval.TopFixed = interval.TopFixed;
                                PipeIntervals.RemoveAt(i);
                            }
                            else
                            {
                                interval.MoveBottom(nextInterval);
                                interval.BottomFixed = nextInterval.BottomFixed;
                                PipeIntervals.RemoveAt(i + 1);
                            }
                        }
                        else if (interval.IsGap() && nextInterval.IsGap() == false)
                        {
                            nextInterval.MoveTop(interval);
                            nextInterval.TopFixed = interval.TopFixed;
                            PipeIntervals.RemoveAt(i);
                        }
                        else if (interval.IsGap() == false && nextInterval.IsGap() && Scientific.IsLess(nextIntervalLength, minIntervalLength))
                        {
                            interval.MoveBottom(nextInterval);
                            interval.BottomFixed = nextInterval.BottomFixed;
                            PipeIntervals.RemoveAt(i + 1); 
                        }
                        else if (i > 0)
                        {
                            canDoNothing = true;
                        }
                        else if (Scientific.IsLessEqual(interval.Length, minNumericalLength))
                        {
                            ReportIntervalDiscardedDueToNumericalIssues(interval.Top, interval.Bottom);
                            nextInterval.MoveTop(interval);
                            nextInterval.TopFixed = interval.TopFixed;
                            PipeIntervals.RemoveAt(i);
                        }
                        else
                        {  //which means no small interval condition applies so the interval stays as is and we move on.
                            ++i;
                            ReportIntervalLessThanMinimumPipeLength(interval.Top, interval.Bottom, minIntervalLength);
                        }
                    }
                    if (canDoNothing)
                    {
                        // i is at least 1 here for the same reasons as in the interval merge, so a
                        // previous pipe exists.
                        var prevInterval = PipeIntervals[i-1];
                        if (interval.IsSameType(prevInterval) && interval.TopFixed==false)
                        {
                            prevInterval.MoveBottom(interval);
                            prevInterval.BottomFixed = interval.BottomFixed;
                            PipeIntervals.RemoveAt(i);
                        }
                        else if (Scientific.IsLessEqual(interval.Length, minNumericalLength))
                        {
                            ReportIntervalDiscardedDueToNumericalIssues(interval.Top, interval.Bottom);
                            prevInterval.MoveBottom(interval);
                            prevInterval.BottomFixed = interval.BottomFixed;
                            PipeIntervals.RemoveAt(i);
                        }
                        else
                        {  //which means no small interval condition applies so the interval stays as is and we move on.
                            ++i;
                            ReportIntervalLessThanMinimumPipeLength(interval.Top, interval.Bottom, minIntervalLength);
                        } 
                    }   
                }
                else
                    ++i;
            }
            // Restacks the depths from each pipe's Length after the merges.
            AdjustMdFromXy();
        }

        /// <summary>
        /// Pipes are laid end to end from the first original top. For example, top 100 with lengths
        /// 20 and 30 gives 100–120 and 120–150.
        /// </summary>
        private void AdjustMdFromXy()
        {
            if (PipeIntervals.Count < 1)
                return;
            var top = _intervals[0].Top;
            foreach (var pipeInterval in PipeIntervals)
            {
                pipeInterval.Top = top;
                pipeInterval.Bottom = top + pipeInterval.Length;
                top = pipeInterval.Bottom;
            }
        }

        /// <summary>
        /// Warning 12: the interval is kept even though it is shorter than the minimum pipe length.
        /// All depths are formatted through GetReportableLength.
        /// </summary>
        private void ReportIntervalLessThanMinimumPipeLength(double top, double bottom, double minIntervalLength)
        {
            var errorMessage =
                string.Format(Properties.Resources.Error12, _reportMessage.GetReportableLength(top),
                    _reportMessage.GetReportableLength(bottom), _reportMessage.GetReportableLength(minIntervalLength));
            _reportMessage.ReportWarning(12, errorMessage);
        }

        /// <summary>
        /// Warning 14: the interval was too short to discretize and was merged into a neighbour.
        /// </summary>
        private void ReportIntervalDiscardedDueToNumericalIssues(double top, double bottom)
        {
            var warningMessage =
                string.Format(Properties.Resources.Error14, _reportMessage.GetReportableLength(top),
                    _reportMessage.GetReportableLength(bottom));
            _reportMessage.ReportWarning(14, warningMessage);
        }

        /// <summary>
        /// Starts at (XStart, YStart) and chains each bottom point from the previous one.
        /// Inclination is in degrees from vertical, with dX = L·sin and dY = −L·cos, so y falls
        /// with depth. For example, a length of 100 at 30° gives dX 50 and dY ≈ −86.6.
        /// </summary>
        private void CalculateXyPoints()
        {
            PipeIntervals = new List<PipeInterval>();
            // An empty interval list leaves PipeIntervals empty.
            if (_intervals.Count < 1) return;
            var xn = _xStart;
            var yn = _yStart;
            foreach (var interval in _intervals)
            {
                var length = interval.Bottom - interval.Top;
                var deviationRad = interval.Inclination * System.Math.PI/ 180.0;
                var dX = length * System.Math.Sin(deviationRad);
                var dY = -length * System.Math.Cos(deviationRad);
                var pipeInterval = new PipeInterval(interval)
                {
                    XBottom = dX + xn,
                    YBottom = dY + yn,
                    DeltaX = dX,
                    DeltaY = dY
                };
                xn = pipeInterval.XBottom;
                yn = pipeInterval.YBottom;
                PipeIntervals.Add(pipeInterval);
            }
        }

        public double XStart { get { return _xStart; } }
        public double YStart { get { return _yStart; } }

        /// <summary>
        /// Adds each pipe's length to a running depth until it passes the requested depth. It then
        /// steps through that pipe's sections and places the point at the middle of the section
        /// that contains it; the section number is one-based. For example, a pipe from 0 with
        /// sections 10 and 10, queried at depth 12, gives section 2 placed at 15.
        /// </summary>
        public PipeAndSection GetClosestPipeAndSection(double measuredDepth)
        {
            var pipeAndSection = new PipeAndSection {IsSectionBoundary = false};
            // The running depth adds Bottom − Top per pipe from the first top, so any gaps between
            // pipes are ignored.
            var md = PipeIntervals[0].Top;
            for (var i = 0; i < PipeIntervals.Count; i++)
            {
                var pipeInterval = PipeIntervals[i];
                md += pipeInterval.Bottom - pipeInterval.Top;
                if (Scientific.IsGreater(md, measuredDepth))
                {
                    pipeAndSection.Pipe = i;
                    var currMd = md - (pipeInterval.Bottom - pipeInterval.Top);
                    foreach (var sectionLength in pipeInterval.PipeDef.SectionLengths)
                    {
                        currMd += sectionLength;
                        pipeAndSection.Section += 1;
                        if (Scientific.IsGreater(currMd, measuredDepth))
                        {
                            pipeAndSection.PlacedAtDepth = currMd - sectionLength / 2.0;
                            SetModifiedXandY(pipeInterval, ref pipeAndSection);
                            break;
                        }
                    }
                    return pipeAndSection;
                }
            }
            // Depths at or beyond the total end map to the middle of the last section of the last
            // pipe.
            var lastInterval = PipeIntervals[PipeIntervals.Count - 1];
            pipeAndSection.Section = lastInterval.PipeDef.SectionLengths.Count;
            pipeAndSection.Pipe = PipeIntervals.Count - 1;
            // Section is a one-based count, so Section − 1 indexes the last section length.
            pipeAndSection.PlacedAtDepth = md - lastInterval.PipeDef.SectionLengths[pipeAndSection.Section - 1] / 2.0;
            SetModifiedXandY(lastInterval, ref pipeAndSection);
            return pipeAndSection;
        }

        /// <summary>
        /// Interpolates linearly back from the bottom point. For example, a point placed at 15 in a
        /// pipe spanning 0–20 gives proportion 0.25, so X = XBottom − 0.25·DeltaX.
        /// </summary>
        private static void SetModifiedXandY(PipeInterval pipeInterval, ref PipeAndSection pipeAndSection)
        {
            var proportion = (pipeInterval.Bottom - pipeAndSection.PlacedAtDepth) / (pipeInterval.Bottom - pipeInterval.Top);
            pipeAndSection.X = pipeInterval.XBottom - proportion * pipeInterval.DeltaX;
            pipeAndSection.Y = pipeInterval.YBottom - proportion * pipeInterval.DeltaY;
        }

        /// <summary>
        /// Boundary equipment snaps to a section boundary, and other points snap to a section
        /// centre.
        /// </summary>
        public PipeAndSection GetPipeAndSection(IPointOfInterest poi)
        {
            return poi.IsBoundaryEquipment() ? GetClosestPipeAndSectionBoundary(poi.Depth) : GetClosestPipeAndSection(poi.Depth);
        }

        /// <summary>
        /// Finds the containing section as GetClosestPipeAndSection does, then snaps to the nearer
        /// of its two boundaries; a tie goes to the upper one. Section names the section below that
        /// boundary. With sections 10 and 10 from 0, depth 12 gives Section 2 at 10, and depth 18
        /// gives Section 3 at 20.
        /// </summary>
        public PipeAndSection GetClosestPipeAndSectionBoundary(double measuredDepth)
        {
            var pipeAndSection = new PipeAndSection { IsSectionBoundary = true };
            var md = PipeIntervals[0].Top;
            for (var i = 0; i < PipeIntervals.Count; i++)
            {
                var pipeInterval = PipeIntervals[i];
                md += pipeInterval.Bottom - pipeInterval.Top;
                if (Scientific.IsGreater(md, measuredDepth))
                {
                    pipeAndSection.Pipe = i;
                    var currMd = md - (pipeInterval.Bottom - pipeInterval.Top);
                    foreach (var sectionLength in pipeInterval.PipeDef.SectionLengths)
                    {
                        currMd += sectionLength;
                        pipeAndSection.Section += 1;
                        if (Scientific.IsGreater(currMd, measuredDepth))
                        {
                            pipeAndSection.PlacedAtDepth = currMd - sectionLength;
                            if (System.Math.Abs(measuredDepth - currMd) < System.Math.Abs(measuredDepth - pipeAndSection.PlacedAtDepth))
                            {
                                pipeAndSection.Section += 1;
                                pipeAndSection.PlacedAtDepth = currMd;
                            }
                            SetModifiedXandY(pipeInterval, ref pipeAndSection);
                            break;
                        }
                    }
                    return pipeAndSection;
                }
            }
            // Beyond the end, the point snaps to the bottom of the last pipe, with Section one
            // past its last section.
            var lastInterval = PipeIntervals[PipeIntervals.Count - 1];
            pipeAndSection.Section = lastInterval.PipeDef.SectionLengths.Count + 1;
            pipeAndSection.Pipe = PipeIntervals.Count - 1;
            pipeAndSection.PlacedAtDepth = lastInterval.Bottom;
            
            SetModifiedXandY(lastInterval, ref pipeAndSection);
            return pipeAndSection;
        }

        /// <summary>
        /// Returns only the snapped depth, using the boundary rule for boundary equipment and the
        /// section-centre rule otherwise.
        /// </summary>
        public double GetAdjustedDepth(double depth, bool isBoundaryEquipment)
        {
            var pipeAndSection = isBoundaryEquipment ? GetClosestPipeAndSectionBoundary(depth) : GetClosestPipeAndSection(depth);
            return pipeAndSection.PlacedAtDepth; 
        }
    }
}
