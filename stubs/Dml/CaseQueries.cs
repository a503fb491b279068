// Stand-in for the well data model library Dml (see README): queries derived from a case (geometry intervals, points of interest, muds).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SPT.Olga.PipeDiscretization;

namespace Dml
{
    public partial class Case
    {
        /// <summary>Equipment, connection points, observation points and reservoir inflows, sorted by Depth (a new list of the live objects).</summary>
        public List<IPointOfInterest> GetSortedPointsOfInterest()
        {
            return Well.Equipment.ProductionEquipment.Cast<IPointOfInterest>()
                .Concat(Geology.ReservoirInflow)
                .Where(p => p != null)
                .OrderBy(p => p.Depth)
                .ToList();
        }

        /// <summary>The drilling fluids defined by the case's PVT files (mud files only).</summary>
        public IEnumerable<PvtMudTag> GetPvtMudTags()
        {
            var tags = new List<PvtMudTag>();
            foreach (var entry in Operation.PvtFilename)
            {
                var path = ResolvePath(entry);
                var type = PvtFilesParser.GetFileType(path);
                if (!IsMudFileType(type))
                {
                    continue;
                }
                foreach (var label in PvtFilesParser.GetFluidLabels(path))
                {
                    tags.Add(new PvtMudTag(label + " (" + Path.GetFileName(entry) + ")", type));
                }
            }
            return tags;
        }

        public bool IsMudFileType(PvtFilesParser.PvtFileType type)
        {
            return PvtFilesParser.IsMudFileType(type);
        }

        private string ResolvePath(string file)
        {
            if (string.IsNullOrEmpty(file) || Path.IsPathRooted(file) || string.IsNullOrEmpty(BasePath))
            {
                return file;
            }
            return Path.Combine(BasePath, file);
        }

        /// <summary>
        /// Contiguous intervals from the top of the well down to the total depth (the initial bit depth when
        /// useInitialBitDepth and it is set). A new interval starts wherever a conduit, tubing section, fill or
        /// station of the survey simplified to maxSurveyPoints (0 = all) begins or ends.
        /// </summary>
        public vector<WellGeometryInterval> GetWellGeometryIntervals(bool useInitialBitDepth, bool hasRiser, uint maxSurveyPoints)
        {
            var geometry = Well.WellboreGeometry;
            var top = Well.TopDepth;
            var bottom = useInitialBitDepth && geometry.InitialBitDepth > 0 ? geometry.InitialBitDepth : Well.TotalDepth;
            if (!Scientific.IsGreater(bottom, top))
            {
                throw new Exception(string.Format("The well has no depth: top {0} m, total depth {1} m.", top, bottom));
            }

            var conduits = geometry.WellboreSection.Where(s => s != null && s.BottomDepth > s.TopDepth)
                .Select(s => new Conduit(s)).ToList();
            if (hasRiser)
            {
                conduits.AddRange(geometry.Riser.Where(r => r != null && r.BottomDepth > r.TopDepth).Select(r => new Conduit(r)));
            }

            var simplified = new Survey();
            foreach (var station in Well.Survey.GetSimplifiedSurvey(maxSurveyPoints))
            {
                simplified.SurveySection.Add(station);
            }

            var depths = new List<double> { top, bottom };
            foreach (var conduit in conduits)
            {
                depths.Add(conduit.Top);
                depths.Add(conduit.Bottom);
                if (conduit.Fill != null)
                {
                    depths.Add(conduit.Fill.TopDepth);
                }
            }
            foreach (var tubing in Well.Tubing)
            {
                var md = tubing.StartDepth;
                depths.Add(md);
                foreach (var tubular in tubing.Tubular)
                {
                    md += tubular.Length;
                    depths.Add(md);
                }
            }
            depths.AddRange(simplified.SurveySection.Select(s => s.Md));
            depths = depths.Where(d => Scientific.IsGreaterEqual(d, top) && Scientific.IsLessEqual(d, bottom))
                .OrderBy(d => d).ToList();
            var boundaries = new List<double>();
            foreach (var depth in depths)
            {
                if (boundaries.Count == 0 || Scientific.IsGreater(depth, boundaries[boundaries.Count - 1] + 1e-6))
                {
                    boundaries.Add(depth);
                }
            }
            boundaries[0] = top;
            boundaries[boundaries.Count - 1] = bottom;

            var intervals = new vector<WellGeometryInterval>();
            for (var i = 0; i + 1 < boundaries.Count; i++)
            {
                intervals.push_back(BuildInterval(boundaries[i], boundaries[i + 1], conduits, simplified));
            }
            return intervals;
        }

        private WellGeometryInterval BuildInterval(double top, double bottom, List<Conduit> conduits, Survey survey)
        {
            var mid = (top + bottom) / 2.0;
            var covering = conduits.Where(c => c.Top <= mid && mid < c.Bottom).OrderBy(c => c.InnerDiameter).ToList();
            var open = covering.Where(c => c.Kind != WellboreSectionTypeDef.Debris).ToList();
            var debris = covering.Count > 0 && covering[0].Kind == WellboreSectionTypeDef.Debris;

            var interval = new WellGeometryInterval
            {
                Top = top,
                Bottom = bottom,
                Inclination = survey.SurveySection.Count > 1 ? survey.GetChordInclination(top, bottom) : 0.0
            };

            // The hole: the innermost open conduit, or (in a gap) the hole of the nearest conduit above.
            if (open.Count > 0)
            {
                interval.OuterDiameter = open[0].InnerDiameter;
            }
            else
            {
                interval.WellboreInterval.IsGap = true;
                var above = conduits.Where(c => c.Kind != WellboreSectionTypeDef.Debris && c.Bottom <= mid)
                    .OrderByDescending(c => c.Bottom).ThenBy(c => c.InnerDiameter).FirstOrDefault();
                interval.OuterDiameter = above != null ? Math.Max(above.HoleDiameter, above.InnerDiameter) : 0.0;
            }

            // The hole's wall, inside out: each conduit's wall, then its fill up to the next conduit (or the hole).
            for (var i = 0; i < open.Count; i++)
            {
                var conduit = open[i];
                var wall = (conduit.OuterDiameter - conduit.InnerDiameter) / 2.0;
                if (wall > 0)
                {
                    interval.WellboreInterval.CasingLayers.Layers.Add(new CasingLayer(conduit.MaterialLabel,
                        CasingLayerMaterial.FromThermophysical(conduit.Thermophysical), wall));
                }
                var outside = i + 1 < open.Count ? open[i + 1].InnerDiameter : conduit.HoleDiameter;
                var fill = (outside - Math.Max(conduit.OuterDiameter, conduit.InnerDiameter)) / 2.0;
                if (conduit.Fill != null && conduit.Fill.TopDepth <= mid && fill > 0)
                {
                    var name = string.IsNullOrEmpty(conduit.Fill.Name) ? "Fill" : conduit.Fill.Name;
                    interval.WellboreInterval.CasingLayers.Layers.Add(new CasingLayer(name,
                        CasingLayerMaterial.FromThermophysical(conduit.Fill.Thermophysical), fill));
                }
            }

            // One drill string interval per tubing string.
            var anyTubing = false;
            for (var index = 0; index < Well.Tubing.Count; index++)
            {
                var tubing = Well.Tubing[index];
                var tubular = tubing.GetTubularAt(mid);
                var drillstring = new DrillstringInterval { TubingIndex = index, Name = tubing.Name };
                if (tubular != null)
                {
                    anyTubing = true;
                    drillstring.Type = DrillstringInterval.DrillstringType_e.Tubing;
                    drillstring.Diameter = tubular.InnerDiameter;
                    drillstring.OuterRadius = tubular.OuterDiameter / 2.0;
                    var wall = (tubular.OuterDiameter - tubular.InnerDiameter) / 2.0;
                    if (wall > 0)
                    {
                        var label = string.IsNullOrEmpty(tubular.Name) ? "Tubing" : tubular.Name;
                        drillstring.CasingLayers.Layers.Add(new CasingLayer(label, CasingLayerMaterial.FromThermophysical(tubular.Thermophysical), wall));
                    }
                }
                else
                {
                    drillstring.Type = DrillstringInterval.DrillstringType_e.Annulus;
                    drillstring.Diameter = interval.OuterDiameter;
                    drillstring.OuterRadius = 0.0;
                }
                interval.MultipleTubingInterval.DrillstringIntervals.Add(drillstring);
            }

            if (anyTubing)
            {
                interval.Type = debris ? WellGeometryInterval.WellGeometryType_e.Debris : WellGeometryInterval.WellGeometryType_e.Casing;
            }
            else
            {
                var cased = open.Any(c => c.Kind == WellboreSectionTypeDef.Casing || c.Kind == WellboreSectionTypeDef.Liner);
                interval.Type = cased ? WellGeometryInterval.WellGeometryType_e.Wellbore : WellGeometryInterval.WellGeometryType_e.WellBottom;
            }
            return interval;
        }

        /// <summary>A wellbore section or riser seen as one conduit.</summary>
        private sealed class Conduit
        {
            public Conduit(WellboreSection section)
            {
                var component = section.WellboreComponent ?? new TubularComponentType();
                Top = section.TopDepth;
                Bottom = section.BottomDepth;
                Kind = section.SectionType;
                InnerDiameter = component.InnerDiameter > 0 ? component.InnerDiameter : section.HoleDiameter;
                OuterDiameter = Math.Max(component.OuterDiameter, InnerDiameter);
                if (Kind == WellboreSectionTypeDef.OpenHole)
                {
                    OuterDiameter = InnerDiameter;
                }
                HoleDiameter = Math.Max(section.HoleDiameter, OuterDiameter);
                Thermophysical = component.Thermophysical;
                MaterialLabel = !string.IsNullOrEmpty(component.Name) ? component.Name : (string.IsNullOrEmpty(section.Name) ? Kind.ToString() : section.Name);
                Fill = section.MaterialBelow;
            }

            public Conduit(Riser riser)
            {
                Top = riser.TopDepth;
                Bottom = riser.BottomDepth;
                Kind = WellboreSectionTypeDef.Casing;
                InnerDiameter = riser.InnerDiameter;
                OuterDiameter = Math.Max(riser.OuterDiameter, riser.InnerDiameter);
                HoleDiameter = OuterDiameter;
                Thermophysical = riser.Thermophysical;
                MaterialLabel = string.IsNullOrEmpty(riser.Name) ? "Riser" : riser.Name;
            }

            public double Top { get; }

            public double Bottom { get; }

            public WellboreSectionTypeDef Kind { get; }

            public double InnerDiameter { get; }

            public double OuterDiameter { get; }

            public double HoleDiameter { get; }

            public ThermophysicalProperties Thermophysical { get; }

            public string MaterialLabel { get; }

            public WellboreMaterial Fill { get; }
        }
    }

    public partial class ReservoirInflow
    {
        /// <summary>Sets the flags of used to the inputs this inflow's model and options write.</summary>
        public void UpdateUsedModelProperties(ReservoirInflowUsedProperties used)
        {
            var model = ProductionModel;
            var horizontal = IsHorizontalIpr;
            var composition = model == ReservoirInflowModelTypeDef.BlackOil || model == ReservoirInflowModelTypeDef.MultiComponent;
            var volume = ProductionInputOption == ReservoirInflowInputOptionTypeDef.Volume;

            used.UsePhase = volume && !composition;
            used.UseIprReservoirThickness = horizontal;
            used.UseIprDrainageWidthPerpendicular = horizontal;
            used.UseIprDrainageWidthParallel = horizontal;
            used.UseIprEccentricity = horizontal;
            used.UseIprPerforationInterval = horizontal;
            used.UseIprPermHorPerp = horizontal;
            used.UseIprPermHorPar = horizontal;
            used.UseIprPermVer = horizontal;
            used.UseIprPermDamagedZone = horizontal;
            used.UseIprOilFormationVolumeFactor = model == ReservoirInflowModelTypeDef.VogelHorizontal;
            used.UseIprGasCompressibilityFactor = model == ReservoirInflowModelTypeDef.DegasHorizontal;
            used.UseProductionIndex = model == ReservoirInflowModelTypeDef.Pi || model == ReservoirInflowModelTypeDef.InjectionDP;
            used.UseAproductivity = composition;
            used.UseBproductivity = composition;
            used.UseCproductivity = composition || model == ReservoirInflowModelTypeDef.Backpressure;
            used.UseBackpressureExp = model == ReservoirInflowModelTypeDef.Backpressure;
            used.UseMaxFlow = model == ReservoirInflowModelTypeDef.InjectionDP;
            used.UseBubblePointPressure = model == ReservoirInflowModelTypeDef.VogelHorizontal;
            used.UseEffPermeability = composition;
            used.UseEffNetPay = composition;
            used.UseTurbulenceSkin = composition || model == ReservoirInflowModelTypeDef.DegasHorizontal;
            used.UseMechSkin = composition || horizontal;
            used.UseResExtension = composition || horizontal;
            used.UseWellboreRadius = composition || horizontal;

            // Phase ratios: gas reservoirs give condensate/gas and water/gas ratios, liquid ones gas/oil ratio and
            // water cut; mass input gives fractions.
            bool gasReservoir;
            if (composition)
            {
                gasReservoir = volume;
            }
            else
            {
                gasReservoir = Phase == PhaseTypeDef.Gas || Phase == PhaseTypeDef.WetGas || Phase == PhaseTypeDef.VapourOil
                    || Phase == PhaseTypeDef.VapourWater;
            }
            var ratios = volume || composition;
            used.UseCondensateGasRatio = ratios && gasReservoir;
            used.UseWaterGasRatio = ratios && gasReservoir;
            used.UseGor = ratios && !gasReservoir;
            used.UseWaterCut = ratios && !gasReservoir;
            used.UseGasMassFraction = !ratios;
            used.UseTotalWaterFraction = !ratios;
            used.UseGasInjectivity = UsePhaseWiseInjectivity;
            used.UseOilInjectivity = UsePhaseWiseInjectivity;
            used.UseWaterInjectivity = UsePhaseWiseInjectivity;
        }
    }
}
