/*
 * Turns well geometry sections into OLGA heat-transfer command objects and interpolates depth
 * profiles onto their sections. GeometrySectionDefinition holds an ordered run of pipes and
 * answers depth queries: which pipe and section a depth falls in, section boundary and center
 * depths, which pipe sections lie in a TVD window, and where to split the run in two.
 * HeatTransferConverter asks a section for the pipe sections inside the air, water and soil TVD
 * windows of the well. It then uses InterpolationHelper to sample ambient temperature and velocity
 * at those sections' TVDs. It wraps each result in a HeatTransfer, whose BuildCommands later
 * writes the keyword and its keys with values converted to the client's selected units.
 */
using Dml;
using OLGACustomProperty.Command;
using OLGACustomProperty.Section;
using SPT.Olga.PipeDiscretization;
using SPTToolBox;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.Linq;
using UnitConversion;

namespace O4W.DmlToOlga
{
    /// <summary>
    /// An ordered run of pipes. Pipes and IntervalIndex are parallel lists: entry i of
    /// IntervalIndex belongs to pipe i, and FindPipe and Split rely on both lists keeping the same
    /// length and order. When Reversed is true, the depth walks below list pipes from deepest to
    /// shallowest, and each pipe's segments from its bottom (TopDepth + Length) upward.
    /// </summary>
    internal class GeometrySectionDefinition : IComparable
    {
        public GeometrySectionDefinition(bool reversed, string label)
        {
            Init(reversed, label);
        }

        /// <summary>
        /// StartDepthIndex starts at -1 and is only given a real value by Split or by the caller.
        /// Start coordinates default to the origin until a caller or Split sets them.
        /// </summary>
        private void Init(bool reversed, string label)
        {
            Reversed = reversed;
            Label = label;
            // OriginalLabel stays as given here, while Split appends "_a" or "_b" to Label.
            OriginalLabel = label;
            StartDepthIndex = -1;
            Pipes = new List<Pipe>();
            IntervalIndex = new List<int>();
            XStart = 0;
            YStart = 0;
            ZStart = 0;
        }

        public List<Pipe> Pipes { get; private set; }

        /// <summary>
        /// An empty section has MinDepth of positive infinity and MaxDepth of negative infinity, so
        /// HasDepth is false for every depth.
        /// </summary>
        public bool IsEmpty
        {
            get { return Pipes.Count == 0; }
        }

        public bool Reversed { get; private set; }

        public string Label { get; set; }

        public string OriginalLabel { get; private set; }

        public int StartDepthIndex { get; set; }

        public List<int> IntervalIndex { get; private set; }

        public double XStart { get; set; }

        public double YStart { get; set; }

        public double ZStart { get; set; }

        /// <summary>
        /// The end coordinates come from the last pipe and need at least one pipe, because on an
        /// empty list the indexer throws.
        /// </summary>
        public double XEnd { get { return Pipes[Pipes.Count - 1].XEnd; } }

        public double YEnd { get { return Pipes[Pipes.Count - 1].YEnd; } }

        public double ZEnd { get { return Pipes[Pipes.Count - 1].ZEnd; } }

        /// <summary>
        /// Only the first and last pipes are read, because the pipes are ordered by depth in one
        /// direction or the other. Whichever direction applies, the shallowest top is at one of the
        /// two ends.
        /// </summary>
        public double MinDepth
        {
            get
            {
                var tvd = Double.PositiveInfinity;
                var firstPipe = FirstPipe();
                if (firstPipe != null)
                {
                    tvd = Math.Min(tvd, firstPipe.TopDepth);
                }
                var lastPipe = LastPipe();
                if (lastPipe != null)
                {
                    tvd = Math.Min(tvd, lastPipe.TopDepth);
                }
                return tvd;
            }
        }
        /// <summary>
        /// Mirrors MinDepth by taking the larger bottom depth of the two end pipes, or negative
        /// infinity when the section has no pipes.
        /// </summary>
        public double MaxDepth
        {
            get
            {
                var tvd = Double.NegativeInfinity;
                var firstPipe = FirstPipe();
                if (firstPipe != null)
                {
                    tvd = Math.Max(tvd, firstPipe.BottomDepth);
                }
                var lastPipe = LastPipe();
                if (lastPipe != null)
                {
                    tvd = Math.Max(tvd, lastPipe.BottomDepth);
                }
                return tvd;
            }
        }

        public double CrossSectionXoffset { get; set; }

        public int TubingIndex { get; set; }

        /// <summary>
        /// The range is inclusive at both ends. HasDepthExcludingMax differs only in leaving out
        /// MaxDepth itself.
        /// </summary>
        public bool HasDepth(double depth)
        {
            return Dml.Scientific.IsGreaterEqual(depth, MinDepth) &&
                Dml.Scientific.IsLessEqual(depth, MaxDepth);
        }
        public bool HasDepthExcludingMax(double depth)
        {
            return Dml.Scientific.IsGreaterEqual(depth, MinDepth) &&
                Dml.Scientific.IsLess(depth, MaxDepth);
        }

        internal Pipe FirstPipe()
        {
            if (Pipes.Count != 0)
            {
                return Pipes[0];
            }
            return null;
        }

        internal Pipe LastPipe()
        {
            if (Pipes.Count != 0)
            {
                return Pipes[Pipes.Count - 1];
            }
            return null;
        }

        /// <summary>
        /// Maps a pipe of another section g onto this section. It finds the pipe by reference in g,
        /// reads its interval index, and returns this section's pipe with the same interval index.
        /// It returns null if the pipe is not in g or if no pipe here shares that index.
        /// </summary>
        internal Pipe FindPipe(GeometrySectionDefinition g, Pipe pipe)
        {
            Pipe res = null;
            int ind = -1;
            for (int i = 0; i < g.Pipes.Count; ++i)
            {
                if (g.Pipes[i] == pipe)
                {
                    ind = g.IntervalIndex[i];
                    break;
                }
            }
            if (ind < 0)
            {
                return null;
            }
            for (int i = 0; i < Pipes.Count; ++i)
            {
                if (IntervalIndex[i] == ind)
                {
                    res = Pipes[i];
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// Returns this section's counterpart of g's first pipe, or null under the same conditions
        /// as FindPipe.
        /// </summary>
        internal Pipe FirstPipe(GeometrySectionDefinition g)
        {
            return FindPipe(g, g.FirstPipe());
        }

        internal Pipe LastPipe(GeometrySectionDefinition g)
        {
            return FindPipe(g, g.LastPipe());
        }

        /// <summary>
        /// Sums NSegments over all pipes, giving the number of sections the run will have.
        /// </summary>
        internal int GetTotalSectionCount()
        {
            int count = 0;
            foreach (Pipe pipe in Pipes)
            {
                count += pipe.NSegments;
            }
            return count;
        }

        internal Pipe FindPipeWithTopDepth(double depth)
        {
            return Pipes.FirstOrDefault(p => Dml.Scientific.IsEqual(depth, p.TopDepth));
        }

        internal Pipe FindPipeWithBottomDepth(double depth)
        {
            return Pipes.FirstOrDefault(p => Dml.Scientific.IsEqual(depth, p.BottomDepth));
        }

        /// <summary>
        /// Convenience overload that throws away the placed depth.
        /// </summary>
        internal bool FindPipeAndSectionAtDepth(double atDepth, bool isSectBoundary,
            out string outPipeLabel, out int outSectNumb)
        {
            double placedAtDepth;
            return FindPipeAndSectionAtDepth(atDepth, isSectBoundary, out outPipeLabel,
                out outSectNumb, out placedAtDepth);
        }

        /// <summary>
        /// Finds the pipe holding atDepth and the 1-based section number inside that pipe, and
        /// reports where the item was placed. When isSectBoundary is false, the item goes at the
        /// section's center. When it is true, the item goes at whichever end of the section is
        /// nearer, and boundary k is numbered as the start of section k. It returns false and
        /// leaves the outputs at their defaults when the depth is outside MinDepth..MaxDepth.
        /// </summary>
        internal bool FindPipeAndSectionAtDepth(double atDepth, bool isSectBoundary,
            out string outPipeLabel, out int outSectNumb, out double outPlacedAtDepth)
        {
            outPipeLabel = "";
            outSectNumb = 0;
            outPlacedAtDepth = Double.NaN;

            if (!HasDepth(atDepth))
            {
                return false;
            }

            bool result = false;
            Pipe pipe = null;
            // In reversed order, pipe is assigned before the test, so the loop stops on the first
            // pipe whose top lies above atDepth. If no pipe's top does, it keeps the last pipe.
            if (Reversed)
            {
                foreach (var p in Pipes)
                {
                    pipe = p;

                    if (Dml.Scientific.IsLess(pipe.TopDepth, atDepth))
                    {
                        break;
                    }
                }
                if (pipe != null)
                {
                    outPipeLabel = pipe.Label;
                    // The walk starts at the pipe's deep end and steps upward. accLen is each
                    // segment's shallow end, so the first one above atDepth marks the segment that
                    // contains it.
                    double accLen = pipe.TopDepth + pipe.Length;
                    var foundSect = false;
                    foreach (var len in pipe.LSegments)
                    {
                        accLen -= len;
                        ++outSectNumb;
                        if (Dml.Scientific.IsLess(accLen, atDepth))
                        {
                            foundSect = true;
                            outPlacedAtDepth = accLen + (len / 2);

                            if (!isSectBoundary)
                                break;

                            // The two candidate boundaries are the segment's deep end (accLen +
                            // len), numbered as this section, and its shallow end (accLen),
                            // numbered one higher. For example, with TopDepth 100, Length 20,
                            // segments [10,10] and atDepth 108, section 2 is found, and the deep
                            // end 110 is nearer than 100, so the result is section 2 at 110.
                            outPlacedAtDepth = accLen + len;

                            if (Math.Abs(atDepth - accLen) < Math.Abs(atDepth - outPlacedAtDepth))
                            {
                                outSectNumb++;
                                outPlacedAtDepth = accLen;
                            }
                            break;
                        }
                    }

                    // Not found means atDepth is at or above the pipe's top. outSectNumb has
                    // already counted every segment, so the placement falls back to the last
                    // segment's center, or to one past the last section at TopDepth for a
                    // boundary.
                    if (!foundSect)
                    {
                        outPlacedAtDepth = pipe.TopDepth + (pipe.LSegments[pipe.LSegments.Count - 1] / 2);
                        if (isSectBoundary)
                        {
                            outSectNumb++;
                            outPlacedAtDepth = pipe.TopDepth;
                        }
                    }
                    result = true;
                }
            }
            else
            {
                // Pipes ascend here, so this keeps the last pipe whose top is at or above
                // (shallower than) atDepth.
                foreach (var p in Pipes)
                {
                    if (!Dml.Scientific.IsLessEqual(p.TopDepth, atDepth))
                    {
                        break;
                    }
                    pipe = p;
                }
                if (pipe != null)
                {
                    outPipeLabel = pipe.Label;
                    double accLen = pipe.TopDepth;
                    var foundSect = false;
                    foreach (var len in pipe.LSegments)
                    {
                        // accLen becomes each segment's deep end, and the first one past atDepth
                        // marks the containing segment. For example, with TopDepth 100, segments
                        // [10,10] and atDepth 108, section 1 ends at 110. Its center is 105; as a
                        // boundary, 110 is nearer than 100, so the result is section 2 at 110.
                        accLen += len;
                        ++outSectNumb;

                        if (Dml.Scientific.IsGreater(accLen, atDepth))
                        {
                            foundSect = true;
                            outPlacedAtDepth = accLen - (len / 2);

                            if (!isSectBoundary)
                                break;

                            outPlacedAtDepth = accLen - len;

                            if (Math.Abs(atDepth - accLen) < Math.Abs(atDepth - outPlacedAtDepth))
                            {
                                outSectNumb++;
                                outPlacedAtDepth = accLen;
                            }
                            break;
                        }
                    }
                    // Reached when atDepth lies at or below the end of the pipe's last segment.
                    // The placement uses the last segment's center, or BottomDepth as boundary
                    // number LSegments.Count + 1.
                    if (!foundSect)
                    {
                        outPlacedAtDepth = pipe.BottomDepth - (pipe.LSegments[pipe.LSegments.Count - 1] / 2);

                        if (isSectBoundary)
                        {
                            outSectNumb++;
                            outPlacedAtDepth = pipe.BottomDepth;
                        }
                    }
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns one more depth than there are segments. It starts at the first pipe's outer end
        /// and then appends each segment's far end. A pipe's own start is never appended, so a
        /// boundary shared with the pipe before it appears only once. For example, ascending pipes
        /// [top 100, segments 10,10] and [top 120, segment 5] give 100, 110, 120, 125.
        /// </summary>
        internal List<double> GetSectionBoundaryDepths()
        {
            var depths = new List<double>();
            if (Pipes.Count == 0)
            {
                return depths;
            }
            if (Reversed)
            {
                depths.Add(Pipes[0].TopDepth + Pipes[0].Length);
                foreach (var p in Pipes)
                {
                    double accLen = p.TopDepth + p.Length;
                    foreach (var len in p.LSegments)
                    {
                        accLen -= len;
                        depths.Add(accLen);
                    }
                }
            }
            else
            {
                depths.Add(Pipes[0].TopDepth);
                foreach (var p in Pipes)
                {
                    double accLen = p.TopDepth;
                    foreach (var len in p.LSegments)
                    {
                        accLen += len;
                        depths.Add(accLen);
                    }
                }
            }

            return depths;
        }

        /// <summary>
        /// Concatenates the per-pipe centers in list order, so the result has exactly one depth per
        /// section.
        /// </summary>
        internal List<double> GetSectionCenterDepths()
        {
            var depths = new List<double>();
            if (Pipes.Count == 0)
            {
                return depths;
            }
            foreach (var p in Pipes)
            {
                depths.AddRange(GetSectionCenterDepthsOfPipe(p));
            }
            return depths;
        }

        /// <summary>
        /// Steps half a segment to reach each center, then another half to reach the next segment.
        /// For example, TopDepth 100 with segments [10,4] gives 105 and 112, or 114 and 107 when
        /// Reversed.
        /// </summary>
        internal List<double> GetSectionCenterDepthsOfPipe(Pipe pipe)
        {
            var depths = new List<double>();
            if (Reversed)
            {
                double accLen = pipe.TopDepth + pipe.Length;
                foreach (var len in pipe.LSegments)
                {
                    accLen -= len / 2;
                    depths.Add(accLen);
                    accLen -= len / 2;
                }
            }
            else
            {
                double accLen = pipe.TopDepth;
                foreach (var len in pipe.LSegments)
                {
                    accLen += len / 2;
                    depths.Add(accLen);
                    accLen += len / 2;
                }
            }
            return depths;
        }

        /// <summary>
        /// Groups section-center depths by pipe for sections whose TVD lies in minTvd..maxTvd. TVD
        /// is taken as the negated Y of the pipe interval.
        /// </summary>
        internal IList<PipeSectionDepths> FindPipeSectionsTvdInBetween(double minTvd, double maxTvd)
        {
            var pipeSectionsTvdMdInBetween = new List<PipeSectionDepths>();
            // Pipes whose every section center is in range are merged into this single group. It
            // records their labels and depths but no section numbers, and it is appended after all
            // partial groups.
            var valid = new PipeSectionDepths();

            foreach (var p in Pipes)
            {
                double pipeMaxTvd = -1 * p.PipeInterval.YTop;
                double pipeMinTvd = -1 * p.PipeInterval.YBottom;

                // Pipes are filtered first on the negated interval top and bottom Y, and only then
                // section by section.
                if (pipeMaxTvd <= maxTvd && pipeMinTvd >= minTvd)
                {
                    var geomSectPoints = GetSectionCenterDepthsOfPipe(p);
                    var tvds = p.PipeInterval.GetSectionCenterYpoints().Select(pipeSectionY => -1 * pipeSectionY).ToList();
                    // The interval's section-center Y points are reversed here so that they follow
                    // the same order as the MD centers from GetSectionCenterDepthsOfPipe.
                    // geomSectPoints must have at least as many entries as tvds, because both are
                    // indexed by i.
                    if (Reversed)
                    {
                        tvds.Reverse();
                    }

                    var pipeSectionsDepth = new PipeSectionDepths();
                    pipeSectionsDepth.AddPipe(p.Label);

                    for (int i = 0; i < tvds.Count; i++)
                    {
                        var mdPoint = geomSectPoints[i];
                        var tvdPoint = tvds[i];
                        
                        if (tvdPoint >= minTvd && tvdPoint <= maxTvd)
                        {
                            pipeSectionsDepth.AddDepth(mdPoint, tvdPoint);
                            // Section numbers are 1-based positions in the pipe's segment order.
                            pipeSectionsDepth.AddSection(i + 1);
                        }
                    }
                    if (!pipeSectionsDepth.IsEmpty)
                    {
                        // A pipe with every section inside the window joins the merged group. A
                        // pipe with only some of its sections inside gets its own group carrying
                        // just those section numbers.
                        if (pipeSectionsDepth.MdDepths.Count == geomSectPoints.Count)
                        {
                            valid.AddPipe(p.Label);
                            valid.AddDepths(geomSectPoints, tvds);
                        }
                        else
                        {
                            pipeSectionsTvdMdInBetween.Add(pipeSectionsDepth);
                        }
                    }
                }
            }
            if(!valid.IsEmpty)
            {
                pipeSectionsTvdMdInBetween.Add(valid);
            }

            return pipeSectionsTvdMdInBetween;
        }

        /// <summary>
        /// Splits the run at the first pipe whose TopDepth is within hitMargin of splittingDepth.
        /// This section keeps the head and is renamed Label_a. The returned tail is named Label_b
        /// and carries over OriginalLabel, TubingIndex and CrossSectionXoffset. It returns null
        /// when no usable match exists.
        /// </summary>
        internal GeometrySectionDefinition Split(double splittingDepth, double hitMargin)
        {
            for (int pi = 0; pi < Pipes.Count; pi++)
            {
                if (Dml.Scientific.IsLessEqual(Pipes[pi].TopDepth, splittingDepth + hitMargin) &&
                    Dml.Scientific.IsGreaterEqual(Pipes[pi].TopDepth, splittingDepth - hitMargin))
                {
                    // In reversed order the matched pipe ends at the split depth, so the tail
                    // starts with the pipe after it. A split index of 0 or Count would leave one
                    // side empty, so that match is skipped and the search goes on. For example,
                    // ascending tops 0, 100, 200 split at 100 give head [0] and tail [100, 200].
                    var index = pi + (Reversed ? 1 : 0);
                    if (index > 0 && index < Pipes.Count)
                    {
                        GeometrySectionDefinition rgeom = new GeometrySectionDefinition(Reversed, Label + "_b")
                          { OriginalLabel = OriginalLabel, TubingIndex = TubingIndex, CrossSectionXoffset = CrossSectionXoffset };
                        Label = Label + "_a";
                        rgeom.Pipes = Pipes.GetRange(index, Pipes.Count - index);
                        Pipes.RemoveRange(index, Pipes.Count - index);
                        rgeom.IntervalIndex = IntervalIndex.GetRange(index, IntervalIndex.Count - index);
                        IntervalIndex.RemoveRange(index, IntervalIndex.Count - index);
                        rgeom.StartDepthIndex = rgeom.IntervalIndex[0] + (Reversed ? 1 : 0);
                        // This runs after RemoveRange, so XEnd, YEnd and ZEnd refer to the trimmed
                        // head's last pipe. The tail therefore starts where the head now ends.
                        rgeom.XStart = XEnd;
                        rgeom.YStart = YEnd;
                        rgeom.ZStart = ZEnd;

                        return rgeom;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Orders by TubingIndex, then by MinDepth. It returns -1 only when this section is
        /// strictly shallower, and 0 otherwise, never 1, for equal tubing indices. obj must be a
        /// GeometrySectionDefinition, or the cast throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            GeometrySectionDefinition other = (GeometrySectionDefinition)obj;
            if (TubingIndex < other.TubingIndex)
            {
                return -1;
            }
            if (TubingIndex > other.TubingIndex)
            {
                return 1;
            }

            if (MinDepth < other.MinDepth)
            {
                return -1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Fixed numeric settings. HAmbient and HMinInnerWall are passed into every HeatTransfer that
    /// HeatTransferConverter creates.
    /// </summary>
    internal class HardCodedValues
    {
        internal const int MaxNumSections = 6000;

        internal const double PipeRoughness = 0.00005;
        internal const double OpenHoleRoughness = 0.001;
        internal const double HAmbient = 500.0;
        internal const double HMinInnerWall = 10.0;
        internal const double DtStart = 0.001;
        internal const double FluidExpansion = 0.0001;
        internal const string FluidRadiation = "YES";
        internal const double FluidEmissivity = 0.5;
    }

    /// <summary>
    /// One heat-transfer keyword for a set of pipes and sections. It stores values in internal
    /// units and converts them only when the commands are built.
    /// </summary>
    internal class HeatTransfer : ICommandBuilder
    {
        /// <summary>
        /// Builds the soil form, with the outer option fixed to HGIVEN and no velocity. tAmbients
        /// must hold at least one value. pipe needs at least one label, because the error message
        /// reads pipe[0].
        /// </summary>
        public HeatTransfer(IList<string> pipe, IList<string> section, IList<double> tAmbients,
            double hAmbient, double hMinIntervall)
        {
            if (tAmbients == null || tAmbients.Count < 1)
            {
                throw new System.Exception("Failed to create TAmbient for " + pipe[0]);
            }

            Pipe = pipe;
            Section = section;
            Interpolation = AmbientTemperatureInterpolation.SECTIONWISE;
            AllTAmbient = tAmbients;
            HOuterOption = HeatTransferOuterOption.HGIVEN;
            HAmbient = hAmbient;
            HMinIntervall = hMinIntervall;
        }

        /// <summary>
        /// Builds the air and water form. Velocity is needed when hOuterOption is AIR or WATER,
        /// because BuildCommands converts it for those options.
        /// </summary>
        public HeatTransfer(IList<string> pipe, IList<string> section, IList<double> tAmbients,
           HeatTransferOuterOption hOuterOption, double hAmbient, double hMinIntervall, IList<double> velocity)
        {
            if (tAmbients == null || tAmbients.Count < 1)
            {
                throw new System.Exception("Failed to create TAmbient for " + pipe[0]);
            }

            Pipe = pipe;
            Section = section;
            Interpolation = AmbientTemperatureInterpolation.SECTIONWISE;
            AllTAmbient = tAmbients;
            HOuterOption = hOuterOption;
            HAmbient = hAmbient;
            HMinIntervall = hMinIntervall;
            Velocity = velocity;
        }

        public IList<string> Pipe { get; private set; }
        public IList<string> Section { get; private set; }
        public AmbientTemperatureInterpolation Interpolation { get; private set; }
        public IList<double> AllTAmbient { get; private set; }
        public HeatTransferOuterOption HOuterOption { get; private set; }
        public double HAmbient { get; private set; }
        public double HMinIntervall { get; private set; }
        public IList<double> Velocity { get; private set; }

        public void BuildCommands(IUnitHandler unitHandler, string parentTag, bool useGuid, Commands cmds)
        {

        }

        /// <summary>
        /// Adds the keyword under tag.ParentTag and sets its keys. Each numeric value is passed
        /// through unitHandler.ConvertToClient and written with the matching selected unit name.
        /// </summary>
        public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
        {
            string keyword1 = cmds.AddKeyord(OlgaKeywords.HeatTransfer, useGuid, tag.ParentTag);
            cmds.SetKey(keyword1, OlgaKeys.Pipe, Pipe);
            cmds.SetKey(keyword1, OlgaKeys.Section, Section);
            cmds.SetKey(keyword1, OlgaKeys.Interpolation, Interpolation.ToString());
            // Both constructors set SECTIONWISE, so TAmbient is always written for the objects
            // built here.
            if (Interpolation == AmbientTemperatureInterpolation.SECTIONWISE)
            {
                cmds.SetKey(keyword1, OlgaKeys.TAmbient, unitHandler.ConvertToClient(O4WConversionToken.TemperatureUnitToken, AllTAmbient),
                    unitHandler.GetSelectedUnit(O4WConversionToken.TemperatureUnitToken));
            }
            cmds.SetKey(keyword1, OlgaKeys.HMinInnerWall, unitHandler.ConvertToClient(O4WConversionToken.ThermalConductanceUnitToken, HMinIntervall),
                unitHandler.GetSelectedUnit(O4WConversionToken.ThermalConductanceUnitToken));
            cmds.SetKey(keyword1, OlgaKeys.HOuterOption, HOuterOption.ToString());
            // Exactly one outer value is written. Velocity goes with AIR or WATER, HAmbient goes
            // with HGIVEN, and any other option adds nothing.
            switch (HOuterOption)
            {
                case HeatTransferOuterOption.AIR:
                case HeatTransferOuterOption.WATER:
                    cmds.SetKey(keyword1, OlgaKeys.Velocity, unitHandler.ConvertToClient(O4WConversionToken.VelocityUnitToken, Velocity),
                        unitHandler.GetSelectedUnit(O4WConversionToken.VelocityUnitToken));
                    break;
                case HeatTransferOuterOption.HGIVEN:
                    cmds.SetKey(keyword1, OlgaKeys.HAmbient, unitHandler.ConvertToClient(O4WConversionToken.ThermalConductanceUnitToken, HAmbient),
                        unitHandler.GetSelectedUnit(O4WConversionToken.ThermalConductanceUnitToken));
                    break;
                default:
                    break;
            }
        }
    }

    internal class HeatTransferConverter
    {
        /// <summary>
        /// Adds air, then water, then soil heat transfers to the flow path. Air and water depend on
        /// the well's exposure flags, and soil is added every time. Each kind yields one object per
        /// pipe-section group that FindPipeSectionsTvdInBetween finds in its window.
        /// </summary>
        internal static void AddHeatTransferToFlowPath(Case dmlCase, FlowPath flowPath, GeometrySectionDefinition section)
        {
            if (dmlCase.Well.IsExposedToAir)
            {
                foreach (var heatTransfer in CreateAirHeatTransfers(dmlCase, section))
                {
                    flowPath.OlgaObjects.Add(heatTransfer);
                }
            }

            if (dmlCase.Well.IsExposedToWater)
            {
                foreach (var heatTransfer in CreateWaterHeatTransfers(dmlCase, section))
                {
                    flowPath.OlgaObjects.Add(heatTransfer);
                }
            }

            foreach (var heatTransfer in CreateSoilHeatTransfers(dmlCase, section))
            {
                flowPath.OlgaObjects.Add(heatTransfer);
            }
        }

        private static IEnumerable<HeatTransfer> CreateAirHeatTransfers(Case dmlCase, GeometrySectionDefinition section)
        {
            var heatTransfer = new List<HeatTransfer>();

            var minAirTVD = dmlCase.Well.MinAirTvd;
            var maxAirTVD = dmlCase.Well.MaxAirTvd;
            // A window whose maximum is below its minimum yields no objects.
            if (Dml.Scientific.IsLess(maxAirTVD, minAirTVD))
            {
                return heatTransfer;
            }

            foreach (var pipeSection in section.FindPipeSectionsTvdInBetween(minAirTVD, maxAirTVD))
            {
                // Ambient temperature and air velocity are sampled at the same TVD list, so both
                // lists line up with the group's sections.
                var tAmbients = InterpolationHelper.GetVerticallyInterpolatedList(
                    dmlCase.TemperatureProperties.AmbientConditions.TemperatureSection, pipeSection.TvdDepths);

                var velocity = InterpolationHelper.GetVerticallyInterpolatedList(
                    dmlCase.TemperatureProperties.AmbientConditions.AirVelocitySection, pipeSection.TvdDepths);

                heatTransfer.Add(new HeatTransfer(pipeSection.Pipes, pipeSection.Sections, tAmbients, HeatTransferOuterOption.AIR,
                    HardCodedValues.HAmbient, HardCodedValues.HMinInnerWall, velocity));
            }
            return heatTransfer;
        }

        private static IEnumerable<HeatTransfer> CreateWaterHeatTransfers(Case dmlCase, GeometrySectionDefinition section)
        {
            var heatTransfer = new List<HeatTransfer>();

            var minWaterTVD = dmlCase.Well.MinWaterTvd;
            var maxWaterTVD = dmlCase.Well.MaxWaterTvd;
            if (Dml.Scientific.IsLess(maxWaterTVD, minWaterTVD))
            {
                return heatTransfer;
            }

            foreach (var pipeSection in section.FindPipeSectionsTvdInBetween(minWaterTVD, maxWaterTVD))
            {
                var tAmbients = InterpolationHelper.GetVerticallyInterpolatedList(
                    dmlCase.TemperatureProperties.AmbientConditions.TemperatureSection, pipeSection.TvdDepths);

                var velocity = InterpolationHelper.GetVerticallyInterpolatedList(
                    dmlCase.TemperatureProperties.AmbientConditions.WaterVelocitySection, pipeSection.TvdDepths);

                heatTransfer.Add(new HeatTransfer(pipeSection.Pipes, pipeSection.Sections, tAmbients, HeatTransferOuterOption.WATER,
                    HardCodedValues.HAmbient, HardCodedValues.HMinInnerWall, velocity));
            }
            return heatTransfer;
        }

        private static IEnumerable<HeatTransfer> CreateSoilHeatTransfers(Case dmlCase, GeometrySectionDefinition section)
        {
            var heatTransfer = new List<HeatTransfer>();

            var minSoilTVD = dmlCase.Well.MinSoilTvd;
            var maxSoilMD = dmlCase.Well.MaxSoilMd;
            // The soil window runs from MinSoilTvd to MaxSoilMd and uses the constructor that
            // fixes the outer option to HGIVEN.
            if (Dml.Scientific.IsLess(maxSoilMD, minSoilTVD))
            {
                return heatTransfer;
            }

            foreach (var pipeSection in section.FindPipeSectionsTvdInBetween(minSoilTVD, maxSoilMD))
            {
                var tAmbients = InterpolationHelper.GetVerticallyInterpolatedList(
                    dmlCase.TemperatureProperties.AmbientConditions.TemperatureSection, pipeSection.TvdDepths);

                heatTransfer.Add(new HeatTransfer(pipeSection.Pipes, pipeSection.Sections, tAmbients,
                    HardCodedValues.HAmbient, HardCodedValues.HMinInnerWall));
            }
            return heatTransfer;
        }
    }

    internal class InterpolationHelper
    {
        /// <summary>
        /// Limits the profile to the section's depth span, then samples it at the section's
        /// boundaries or centers as chosen by bVolumeVar.
        /// </summary>
        internal static List<double> GetInterpolatedList(IEnumerable<DepthProperty> initialDepthProps, GeometrySectionDefinition section, bool bVolumeVar)
        {
            List<double> depthList;
            List<double> valueList;
            FilterOutListForInterpolation(initialDepthProps, section.MinDepth, section.MaxDepth, out depthList, out valueList);

            var depths = GetInitCondDepths(section, bVolumeVar);

            return GetInterpolatedList(depthList, valueList, depths);
        }

        internal static List<double> GetInterpolatedList(IEnumerable<TemperatureSection> initialTempSections, GeometrySectionDefinition section, bool bVolumeVar)
        {
            List<double> depthList;
            List<double> valueList;
            FilterOutListForInterpolation(initialTempSections, section.MinDepth, section.MaxDepth, out depthList, out valueList);

            var depths = GetInitCondDepths(section, bVolumeVar);

            return GetInterpolatedList(depthList, valueList, depths);
        }

        /// <summary>
        /// Sets the filter window from the smallest and largest of the given TVDs. It returns one
        /// value per TVD, or an empty list when the filtered profile has no points.
        /// </summary>
        internal static List<double> GetVerticallyInterpolatedList(IEnumerable<VelocitySection> velocitySections,
            IList<double> tvdDepths)
        {
            List<double> depthList;
            List<double> valueList;
            var minDepth = Double.PositiveInfinity;
            var maxDepth = Double.NegativeInfinity;
            foreach (var depth in tvdDepths)
            {
                minDepth = Math.Min(minDepth, depth);
                maxDepth = Math.Max(maxDepth, depth);
            }
            FilterOutListForInterpolation(velocitySections, minDepth, maxDepth, out depthList, out valueList);
            return GetInterpolatedList(depthList, valueList, tvdDepths);
        }

        internal static List<double> GetVerticallyInterpolatedList(IEnumerable<TemperatureSection> temperatureSections,
            IList<double> tvdDepths)
        {
            List<double> depthList;
            List<double> valueList;
            var minDepth = Double.PositiveInfinity;
            var maxDepth = Double.NegativeInfinity;
            foreach (var depth in tvdDepths)
            {
                minDepth = Math.Min(minDepth, depth);
                maxDepth = Math.Max(maxDepth, depth);
            }
            FilterOutListForInterpolation(temperatureSections, minDepth, maxDepth, out depthList, out valueList);
            return GetInterpolatedList(depthList, valueList, tvdDepths);
        }

        /// <summary>
        /// The profile must be strictly ascending in depth, or this throws. It keeps the last point
        /// shallower than minDepth and every point from minDepth on, up to and including the first
        /// point at or below maxDepth. This lets the kept points bracket the window. For example,
        /// depths 0, 50, 100, 150, 200 with window 60..120 keep 50, 100, 150.
        /// </summary>
        private static void FilterOutListForInterpolation(IEnumerable<DepthProperty> initialDepthProps,
            double minDepth, double maxDepth, out List<double> depthList, out List<double> valueList)
        {
            depthList = new List<double>();
            valueList = new List<double>();
            DepthProperty prev = null;
            double prevDepth = Double.NegativeInfinity;
            foreach (var depthProp in initialDepthProps)
            {
                // Applies the strictly ascending rule to every point read, not only to the points
                // kept.
                if (Dml.Scientific.IsLessEqual(depthProp.Property, prevDepth))
                {
                    throw new System.Exception("Depths in Initial Conditions needs to be ascending.");
                }
                prevDepth = depthProp.Property;
                if (Dml.Scientific.IsGreaterEqual(depthProp.Property, minDepth))
                {
                    if (prev != null)
                    {
                        depthList.Add(prev.Property);
                        valueList.Add(prev.Value);
                        prev = null;
                    }
                    depthList.Add(depthProp.Property);
                    valueList.Add(depthProp.Value);
                }
                else
                {
                    // Only the latest shallower point is kept. It is added once, just before the
                    // first point inside the window.
                    prev = depthProp;
                }
                // Stopping at the first point at or past maxDepth keeps exactly one point beyond
                // the window for bracketing.
                if (Dml.Scientific.IsGreaterEqual(depthProp.Property, maxDepth))
                {
                    break;
                }

            }
        }

        /// <summary>
        /// Same filtering rule as the DepthProperty overload, applied to Depth and Temperature.
        /// </summary>
        private static void FilterOutListForInterpolation(IEnumerable<TemperatureSection> initialTempSections,
            double minDepth, double maxDepth, out List<double> depthList, out List<double> valueList)
        {
            depthList = new List<double>();
            valueList = new List<double>();
            TemperatureSection prev = null;
            double prevDepth = Double.NegativeInfinity;
            foreach (var tempSect in initialTempSections)
            {
                if (Dml.Scientific.IsLessEqual(tempSect.Depth, prevDepth))
                {
                    throw new System.Exception("Depths in Initial Conditions needs to be ascending.");
                }
                prevDepth = tempSect.Depth;
                if (Dml.Scientific.IsGreaterEqual(tempSect.Depth, minDepth))
                {
                    if (prev != null)
                    {
                        depthList.Add(prev.Depth);
                        valueList.Add(prev.Temperature);
                        prev = null;
                    }
                    depthList.Add(tempSect.Depth);
                    valueList.Add(tempSect.Temperature);
                }
                else
                {
                    prev = tempSect;
                }
                if (Dml.Scientific.IsGreaterEqual(tempSect.Depth, maxDepth))
                {
                    break;
                }

            }
        }

        /// <summary>
        /// Same filtering rule, applied to Depth and Velocity.
        /// </summary>
        private static void FilterOutListForInterpolation(IEnumerable<VelocitySection> initialVelocitySections,
            double minDepth, double maxDepth, out List<double> depthList, out List<double> valueList)
        {
            depthList = new List<double>();
            valueList = new List<double>();
            VelocitySection prev = null;
            double prevDepth = Double.NegativeInfinity;
            foreach (var section in initialVelocitySections)
            {
                if (Dml.Scientific.IsLessEqual(section.Depth, prevDepth))
                {
                    throw new System.Exception("Depths in Initial Conditions needs to be ascending.");
                }
                prevDepth = section.Depth;
                if (Dml.Scientific.IsGreaterEqual(section.Depth, minDepth))
                {
                    if (prev != null)
                    {
                        depthList.Add(prev.Depth);
                        valueList.Add(prev.Velocity);
                        prev = null;
                    }
                    depthList.Add(section.Depth);
                    valueList.Add(section.Velocity);
                }
                else
                {
                    prev = section;
                }
                if (Dml.Scientific.IsGreaterEqual(section.Depth, maxDepth))
                {
                    break;
                }

            }
        }

        /// <summary>
        /// With two or more profile points each depth is interpolated, and with one point that
        /// value is repeated. With no points the result is empty and shorter than depths.
        /// </summary>
        private static List<double> GetInterpolatedList(IList<double> intialDepths, IList<double> initialValues,
            IEnumerable<double> depths)
        {
            var values = new List<double>();
            if (initialValues.Count > 1)
            {
                values.AddRange(depths.Select(d => Interpolate(d, intialDepths, initialValues)));
            }
            else if (initialValues.Count == 1)
            {
                values.AddRange(depths.Select(d => initialValues[0]));
            }
            return values;
        }

        /// <summary>
        /// Boundaries give one more value than there are sections, and centers give one per
        /// section.
        /// </summary>
        private static IEnumerable<double> GetInitCondDepths(GeometrySectionDefinition section, bool bVolumeVar)
        {
            if (!bVolumeVar)
            {
                return section.GetSectionBoundaryDepths();
            }
            return section.GetSectionCenterDepths();
        }

        /// <summary>
        /// Needs at least two points. Depths outside the profile are extrapolated from its first or
        /// last pair, and inside depths use the first pair that brackets them. For example, xList
        /// 50, 100, 150 with x = 175 uses the pair 100 and 150. NaN is returned only when no pair
        /// brackets x.
        /// </summary>
        private static double Interpolate(double x, IList<double> xList, IList<double> yList)
        {
            if (Dml.Scientific.IsLessEqual(x, xList[0]))
            {
                return Dml.Scientific.Interpolate(x, xList[0], xList[1], yList[0], yList[1]);
            }
            if (Dml.Scientific.IsGreaterEqual(x, xList[xList.Count - 1]))
            {
                int high = xList.Count - 2;
                return Dml.Scientific.Interpolate(x, xList[high], xList[high + 1], yList[high], yList[high + 1]);
            }
            for (int i = 0; i < xList.Count - 1; ++i)
            {
                if (Dml.Scientific.IsGreaterEqual(x, xList[i]) &&
                    Dml.Scientific.IsLessEqual(x, xList[i + 1]))
                {
                    return Dml.Scientific.Interpolate(x, xList[i], xList[i + 1], yList[i], yList[i + 1]);
                }
            }
            return double.NaN;
        }
    }
}
