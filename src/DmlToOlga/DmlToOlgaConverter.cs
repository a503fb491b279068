/*
 * Turns a DML well case into an ordered list of OLGA command builders: materials, walls, flowpaths
 * with nodes, connections, initial conditions and equipment, thermal annuli, and file, option,
 * restart, trend and drilling-fluid keywords. Convert builds a WellGeometry that is split at
 * points of interest and discretized, and snaps each point's AdjustedDepth onto it. It then groups
 * pipes into tubing, annulus and wellbore section definitions, splits those at connection points
 * and makes one flowpath per definition. ConstructWellGeometry must run first, since it sets the
 * sorted points, ModelType and MinNumericalSectionLength. _usedEquipmentLabels keeps labels
 * unique, and flags raised while flowpaths and equipment are built feed the final options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dml;
using Dml.Extensions;
using OLGACustomProperty.Command;
using SPT.Olga.PipeDiscretization;
using SPTToolBox;
using UnitConversion;
using O4W.Properties;

namespace O4W.DmlToOlga
{
    /// <summary>
    /// Besides the injected case, unit handler, report sink, options and well tag, an instance
    /// keeps per-conversion state: the sorted points of interest, the labels already handed out,
    /// the chosen model type, the minimum numerical section length, and two flags that are only
    /// ever switched on while building.
    /// </summary>
    class DmlToOlgaConverter:IDisposable
    {
        /// <summary>
        ///   Constructor.
        /// </summary>
        public DmlToOlgaConverter(Version olgaVersion, Options options, IUnitHandler unitHandler, Case dmlCase, IReportMessage reportMessage, string wellTag)
        {
            this.OlgaVersion = olgaVersion;
            this.Options     = options;
            this.UnitHandler = unitHandler;
            this.DmlCase     = dmlCase;
            this.Report      = reportMessage;
            this.WellTag     = wellTag;
            // Both flags start false here and are only raised later with |=, by initial conditions
            // and by inflow equipment. CreateOptions and the drilling-fluid check at the end of
            // Convert therefore see whatever any flowpath or equipment turned on.
            this.UseThreePhase = false;
            this.UseDrillingFluidInSourceInflow = false;
        }

        /// <summary>
        /// Labels already given to equipment, reservoir contacts, IPR objects and positions. Each
        /// new label is passed through LabelNames.NextUniqueLabel against this list and then added
        /// to it, so two objects never receive the same label within one conversion.
        /// </summary>
        readonly List<string> _usedEquipmentLabels = new List<string>();

        /// <summary>
        ///   Convert to a mode with a casing.
        /// </summary>
        /// <returns>list with components to create in OLGA.</returns>
        public List<ICommandBuilder> Convert()
        {
            var blocks = new List<ICommandBuilder>();
            // Cleared so that a second call to Convert does not treat labels from the previous run
            // as taken.
            _usedEquipmentLabels.Clear();

            // Besides returning the geometry, this sets _sortedPointsOfInterest, ModelType and
            // MinNumericalSectionLength, which every step below reads.
            var well = ConstructWellGeometry();
            // From here on, placement uses each point's AdjustedDepth, the depth snapped onto the
            // discretized pipe interfaces, rather than the raw Depth from the case.
            AdjustDepthsToMatchDiscretization(well, _sortedPointsOfInterest);

            double tubingDepth, wellBottomDepth;
            List<GeometrySectionDefinition> drillstringDefs, wellDefs, wellBottomDefs;
            // Returns the material and wall commands. It fills the three definition lists and
            // reports tubingDepth and wellBottomDepth as the deepest pipe bottom in the tubing and
            // wellbore definitions; both stay 0 when no pipe of that kind was added.
            blocks.AddRange( CreateGeometrySectionDefinitions(
                well.PipeIntervals, out tubingDepth, out wellBottomDepth,
                out drillstringDefs,
                out wellDefs,
                out wellBottomDefs) );

            // Split up geometry sections at connection points
            var connectionPointNodes = SplitGeometrySectionDefinitionsAtConnectionPoints(
                drillstringDefs, wellDefs, wellBottomDefs, this._sortedPointsOfInterest);

            // Segment counts and lengths are copied only after the connection-point split, so each
            // definition gets lengths for the pipes it holds at this point.
            AddPipesToGeometrySections(drillstringDefs, wellDefs, wellBottomDefs, well);
            // Empty definitions are reported (annulus ones only when the annulus carries flow) and
            // then dropped, so flowpath, plot and equipment steps never see a definition without
            // pipes.
            RemoveEmptyGeometrySections(drillstringDefs, wellDefs, wellBottomDefs, true);

            List<FlowPath> drillstringFlowpaths, wellFlowpaths, wellBottomFlowpaths;
            // Creates flowpaths, nodes and connections. It also adds initial conditions, which may
            // raise UseThreePhase.
            blocks.AddRange( CreateFlowPaths(drillstringDefs, wellDefs, wellBottomDefs , tubingDepth, wellBottomDepth, 
                connectionPointNodes, 
                out drillstringFlowpaths, out wellFlowpaths, out wellBottomFlowpaths) );

            // The plot list in the case is rebuilt on every conversion, in the order annulus,
            // tubing, wellbottom.
            DmlCase.ApplicationData.O4WData.Plot.FlowpathLocations.Clear();
            SaveFlowpathLocations(wellDefs);
            SaveFlowpathLocations(drillstringDefs);
            SaveFlowpathLocations(wellBottomDefs);

            // The thermal annulus coupling is only built when the annulus is a flowpath and at
            // least one annulus flowpath exists.
            if (FlowInAnnulus && wellFlowpaths.Count > 0)
            {
                blocks.AddRange( CreateAnnuli(drillstringDefs, wellDefs) );
            }

            // Equipment placement can raise UseThreePhase and UseDrillingFluidInSourceInflow, so
            // it must stay before CreateOptions and the drilling-fluid check below.
            blocks.AddRange( CreateEquipments(_sortedPointsOfInterest, drillstringDefs, wellDefs, wellBottomDefs, tubingDepth, wellBottomDepth) );
            blocks.Add(CreatePvtFiles());
            blocks.Add(CreateOptions());
            // Options comes after all flowpaths and equipment so that the phase setting reflects
            // every flag raised so far.
            blocks.Add(CreateRestart());

            if (HasGlobalTrendData)
                blocks.Add(CreateGlobalTrendDataKeyword());

            // Drilling fluid and feed keywords are added only when the case enables drilling fluid
            // and at least one of initial conditions, a source inflow or a boundary condition uses
            // it.
            if (UseDrillingFluidCaseProperty)
            {
                if (UseDrillingFluidInInitConds || UseDrillingFluidInSourceInflow || UseDrillingFluidInBC)
                    blocks.AddRange(CreateDrillingFluidAndFeed());
            }

            return blocks;
        }

        /// <summary>
        /// Set by ConstructWellGeometry from DmlCase.GetSortedPointsOfInterest and null before
        /// that. The same sequence drives interval splitting, depth adjustment, connection-point
        /// splitting and equipment placement, so all of them see the points in the same order.
        /// </summary>
        IEnumerable<IPointOfInterest> _sortedPointsOfInterest;

        /// <summary>
        /// Writes AdjustedDepth on each point of interest in place, using
        /// WellGeometry.GetAdjustedDepth. Inflow zones adjust both top and bottom with the flag set
        /// to true; every other point passes its IsBoundaryEquipment result as that flag.
        /// </summary>
        static void AdjustDepthsToMatchDiscretization(WellGeometry wellGeometry, IEnumerable<IPointOfInterest> sortedPointsOfInterest)
        {
            foreach (var poi in sortedPointsOfInterest)
            {
                var reservoirInflow = poi as ReservoirInflow;
                if (reservoirInflow != null && reservoirInflow.IsInflowZone)
                {
                    reservoirInflow.AdjustedDepth = wellGeometry.GetAdjustedDepth(reservoirInflow.Depth, true);
                    reservoirInflow.InflowZone.AdjustedBottomDepth = wellGeometry.GetAdjustedDepth(reservoirInflow.InflowZone.BottomDepth, true);
                }
                else
                {
                    poi.AdjustedDepth = wellGeometry.GetAdjustedDepth(poi.Depth, poi.IsBoundaryEquipment());
                }
            }
        }

        /// <summary>
        ///   Prerun the convert equipments to get the discretization.
        /// </summary>
        /// <returns>List</returns>
        public WellGeometry Preview()
        {
            // Builds the geometry without creating commands. It still sets
            // _sortedPointsOfInterest, ModelType and MinNumericalSectionLength on this instance as
            // a side effect.
            var well = ConstructWellGeometry();

            return well;
        }

        /// <summary>
        /// Order matters here. Discretization parameters are updated with the bottom of the last
        /// interval before anything reads them. The model type is decided on the intervals before
        /// equipment splits. Intervals are split at points of interest before the WellGeometry
        /// exists. Small pipes are merged before discretizing, so that each PipeDef lines up with a
        /// final pipe interval.
        /// </summary>
        WellGeometry ConstructWellGeometry()
        {
            // false is passed as useInitialBitDepth. When the annulus carries no flow, the
            // returned intervals already have the annulus fluid folded into the tubing wall.
            var intervals = GetWellGeometryIntervals(DmlCase, false);
            Conversion.UpdateDiscretizationParameters(intervals.Last().Bottom);
            // FindMinSectionLength returns the largest OuterDiameter among the intervals. That
            // value is later used as the split tolerance and as the hit margin for matching
            // connection points.
            MinNumericalSectionLength = FindMinSectionLength(intervals);

            _sortedPointsOfInterest = DmlCase.GetSortedPointsOfInterest();
            // Uses the last interval's type before AddEquipmentIntervals clones and splits it; a
            // split clone keeps the type, so the result would be the same afterwards.
            ModelType = DesideModelToGenerate(intervals);
            AddEquipmentIntervals(intervals, _sortedPointsOfInterest, Conversion);
            var well = SetupWellGeometry(intervals);

            well.MergeSmallPipeIntervals();

            DiscretizePipes(Conversion, well);

            return well;
        }

        /// <summary>
        /// The simplified survey is interpolated at the top of the first interval, and that point's
        /// X and Y become the horizontal origin passed to WellGeometry. Requires at least one
        /// interval, since index 0 is read.
        /// </summary>
        private WellGeometry SetupWellGeometry(vector<WellGeometryInterval> wellGeometryIntervals)
        {
            var surveyToConvert = GetSurveyToConvert(DmlCase).Interpolate(wellGeometryIntervals[0].Top);
            return new WellGeometry(wellGeometryIntervals, Conversion, MinNumericalSectionLength, surveyToConvert.X, surveyToConvert.Y, Report);
        }

        /// <summary>
        /// Adds one plot location per definition, labeled like its flowpath. For a reversed
        /// definition the inlet depth is MaxDepth and the top distance is XEnd; otherwise they are
        /// MinDepth and XStart.
        /// </summary>
        private void SaveFlowpathLocations(IEnumerable<GeometrySectionDefinition> defs)
        {
            foreach (var geometrySectionDefinition in defs)
            {
                var flowpathLocations = new FlowpathLocation
                    {
                        Name = GetFlowPathLabel(geometrySectionDefinition), 
                        FromBottomToTop = geometrySectionDefinition.Reversed, 
                        InletDepth = geometrySectionDefinition.Reversed ? geometrySectionDefinition.MaxDepth : geometrySectionDefinition.MinDepth, 
                        HorizontalDistanceAtTop = geometrySectionDefinition.Reversed ? geometrySectionDefinition.XEnd : geometrySectionDefinition.XStart,
                    };
                DmlCase.ApplicationData.O4WData.Plot.FlowpathLocations.Add(flowpathLocations);
            }
        }

        /// <summary>
        /// Returns the largest OuterDiameter over all intervals, or 0 when there are none or none
        /// is positive. Example: diameters 0.2, 0.3 and 0.25 give 0.3.
        /// </summary>
        static double FindMinSectionLength(IEnumerable<WellGeometryInterval> wellGeometry)
        {
            var minLength = 0.0;
            foreach (var w in wellGeometry)
            {
                if(w.OuterDiameter > minLength)
                    minLength = w.OuterDiameter;
            }
            return minLength;
        }

        #region Properties

        internal Case DmlCase { get; private set; }
        internal IUnitHandler UnitHandler { get; private set; }
        internal IReportMessage Report { get; private set; }
        internal Version OlgaVersion { get; private set; }
        internal Options Options { get; private set; }
        internal string WellTag { get; private set; }
        internal OlgaModelType ModelType { get; private set; }
        /// <summary>
        /// True only for the model that includes a wellbore section below the tubing. It gates the
        /// wellbore definition, its factories and equipment containers, its flowpath and its start
        /// point.
        /// </summary>
        internal bool HasWellBottomSection { get { return ModelType == OlgaModelType.ConnectedAnnulusAndTubingWithWellbore; } }
        /// <summary>
        /// Case-wide switch; each specific use below must also be enabled for drilling fluid
        /// keywords to be produced.
        /// </summary>
        bool UseDrillingFluidCaseProperty { get { return DmlCase.ApplicationData.O4WData.Conversion.UseDrillingFluid; } }
        bool UseDrillingFluidInInitConds  { get { return DmlCase.Operation.StartupConditions.UseDrillingFluid; } }
        /// <summary>
        /// True when the annulus boundary condition or any tubing's production boundary condition
        /// uses drilling fluid. The loop condition stops at the first tubing that does.
        /// </summary>
        internal bool UseDrillingFluidInBC
        {
            get {
                    var use = AnnulusBoundaryCondition.UseDrillingFluid;
                    for(int i=0;i<NumberOfTubingStrings && !use;++i)
                        use = GetProductionBoundaryConditions(i).UseDrillingFluid;
                    return use;
                }
        }
        internal bool UseThreePhase { get; private set; }
        #endregion

        internal bool UseDrillingFluidInSourceInflow { get; private set; }

        /// <summary>
        /// Used when the annulus is not a flowpath: folds the fluid standing outside the tubing
        /// into the first drillstring interval's wall. Fluid i spans from the previous fluid's
        /// bottom (0 for the first) to its own BottomDepth. Every interval overlapping that span is
        /// cloned, given a fluid layer plus the wellbore's casing layers, and trimmed to the span.
        /// The result holds one clone per fluid and interval overlap.
        /// </summary>
        vector<WellGeometryInterval> AddCasingAndAnnulusFluidToProduction(IList<WellGeometryInterval> intervals, WellboreGeometry wellboreGeometry)
        {
            var newInterval = new vector<WellGeometryInterval>();
            // At least one annulus fluid is required, otherwise the conversion stops with this
            // exception.
            if (wellboreGeometry.AnnulusFluid.Count == 0)
                throw new Exception("Need to specify fluid outside the production tubing.");

            double topDepth = 0;
            foreach (var item in wellboreGeometry.AnnulusFluid)
            {
                double bottomDepth = item.BottomDepth;
                // The last fluid is stretched to the bottom of the last interval, so every depth
                // of the well is covered by some fluid.
                if (item == wellboreGeometry.AnnulusFluid.Last())
                    bottomDepth = intervals.Last().Bottom;
                var viscosity = item.Fluid.ThermophysicalProperties.StaticViscosity;
                // The fluid becomes a thermal material built from its density, thermal
                // conductivity, specific heat and static viscosity.
                var mat = new CasingLayerMaterial(CasingLayerMaterial.Type_e.ThermoTypeAssignment, item.Fluid.Density,
                                                                                                                                                    item.Fluid.ThermophysicalProperties.ThermalConductivity,
                                                                                                                                                    item.Fluid.ThermophysicalProperties.SpecificHeat,
                                                                                                                                                    viscosity);
                string name = item.Fluid.Name;
                foreach (var interval in intervals)
                {
                    // Strict comparisons, so intervals that only touch the span at an end are
                    // skipped. Example: span 0 to 500 and interval 500 to 800 gives 500 > 500
                    // false.
                    if (topDepth < interval.Bottom && bottomDepth > interval.Top)
                    {
                        var newWellInterval = (WellGeometryInterval) interval.Clone();
                        var drillstringInterval = newWellInterval.MultipleTubingInterval.DrillstringIntervals[0];
                        // Debris intervals get no fluid layer, only the wellbore casing layers
                        // appended below.
                        if (newWellInterval.Type != WellGeometryInterval.WellGeometryType_e.Debris) {
                            // The fluid layer fills the gap between the casing or hole radius and
                            // the tubing outer radius. Example: outer diameter 0.2 and tubing
                            // radius 0.05 give a thickness of 0.05.
                            var thickness = newWellInterval.OuterDiameter / 2 - drillstringInterval.OuterRadius;
                            // A tubing as wide as, or wider than, the surrounding casing or hole
                            // stops the conversion with a message giving the depth and tubing
                            // diameter.
                            if (Scientific.IsLessEqual(thickness, 0))
                                throw new Exception("The diameter of the casing/liner/open hole at MD " +
                                    Report.GetReportableLength(interval.Top) + " must be larger than the tubing diameter " +
                                    Report.GetReportableDiameter(drillstringInterval.OuterRadius*2));
                            drillstringInterval.CasingLayers.Layers.Add(new CasingLayer(name, mat, thickness));
                        }
                        // Appended after the fluid layer, so the layer list is the fluid first and
                        // then the interval's own wellbore layers.
                        drillstringInterval.CasingLayers.Layers.AddRange(interval.WellboreInterval.CasingLayers.Layers);
                        // The clone is added before trimming; the Top and Bottom changes below act
                        // on the same object, so they still show in the result.
                        newInterval.push_back(newWellInterval);
                        // Span lies strictly inside this interval: trim both ends and stop, since
                        // no deeper interval can overlap.
                        if (topDepth > interval.Top && bottomDepth < interval.Bottom)
                        {
                            newWellInterval.Top = topDepth;
                            newWellInterval.Bottom = bottomDepth;
                            break;
                        }
                        // Span starts inside this interval: trim the top and keep going. Span ends
                        // inside it: trim the bottom and stop. Example: span 300 to 1200 over
                        // intervals 0-500, 500-1000, 1000-1500 yields 300-500, 500-1000 untouched,
                        // and 1000-1200.
                        if (topDepth > interval.Top)
                            newWellInterval.Top = topDepth;
                        else if (bottomDepth < interval.Bottom)
                        {
                            newWellInterval.Bottom = bottomDepth;
                            break;
                        }
                    }
                }
                // The next fluid starts where this one ended.
                topDepth = bottomDepth;
            }
            return newInterval;
        }

        /// <summary>
        /// Validate if the mud file input is in PVT Files section.
        /// </summary>
        /// <param name="fluid">Fluid information</param>
        /// <returns></returns>
        private bool IsValidFluid(string fluid)
        {
            // Points just past the first '(' in the fluid tag.
            var pvtFileIndex = fluid.IndexOf("(") + 1;
            if (pvtFileIndex == -1)
                return false;
            // The file name is taken as the text up to the first ')'.
            var pvtFileIndexEnd = fluid.IndexOf(")");
            if (pvtFileIndexEnd == -1)
                return false;
            // Example: a tag "Mud1 (mud.tab)" yields "mud.tab".
            var fluidfileName = fluid.Substring(pvtFileIndex, pvtFileIndexEnd - pvtFileIndex);
            // Valid when any PVT file name in the case contains that text; string.Contains is an
            // ordinal, case-sensitive substring test.
            return DmlCase.Operation.PvtFilename.Any(pvt => pvt.Contains(fluidfileName));
        }

        /// <summary>
        /// Splits one flowpath's initial conditions into one block per run of pipes sharing a
        /// drilling fluid, each with its own feed and pipe list. The fluid entries are depth and
        /// fluid-tag pairs. A new block only starts where the fluid changes. The list comes back
        /// empty when no fluid is set, and the caller turns that into an exception.
        /// </summary>
        IEnumerable<InitialConditions> AddDrillingFluidAndSplitInitCond(InitialConditions initCond, IEnumerable<DepthStringProperty> initialStringProps, GeometrySectionDefinition section, double totalDepth)
        {
            var initialCondList = new List<InitialConditions>();
            var fluidDepths = new List<double>();
            var fluidfiles = new List<string>();
            var lastFluid = "";
            foreach (var prop in initialStringProps)
            {
                var fluid = prop.Value;
                // An empty entry does not reset lastFluid, so the sequence A, empty, A yields a
                // single A block that starts at the first A's depth.
                if (fluid == "" || fluid == lastFluid)
                    continue;   // Defaults to water in Olga.
                // Every named fluid must point at a configured PVT file, otherwise the conversion
                // stops.
                if (!IsValidFluid(fluid))
                    throw new Exception( " -> Fluid file can not be found: " + fluid );
                fluidDepths.Add( prop.Property );
                fluidfiles.Add( fluid );
                lastFluid = fluid;
            }
            if (fluidfiles.Count > 0 && fluidDepths.Count == fluidfiles.Count)
            {
                // Running count of segments already assigned; each divided block starts at this
                // offset.
                int counter = 0;
                // Reversed definitions hold their pipes deepest first
                // (AddSectionPipesAndIntervalIndex inserts them at the front). The fluids are
                // reversed too, so both lists are walked from the bottom up.
                if (section.Reversed)
                {
                    fluidDepths.Reverse();
                    fluidfiles.Reverse();
                    int sectionIndex = 0;
                    for (int index = 0; index < fluidDepths.Count; index++)
                    {
                        List<string> sectionNames = new List<string>();
                        int sectionCount = 0;
                        for (; sectionIndex < section.Pipes.Count; sectionIndex++)
                        {
                            Pipe pipeSection = section.Pipes[sectionIndex];
                            // Collection stops at the first pipe whose top is at or above the
                            // fluid's start depth, with 1e-10 slack. Example: pipe tops 2000,
                            // 1000, 0 and fluids A at 0, B at 1500 give B the pipe at 2000 and A
                            // the other two.
                            if (pipeSection.TopDepth <= fluidDepths[index] - 1e-10)
                                break;
                            sectionNames.Add(pipeSection.Label);
                            sectionCount += pipeSection.NSegments;
                        }
                        if (sectionCount > 0)
                        {
                            InitialConditions newInitCond = initCond.ConstructDividedInitialConditions(counter, sectionCount);
                            string fluidLabelWithoutPvtFile = RemovePvtFileName(fluidfiles[index]);
                            // The feed label is built the same way as in
                            // CreateDrillingFluidAndFeed, from the fluid name without its file
                            // part plus the well tag, so the two refer to the same feed.
                            newInitCond.Feed = LabelNames.DecoratedFeedLabel(fluidLabelWithoutPvtFile, WellTag);
                            newInitCond.Pipes = sectionNames;
                            initialCondList.Add(newInitCond);
                            counter += sectionCount;
                        }
                    }
                }
                else
                {
                    // A sentinel just below totalDepth gives the last fluid an upper bound past
                    // any pipe top.
                    fluidDepths.Add(totalDepth + 2e-10);
                    int sectionIndex = 0;
                    for (int index = 0; index < fluidDepths.Count - 1; index++)
                    {
                        List<string> sectionNames = new List<string>();
                        int sectionCount = 0;
                        for (; sectionIndex < section.Pipes.Count; sectionIndex++)
                        {
                            Pipe pipeSection = section.Pipes[sectionIndex];
                            // Pipes are walked top down. A pipe belongs to fluid i when its top
                            // lies between fluid i's depth and fluid i+1's depth. Example: pipe
                            // tops 0, 500, 1000 with A at 0 and B at 600 give A the first two
                            // pipes and B the third.
                            if (pipeSection.TopDepth > fluidDepths[index] - 1e-10 &&
                                pipeSection.TopDepth < fluidDepths[index + 1] - 1e-10)
                            {
                                sectionNames.Add(pipeSection.Label);
                                sectionCount += pipeSection.NSegments;
                            }
                            else
                                break;
                        }
                        if (sectionCount > 0)
                        {
                            InitialConditions newInitCond = initCond.ConstructDividedInitialConditions(counter, sectionCount);
                            string fluidLabelWithoutPvtFile = RemovePvtFileName(fluidfiles[index]);
                            newInitCond.Feed = LabelNames.DecoratedFeedLabel(fluidLabelWithoutPvtFile, WellTag);
                            newInitCond.Pipes = sectionNames;
                            initialCondList.Add(newInitCond);
                            counter += sectionCount;
                        }
                    }
                }
            }
            return initialCondList;
        }

        /// <summary>
        ///   Add reservoir inflow to flowpath.
        /// </summary>
        /// <param name="fac">Factory</param>
        /// <param name="flowPath">Flowpath to equipment</param>
        /// <param name="reservoirInflow"></param>
        /// <param name="section">Geometry section</param>
        ICommandBuilder AddReservoirContact(EquipmentFactory fac, FlowPath flowPath, ReservoirInflow reservoirInflow, GeometrySectionDefinition section)
        {
            // The contact label is the inflow name with the well tag prefix, made unique and
            // reserved.
            string label = LabelNames.NextUniqueLabel(_usedEquipmentLabels, LabelNames.DecoratedLabelByPreFix(reservoirInflow.Name, WellTag));
            var rc = fac.CreateReservoirContact(reservoirInflow, label);
            _usedEquipmentLabels.Add(label);
          
            string pipeLabel; int section1; double placedAtDepth;
            // The inflow-zone flag is passed as the boundary flag to the pipe search. A warning is
            // issued only when the placed depth differs from the requested one, and " top" is
            // added to the name for zones.
            if (section.FindPipeAndSectionAtDepth(reservoirInflow.AdjustedDepth, reservoirInflow.IsInflowZone, out pipeLabel, out section1, out placedAtDepth))
                ReportEquipmentPlacedAtDepth(reservoirInflow.Name + (reservoirInflow.IsInflowZone?" top":""), reservoirInflow.Depth, placedAtDepth);
            else
            {
                ReportPipeSectionNotFound(reservoirInflow.Type, reservoirInflow.Depth);
                // The contact is then not attached to the flowpath and no IPR is made, although
                // its label stays reserved.
                return null;
            }
            // Marks where the contact starts, using the contact's TopPos label.
            flowPath.OlgaObjects.Add(new Position(rc.TopPos, flowPath.Label, pipeLabel, section1, reservoirInflow.IsInflowZone));

            // A zone also needs a bottom position, placed at the zone's adjusted bottom depth.
            if (reservoirInflow.IsInflowZone)
            {
                double placedAtBottomDepth;
                // ReportZoneAtDepth warns when the zone's top and bottom end up at the same place,
                // and otherwise reports a shifted bottom.
                if (section.FindPipeAndSectionAtDepth(reservoirInflow.InflowZone.AdjustedBottomDepth, true, out pipeLabel, out section1, out placedAtBottomDepth))
                    ReportZoneAtDepth(reservoirInflow.Name, reservoirInflow.InflowZone.BottomDepth, placedAtBottomDepth, placedAtDepth);
                else
                {
                    ReportPipeSectionNotFound(reservoirInflow.Type, reservoirInflow.InflowZone.BottomDepth);
                    return null;
                }
                flowPath.OlgaObjects.Add(new Position(rc.BottomPos, flowPath.Label, pipeLabel, section1, true));
            }

            // The IPR label comes from the contact's Ipr name and is made unique against all
            // labels used so far.
            string iprLabel = LabelNames.NextUniqueLabel(_usedEquipmentLabels, rc.Ipr);
            var ipr = new Ipr(reservoirInflow, iprLabel);
            _usedEquipmentLabels.Add(iprLabel);
            // The IPR goes into the flowpath before the contact.
            flowPath.OlgaObjects.Add(ipr);
            flowPath.OlgaObjects.Add(rc);

            // Returns the IPR rather than the contact, and the option check in the five-argument
            // AddEquipment inspects this object.
            return ipr;
        }

        #region Add Geometries

        /// <summary>
        /// Appends one pipe built from a geometry interval to a section definition. Reversed
        /// definitions receive pipes at the front, so with intervals visited top down their list
        /// ends up deepest first. IntervalIndex is kept parallel to Pipes so CopyPipeSectionLengths
        /// can find each pipe's interval.
        /// </summary>
        void AddSectionPipesAndIntervalIndex(GeometrySectionDefinition geoSectionDef, PipeInterval pipeInterval, int idGeometryInterval, int numOfSectionPipes, double diameter, string wallLabel)
        {
            string label = geoSectionDef.Label;
            bool reversed = geoSectionDef.Reversed;
            // In reversed definitions StartDepthIndex is overwritten for every pipe, so it ends
            // one past the deepest interval. Otherwise it is set only by the first pipe.
            // SetStartPointOfGeometrySectionDefinition undoes the +1 when it reads the index.
            if (reversed)
                geoSectionDef.StartDepthIndex = idGeometryInterval + 1;
            else
                if (geoSectionDef.StartDepthIndex < 0)
                    geoSectionDef.StartDepthIndex = idGeometryInterval;
            // Numbers run 1..n in list order either way. Example: with numOfSectionPipes 3 in a
            // reversed definition, the first (shallowest) pipe gets 3, the next 2 and the deepest
            // 1, and the deepest ends up first.
            int sectionNumber = reversed ? numOfSectionPipes - geoSectionDef.Pipes.Count : geoSectionDef.Pipes.Count + 1;
            // Wellbore intervals get roughness 0.001; every other interval type gets 0.00005.
            double roughness = pipeInterval.Type == WellGeometryInterval.WellGeometryType_e.Wellbore ? 0.001 : 0.00005;
            var pipe = new Pipe(LabelNames.DecoratedPipeLabel(label, UnitHandler, sectionNumber, pipeInterval.Top, pipeInterval.Bottom), diameter,
                                                 roughness, wallLabel, pipeInterval, reversed);
            if (reversed)
            {
                geoSectionDef.Pipes.Insert(0, pipe);
                geoSectionDef.IntervalIndex.Insert(0, idGeometryInterval);
            }
            else
            {
                geoSectionDef.Pipes.Add(pipe);
                geoSectionDef.IntervalIndex.Add(idGeometryInterval);
            }
        }

        /// <summary>
        /// Builds one wall from a set of casing layers, one material and one thickness per layer.
        /// Materials and the wall are deduplicated through the shared lists, and the stored wall is
        /// returned, so its label may belong to an equal wall made earlier or be a renamed one.
        /// </summary>
        Wall CreateWall(List<Wall> wallList, List<Material> materialList, CasingLayers casingLayers, string sectionDefLabel)
        {
            Wall wall = new Wall(LabelNames.DecoratedLabelByPreFix(sectionDefLabel, WellTag));
            foreach (var casingLayer in casingLayers.Layers)
            {
                Material material = new Material(LabelNames.DecoratedLabelByPreFix(casingLayer.MaterialLabel, WellTag), casingLayer.CasingLayerMaterial);
                // The material may be swapped for an equal one already in the list; the wall
                // refers to whichever label survives.
                material = AddMaterialAndAssignUniqueLabel(materialList, material);
                wall.Materials.Add(material.Label);
                wall.Thickness.Add(casingLayer.Thickness);
            }
            return AddWallAndAssignUniqueLabel(wallList, wall);
        }

        /// <summary>
        /// Uses the list's equality test, which calls Material.Equals. When an equal material
        /// exists, the stored instance is returned and the new one is dropped. Otherwise the new
        /// one gets a label not yet used in the list and is added.
        /// </summary>
        internal static Material AddMaterialAndAssignUniqueLabel(IList<Material> materialList, Material material)
        {
            if (materialList.Contains(material))
                return materialList[materialList.IndexOf(material)];
            material.Label = LabelNames.NextUniqueLabel(materialList.Select(m=>m.Label).ToList(), material.Label);
            materialList.Add(material);

            return material;
        }

        /// <summary>
        /// Same deduplication as for materials, using Wall equality, so identical layer stacks from
        /// different definitions share one wall command.
        /// </summary>
        internal static Wall AddWallAndAssignUniqueLabel(IList<Wall> wallList, Wall wall)
        {
            if (wallList.Contains(wall))
                return wallList[wallList.IndexOf(wall)];
            wall.Label = LabelNames.NextUniqueLabel(wallList.Select(w=>w.Label).ToList(), wall.Label);
            wallList.Add(wall);

            return wall;
        }

        /// <summary>
        /// Copies the discretized segment count and lengths into each pipe, finding its geometry
        /// interval through the parallel IntervalIndex list. Reversed definitions take a clone with
        /// the lengths reversed, so the lengths run in the same deepest-first order as their pipes.
        /// </summary>
        static void CopyPipeSectionLengths(WellGeometry copyFrom, GeometrySectionDefinition copyTo)
        {
            int sectionIndex = 0;
            foreach (Pipe pipe in copyTo.Pipes)
            {
                var idGeometryInterval = copyTo.IntervalIndex[sectionIndex];
                PipeDef pipeDef;
                if (copyTo.Reversed)
                {
                    pipeDef = (PipeDef) copyFrom.PipeIntervals[idGeometryInterval].PipeDef.Clone();
                    pipeDef.SectionLengths.Reverse();
                }
                else
                    pipeDef = copyFrom.PipeIntervals[idGeometryInterval].PipeDef;

                pipe.NSegments = pipeDef.Count;
                // AddRange appends, so the pipe's LSegments are expected to be empty before this
                // is called.
                pipe.LSegments.AddRange(pipeDef.SectionLengths);
                ++sectionIndex;
            }
        }

        /// <summary>
        /// One PipeDef per consecutive depth pair. The length is the difference, and the minimum
        /// section count and maximum section length are taken from the conversion settings for that
        /// depth range. Example: depths 0, 500 and 1200 give lengths 500 and 700.
        /// </summary>
        static vector<PipeDef> CreatePipeList(IList<double> depths, O4WDataConversion o4WDataConversion)
        {
            var pipeDefList = new vector<PipeDef>();
            for (int index = 0; index < depths.Count - 1; index++)
            {
                var devisionParam = o4WDataConversion.FindMinimumDiscretizationParametersInInterval(depths[index], depths[index + 1]);
                pipeDefList.push_back(new PipeDef(depths[index + 1] - depths[index], 
                                                                           devisionParam.MinNumbOfSections,
                                                                           devisionParam.MaxSectionLength));
            }
            return pipeDefList;
        }

        /// <summary>
        /// All three kinds of definition get their lengths from the same well geometry.
        /// </summary>
        static void AddPipesToGeometrySections(IEnumerable<GeometrySectionDefinition> drillstringDefs, IEnumerable<GeometrySectionDefinition> wellDefs, IEnumerable<GeometrySectionDefinition> wellBottomDefs, WellGeometry wellGeometry)
        {
            foreach (var def in drillstringDefs)
                CopyPipeSectionLengths(wellGeometry, def);
            foreach (var def in wellDefs)
                CopyPipeSectionLengths(wellGeometry, def);
            foreach (var def in wellBottomDefs)
                CopyPipeSectionLengths(wellGeometry, def);
        }

        /// <summary>
        /// The depth list has one more entry than there are intervals, so pipe def i matches
        /// PipeIntervals[i]. PipeDiscretization.Discretize is called with 6000 as its second
        /// argument before the results are cloned back.
        /// </summary>
        static void DiscretizePipes(O4WDataConversion conversion, WellGeometry wellGeometry)
        {
            var pipeDefList = CreatePipeList(GetDepthsOfGeometryIntervals(wellGeometry.PipeIntervals), conversion);          
            PipeDiscretization.Discretize(pipeDefList, 6000);
            for (int i = 0; i < pipeDefList.Count; i++)
            {
                // Each interval gets its own clone of the discretized def.
                wellGeometry.PipeIntervals[i].PipeDef = (PipeDef) pipeDefList[i].Clone();
            }
        }

        /// <summary>
        /// Reports each empty definition by label when asked to, with annulus ones only reported
        /// when the annulus carries flow. Then it removes every empty definition from all three
        /// lists, whatever report is.
        /// </summary>
        void RemoveEmptyGeometrySections(List<GeometrySectionDefinition> drillstringDefs, List<GeometrySectionDefinition> wellDefs, List<GeometrySectionDefinition> wellBottomDefs, bool report)
        {
            if (report)
            {
                foreach (var geometrySectionDef in drillstringDefs.Where(geometrySectionDef => geometrySectionDef.IsEmpty))
                    ReportIgnoredEmptyFlowPath(geometrySectionDef.Label);
                if (FlowInAnnulus)
                {
                    foreach (var geometrySectionDef in wellDefs.Where(geometrySectionDef => geometrySectionDef.IsEmpty))
                        ReportIgnoredEmptyFlowPath(geometrySectionDef.Label);
                }
                foreach (var geometrySectionDef in wellBottomDefs.Where(geometrySectionDef => geometrySectionDef.IsEmpty))
                    ReportIgnoredEmptyFlowPath(geometrySectionDef.Label);
            }

            drillstringDefs.RemoveAll(v => v.IsEmpty);
            wellDefs.RemoveAll(v => v.IsEmpty);
            wellBottomDefs.RemoveAll(v => v.IsEmpty);
        }

        /// <summary>
        /// Returns the first interval's top followed by every interval's bottom, or an empty list
        /// when there are no intervals. Example: intervals 0-300 and 300-900 give 0, 300, 900.
        /// </summary>
        static vector<double> GetDepthsOfGeometryIntervals(IList<PipeInterval> pipeIntervals)
        {
            vector<double> depthOfGeometryIntervals = new vector<double>();
            if (pipeIntervals.Any())
            {
                depthOfGeometryIntervals.push_back(pipeIntervals.First().Top);
                foreach (var pipeInterval in pipeIntervals)
                    depthOfGeometryIntervals.push_back(pipeInterval.Bottom);                
            }
            return depthOfGeometryIntervals;
        }

        /// <summary>
        /// Counts the pipes each definition will receive, for numbering pipes in reversed
        /// definitions. A Casing interval adds one pipe to each tubing string present and one
        /// annulus pipe. Debris adds only tubing pipes. WellBottom and Wellbore go to the wellbore
        /// count when the annulus carries flow, and to the tubings otherwise. Other types add
        /// nothing.
        /// </summary>
        void GetNumOfPipes(IList<PipeInterval> pipeIntervals, out List<int> numbOfTubingPipesForTubingStrings, out int numbOfCasingPipes, out int numbOfWellBottomPipes)
        {
            numbOfCasingPipes = numbOfWellBottomPipes = 0;
            // One counter per tubing string, sized from the first interval's tubing string count.
            numbOfTubingPipesForTubingStrings = new List<int>(new int[pipeIntervals[0].NumberOfTubingStrings]);
            foreach (var pipeInterval in pipeIntervals)
            {
                switch (pipeInterval.Type)
                {
                    case WellGeometryInterval.WellGeometryType_e.Casing:
                        IncreasenumbOfTubingPipesForTubingStrings(pipeInterval, numbOfTubingPipesForTubingStrings);
                        ++numbOfCasingPipes;
                        continue;
                    case WellGeometryInterval.WellGeometryType_e.Debris:
                        IncreasenumbOfTubingPipesForTubingStrings(pipeInterval, numbOfTubingPipesForTubingStrings);
                        break;
                    case WellGeometryInterval.WellGeometryType_e.WellBottom:
                    case WellGeometryInterval.WellGeometryType_e.Wellbore:
                        if (FlowInAnnulus)
                            ++numbOfWellBottomPipes;
                        else
                            IncreasenumbOfTubingPipesForTubingStrings(pipeInterval, numbOfTubingPipesForTubingStrings);
                        break;
                }
            }
        }

        /// <summary>
        /// Adds one to the counter of each tubing string present in this interval; strings beyond
        /// its NumberOfTubingStrings are untouched.
        /// </summary>
        static void IncreasenumbOfTubingPipesForTubingStrings(WellGeometryInterval wgi, List<int> numbOfTubingPipesForTubingStrings)
        {
            for (int numOfTubingString = 0; numOfTubingString < wgi.NumberOfTubingStrings; ++numOfTubingString)
            {
                ++numbOfTubingPipesForTubingStrings[numOfTubingString];
            }
        }

        /// <summary>
        /// Copies the cached simplified survey. When its last MD is shorter than the full survey's
        /// last MD, the difference is reported as warning 4 together with the point counts. Both
        /// surveys must have at least one section, since Last() throws on an empty sequence.
        /// </summary>
        Survey GetSurveyToConvert(Case dmlCase)
        {
            var survey = new Survey();
            foreach (var item in dmlCase.Well.Survey.GetCachedSimplifiedSurvey())
                survey.SurveySection.Add(item);
            var initialOffsetMd = dmlCase.Well.Survey.SurveySection.Last().Md - survey.SurveySection.Last().Md;
            if (Scientific.IsGreater(initialOffsetMd, 0))
                ReportSurveySimplification(dmlCase.Well.Survey.SurveySection.Count, survey.SurveySection.Count, initialOffsetMd);
            return survey;
        }

        /// <summary>
        /// When the annulus is not a flowpath, the intervals are rebuilt so that the annulus fluid
        /// becomes part of the tubing wall.
        /// </summary>
        vector<WellGeometryInterval> GetWellGeometryIntervals(Case dmlCase, bool useInitialBitDepth)
        {
            var hasRiser = dmlCase.Well.WellTopology.CanHaveRiser;
            var intervals = dmlCase.GetWellGeometryIntervals(useInitialBitDepth, hasRiser, dmlCase.Operation.MaxSurveyPoints);
            if (!dmlCase.ApplicationData.O4WData.Conversion.FlowInAnnulus)
                intervals = AddCasingAndAnnulusFluidToProduction(intervals, dmlCase.Well.WellboreGeometry);

            return intervals;
        }

        /// <summary>
        /// Every type except Debris, WellBottom and Wellbore counts as an annulus interval.
        /// </summary>
        static bool IsAnnulusInterval(WellGeometryInterval.WellGeometryType_e type)
        {
            return type != WellGeometryInterval.WellGeometryType_e.Debris && type != WellGeometryInterval.WellGeometryType_e.WellBottom
                       && type != WellGeometryInterval.WellGeometryType_e.Wellbore;
        }

        /// <summary>
        /// In the Tubing model every interval, wellbore included, becomes part of the tubing
        /// flowpath; otherwise WellBottom and Wellbore intervals are left for the wellbore
        /// definition.
        /// </summary>
        bool IsTubingInterval(WellGeometryInterval.WellGeometryType_e type)
        {
            if (ModelType == OlgaModelType.Tubing)
                return true;
            return type != WellGeometryInterval.WellGeometryType_e.WellBottom && type != WellGeometryInterval.WellGeometryType_e.Wellbore;
        }

        /// <summary>
        /// Every type except Debris and Casing belongs to the wellbore definition.
        /// </summary>
        static bool IsWellBottomInterval(WellGeometryInterval.WellGeometryType_e type)
        {
            return type != WellGeometryInterval.WellGeometryType_e.Debris && type != WellGeometryInterval.WellGeometryType_e.Casing;
        }

        /// <summary>
        /// Routes annulus intervals by tubing count: an interval with exactly k tubing strings,
        /// holes not counted, goes to the k-th annulus definition.
        /// </summary>
        static bool IsAnnulusIntervalWithSpecifedNumbOfTubings(WellGeometryInterval wgi, int numbOfTubings)
        {
            return IsAnnulusInterval(wgi.Type) && wgi.NumberOfTubingStringsNotHole == numbOfTubings;
        }

        /// <summary>
        /// Cuts at the last " (" using an ordinal search. Example: "Oil (oil.tab)" gives "Oil"; a
        /// tag without " (" is returned unchanged.
        /// </summary>
        internal static string RemovePvtFileName(string fluidTagWithFileName)
        {
            string label = fluidTagWithFileName;
            var labelStart = fluidTagWithFileName.LastIndexOf(" (", StringComparison.Ordinal);
            if (labelStart >= 0)
                label = fluidTagWithFileName.Substring(0, labelStart);
            return label;
        }

        /// <summary>
        /// Only definitions with a non-negative StartDepthIndex get a start point. A reversed
        /// definition subtracts 1 to reach its deepest interval and starts at that interval's
        /// bottom coordinates; any other definition starts at its first interval's top. ZStart is
        /// always set to 0.
        /// </summary>
        static void SetStartPointOfGeometrySectionDefinition(GeometrySectionDefinition geoSectionDef, IList<PipeInterval> pipeIntervals)
        {
            if (geoSectionDef.StartDepthIndex >= 0)
            {
                PipeInterval pipeInterval = pipeIntervals[geoSectionDef.StartDepthIndex - (geoSectionDef.Reversed ? 1 : 0)];
                geoSectionDef.XStart = geoSectionDef.Reversed ? pipeInterval.XBottom : pipeInterval.XTop;
                geoSectionDef.YStart = geoSectionDef.Reversed ? pipeInterval.YBottom : pipeInterval.YTop;
                geoSectionDef.ZStart = 0;
            }
        }

        /// <summary>
        /// Splits intervals so that the interval specified by the index has a bottom depth that is the same as the bottom depth
        /// parameter  and the next interval has a top depth that is equal to the depth parameter;
        /// </summary>
        /// <param name="intervals">The intervals to evaluate</param>
        /// <param name="depth">The depth that is used to split the interval pair </param>
        /// <param name="fixateSplit">Fixate a split depth.</param>
        static void SplitIntervalAtDepth(IList<WellGeometryInterval> intervals, double depth, bool fixateSplit = false)
        {
            for (int index = 0; index < intervals.Count; index++)
            {
                WellGeometryInterval interval = intervals[index];
                // The depth lies strictly inside: the clone becomes the lower part and the
                // original keeps the upper part. Both sides of the new interface carry the fixed
                // flag. Example: 0-1000 split at 400 gives 0-400 and 400-1000.
                if (depth < interval.Bottom && depth > interval.Top)
                {
                    var varClone = (WellGeometryInterval) interval.Clone();
                    varClone.Top = depth;
                    varClone.TopFixed = fixateSplit;
                    interval.Bottom = depth;
                    interval.BottomFixed = fixateSplit;
                    intervals.Insert(index + 1, varClone);
                    break;
                }
                // Reached when the depth lies on the previous interval's bottom or above the first
                // interval; nothing is split. A depth equal to an interval's Bottom fails both
                // tests there and is handled here by the next interval. A depth below the last
                // interval changes nothing.
                if (depth <= interval.Top)
                {
                    // depth equal to last interval bottom
                    if (fixateSplit && Scientific.IsEqual(depth, interval.Top) && index>0)
                    {
                        interval.TopFixed = true;
                        intervals[index-1].BottomFixed = true;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// False as soon as any material of type "FLUID" has a viscosity of zero or less.
        /// </summary>
        static bool VerifyViscosity(IEnumerable<Material> materials)
        {
            foreach (var mat in materials)
            {
                if (mat.Type == "FLUID" && mat.Viscosity <= 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the appropriate physical keyword to the flowpath. If there is an error during placement, null is returned.
        /// </summary>
        /// <param name="fac">Factory that can instantiate the right equipment</param>
        /// <param name="flowPath">Flowpath to add equipment to</param>
        /// <param name="poi">Point of interest in DML</param>
        /// <param name="section">Section where the poi should be added</param>
        /// <param name="updateOptions">Should options be updated</param>
        private void AddEquipment(EquipmentFactory fac, FlowPath flowPath, IPointOfInterest poi, GeometrySectionDefinition section, bool updateOptions)
        {
            ICommandBuilder cmd = AddEquipment(fac, flowPath, poi, section);

            // Flags are only read when asked for and when the command implements
            // IAdvancedSimOptions, and they can only be switched on, never back off.
            if (updateOptions && cmd is IAdvancedSimOptions)
            {
                UseThreePhase |= ((IAdvancedSimOptions) cmd).UseThreePhase();
                UseDrillingFluidInSourceInflow |= ((IAdvancedSimOptions) cmd).UseDrillingFluid();
            }
        }

        /// <summary>
        /// Adds the appropriate physical keyword to the flowpath.
        /// </summary>
        /// <param name="fac">Factory that can instantiate the right equipment</param>
        /// <param name="flowPath">Flowpath where the equipment should be added</param>
        /// <param name="poi">Point of interest in DML</param>
        /// <param name="section">Section where the poi is added</param>
        /// <returns></returns>
        private ICommandBuilder AddEquipment(EquipmentFactory fac, FlowPath flowPath, IPointOfInterest poi, GeometrySectionDefinition section)
        {
            // Reservoir inflows take their own route and return the IPR, or null when placement
            // fails.
            ReservoirInflow reservoirInflow = poi as ReservoirInflow;
            if (reservoirInflow != null)
            {
                return AddReservoirContact(fac, flowPath, reservoirInflow, section);
            }

            ICommandBuilder cmd = null;

            string pipeLabel;
            int section1;
            double placedAtDepth;
            var equipmentOnPipeWall = poi.IsBoundaryEquipment();
            // The search returns the pipe label, the section number within it and the depth
            // actually used; placedAtDepth is compared with the requested depth for the warning.
            if (section.FindPipeAndSectionAtDepth(poi.AdjustedDepth, equipmentOnPipeWall, out pipeLabel, out section1, out placedAtDepth))
            {
                // An observation yields a position plus an observation keyword; AddObservation
                // adds the position and the keyword is added here.
                if (poi is Observation)
                {
                    cmd = AddObservation(fac, flowPath, poi as Observation, pipeLabel, section1);
                    flowPath.OlgaObjects.Add(cmd);
                }
                else
                {
                    string label = LabelNames.NextUniqueLabel(_usedEquipmentLabels, LabelNames.DecoratedLabelByPreFix(poi.Name, WellTag));
                    cmd = fac.CreateEquipment(poi, label, pipeLabel, section1);
                    // A null from the factory means the type is not supported. That is reported as
                    // warning 7, and the label is not reserved.
                    if (cmd != null)
                    {
                        _usedEquipmentLabels.Add(label);
                        flowPath.OlgaObjects.Add(cmd);                    
                        ReportEquipmentPlacedAtDepth(poi.Name, poi.Depth, placedAtDepth);
                    }
                    else
                        ReportDoNotKnowHowToConvert(poi.Type, poi.Depth);
                }
            }
            else
                ReportPipeSectionNotFound(poi.Type, poi.Depth);

            // Null whenever placement or creation failed. The leak, gas-lift and inflow-control
            // paths check for null before casting the result.
            return cmd;
        }

        ICommandBuilder AddObservation(EquipmentFactory fac, FlowPath flowpath, Observation observation, string pipe, int section)
        {            
            // The position starts with the observation's name, and AddPositionAndAssignUniqueLabel
            // then rewrites it.
            Position position = new Position(observation.Name, flowpath.Label, pipe, section);
            AddPositionAndAssignUniqueLabel(_usedEquipmentLabels, position);
            flowpath.OlgaObjects.Add(position);
            // The observation keyword refers to the position by its final unique label.
            return fac.CreateObservation(observation, position.Label);
        }

        static void AddPositionAndAssignUniqueLabel(IList<string> labels, Position position)
        {
            // The label gets the flowpath label as its prefix, is made unique against the given
            // list and is then reserved in it.
            position.Label = LabelNames.NextUniqueLabel(labels, LabelNames.DecoratedLabelByPreFix(position.Label, position.FlowPath));
            labels.Add(position.Label);
        }

        #endregion

        /// <summary>
        /// Add equipment intervals such that important points of interest
        /// is placed in pipe interfaces.
        ///
        /// Scenario 1:
        /// No need to split, interface already at poi.
        ///
        /// Scenario 2:
        /// Connection point and boundary condition equipment is placed
        /// directly on inteface, split previous and create new interface
        /// at POI. Place equipment at POI.
        ///
        /// Scenario 3:
        /// We have a reservoir or SourceInflow, needs to be placed at least
        /// one pipe before the next interface. To accomplish this, we create
        /// an artificial "exclude interface" (xinterface) around the POI and
        /// split it.
        /// </summary>
        /// <param name="intervals">Well geometry.</param>
        /// <param name="sortedPointsOfInterest">The points of interest.</param>
        /// <param name="o4WDataConversion">Character of discretization.</param>
        void AddEquipmentIntervals(IList<WellGeometryInterval> intervals, IEnumerable<IPointOfInterest> sortedPointsOfInterest, O4WDataConversion o4WDataConversion)
        {
            foreach (var poi in sortedPointsOfInterest)
            {
                // Exactly one branch applies to each point, checked in this order: connection
                // point, boundary equipment, inflow zone, anything else.
                bool boundaryEquipment = poi.IsBoundaryEquipment();
                var isZoneTop = poi is ReservoirInflow && (poi as ReservoirInflow).IsInflowZone;
                // Determine what should be done with this POI.
                if (poi is ConnectionPoint)
                {
                    // Connection points split with the new interface marked fixed on both sides.
                    SplitIntervalAtDepth(intervals, poi.Depth, fixateSplit:true);
                }
                else if (boundaryEquipment)
                {
                    // Boundary equipment gets an interface at its depth, not marked fixed.
                    SplitIntervalAtDepth(intervals, poi.Depth);
                }
                else if (isZoneTop)
                {
                    // An inflow zone gets interfaces at both its top and its bottom.
                    SplitIntervalAtDepth(intervals, poi.Depth);
                    SplitIntervalAtDepth(intervals, ((ReservoirInflow) poi).InflowZone.BottomDepth);
                }
                else
                {
                    // Min number of numerical nodes in Olga between reservoir and tubing.

                    var dividedParam = o4WDataConversion.FindMinimumDiscretizationParametersInInterval(poi.Depth, poi.Depth);

                    // The point gets its own short interval of length MinPipeLength, so that it
                    // sits inside a pipe rather than on an interface.
                    var minXIntervalLength = dividedParam.MinPipeLength;

                    var minSectionLength = minXIntervalLength / dividedParam.MinNumbOfSections;
                    // Example: MinPipeLength 10 and MinNumbOfSections 2 give a section length of
                    // 5. A point at 1000 then gets an interval from 997.5 to 1007.5, so it lies
                    // half a section below the new top interface.
                    double xTopDepth = poi.Depth - minSectionLength / 2;
                    // Make sure that the excluded interface doesn't enter a boundary indirectly.
                    if (xTopDepth < intervals[0].Top)
                        xTopDepth = intervals[0].Top;
                    else if (xTopDepth > intervals[intervals.Count - 1].Bottom - minXIntervalLength)
                        xTopDepth = intervals[intervals.Count - 1].Bottom - minXIntervalLength;

                    // The bottom always lies a full MinPipeLength below the possibly clamped top.
                    var xBottomDepth = xTopDepth + minXIntervalLength;

                    SplitIntervalAtDepth(intervals, xTopDepth);
                    SplitIntervalAtDepth(intervals, xBottomDepth);
                }
            }
        }

        private IEnumerable<ICommandBuilder> CreateFlowPaths(IEnumerable<GeometrySectionDefinition> drillstringDefs, IEnumerable<GeometrySectionDefinition> wellDefs,
            IEnumerable<GeometrySectionDefinition> wellBottomDefs, double tubingDepth, double wellBottomDepth, List<ConnectionPointDefinition> connectionPointNodes,
            out List<FlowPath> drillstringFlowpaths, out List<FlowPath> wellFlowpaths, out List<FlowPath> wellBottomFlowpaths)
        {
            // Flowpaths are built in a fixed order: tubings first, then annuli when the annulus
            // carries flow, then the wellbore. That order lets later flowpaths reuse the nodes
            // made for earlier ones.
            var blocks = new List<ICommandBuilder>();
            wellBottomFlowpaths = new List<FlowPath>();
            wellFlowpaths = new List<FlowPath>();
            drillstringFlowpaths = new List<FlowPath>();
            // Nodes created at a tubing's deepest point, keyed by MD rounded to three decimals, so
            // an annulus or wellbore ending at practically the same depth finds and shares the
            // same node.
            var internalNodes = new Dictionary<double, Node>();

            // Depth tolerance for matching a definition end to a connection point.
            double hitMargin = MinNumericalSectionLength;

            // Tubing(s).
            foreach (var geometrySectionsDef in drillstringDefs)
            {
                var flowpath = InitializeFlowPath(geometrySectionsDef);
                drillstringFlowpaths.Add(flowpath);

                string branchFluidTag;
                // The tubing branch fluid is the production boundary condition's fluid tag with
                // the PVT file name removed.
                branchFluidTag = RemovePvtFileName(GetProductionFluidTag(geometrySectionsDef.TubingIndex));

                // The tubing inlet is taken at the definition's deepest point.
                double nodeMd = geometrySectionsDef.MaxDepth;
                GeometrySectionDefinition def = geometrySectionsDef;
                Node inletNode = null;

                // A connection point matches when it lies within hitMargin of that depth and was
                // split from the same original definition label.
                var connPoint = connectionPointNodes.Find((v => v.Match(nodeMd, hitMargin, def.OriginalLabel)));
                if (connPoint != null)
                {
                    inletNode = connPoint.ConnectionPointNode;
                    // A connection point node can serve several flowpaths, but it is added to the
                    // command list only once.
                    if (!connPoint.HasBeenAddedToCmdBuilderList)
                    {
                        blocks.Add(inletNode);
                        connPoint.HasBeenAddedToCmdBuilderList = true;
                    }
                }
                else
                {
                    // Without a connection point, an internal node is created; in the Tubing model
                    // it is the well-bottom boundary node instead, and it may be null.
                    inletNode = CreateInternalNode(branchFluidTag, nodeMd, geometrySectionsDef.XStart, geometrySectionsDef.YStart, geometrySectionsDef.ZStart);
                    if (inletNode != null)
                    {
                        double rdepth = Math.Round(nodeMd, 3);
                        // The first node made at a rounded depth wins; a later tubing ending at
                        // the same depth keeps its own node, which is not registered or added to
                        // the commands.
                        if (!internalNodes.ContainsKey(rdepth))
                        {
                            internalNodes.Add(rdepth, inletNode);
                            blocks.Add(inletNode);
                        }
                    }
                }

                Node outletNode = null;
                // The outlet comes only from a connection point at the shallowest depth. When it
                // is null, CreateNodesAndConnections creates the top boundary node.
                var outletConnectionPoint = connectionPointNodes.Find(v => v.Match(def.MinDepth, hitMargin, def.OriginalLabel));
                if (outletConnectionPoint != null)
                {
                    outletNode = outletConnectionPoint.ConnectionPointNode;
                    if (!outletConnectionPoint.HasBeenAddedToCmdBuilderList)
                    {
                        blocks.Add(outletNode);
                        outletConnectionPoint.HasBeenAddedToCmdBuilderList = true;
                    }
                }

                blocks.AddRange(CreateFlowPath(flowpath, geometrySectionsDef, branchFluidTag, tubingDepth, inletNode, outletNode));
            }

            if (FlowInAnnulus)
            {
                foreach (var geometrySectionsDef in wellDefs)
                {
                    var flowpath = InitializeFlowPath(geometrySectionsDef);
                    wellFlowpaths.Add(flowpath);
                    // Outlet of the annulus is the tubing or the vascular. Inlet can either be the wellbottom or the outside inlet/fluid.
                    var branchFluidTag = RemovePvtFileName(AnnulusFluidTag);

                    GeometrySectionDefinition def = geometrySectionsDef;
                    Node outletNode = null;

                    var connPoint = connectionPointNodes.Find( v => v.Match(def.MaxDepth, hitMargin, def.OriginalLabel) );
                    var maxDepth = Math.Round(geometrySectionsDef.MaxDepth, 3);
                    // The annulus outlet at its deepest point reuses the tubing-bottom node there.
                    // When a connection point also matches that depth, the shared node gets the
                    // connection point's label as ModifiedLabel.
                    if (internalNodes.ContainsKey(maxDepth))
                    {
                        outletNode = internalNodes[maxDepth];
                        if (connPoint != null)
                            outletNode.ModifiedLabel = connPoint.ConnectionPointNode.Label;
                    }
                    else
                    {
                        // This path expects a connection point to have matched at MaxDepth, since
                        // it reads its node directly.
                        outletNode = connPoint.ConnectionPointNode;
                        if (!connPoint.HasBeenAddedToCmdBuilderList)
                        {
                            blocks.Add(outletNode);
                            connPoint.HasBeenAddedToCmdBuilderList = true;
                        }
                    }

                    Node inletNode = null;
                    var inletConnectionPoint = connectionPointNodes.Find( v => v.Match(def.MinDepth, hitMargin, def.OriginalLabel) );
                    var minDepth = Math.Round(geometrySectionsDef.MinDepth, 3);
                    // An annulus starting where a tubing ends takes that node as its inlet and
                    // adopts the node's fluid as its branch fluid.
                    if (internalNodes.ContainsKey(minDepth))
                    {
                        inletNode = internalNodes[minDepth];
                        branchFluidTag = inletNode.Fluid;
                        if (inletConnectionPoint != null)
                            inletNode.ModifiedLabel = inletConnectionPoint.ConnectionPointNode.Label;
                    }
                    else
                    {
                        // Without a shared node or a connection point, the inlet stays null and
                        // CreateNodesAndConnections makes the annulus top boundary node.
                        if (inletConnectionPoint != null)
                        {
                            inletNode = inletConnectionPoint.ConnectionPointNode;
                            if (!inletConnectionPoint.HasBeenAddedToCmdBuilderList)
                            {
                                blocks.Add(inletNode);
                                inletConnectionPoint.HasBeenAddedToCmdBuilderList = true;
                            }
                        }
                    }
                    blocks.AddRange(CreateFlowPath(flowpath, geometrySectionsDef, branchFluidTag, tubingDepth, inletNode, outletNode));
                }
            }

            // Wellbottom.
            if (HasWellBottomSection)
            {
                // The wellbore branch fluid comes from the node at the tubing bottom, so such a
                // node must exist; the Dictionary indexer throws KeyNotFoundException otherwise.
                var key = Math.Round(tubingDepth, 3);
                var branchFluid = internalNodes[key].Fluid;
                foreach (var geometrySectionsDef in wellBottomDefs)
                {
                    var flowpath = InitializeFlowPath(geometrySectionsDef);
                    wellBottomFlowpaths.Add(flowpath);
                    Node outletNode, inletNode;
                    GeometrySectionDefinition def = geometrySectionsDef;
                    // The wellbore's shallowest end uses the tubing-bottom node when one exists.
                    // Otherwise it takes a connection point node and overwrites that node's fluid.
                    key = Math.Round(geometrySectionsDef.MinDepth, 3);
                    if (internalNodes.ContainsKey(key))
                        inletNode = internalNodes[key];
                    else
                    {
                        var connPoint = connectionPointNodes.Find(v => v.Match(def.MinDepth, hitMargin, def.OriginalLabel));
                        inletNode = connPoint.ConnectionPointNode;
                        inletNode.Fluid = branchFluid;
                        if (!connPoint.HasBeenAddedToCmdBuilderList)
                        {
                            blocks.Add(inletNode);
                            connPoint.HasBeenAddedToCmdBuilderList = true;
                        }
                    }

                    outletNode = null;
                    // A connection point at the wellbore's deepest point is used when present, and
                    // its fluid is overwritten too.
                    var connectionPoint = connectionPointNodes.Find(v => v.Match(def.MaxDepth, hitMargin, def.OriginalLabel));
                    if (connectionPoint != null)
                    {
                        outletNode = connectionPoint.ConnectionPointNode;
                        outletNode.Fluid = branchFluid;
                        if (!connectionPoint.HasBeenAddedToCmdBuilderList)
                        {
                            blocks.Add(outletNode);
                            connectionPoint.HasBeenAddedToCmdBuilderList = true;
                        }
                    }

                    // The two nodes are passed swapped. The shallow-end node is wired as the
                    // flowpath's outlet and the deep-end node as its inlet. When that inlet is
                    // null, CreateNodesAndConnections creates the well-bottom boundary node. The
                    // wellbore depth is used as the flowpath bottom.
                    blocks.AddRange(CreateFlowPath(flowpath, geometrySectionsDef, branchFluid, wellBottomDepth, outletNode, inletNode));
                }
            }
            return blocks;
        }

        FlowPath InitializeFlowPath(GeometrySectionDefinition geoSectionDef)
        {
            // Definitions without pipes give null; Convert has already removed them before
            // flowpaths are built.
            return geoSectionDef.IsEmpty ? null : new FlowPath(GetFlowPathLabel(geoSectionDef));
        }

        string GetFlowPathLabel(GeometrySectionDefinition geoSectionDef)
        {
            // Every flowpath, factory and equipment container is labeled through this method, and
            // the equipment code relies on that to find them by label.
            return LabelNames.DecoratedLabelByPreFix(geoSectionDef.Label, WellTag);
        }

        /// <summary>
        ///   Create an internal node.
        /// </summary>
        /// <param name="branchFluidTag"></param>
        /// <param name="md">Measure depth in meter.</param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        Node CreateInternalNode(string branchFluidTag, double md, double x, double y, double z)
        {
            // In the Tubing model a tubing's deepest point is the well bottom boundary, so the
            // node follows the well-bottom condition. Mass flow gives an internal node with that
            // condition's fluid, pressure gives a pressure node, and closed gives a closed node.
            // Any other type returns null, and no inlet node is created.
            if (ModelType == OlgaModelType.Tubing)
            {
                string topNodeLabel = LabelNames.DecoratedWellBottomNodeLabel(UnitHandler, md, WellTag);
                if (WellBottomBoundaryCondition.BoundaryType == BoundaryTypeDef.ConstantMassflow)
                {
                    return new Node(topNodeLabel, Node.Type_e.INTERNAL, x, y, z, RemovePvtFileName(WellBottomBoundaryCondition.FluidTag));
                }
                if (WellBottomBoundaryCondition.BoundaryType == BoundaryTypeDef.ConstantPressure)
                {
                    return new Node(topNodeLabel, Node.Type_e.PRESSURE, x, y, z, UseInhibitor, UseDrillingFluidCaseProperty, WellBottomBoundaryCondition, WellTag);
                }
                if (WellBottomBoundaryCondition.BoundaryType == BoundaryTypeDef.Closed)
                {
                    return new Node(topNodeLabel, Node.Type_e.CLOSED, x, y, z);
                }
            }
            else
                return new Node(LabelNames.DecoratedInternalNodeLabel(UnitHandler, md, WellTag), Node.Type_e.INTERNAL, x, y, z, branchFluidTag);

            return null;
        }

        /// <summary>
        ///   Create nodes, could be boundaries or connection nodes.
        /// </summary>
        /// <param name="flowpathLabel"></param>
        /// <param name="geoSectionDef">Geometry section definition.</param>
        /// <param name="inletNode">Inlet node, if specified we use it, otherwise a node is created.</param>
        /// <param name="outletNode">Outlet node, if specified we use it, otherwise a node is created.</param>
        IEnumerable<ICommandBuilder> CreateNodesAndConnections(string flowpathLabel, GeometrySectionDefinition geoSectionDef,
            Node inletNode, Node outletNode)
        {
            var blocks = new List<ICommandBuilder>();
            // The kind of flowpath is chosen by label prefix. Renamed labels keep it, since
            // suffixes are only appended. Labels starting with neither "Tubing" nor "Annulus" are
            // treated as the wellbore.
            if (geoSectionDef.Label.StartsWith("Tubing"))
            {
                // A tubing outlet boundary is built at its shallowest point only when no outlet
                // node was passed in. A Separator boundary creates no node and no outlet
                // connection.
                if (outletNode == null)
                {
                    var productionBoundaryCondition = GetProductionBoundaryConditions(geoSectionDef.TubingIndex);
                    if (productionBoundaryCondition.BoundaryType != BoundaryTypeDef.Separator)
                    {
                        string topNodeLabel = LabelNames.DecoratedTubingTopNodeLabel(UnitHandler, (NumberOfTubingStrings > 1),
                                                                                     geoSectionDef.TubingIndex,
                                                                                     geoSectionDef.MinDepth, WellTag);
                        if (productionBoundaryCondition.BoundaryType == BoundaryTypeDef.ConstantMassflow)
                        {
                            outletNode = new Node(topNodeLabel, Node.Type_e.INTERNAL, geoSectionDef.XEnd, geoSectionDef.YEnd,
                                                  geoSectionDef.ZEnd, RemovePvtFileName(productionBoundaryCondition.FluidTag));
                        }
                        else if (productionBoundaryCondition.BoundaryType == BoundaryTypeDef.ConstantPressure)
                        {
                            outletNode = new Node(topNodeLabel, Node.Type_e.PRESSURE, geoSectionDef.XEnd, geoSectionDef.YEnd, geoSectionDef.ZEnd, UseInhibitor, UseDrillingFluidCaseProperty,
                                productionBoundaryCondition, WellTag);
                        }
                        else if (productionBoundaryCondition.BoundaryType == BoundaryTypeDef.Closed)
                        {
                            outletNode = new Node(topNodeLabel, Node.Type_e.CLOSED, geoSectionDef.XEnd, geoSectionDef.YEnd, geoSectionDef.ZEnd);
                        }
                        blocks.Add(outletNode);
                    }
                }
            }
            else if (geoSectionDef.Label.StartsWith("Annulus"))
            {
                // An annulus without an inlet node gets its top boundary node, shaped by the
                // annulus boundary condition.
                if (inletNode == null && AnnulusBoundaryCondition.BoundaryType != BoundaryTypeDef.Separator)
                {
                    string topNodeLabel = LabelNames.DecoratedAnnulusTopNodeLabel(UnitHandler, geoSectionDef.MinDepth, WellTag);
                    if (AnnulusBoundaryCondition.BoundaryType == BoundaryTypeDef.ConstantMassflow)
                    {
                        inletNode = new Node(topNodeLabel, Node.Type_e.INTERNAL, geoSectionDef.XEnd, geoSectionDef.YEnd,
                                                     geoSectionDef.ZEnd, RemovePvtFileName(AnnulusBoundaryCondition.FluidTag));
                    }
                    else if (AnnulusBoundaryCondition.BoundaryType == BoundaryTypeDef.ConstantPressure)
                    {
                        inletNode = new Node(topNodeLabel, Node.Type_e.PRESSURE, geoSectionDef.XStart, geoSectionDef.YStart, geoSectionDef.ZStart, UseInhibitor, UseDrillingFluidCaseProperty,
                            AnnulusBoundaryCondition, WellTag);
                    }
                    else if (AnnulusBoundaryCondition.BoundaryType == BoundaryTypeDef.Closed)
                    {
                        inletNode = new Node(topNodeLabel, Node.Type_e.CLOSED, geoSectionDef.XStart, geoSectionDef.YStart, geoSectionDef.ZStart);
                    }
                    blocks.Add(inletNode);
                }
            }
            else
            {
                // A wellbore without an inlet node gets a boundary node labeled by its deepest MD,
                // shaped by the well-bottom boundary condition.
                if (inletNode == null && WellBottomBoundaryCondition.BoundaryType != BoundaryTypeDef.Separator)
                {
                    string topNodeLabel = LabelNames.DecoratedWellBottomNodeLabel(UnitHandler, geoSectionDef.MaxDepth, WellTag);
                    if (WellBottomBoundaryCondition.BoundaryType == BoundaryTypeDef.ConstantMassflow)
                    {
                        inletNode = new Node(topNodeLabel, Node.Type_e.INTERNAL, geoSectionDef.XEnd,
                                                     geoSectionDef.YEnd, geoSectionDef.ZEnd, RemovePvtFileName(WellBottomBoundaryCondition.FluidTag));
                    }
                    else if (WellBottomBoundaryCondition.BoundaryType == BoundaryTypeDef.ConstantPressure)
                    {
                        inletNode = new Node(topNodeLabel, Node.Type_e.PRESSURE, geoSectionDef.XStart, geoSectionDef.YStart,
                                                     geoSectionDef.ZStart, UseInhibitor, UseDrillingFluidCaseProperty, WellBottomBoundaryCondition, WellTag);
                    }
                    else if (WellBottomBoundaryCondition.BoundaryType == BoundaryTypeDef.Closed)
                    {
                        inletNode = new Node(topNodeLabel, Node.Type_e.CLOSED, geoSectionDef.XStart, geoSectionDef.YStart,
                                                     geoSectionDef.ZStart);
                    }
                    blocks.Add(inletNode);
                }
            }

            // Connections refer to nodes by label, so a reused node links every flowpath that
            // names it.
            if (inletNode != null)
                blocks.Add(new Connection(flowpathLabel, inletNode.Label, FlowTermName_e.Inlet));
            if (outletNode != null)
                blocks.Add(new Connection(flowpathLabel, outletNode.Label, FlowTermName_e.Outlet));
            return blocks;
        }

        private void AddInitialConditionToFlowPath(FlowPath flowpath, GeometrySectionDefinition geoSectionDef, double flowpathBottomDepth)
        {
            // Any definition whose label does not start with "Tubing", wellbore included, takes
            // the annulus start-up profiles.
            var isTubing = geoSectionDef.Label.StartsWith("Tubing");
            var tubingIndex = geoSectionDef.TubingIndex;
            IList<TemperatureSection> temperatureSections = isTubing ? GetDrillstringTemperatures(tubingIndex) : AnnulusTemperature;
            var pressureDepthValues = isTubing ? GetDrillstringPressures(tubingIndex) : AnnulusPressure;
            var voidFractionDepthValues = isTubing ? GetDrillstringVoidfractions(tubingIndex) : AnnulusVoidfraction;
            var waterCutDepthValues = isTubing ? GetDrillstringWatercuts(tubingIndex) : AnnulusWatercut;
            var massflowDepthValues = isTubing ? GetDrillstringMassflows(tubingIndex) : AnnulusMassflow;

            // Each profile is interpolated along the definition's pipes; mass flow is the only one
            // interpolated with the flag set to false.
            var temperature = InterpolationHelper.GetInterpolatedList(temperatureSections, geoSectionDef, true);
            var pressure = InterpolationHelper.GetInterpolatedList(pressureDepthValues, geoSectionDef, true);
            var voidFraction = InterpolationHelper.GetInterpolatedList(voidFractionDepthValues, geoSectionDef, true);
            var waterCut = InterpolationHelper.GetInterpolatedList(waterCutDepthValues, geoSectionDef, true);
            var massflow = InterpolationHelper.GetInterpolatedList(massflowDepthValues, geoSectionDef, false);
            var initCond = new InitialConditions(temperature, pressure, voidFraction, waterCut, massflow);

            // Any initial condition needing three phases switches the options to three-phase.
            UseThreePhase |= initCond.UseThreePhase;

            // When drilling fluid is enabled both case-wide and for start-up conditions, the
            // initial conditions are split by fluid; an empty split stops the conversion.
            if (UseDrillingFluidCaseProperty && UseDrillingFluidInInitConds)
            {
                IList<DepthStringProperty> fluidProps = isTubing ? GetDrillstringDrillingFluids(tubingIndex) : AnnulusDrillingFluid;
                var initCondList = AddDrillingFluidAndSplitInitCond(initCond, fluidProps, geoSectionDef, flowpathBottomDepth);
                if (initCondList == null || initCondList.Count() == 0)
                    throw new Exception( "Initial condition for flowpath is not correctly set." );
                foreach (InitialConditions newInitCond in initCondList)
                {
                    UseThreePhase |= newInitCond.UseThreePhase;
                    flowpath.OlgaObjects.Add(newInitCond);
                }
            }
            else
                flowpath.OlgaObjects.Add(initCond);
        }

        IEnumerable<ICommandBuilder> CreateFlowPath(FlowPath flowpath, GeometrySectionDefinition geoSectionDef, string branchFluidTag, double flowpathBottomDepth,
            Node inletNode, Node outletNode)
        {
            var flowpathLabel = flowpath.Label;
            // The returned list starts with the flowpath itself, followed by the nodes and
            // connections made for it.
            var blocks = new List<ICommandBuilder> { flowpath };
            // Object order inside the flowpath is geometry, then branch, then pipes, then heat
            // transfer. Initial conditions, profile and output data follow after the nodes are
            // created.
            flowpath.OlgaObjects.Add(new Geometry("G-" + flowpathLabel, geoSectionDef.XStart, geoSectionDef.YStart, geoSectionDef.ZStart));
            flowpath.OlgaObjects.Add(new Branch("B-" + flowpathLabel, branchFluidTag));
            flowpath.OlgaObjects.AddRange(geoSectionDef.Pipes);

            HeatTransferConverter.AddHeatTransferToFlowPath(DmlCase, flowpath, geoSectionDef);

            blocks.AddRange(CreateNodesAndConnections(flowpath.Label, geoSectionDef, inletNode, outletNode));

            // With steady-state calculation enabled, no initial conditions are written.
            if (!UseSteadyStateCalc)
                AddInitialConditionToFlowPath(flowpath, geoSectionDef, flowpathBottomDepth);

            if (DmlCase.Production.Observations.ProfileVariable.Count > 0)
            {
                // Profile and output variable names are copied into arrays, so each flowpath gets
                // its own ProfileData and OutputData objects.
                var temp = new String[DmlCase.Production.Observations.ProfileVariable.Count];
                DmlCase.Production.Observations.ProfileVariable.CopyTo(temp, 0);
                flowpath.OlgaObjects.Add(new ProfileData(temp));
            }
            if (DmlCase.Production.Observations.OutputVariable.Count > 0)
            {
                var temp = new String[DmlCase.Production.Observations.OutputVariable.Count];
                DmlCase.Production.Observations.OutputVariable.CopyTo(temp, 0);
                flowpath.OlgaObjects.Add(new OutputData(temp));
            }

            return blocks;
        }

        private IEnumerable<ICommandBuilder> CreateAnnuli(List<GeometrySectionDefinition> drillstringDefs, List<GeometrySectionDefinition> wellDefs)
        {
            var blocks = new List<ICommandBuilder>();
            // Sorted distinct depths at which any tubing or non-empty annulus definition starts or
            // ends.
            var boundaryDepths = GetBoundaryDepths(drillstringDefs, wellDefs);

            for (int i = 0; i < boundaryDepths.Count - 1; ++i)
            {
                var startDepth = boundaryDepths[i];
                var endDepth = boundaryDepths[i + 1];
                // For each stretch between consecutive depths, the first annulus definition
                // containing the stretch's top, excluding its max, becomes the outer flowpath.
                // Every tubing definition containing that top becomes an inner flowpath. Example:
                // tubing 0-2000 with annuli 0-1500 and 1500-2500 gives 0-1500 and 1500-2000 with
                // the tubing inside, and 2000-2500 with the annulus alone.
                var hasWellDom = wellDefs.Find(v => v.HasDepthExcludingMax(startDepth) );
                if (hasWellDom != null)
                {
                    var annulus = new Annulus(LabelNames.DecoratedThermalAnnulusLabel(UnitHandler, startDepth, endDepth, WellTag));
                    blocks.Add(annulus);
                    var wellGeometryLabel = GetFlowPathLabel(hasWellDom);
                    var topPipe = hasWellDom.FindPipeWithTopDepth(startDepth);
                    var topPos = new Position(annulus.Label + "_" + hasWellDom.Label + "_Top_Pos", wellGeometryLabel, topPipe.Label, 1);
                    var bottomPipe = hasWellDom.FindPipeWithBottomDepth(endDepth);
                    // The outer flowpath is positioned from section 1 of its top pipe to the last
                    // section of its bottom pipe.
                    var bottomPos = new Position(annulus.Label + "_" + hasWellDom.Label + "_Bottom_Pos", wellGeometryLabel, bottomPipe.Label, bottomPipe.NSegments);
                    annulus.AddFlowPath(wellGeometryLabel, topPos, bottomPos);
                    foreach (var drillDef in drillstringDefs.FindAll(v => v.HasDepthExcludingMax(startDepth) ))
                    {
                        var drillstringLabel = GetFlowPathLabel(drillDef);
                        topPipe = drillDef.FindPipeWithTopDepth(startDepth);
                        // Inner positions run the other way, from the top pipe's last section to
                        // the bottom pipe's section 1. The tubing's cross-section X offset is
                        // passed on to the annulus.
                        var innerTopPos = new Position(annulus.Label + "_" + drillDef.Label + "_Top_Pos", drillstringLabel, topPipe.Label, topPipe.NSegments);
                        bottomPipe = drillDef.FindPipeWithBottomDepth(endDepth);
                        var innerBottomPos = new Position(annulus.Label + "_" + drillDef.Label + "_Bottom_Pos", drillstringLabel, bottomPipe.Label, 1);
                        var crossSectionXoffset = drillDef.CrossSectionXoffset;
                        annulus.AddFlowPath(drillstringLabel, innerTopPos, innerBottomPos, crossSectionXoffset, 0);
                    }
                }
            }
            return blocks;
        }

        private static List<double> GetBoundaryDepths(IEnumerable<GeometrySectionDefinition> drillstringDefs, IEnumerable<GeometrySectionDefinition> wellDefs)
        {
            // Duplicates are removed by exact floating-point equality before sorting ascending.
            var depths = new List<double>();
            foreach (var drillDef in drillstringDefs)
            {
                if(!depths.Contains(drillDef.MinDepth))
                    depths.Add(drillDef.MinDepth);
                if(!depths.Contains(drillDef.MaxDepth))
                    depths.Add(drillDef.MaxDepth);
            }
            foreach (var wellDef in wellDefs)
            {
                if(wellDef.IsEmpty)
                    continue;
                if(!depths.Contains(wellDef.MinDepth))
                    depths.Add(wellDef.MinDepth);
                if(!depths.Contains(wellDef.MaxDepth))
                    depths.Add(wellDef.MaxDepth);
            }
            depths.Sort();
            return depths;
        }

        private void AddInflowEquipment(IPointOfInterest poi, double tubingDepth, double wellBottomDepth, IEnumerable<GeometrySectionDefinition> drillstringDefs,
            IEnumerable<GeometrySectionDefinition> wellDefs, IEnumerable<GeometrySectionDefinition> wellBottomDefs, List<EquipmentFactory> drillstringFactories,
            List<FlowpathObjects> drillstringEquipments, List<EquipmentFactory> wellFactories, List<FlowpathObjects> wellEquipments, List<EquipmentFactory> wellBottomFactories,
            List<FlowpathObjects> wellBottomEquipments)
        {
            // True when the point lies deeper than the tubing bottom. inWellBottom is true when it
            // lies deeper than the wellbore bottom.
            bool insideTubing = poi.AdjustedDepth > tubingDepth;
            var inWellBottom = poi.AdjustedDepth > wellBottomDepth;

            var reservoirInflow = poi as ReservoirInflow;
            var hasInflowZone = reservoirInflow != null && reservoirInflow.IsInflowZone;
            // For a zone the comparison includes equality, so a zone whose top sits exactly at the
            // tubing bottom goes to the wellbore.
            if (hasInflowZone)
                insideTubing = Scientific.IsGreaterEqual(reservoirInflow.AdjustedDepth, tubingDepth);

            // Above the tubing bottom, the inflow goes into the annulus when it carries flow, and
            // otherwise into the tubing.
            if (!insideTubing)
            {
                if (FlowInAnnulus)
                {
                    foreach (var wellDef in wellDefs)
                    {
                        if (wellDef.HasDepth(poi.AdjustedDepth))
                        {
                            if (hasInflowZone)
                            {
                                // A zone whose top equals this definition's bottom is skipped
                                // here, so the definition starting at that depth receives it.
                                if (Scientific.IsEqual(poi.AdjustedDepth, wellDef.MaxDepth))
                                    continue;
                                // Warns when the zone's bottom reaches past the bottom of the
                                // definition it is placed in.
                                CheckReserviorInflowAndReport(reservoirInflow, wellDef.MaxDepth);
                            }
                            GeometrySectionDefinition def = wellDef;
                            var wellFactory = wellFactories.Find(w => w.FlowPathLabel == GetFlowPathLabel(def));
                            var wellEquipment = wellEquipments.Find(w => w.Label == GetFlowPathLabel(def));
                            // Inflow equipment is the only kind placed with updateOptions set, so
                            // only it can raise the three-phase and source-inflow drilling fluid
                            // flags. Only the first matching definition receives the inflow.
                            AddEquipment(wellFactory, wellEquipment, poi, wellDef, true);
                            return;
                        }
                    }
                }
                else
                {
                    foreach (var drillstringDef in drillstringDefs)
                    {
                        if (drillstringDef.HasDepth(poi.AdjustedDepth))
                        {
                            if (hasInflowZone)
                            {
                                if (Scientific.IsEqual(poi.AdjustedDepth, drillstringDef.MaxDepth))
                                    continue;
                                CheckReserviorInflowAndReport(reservoirInflow, drillstringDef.MaxDepth);
                            }
                            GeometrySectionDefinition def = drillstringDef;
                            var drillstringFactory = drillstringFactories.Find(w => w.FlowPathLabel == GetFlowPathLabel(def));
                            var drillstringEquipment = drillstringEquipments.Find(w => w.Label == GetFlowPathLabel(def));
                            AddEquipment(drillstringFactory, drillstringEquipment, poi, drillstringDef, true);
                            return;
                        }
                    }
                }
            }
            else if (!inWellBottom)
            {
                // Between the tubing bottom and the wellbore bottom, the inflow goes into the
                // wellbore definition holding the depth.
                foreach (var wellBottomDef in wellBottomDefs)
                {
                    if (wellBottomDef.HasDepth(poi.AdjustedDepth))
                    {
                        if (hasInflowZone)
                        {
                            if (Scientific.IsEqual(poi.AdjustedDepth, wellBottomDef.MaxDepth))
                                continue;
                            CheckReserviorInflowAndReport(reservoirInflow, wellBottomDef.MaxDepth);
                        }
                        GeometrySectionDefinition def = wellBottomDef;
                        var wellBottomFactory = wellBottomFactories.Find(w => w.FlowPathLabel == GetFlowPathLabel(def));
                        var wellBottomEquipment = wellBottomEquipments.Find(w => w.Label == GetFlowPathLabel(def));
                        AddEquipment(wellBottomFactory, wellBottomEquipment, poi, wellBottomDef, true);
                        return;
                    }
                }
            }
            else
            {
                // Deeper than the wellbore bottom, only warning 9 is issued. A point that no
                // definition holds is neither placed nor reported.
                ReportEquipmentBelowTotalDepth(poi, wellBottomDepth);
            }

        }

        void CheckReserviorInflowAndReport(ReservoirInflow reservoirInflow, double flowpathBottomDepth)
        {
            // Only inflow zones are checked.
            if (reservoirInflow == null || !reservoirInflow.IsInflowZone)
                return;

            if (Scientific.IsGreater( reservoirInflow.InflowZone.AdjustedBottomDepth, flowpathBottomDepth))
                ReportReservoirCutAtTubingBottom(reservoirInflow, flowpathBottomDepth);
        }

        private void AddLeakEquipment(Leak leak, double tubingDepth, IEnumerable<GeometrySectionDefinition> drillstringDefs,
            IEnumerable<GeometrySectionDefinition> wellDefs, List<EquipmentFactory> drillstringFactories,
            List<FlowpathObjects> drillstringEquipments, List<EquipmentFactory> wellFactories,
            List<FlowpathObjects> wellEquipments)
        {
            // Leaks are placed only at or above the tubing bottom; deeper ones give warning 9.
            var depth = leak.AdjustedDepth;
            if (depth <= tubingDepth)
            {
                if (FlowInAnnulus)
                {
                    // With annulus flow, the leak is placed in the first annulus definition
                    // holding its depth.
                    GeometrySectionDefinition wellDef = FindGeometrySectionDefinition(depth, wellDefs);
                    if (wellDef != null)
                    {
                        GeometrySectionDefinition def = wellDef;
                        var wellFactory = wellFactories.Find(w => w.FlowPathLabel == GetFlowPathLabel(def));
                        var wellEq = wellEquipments.Find(w => w.Label == GetFlowPathLabel(def));

                        ICommandBuilder observation = AddEquipment(wellFactory, wellEq, leak, wellDef);
                        if (observation != null)
                        {
                            // Its target is a position in the first tubing definition holding the
                            // same depth; that position's label becomes the leak keyword's
                            // ToPosition.
                            GeometrySectionDefinition drillstringDef = FindGeometrySectionDefinition(depth, drillstringDefs);
                            if (drillstringDef != null)
                            {
                                GeometrySectionDefinition drillDef = drillstringDef;
                                var drillstringEq =
                                    drillstringEquipments.Find(w => w.Label == GetFlowPathLabel(drillDef));
                                string pipeLabel;
                                int pipeSection;
                              
                                Position position = null;
                                if (drillstringDef.FindPipeAndSectionAtDepth(depth, false, out pipeLabel, out pipeSection))
                                {
                                    position = new Position(leak.Name, drillstringEq.Label, pipeLabel, pipeSection);
                                    AddPositionAndAssignUniqueLabel(_usedEquipmentLabels, position);
                                    drillstringEq.OlgaObjects.Add(position);
                                }
                                else
                                    ReportPipeSectionNotFound(leak.Type, depth);
                                // The command made for a leak is cast to LeakKeyword. If no tubing
                                // position was found, ToPosition stays unset, but the critical
                                // flow model is still copied.
                                var leakKeyword = (LeakKeyword) observation;
                                if (position != null)
                                    leakKeyword.ToPosition = position.Label;
                                leakKeyword.CritFlowModel = leak.CritFlowModel.ToString();
                            }
                        }
                    }
                }
                else
                {
                    // Without annulus flow, the leak is placed in every tubing definition holding
                    // the depth, since the loop does not stop at the first match.
                    foreach (var drillstringDef in drillstringDefs)
                    {
                        if (drillstringDef.HasDepth(depth))
                        {
                            GeometrySectionDefinition drillDef = drillstringDef;
                            var drillstringFactory = drillstringFactories.Find(v => v.FlowPathLabel == GetFlowPathLabel(drillDef));
                            var drillstringEq = drillstringEquipments.Find(w => w.Label == GetFlowPathLabel(drillDef));
                            ICommandBuilder observation = AddEquipment(drillstringFactory, drillstringEq, leak, drillstringDef);
                            if (observation != null)
                                ((LeakKeyword)observation).CritFlowModel = leak.CritFlowModel.ToString();
                        }
                    }
                }
            }
            else
                ReportEquipmentBelowTotalDepth(leak, tubingDepth);
        }

        static GeometrySectionDefinition FindGeometrySectionDefinition(double depth, IEnumerable<GeometrySectionDefinition> defs)
        {
            // First definition holding the depth, or null.
            return defs.FirstOrDefault(geometrySectionDefinition => geometrySectionDefinition.HasDepth(depth));
        }

        static GeometrySectionDefinition FindDrillstringDefition(int tubingIndex, double depth, IEnumerable<GeometrySectionDefinition> drillstringDefs)
        {
            // Like FindGeometrySectionDefinition, but the definition must also belong to the given
            // tubing index.
            return drillstringDefs.FirstOrDefault(def => def.TubingIndex == tubingIndex && def.HasDepth(depth));
        }

        private void AddGasLiftValveEquipment(GasLiftValve gasLiftValve, double tubingDepth, IEnumerable<GeometrySectionDefinition> drillstringDefs,
                                    IEnumerable<GeometrySectionDefinition> wellDefs, List<EquipmentFactory> wellFactories,
                                    List<FlowpathObjects> drillstringEquipments, List<FlowpathObjects> wellEquipments)
        {
            // Gas-lift valves sit in the annulus, so without annulus flow they only produce
            // warning 15.
            if (!FlowInAnnulus)
            {
                ReportNeedFlowInAnnulusForEquipment(gasLiftValve.Type);
                return;
            }

            string objTypeName = gasLiftValve.Type;
            var tubingIndex = gasLiftValve.TubingIndex;
            var depth = gasLiftValve.AdjustedDepth;
            if (depth > tubingDepth)
            {
                ReportEquipmentBelowTotalDepth(gasLiftValve, tubingDepth);
                return;
            }
            GeometrySectionDefinition wellDef = FindGeometrySectionDefinition(depth, wellDefs);
            if (wellDef != null)
            {
                GeometrySectionDefinition def = wellDef;
                var wellFactory = wellFactories.Find(w => w.FlowPathLabel == GetFlowPathLabel(def));
                var wellEq = wellEquipments.Find(w => w.Label == GetFlowPathLabel(def));

                // The valve is placed in the first annulus definition holding its depth.
                ICommandBuilder observation = AddEquipment(wellFactory, wellEq, gasLiftValve, wellDef);
                if (observation != null)
                {
                    // Its ToPosition is a position in the tubing with the valve's own tubing
                    // index. The warnings add 1 to that index, so tubings are shown counted from
                    // 1.
                    GeometrySectionDefinition drillstringDef = FindDrillstringDefition(tubingIndex, depth, drillstringDefs);
                    if (drillstringDef != null)
                    {
                        GeometrySectionDefinition drillDef = drillstringDef;
                        var drillstringEq = drillstringEquipments.Find(w => w.Label == GetFlowPathLabel(drillDef));
                        string pipeLabel;
                        int pipeSection;

                        Position position = null;
                        if (drillstringDef.FindPipeAndSectionAtDepth(depth, false, out pipeLabel, out pipeSection))
                        {
                            position = new Position(gasLiftValve.Name, drillstringEq.Label, pipeLabel, pipeSection);
                            AddPositionAndAssignUniqueLabel(_usedEquipmentLabels, position);
                            drillstringEq.OlgaObjects.Add(position);
                        }
                        else
                            ReportPipeSectionNotFound(objTypeName, depth);
                        // The command is cast to GasLiftValveKeyword to set ToPosition, which
                        // stays unset when no pipe section was found.
                        var glvKeyword = (GasLiftValveKeyword) observation;
                        if (position != null)
                            glvKeyword.ToPosition = position.Label;
                    }
                    else
                       ReportDidNotFindMatchingTubingForToPosition(objTypeName, depth, tubingIndex + 1);
                }
            }
        }

        private void AddInflowControlValveEquipment(InflowControlValve inflowControlValve, double tubingDepth, IEnumerable<GeometrySectionDefinition> drillstringDefs,
                            IEnumerable<GeometrySectionDefinition> wellDefs, List<EquipmentFactory> wellFactories, List<FlowpathObjects> drillstringEquipments,
                            List<FlowpathObjects> wellEquipments)
        {
            // Inflow control valves follow the same pattern as gas-lift valves: annulus flow is
            // required, the valve goes in the annulus, and its ToPosition points into its own
            // tubing.
            if (!FlowInAnnulus)
            {
                ReportNeedFlowInAnnulusForEquipment(inflowControlValve.Type);
                return;
            }

            string objTypeName = inflowControlValve.Type;
            int tubingIndex = inflowControlValve.TubingIndex;
            double depth = inflowControlValve.AdjustedDepth;
            if (depth > tubingDepth)
            {
                ReportEquipmentBelowTotalDepth(inflowControlValve, tubingDepth);
                return;
            }
            GeometrySectionDefinition wellDef = FindGeometrySectionDefinition(depth, wellDefs);
            if (wellDef != null)
            {
                GeometrySectionDefinition def = wellDef;
                var wellFactory = wellFactories.Find(w => w.FlowPathLabel == GetFlowPathLabel(def));
                var wellEq = wellEquipments.Find(w => w.Label == GetFlowPathLabel(def));

                ICommandBuilder observation = AddEquipment(wellFactory, wellEq, inflowControlValve, wellDef);
                if (observation != null)
                {
                    GeometrySectionDefinition drillstringDef = FindDrillstringDefition(tubingIndex, depth, drillstringDefs);
                    if (drillstringDef != null)
                    {
                        GeometrySectionDefinition drillDef = drillstringDef;
                        var drillstringEq = drillstringEquipments.Find(w => w.Label == GetFlowPathLabel(drillDef));
                        string pipeLabel;
                        int pipeSection;

                        Position position = null;
                        if (drillstringDef.FindPipeAndSectionAtDepth(depth, false, out pipeLabel, out pipeSection))
                        {
                            position = new Position(inflowControlValve.Name, drillstringEq.Label, pipeLabel, pipeSection);
                            AddPositionAndAssignUniqueLabel(_usedEquipmentLabels, position);
                            drillstringEq.OlgaObjects.Add(position);
                        }
                        else
                            ReportPipeSectionNotFound(objTypeName, depth);
                        var icvKeyword = (InflowControlValveKeyword) observation;
                        if (position != null)
                            icvKeyword.ToPosition = position.Label;
                    }
                    else
                        ReportDidNotFindMatchingTubingForToPosition(objTypeName, depth, tubingIndex + 1);
                }

            }
        }

        private void AddTubingEquipment(IPointOfInterest poi, double tubingDepth, IEnumerable<GeometrySectionDefinition> drillstringDefs,
            List<EquipmentFactory> drillstringFactories, List<FlowpathObjects> drillstringEquipments)
        {
            string objTypeName = poi.Type;
            // Valves, plugs, check valves and submersible pumps go into the tubing definition for
            // their own tubing index.
            var tubingIndex = poi.GetTubingIndex();
            var depth = poi.AdjustedDepth;
            if (depth > tubingDepth)
            {
                ReportEquipmentBelowTotalDepth(poi, tubingDepth);
                return;
            }
            GeometrySectionDefinition geometrySectionDefinition = FindDrillstringDefition(tubingIndex, depth, drillstringDefs);
            if (geometrySectionDefinition != null)
            {
                GeometrySectionDefinition def = geometrySectionDefinition;
                var drillstringFactory = drillstringFactories.Find(v => v.FlowPathLabel == GetFlowPathLabel(def));
                var drillstringEq = drillstringEquipments.Find(w => w.Label == GetFlowPathLabel(def));

                AddEquipment(drillstringFactory, drillstringEq, poi, geometrySectionDefinition);
            }
            else
                ReportDidNotFindMatchingTubingToPlaceEquipment(objTypeName, poi.Depth, tubingIndex + 1);
        }

        private void AddCasingEquipment(IPointOfInterest poi, double tubingDepth,
            IEnumerable<GeometrySectionDefinition> wellDefs, List<EquipmentFactory> wellFactories,
            List<FlowpathObjects> wellEquipments)
        {
            // Packers and casing chokes sit in the annulus and need annulus flow; without it they
            // give warning 15.
            if (!FlowInAnnulus)
            {
                ReportNeedFlowInAnnulusForEquipment(poi.Type);
                return;
            }
            var depth = poi.AdjustedDepth;
            if (depth <= tubingDepth)
            {
                // The first annulus definition holding the depth receives the equipment, and the
                // search stops there.
                foreach (var wellDef in wellDefs)
                {
                    if (wellDef.HasDepth(depth))
                    {
                        GeometrySectionDefinition def = wellDef;
                        var wellFactory = wellFactories.Find(w => w.FlowPathLabel == GetFlowPathLabel(def));
                        var wellEq = wellEquipments.Find(w => w.Label == GetFlowPathLabel(def));
                        AddEquipment(wellFactory, wellEq, poi, wellDef);
                        break;
                    }
                }
            }
            else
                ReportEquipmentBelowTotalDepth(poi, tubingDepth);
        }

        private void AddOtherEquipment(IPointOfInterest poi, double tubingDepth, double wellBottomDepth, IEnumerable<GeometrySectionDefinition> drillstringDefs,
            IEnumerable<GeometrySectionDefinition> wellDefs, IEnumerable<GeometrySectionDefinition> wellBottomDefs, List<EquipmentFactory> drillstringFactories,
            List<FlowpathObjects> drillstringEquipments, List<EquipmentFactory> wellFactories, List<FlowpathObjects> wellEquipments, List<EquipmentFactory> wellBottomFactories,
            List<FlowpathObjects> wellBottomEquipments)
        {
            // Same depth bands as for inflows, without the special handling of zones.
            bool insideTubing = poi.AdjustedDepth > tubingDepth;
            bool inWellBottom = poi.AdjustedDepth > wellBottomDepth;
            if (!insideTubing)
            {
                // Above the tubing bottom, every tubing definition holding the depth receives the
                // equipment. With annulus flow, the first matching annulus definition also
                // receives it.
                foreach (var drillDef in drillstringDefs)
                {
                    if (drillDef.HasDepth(poi.AdjustedDepth))
                    {
                        GeometrySectionDefinition def = drillDef;
                        var drillstringFactory = drillstringFactories.Find(w => w.FlowPathLabel == GetFlowPathLabel(def));
                        var drillstringEq = drillstringEquipments.Find(w => w.Label == GetFlowPathLabel(def));
                        AddEquipment(drillstringFactory, drillstringEq, poi, drillDef);
                    }
                }
                if (FlowInAnnulus)
                {
                    foreach (var wellDef in wellDefs)
                    {
                        if (wellDef.HasDepth(poi.AdjustedDepth))
                        {
                            GeometrySectionDefinition def = wellDef;
                            var wellFactory = wellFactories.Find(w => w.FlowPathLabel == GetFlowPathLabel(def));
                            var wellEq = wellEquipments.Find(w => w.Label == GetFlowPathLabel(def));
                            AddEquipment(wellFactory, wellEq, poi, wellDef);
                            break;
                        }
                    }
                }               
            }
            else if (!inWellBottom)
            {
                // Between the tubing bottom and the wellbore bottom, the first wellbore definition
                // is used without checking its depth range; a failed pipe search there is reported
                // by AddEquipment.
                foreach (var wellBottomDef in wellBottomDefs)
                {
                    GeometrySectionDefinition def = wellBottomDef;
                    var wellBottomFactory = wellBottomFactories.Find(w => w.FlowPathLabel == GetFlowPathLabel(def));
                    var wellBottomEquipment = wellBottomEquipments.Find(w => w.Label == GetFlowPathLabel(def));
                    AddEquipment(wellBottomFactory, wellBottomEquipment, poi, wellBottomDef);
                    break;
                }
            }
            else
            {
                ReportEquipmentBelowTotalDepth(poi, wellBottomDepth);
            }
        }

        IEnumerable<ICommandBuilder> CreateEquipments(IEnumerable<IPointOfInterest> sortedPointsOfInterest,
            IEnumerable<GeometrySectionDefinition> drillstringDefs, IEnumerable<GeometrySectionDefinition> wellDefs,
            IEnumerable<GeometrySectionDefinition> wellBottomDefs, double tubingDepth, double wellBottomDepth)
        {
            // Enumerable.Reverse gives a reversed sequence without changing the caller's list.
            // Every "first annulus definition holding the depth" search below therefore scans the
            // annulus definitions from the end of that list.
            wellDefs = wellDefs.Reverse();

            List<FlowpathObjects> drillstringEquipments;
            List<EquipmentFactory> drillstringFactories;
            List<FlowpathObjects> wellEquipments;
            List<EquipmentFactory> wellFactories;
            List<FlowpathObjects> wellBottomEquipments;
            List<EquipmentFactory> wellBottomFactories;

            // The returned blocks hold the equipment containers; equipment added to them later is
            // emitted inside them.
            var blocks = SetUpEquipmentFactories(drillstringDefs, wellDefs, wellBottomDefs,
                out drillstringEquipments, out drillstringFactories, out wellEquipments, out wellFactories,
                out wellBottomEquipments, out wellBottomFactories);

            // Place equipments inside flowpaths
            foreach (var poi in sortedPointsOfInterest)
            {
                // The type tests run in this order, and the first matching branch wins.
                if (poi is ReservoirInflow || poi is SourceInflow)
                {
                    AddInflowEquipment(poi, tubingDepth, wellBottomDepth, drillstringDefs, wellDefs, wellBottomDefs, drillstringFactories,
                        drillstringEquipments, wellFactories, wellEquipments, wellBottomFactories, wellBottomEquipments);
                }
                else if (poi is Leak)
                {
                    AddLeakEquipment((Leak) poi, tubingDepth, drillstringDefs, wellDefs, drillstringFactories,
                        drillstringEquipments, wellFactories, wellEquipments);
                }
                else if (poi is GasLiftValve)
                    {
                        AddGasLiftValveEquipment((GasLiftValve) poi, tubingDepth, drillstringDefs, wellDefs,
                                                                      wellFactories, drillstringEquipments, wellEquipments);
                    }
                else if (poi is InflowControlValve)
                    {
                        AddInflowControlValveEquipment((InflowControlValve) poi, tubingDepth, drillstringDefs,
                            wellDefs, wellFactories, drillstringEquipments, wellEquipments);
                    }
                else if ((poi is Valve) || (poi is Plug) || (poi is CheckValve) || poi is ElectricSubmersiblePump)
                {
                    AddTubingEquipment(poi, tubingDepth, drillstringDefs, drillstringFactories, drillstringEquipments);
                }
                else if ((poi is Packer) || (poi is Casingchoke))
                {
                    AddCasingEquipment(poi, tubingDepth, wellDefs, wellFactories, wellEquipments);
                }
                else if (poi is ConnectionPoint)
                {
                    // Connection points are placed earlier as nodes. Here they only add node trend
                    // data, and only when they have plot variables.
                    if (poi.PlotVariables.Count > 0)
                    {
                        string connPointLabel = LabelNames.DecoratedLabelByPreFix((poi as ConnectionPoint).Name, WellTag);
                        blocks.Add(new TrendDataKeyword(poi, connPointLabel, TrendDataKeyword.Type_e.IsNodeRef));
                    }
                    continue;
                }
                else
                {
                    AddOtherEquipment(poi, tubingDepth, wellBottomDepth, drillstringDefs, wellDefs, wellBottomDefs,
                                      drillstringFactories, drillstringEquipments, wellFactories, wellEquipments,
                                      wellBottomFactories, wellBottomEquipments);
                }
            }

            return blocks;
        }

        /// <summary>
        /// Creates one equipment factory and one equipment container per definition, both labeled
        /// like the flowpath, so the placement code can find them by that label. The lists are
        /// built in the order tubings, wellbore, annuli. Wellbore entries exist only with a
        /// wellbore section, and annulus entries only for non-empty definitions when the annulus
        /// carries flow.
        /// </summary>
        IList<ICommandBuilder> SetUpEquipmentFactories(IEnumerable<GeometrySectionDefinition> drillstringDefs, IEnumerable<GeometrySectionDefinition> wellDefs,
                                          IEnumerable<GeometrySectionDefinition> wellBottomDefs, out List<FlowpathObjects> drillstringEquipments,
                                          out List<EquipmentFactory> drillstringFactories, out List<FlowpathObjects> wellEquipments,
                                          out List<EquipmentFactory> wellFactories, out List<FlowpathObjects> wellBottomEquipments,
                                          out List<EquipmentFactory> wellBottomFactories)
        {
            var blocks = new List<ICommandBuilder>();

            drillstringFactories = new List<EquipmentFactory>();
            drillstringEquipments = new List<FlowpathObjects>();
            foreach (var geometrySectionsDef in drillstringDefs)
            {
                drillstringFactories.Add(new EquipmentFactory(GetFlowPathLabel(geometrySectionsDef), UseInhibitor, UseDrillingFluidCaseProperty, WellTag));

                var eq = new FlowpathObjects(GetFlowPathLabel(geometrySectionsDef));
                blocks.Add(eq);
                drillstringEquipments.Add(eq);
            }

            wellBottomFactories = new List<EquipmentFactory>();
            wellBottomEquipments = new List<FlowpathObjects>();
            if (HasWellBottomSection)
            {
                foreach (var geometrySectionsDef in wellBottomDefs)
                {
                    wellBottomFactories.Add(new EquipmentFactory(GetFlowPathLabel(geometrySectionsDef), UseInhibitor, UseDrillingFluidCaseProperty, WellTag));

                    var eq = new FlowpathObjects(GetFlowPathLabel(geometrySectionsDef));
                    blocks.Add(eq);
                    wellBottomEquipments.Add(eq);
                }
            }

            wellFactories = new List<EquipmentFactory>();
            wellEquipments = new List<FlowpathObjects>();
            foreach (var geometrySectionsDef in wellDefs)
            {
                if (FlowInAnnulus && !geometrySectionsDef.IsEmpty)
                {
                    wellFactories.Add(new EquipmentFactory(GetFlowPathLabel(geometrySectionsDef), UseInhibitor, UseDrillingFluidCaseProperty, WellTag));

                    var eq = new FlowpathObjects(GetFlowPathLabel(geometrySectionsDef));
                    blocks.Add(eq);
                    wellEquipments.Add(eq);
                }
            }

            return blocks;
        }

        #region Create Geometry Section Definitions

        IEnumerable<ICommandBuilder> CreateGeometrySectionDefinitions(IList<PipeInterval> pipeIntervals, out double tubingDepth, out double wellBottomDepth,
            out List<GeometrySectionDefinition> drillstringDefs, out List<GeometrySectionDefinition> wellDefs, out List<GeometrySectionDefinition> wellBottomDefs)
        {
            var blocks = new List<ICommandBuilder>();
            drillstringDefs = new List<GeometrySectionDefinition>();
            wellDefs = new List<GeometrySectionDefinition>();
            wellBottomDefs = new List<GeometrySectionDefinition>();

            // The wellbore definition is always built, so the loop below can refer to it, but it
            // is listed only when the model has a wellbore section.
            var wellBottomDef = new GeometrySectionDefinition(true, "Wellbore");
            if (HasWellBottomSection)
                wellBottomDefs.Add(wellBottomDef);
            // One tubing and one annulus definition per tubing string in the first interval. They
            // are numbered only when there are several strings, for example "Tubing1" and
            // "Annulus1"; a single string gives "Tubing" and "Annulus".
            for (var i = 1; i <= pipeIntervals[0].NumberOfTubingStrings; ++i)
            {
                var label = pipeIntervals[0].IsMultipleTubing ? "Tubing" + i : "Tubing";
                
                var drillstringDef = new GeometrySectionDefinition(true, label);
                drillstringDefs.Add(drillstringDef);
                if (pipeIntervals[0].IsMultipleTubing)
                {
                    var tubingIndex = i - 1;
                    drillstringDef.TubingIndex = tubingIndex;
                    // With several tubings, each definition records its index and the tubing's
                    // eccentric X offset, which CreateAnnuli later passes on.
                    drillstringDef.CrossSectionXoffset = DmlCase.Well.Tubing[tubingIndex].Eccentricity.XOffset;
                }
                label = pipeIntervals[0].IsMultipleTubing ? "Annulus" + i : "Annulus";
                wellDefs.Add(new GeometrySectionDefinition(false, label));
            }

            List<int> numbOfTubingPipesForTubingStrings;
            int numbOfCasingPipes, numbOfWellBottomPipes;
            // The counts give each reversed definition its total pipe number before any pipe is
            // added.
            GetNumOfPipes(pipeIntervals, out numbOfTubingPipesForTubingStrings, out numbOfCasingPipes, out numbOfWellBottomPipes);
            tubingDepth = 0;
            wellBottomDepth = 0;
            var allMaterials = new List<Material>();
            var allWalls = new List<Wall>();
            for (var idGeometryInterval = 0; idGeometryInterval < pipeIntervals.Count; ++idGeometryInterval)
            {
                var pipeInterval = pipeIntervals[idGeometryInterval];
                if (IsTubingInterval(pipeInterval.Type))
                {
                    for (var numOfTubingString = 0; numOfTubingString < pipeInterval.NumberOfTubingStrings;
                         ++numOfTubingString)
                    {
                        var numOfPipes = numbOfTubingPipesForTubingStrings[numOfTubingString];
                        var drillstringInterval = pipeInterval.MultipleTubingInterval.DrillstringIntervals[
                            numOfTubingString];
                        var geoSectionDefinition = drillstringDefs[numOfTubingString];
                        // A real tubing slot gets a wall from its own casing layers and uses its
                        // own diameter.
                        if (drillstringInterval.Type != DrillstringInterval.DrillstringType_e.Annulus)
                        {
                            Wall wall = CreateWall(allWalls, allMaterials, drillstringInterval.CasingLayers, geoSectionDefinition.Label);
                            AddSectionPipesAndIntervalIndex(geoSectionDefinition, pipeInterval, idGeometryInterval, numOfPipes,
                                                                                 drillstringInterval.Diameter, wall.Label);
                            // tubingDepth ends as the deepest bottom of any interval that added a
                            // tubing pipe.
                            if (pipeInterval.Bottom > tubingDepth)
                                tubingDepth = pipeInterval.Bottom;
                        }
                        else if (drillstringInterval.Type == DrillstringInterval.DrillstringType_e.Annulus &&
                                 !FlowInAnnulus)
                        {
                            Wall wall = CreateWall(allWalls, allMaterials, pipeInterval.WellboreInterval.CasingLayers, geoSectionDefinition.Label);
                            AddSectionPipesAndIntervalIndex(geoSectionDefinition, pipeInterval, idGeometryInterval, numOfPipes,
                                                                                 pipeInterval.OuterDiameter, wall.Label);
                            if (pipeInterval.Bottom > tubingDepth)
                                tubingDepth = pipeInterval.Bottom;
                        }
                    }
                }
                if (FlowInAnnulus && IsAnnulusInterval(pipeInterval.Type))
                {
                    var numOfTubings = 1;
                    foreach (var geoSectionDefinition in wellDefs)
                    {
                        // numOfTubings rises with each annulus definition, so the k-th definition
                        // takes intervals with exactly k tubing strings.
                        if (IsAnnulusIntervalWithSpecifedNumbOfTubings(pipeInterval, numOfTubings++))
                        {
                            Wall wall = CreateWall(allWalls, allMaterials, pipeInterval.WellboreInterval.CasingLayers, geoSectionDefinition.Label);
                            AddSectionPipesAndIntervalIndex(geoSectionDefinition, pipeInterval, idGeometryInterval, numbOfCasingPipes,
                                                                                 pipeInterval.OuterDiameter, wall.Label);
                        }
                    }
                }
                if (HasWellBottomSection && IsWellBottomInterval(pipeInterval.Type))
                {
                    Wall wall = CreateWall(allWalls, allMaterials, pipeInterval.WellboreInterval.CasingLayers, wellBottomDef.Label);
                    AddSectionPipesAndIntervalIndex(wellBottomDef, pipeInterval, idGeometryInterval, numbOfWellBottomPipes,
                                                                     pipeInterval.OuterDiameter, wall.Label);
                    // wellBottomDepth ends as the deepest bottom of any interval added to the
                    // wellbore.
                    if (pipeInterval.Bottom > wellBottomDepth)
                        wellBottomDepth = pipeInterval.Bottom;
                }
            }

            // A fluid material with zero or negative viscosity stops the conversion.
            if (!VerifyViscosity(allMaterials))
                throw new Exception( " Material viscosity cannot be 0 or negative. " );
            // Materials come before walls in the command list, since walls refer to materials by
            // label.
            blocks.AddRange(allMaterials);
            blocks.AddRange(allWalls);
            foreach (var geoSectionDef in drillstringDefs)
                SetStartPointOfGeometrySectionDefinition(geoSectionDef, pipeIntervals);
            if (FlowInAnnulus)
            {
                foreach (var geoSectionDef in wellDefs)
                    SetStartPointOfGeometrySectionDefinition(geoSectionDef, pipeIntervals);
            }
            if (HasWellBottomSection)
                SetStartPointOfGeometrySectionDefinition(wellBottomDef, pipeIntervals);

            return blocks;
        }

        #endregion Create Geometry Section Definitions

        /// <summary>
        /// Splits definitions at each connection point and collects a node for every split that
        /// succeeded. After that, the pieces of each original definition get suffixed labels. With
        /// several tubings the renaming is done per original label, so each tubing and annulus
        /// numbers its pieces from "_a".
        /// </summary>
        List<ConnectionPointDefinition> SplitGeometrySectionDefinitionsAtConnectionPoints(List<GeometrySectionDefinition> drillstringDefs,
            List<GeometrySectionDefinition> wellDefs, List<GeometrySectionDefinition> wellBottomDefs, IEnumerable<IPointOfInterest> sortedPointsOfInterest)
        {
            var connectionPointNodes = new List<ConnectionPointDefinition>();
            foreach (var connPoint in sortedPointsOfInterest.OfType<ConnectionPoint>())
            {
                var connPointNode = SplitGeometrySectionDefinitionsAtConnectionPoint(connPoint, wellDefs, drillstringDefs, wellBottomDefs);
                if (connPointNode != null)
                    connectionPointNodes.Add(connPointNode);
            }
            if (NumberOfTubingStrings > 1)
            {
                for (int i = 1; i <= NumberOfTubingStrings; i++)
                {
                    string tubingOriginalLabel = "Tubing" + i;
                    string casingOriginalLabel = "Annulus" + i;
                    RenameSplitGeometrySectionDefinitions(drillstringDefs.Where(p => p.OriginalLabel == tubingOriginalLabel).ToList());
                    RenameSplitGeometrySectionDefinitions(wellDefs.Where(p => p.OriginalLabel == casingOriginalLabel).ToList());
                }
            }
            else
            {
                RenameSplitGeometrySectionDefinitions(drillstringDefs);
                RenameSplitGeometrySectionDefinitions(wellDefs);
            }
            RenameSplitGeometrySectionDefinitions(wellBottomDefs);

            return connectionPointNodes;
        }

        /// <summary>
        ///   Split GeometrySectionsDefinition that a connection point lies within.
        /// </summary>
        /// <param name="connectionPoint">Connection point to place equipment at.</param>
        /// <param name="wellDefs">All geometry sections.</param>
        /// <param name="drillstringDefs">List with tubing geometry sections.</param>
        /// <param name="wellBottomDefs">Wellbore or wellbottom geometry section.</param>
        /// <returns>Reference to node where observation should be placed. Returns null on error in the adding</returns>
        ConnectionPointDefinition SplitGeometrySectionDefinitionsAtConnectionPoint(ConnectionPoint connectionPoint,
            List<GeometrySectionDefinition> wellDefs, List<GeometrySectionDefinition> drillstringDefs, List<GeometrySectionDefinition> wellBottomDefs)
        {
            double minSectionLength = MinNumericalSectionLength;
            // Casing points are split in the annulus only when it carries flow. Otherwise they
            // fall through to the tubing branch below, by tubing index.
            if (connectionPoint.IsPlacedOnCasing && FlowInAnnulus)
            {
                foreach (var wellDef in wellDefs)
                {
                    if (wellDef.HasDepth(connectionPoint.AdjustedDepth))
                    {
                        // Split returns the new part, or null when the depth is within
                        // minSectionLength of an end. The connection node is placed at the new
                        // part's start.
                        var wellDef2 = wellDef.Split(connectionPoint.AdjustedDepth, minSectionLength);
                        if (wellDef2 != null)
                        {
                            wellDefs.Add(wellDef2);
                            var connPoint = new Node(LabelNames.DecoratedLabelByPreFix(connectionPoint.Name, WellTag),
                                                    Node.Type_e.INTERNAL, wellDef2.XStart, wellDef2.YStart, wellDef2.ZStart, RemovePvtFileName(AnnulusFluidTag));
                            return new ConnectionPointDefinition
                                {
                                    Depth = connectionPoint.AdjustedDepth,
                                    ConnectionPointNode = connPoint,
                                    OriginalBranchLabel = wellDef.OriginalLabel
                                };
                        }
                        // When no split happened but the point lies within the margin of the
                        // annulus bottom, the node is placed at that bottom. Its ModifiedLabel is
                        // the internal node label at that MD, so it coincides with the
                        // tubing-bottom node that CreateFlowPaths shares.
                        if (Scientific.IsLessEqual( connectionPoint.AdjustedDepth, wellDef.MaxDepth + minSectionLength )
                            && Scientific.IsGreaterEqual( connectionPoint.AdjustedDepth, wellDef.MaxDepth - minSectionLength ))
                        {
                            var connPoint = new Node(LabelNames.DecoratedLabelByPreFix(connectionPoint.Name, WellTag),
                                                     Node.Type_e.INTERNAL, wellDef.XEnd, wellDef.YEnd, wellDef.ZEnd, RemovePvtFileName(AnnulusFluidTag))
                                {
                                    ModifiedLabel = LabelNames.DecoratedInternalNodeLabel(UnitHandler, wellDef.MaxDepth, WellTag)
                                };
                            return new ConnectionPointDefinition
                                {
                                    Depth = connectionPoint.AdjustedDepth,
                                    ConnectionPointNode = connPoint,
                                    OriginalBranchLabel = wellDef.OriginalLabel
                                };
                        }
                        // Only the first annulus definition holding the depth is tried; if it
                        // yields nothing, the wellbore definitions are tried next.
                        break;
                    }
                }
                foreach (var wellBottomDef in wellBottomDefs)
                {
                    if (wellBottomDef.HasDepth(connectionPoint.AdjustedDepth))
                    {
                        var wellBottomDef2 = wellBottomDef.Split(connectionPoint.AdjustedDepth, minSectionLength);
                        if (wellBottomDef2 == null)
                        {
                            break;
                        }
                        wellBottomDefs.Add(wellBottomDef2);
                        // A node made in the wellbore carries no fluid here; CreateFlowPaths sets
                        // it from the wellbore branch fluid.
                        var connPoint = new Node(LabelNames.DecoratedLabelByPreFix(connectionPoint.Name, WellTag),
                                                 Node.Type_e.INTERNAL, wellBottomDef2.XStart, wellBottomDef2.YStart, wellBottomDef2.ZStart);
                        return new ConnectionPointDefinition
                            {
                                Depth = connectionPoint.AdjustedDepth,
                                ConnectionPointNode = connPoint,
                                OriginalBranchLabel = wellBottomDef.OriginalLabel
                            };
                    }
                }
            }
            else
            {
                var drillstringDef = FindDrillstringDefition(connectionPoint.TubingIndex, connectionPoint.AdjustedDepth, drillstringDefs);
                if (drillstringDef != null)
                {
                    var drillstringDef2 = drillstringDef.Split(connectionPoint.AdjustedDepth, minSectionLength);
                    if (drillstringDef2 != null)
                    {
                        drillstringDefs.Add(drillstringDef2);
                        // A tubing connection node carries that tubing's production fluid, without
                        // the file name.
                        string branchFluidTag = RemovePvtFileName(GetProductionFluidTag(connectionPoint.TubingIndex));
                        var connPoint = new Node(LabelNames.DecoratedLabelByPreFix(connectionPoint.Name, WellTag),
                                                 Node.Type_e.INTERNAL, drillstringDef2.XStart, drillstringDef2.YStart, drillstringDef2.ZStart, branchFluidTag);
                        return new ConnectionPointDefinition
                            {
                                Depth = connectionPoint.AdjustedDepth,
                                ConnectionPointNode = connPoint,
                                OriginalBranchLabel = drillstringDef.OriginalLabel
                            };
                    }
                }
            }

            // Null when no definition was split, so nothing is added for this connection point.
            return null;
        }

        internal static void RenameSplitGeometrySectionDefinitions(List<GeometrySectionDefinition> defs)
        {
            // Definitions are sorted with their own comparison first, so suffixes follow that
            // order.
            defs.Sort();
            var label = "";
            int counter = 0;
            foreach (var def in defs)
            {
                // Only definitions whose label differs from their original label get a suffix, and
                // the counter counts only those.
                if (def.OriginalLabel != def.Label)
                {
                    char c = (char)('a' + (counter % 26));
                    label = "_" + c.ToString();
                    if (counter > 25)
                    {
                        // From the 27th renamed definition on, a second letter is put in front.
                        // Example: counter 26 gives "_aa", 27 "_ab" and 52 "_ba", since '`' + 1 is
                        // 'a'.
                        char c2 = (char)('`' + (counter / 26));
                        label = "_" + c2.ToString() + c.ToString();
                    }
                    def.Label = def.OriginalLabel + label;
                    ++counter;
                }
            }
        }

        /// <summary>
        /// Without annulus flow the model is tubing only. Otherwise it includes a wellbore section
        /// exactly when the last interval is WellBottom or Wellbore.
        /// </summary>
        private OlgaModelType DesideModelToGenerate(IList<WellGeometryInterval> intervals)
        {
            if (!FlowInAnnulus)
            {
                return OlgaModelType.Tubing;
            }
            return (intervals[intervals.Count - 1].Type != WellGeometryInterval.WellGeometryType_e.WellBottom &&
                                    intervals[intervals.Count - 1].Type != WellGeometryInterval.WellGeometryType_e.Wellbore)
                                                                    ? OlgaModelType.ConnectedAnnulusAndTubing 
                                                                    : OlgaModelType.ConnectedAnnulusAndTubingWithWellbore;
        }

        #region Reporting

        /// <summary>
        /// Each Report method formats a numbered resource message and issues it as a warning with
        /// that same number.
        /// </summary>
        void ReportSurveySimplification(int originalCount, int newCount, double mdDiff)
        {
            string msg = String.Format(Resources.Error4, originalCount.ToString(), newCount.ToString(),
                                       Report.GetReportableLength(mdDiff, "G3"));
            Report.ReportWarning(4, msg);
        }

        void ReportEquipmentBelowTotalDepth(IPointOfInterest poi, double totalDepth)
        {
            var msg = String.Format(Resources.Error9, poi.Type, Report.GetReportableLength(poi.Depth), 
                Report.GetReportableLength(totalDepth));
            Report.ReportWarning(9, msg);
        }

        void ReportPipeSectionNotFound(string objTypeName, double depth)
        {
            var msg = String.Format(Resources.Error8, objTypeName, Report.GetReportableLength(depth));
            Report.ReportWarning(8, msg);
        }

        void ReportZoneAtDepth(string name, double endDepth, double placedAtEndDepth, double placedAtStartDepth)
        {
            // When the zone's top and bottom land at the same depth, warning 19 replaces the usual
            // bottom placement report.
            if (Scientific.IsEqual(placedAtStartDepth, placedAtEndDepth))
            {
                var msg = string.Format(Resources.Error19, name, Report.GetReportableLength(placedAtStartDepth));
                Report.ReportWarning(19, msg);
                return;
            }
            ReportEquipmentPlacedAtDepth(name + " bottom", endDepth, placedAtEndDepth);
        }

        /// <summary>
        /// Warns only when the depth actually used differs from the requested one; the difference
        /// is shown with three significant digits.
        /// </summary>
        void ReportEquipmentPlacedAtDepth(string name, double depth, double placedAtDepth)
        {
            double diff = Math.Abs(placedAtDepth - depth);
            if (Scientific.IsGreater(diff, 0))
            {
                var msg = String.Format(Resources.Error18, name, Report.GetReportableLength(placedAtDepth),
                                                              Report.GetReportableLength(diff, "G3"));
                Report.ReportWarning(18, msg);
            }
        }

        void ReportIgnoredEmptyFlowPath(string flowpathLabel)
        {
            var msg = String.Format(Resources.Error6, flowpathLabel);
            Report.ReportWarning(6, msg);
        }

        void ReportReservoirCutAtTubingBottom(ReservoirInflow reservoirInflow, double flowpathBottomDepth)
        {
            var msg = String.Format(Resources.Error13, Report.GetReportableLength(reservoirInflow.Depth),
                                    Report.GetReportableLength(reservoirInflow.InflowZone.BottomDepth), Report.GetReportableLength(flowpathBottomDepth));
            Report.ReportWarning(13, msg);
        }

        void ReportDidNotFindMatchingTubingToPlaceEquipment(string objTypeName, double depth, int tubingIndex)
        {
            var msg = String.Format(Resources.Error16, objTypeName, Report.GetReportableLength(depth), tubingIndex);
            Report.ReportWarning(16, msg);
        }

        void ReportDidNotFindMatchingTubingForToPosition(string objTypeName, double depth, int tubingIndex)
        {
            var msg = String.Format(Resources.Error17, objTypeName, Report.GetReportableLength(depth), tubingIndex);
            Report.ReportWarning(17, msg);
        }

        void ReportDoNotKnowHowToConvert(string objTypeName, double depth)
        {
            var msg = String.Format(Resources.Error7, objTypeName, Report.GetReportableLength(depth));
            Report.ReportWarning(7, msg);
        }

        void ReportNeedFlowInAnnulusForEquipment(string objTypeName)
        {
            var msg = String.Format(Resources.Error15, objTypeName);
            Report.ReportWarning(15, msg);
        }

        #endregion

        Files CreatePvtFiles()
        {
            var temp = new String[DmlCase.Operation.PvtFilename.Count];
            DmlCase.Operation.PvtFilename.CopyTo(temp, 0);
            return new Files(temp);
        }

        Options CreateOptions()
        {
            // Changes and returns the Options object given to the constructor, not a copy.
            // Three-phase is forced when any flag raised it.
            Options.SetOptions(Conversion);
            if (UseThreePhase)
                Options.Phase = Options.Phase_e.Three;
            return Options;
        }

        static Restart CreateRestart()
        {
            return new Restart();
        }
        
        TrendDataKeyword CreateGlobalTrendDataKeyword()
        {
            var temp = new String[DmlCase.Production.Observations.TrendVariable.Count];
            DmlCase.Production.Observations.TrendVariable.CopyTo(temp, 0);
            return new TrendDataKeyword(temp);
        }

        /// <summary>
        /// One drilling fluid keyword and one feed per mud-type PVT tag. The feed carries that
        /// drilling fluid alone, at fraction 1.0. Tags that are not mud files are skipped.
        /// </summary>
        IEnumerable<ICommandBuilder> CreateDrillingFluidAndFeed()
        {
            var commands = new List<ICommandBuilder>();
            foreach (var mudTag in DmlCase.GetPvtMudTags())
            {
                // GASMUD is the default when the mud type matches none of the three cases.
                var mudType = "GASMUD";
                if (DmlCase.IsMudFileType(mudTag.MudType))
                {
                    switch (mudTag.MudType)
                    {
                        case PvtFilesParser.PvtFileType.GasMud:
                            mudType = "GASMUD";
                            break;
                        case PvtFilesParser.PvtFileType.OilMud:
                            mudType = "OILMUD";
                            break;
                        case PvtFilesParser.PvtFileType.WaterMud:
                            mudType = "WATERMUD";
                            break;
                    }
                    
                    var fluidLabelWithoutPvtFile = RemovePvtFileName(mudTag.Tag);
                    var drillingFluidLabel = LabelNames.DecoratedDrillingFluidLabel(fluidLabelWithoutPvtFile, WellTag);
                    // The same feed label is built in AddDrillingFluidAndSplitInitCond, so the
                    // initial conditions refer to these feeds.
                    var feedLabel = LabelNames.DecoratedFeedLabel(fluidLabelWithoutPvtFile, WellTag);
                    commands.Add(new DrillingFluidKeyword(drillingFluidLabel, mudType, fluidLabelWithoutPvtFile));
                    commands.Add(new Feed(feedLabel, drillingFluidLabel, 1.0));
                }
            }
            return commands;
        }
        
        // From O4W.

        O4WDataConversion Conversion { get { return DmlCase.ApplicationData.O4WData.Conversion; } }
        bool FlowInAnnulus { get { return Conversion.FlowInAnnulus; } }
        bool UseInhibitor { get { return Conversion.UseInhibitor; } }
        bool UseSteadyStateCalc { get { return Conversion.UseSteadyStateCalc; } }

        /// <summary>
        /// Set in ConstructWellGeometry; it is the tolerance for splitting definitions and for
        /// matching connection points.
        /// </summary>
        double MinNumericalSectionLength { get; set; }
        /// <summary>
        /// Counts the tubings in the case, not the strings in the first interval; the
        /// connection-point renaming and boundary condition checks use this count.
        /// </summary>
        int NumberOfTubingStrings { get { return DmlCase.Well.Tubing.Count; } }

        /// <summary>
        /// Looks up the production boundary condition list by tubing index.
        /// </summary>
        BoundaryCondition GetProductionBoundaryConditions(int tubingIndex)
        {
            return DmlCase.Production.ProductionBoundaryCondition[tubingIndex];
        }

        BoundaryCondition AnnulusBoundaryCondition { get { return DmlCase.Production.AnnulusBoundaryCondition; } }
        BoundaryCondition WellBottomBoundaryCondition { get { return DmlCase.Production.WellBottomBoundaryCondition; } }

        string GetProductionFluidTag(int tubingIndex)
        {
            return GetProductionBoundaryConditions(tubingIndex).FluidTag;
        }
        string AnnulusFluidTag { get { return DmlCase.Production.AnnulusFluidTag; } }

        IList<TemperatureSection> GetDrillstringTemperatures(int tubingIndex)
        {
            return DmlCase.TemperatureProperties.TubingTemperature[tubingIndex].TemperatureSection;
        }
        IList<TemperatureSection> AnnulusTemperature { get { return DmlCase.TemperatureProperties.AnnulusTemperature.TemperatureSection; } }

        IList<DepthProperty> GetDrillstringPressures(int tubingIndex)
        {
            return DmlCase.Operation.StartupConditions.DrillstringConditions[tubingIndex].DrillstringPressure;
        }
        IList<DepthProperty> AnnulusPressure { get { return DmlCase.Operation.StartupConditions.AnnulusPressure; } }

        IList<DepthProperty> GetDrillstringVoidfractions(int tubingIndex)
        {
            return DmlCase.Operation.StartupConditions.DrillstringConditions[tubingIndex].DrillstringVoidfraction;
        }
        IList<DepthProperty> AnnulusVoidfraction { get { return DmlCase.Operation.StartupConditions.AnnulusVoidfraction; } }

        IList<DepthProperty> GetDrillstringWatercuts(int tubingIndex)
        {
            return DmlCase.Operation.StartupConditions.DrillstringConditions[tubingIndex].DrillstringWatercut;
        }

        IList<DepthProperty> AnnulusWatercut { get { return DmlCase.Operation.StartupConditions.AnnulusWatercut; } }

        IList<DepthProperty> GetDrillstringMassflows(int tubingIndex)
        {
            return DmlCase.Operation.StartupConditions.DrillstringConditions[tubingIndex].DrillstringMassflow;
        }

        IList<DepthProperty> AnnulusMassflow { get { return DmlCase.Operation.StartupConditions.AnnulusMassflow; } }
        IList<DepthStringProperty> GetDrillstringDrillingFluids(int tubingIndex)
        {
            return DmlCase.Operation.StartupConditions.DrillstringConditions[tubingIndex].DrillstringDrillingFluid;
        }
        IList<DepthStringProperty> AnnulusDrillingFluid { get { return DmlCase.Operation.StartupConditions.AnnulusDrillingFluid; } }
        bool HasGlobalTrendData { get { return DmlCase.Production.Observations.TrendVariable.Count > 0; } }

        #region IDisposable Members

        /// <summary>
        /// Empty; calling it has no effect.
        /// </summary>
        public void Dispose()
        {
            
        }
        #endregion
    }
}
