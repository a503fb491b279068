// Stand-in for the well data model library Dml (see README): the well (topology, wellbore, tubing, equipment) and its derived depths.
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace Dml
{
    /// <summary>The well. Depths are MD in m (growing downward) unless named Tvd.</summary>
    public partial class Well : DmlObject
    {
        private Survey _survey;
        private WellTopology _wellTopology = new WellTopology();
        private WellboreGeometry _wellboreGeometry = new WellboreGeometry();
        private Equipment _equipment = new Equipment();

        public Well()
        {
            Survey = new Survey { CalculationMethod = SurveyCalculationMethod.MinimumCurvature };
            Tubing = new BindingList<Tubing>();
        }

        [XmlIgnore]
        public Case Case { get; internal set; }

        public Survey Survey
        {
            get { return _survey; }
            set
            {
                Set(ref _survey, value);
                if (_survey != null)
                {
                    _survey.Well = this;
                }
            }
        }

        public WellTopology WellTopology
        {
            get { return _wellTopology; }
            set { Set(ref _wellTopology, value); }
        }

        public WellboreGeometry WellboreGeometry
        {
            get { return _wellboreGeometry; }
            set { Set(ref _wellboreGeometry, value); }
        }

        /// <summary>Tubing strings; index = tubing index used by all per-tubing lists.</summary>
        public BindingList<Tubing> Tubing { get; }

        public Equipment Equipment
        {
            get { return _equipment; }
            set { Set(ref _equipment, value); }
        }

        /// <summary>Depth of the well bottom (MD) chosen by WellboreGeometry.TotalDepthType.</summary>
        [XmlIgnore]
        public double TotalDepth
        {
            get
            {
                var geometry = WellboreGeometry;
                var holeDepth = geometry.WellboreSection.Count > 0 ? geometry.WellboreSection.Max(s => s.BottomDepth) : 0.0;
                double depth;
                switch (geometry.TotalDepthType)
                {
                    case WellboreGeometry.TotalDepthTypeEnum.HoleDepth:
                        depth = holeDepth;
                        break;
                    case WellboreGeometry.TotalDepthTypeEnum.DrillBit:
                    case WellboreGeometry.TotalDepthTypeEnum.PostInitialBitDepth:
                        depth = geometry.InitialBitDepth > 0 ? geometry.InitialBitDepth : holeDepth;
                        break;
                    case WellboreGeometry.TotalDepthTypeEnum.MD_RKB:
                        depth = Survey.SurveySection.Count > 0 ? Survey.SurveySection.Last().Md : holeDepth;
                        break;
                    default:
                        depth = geometry.TotalDepth;
                        break;
                }
                if (depth <= 0)
                {
                    depth = Math.Max(holeDepth, MaxTubingBottomDepth);
                }
                return depth;
            }
        }

        /// <summary>Deepest tubing bottom (MD), 0 without tubing.</summary>
        [XmlIgnore]
        public double MaxTubingBottomDepth
        {
            get
            {
                var strings = Tubing.Where(t => t.Tubular.Count > 0).ToList();
                return strings.Count > 0 ? strings.Max(t => t.EndDepth) : 0.0;
            }
        }

        /// <summary>Shallowest tubing start (MD), 0 without tubing.</summary>
        [XmlIgnore]
        public double MinTubingStartDepth
        {
            get
            {
                var strings = Tubing.Where(t => t.Tubular.Count > 0).ToList();
                return strings.Count > 0 ? strings.Min(t => t.StartDepth) : 0.0;
            }
        }

        /// <summary>Shallowest top (MD) of a casing, liner or riser, 0 without any.</summary>
        [XmlIgnore]
        public double MinCasingMd
        {
            get
            {
                var tops = WellboreGeometry.WellboreSection
                    .Where(s => s.SectionType == WellboreSectionTypeDef.Casing || s.SectionType == WellboreSectionTypeDef.Liner)
                    .Select(s => s.TopDepth)
                    .Concat(WellboreGeometry.Riser.Select(r => r.TopDepth))
                    .ToList();
                return tops.Count > 0 ? tops.Min() : 0.0;
            }
        }

        /// <summary>Shallowest MD of any conduit (riser, wellbore section, tubing).</summary>
        [XmlIgnore]
        public double TopDepth
        {
            get
            {
                var tops = WellboreGeometry.WellboreSection.Select(s => s.TopDepth)
                    .Concat(WellboreGeometry.Riser.Select(r => r.TopDepth))
                    .Concat(Tubing.Where(t => t.Tubular.Count > 0).Select(t => t.StartDepth))
                    .ToList();
                return tops.Count > 0 ? Math.Max(0.0, tops.Min()) : 0.0;
            }
        }

        [XmlIgnore]
        public bool IsExposedToAir
        {
            get { return Scientific.IsGreater(MaxAirTvd, MinAirTvd); }
        }

        [XmlIgnore]
        public bool IsExposedToWater
        {
            get { return Scientific.IsGreater(MaxWaterTvd, MinWaterTvd); }
        }

        [XmlIgnore]
        public double MinAirTvd
        {
            get { return Zone(0).Item1; }
        }

        [XmlIgnore]
        public double MaxAirTvd
        {
            get { return Zone(0).Item2; }
        }

        [XmlIgnore]
        public double MinWaterTvd
        {
            get { return Zone(1).Item1; }
        }

        [XmlIgnore]
        public double MaxWaterTvd
        {
            get { return Zone(1).Item2; }
        }

        [XmlIgnore]
        public double MinSoilTvd
        {
            get { return Zone(2).Item1; }
        }

        /// <summary>MD of the well bottom when the well reaches the soil (an MD is never less than its TVD), else -1.</summary>
        [XmlIgnore]
        public double MaxSoilMd
        {
            get
            {
                var soil = Zone(2);
                return soil.Item2 >= soil.Item1 ? Math.Max(TotalDepth, soil.Item2) : -1.0;
            }
        }

        /// <summary>TVD range (min, max) the well spends in air (0), water (1) or soil (2); max &lt; min when none.</summary>
        private Tuple<double, double> Zone(int zone)
        {
            var topology = WellTopology;
            var top = Survey.GetTvd(TopDepth);
            var bottom = Survey.GetTvd(TotalDepth);
            double airEnd, waterEnd;
            switch (topology.WellHeadType)
            {
                case WellHeadTypeDef.Surface:
                    airEnd = topology.SurfaceLevel;
                    waterEnd = topology.SurfaceLevel;
                    break;
                case WellHeadTypeDef.Subsea:
                    airEnd = topology.MeanSeaLevel;
                    waterEnd = topology.SeaBedLevel;
                    break;
                case WellHeadTypeDef.OnSeabed:
                    airEnd = top;
                    waterEnd = topology.SeaBedLevel;
                    break;
                default:
                    airEnd = top;
                    waterEnd = top;
                    break;
            }
            double from, to;
            if (zone == 0)
            {
                from = top;
                to = airEnd;
            }
            else if (zone == 1)
            {
                from = airEnd;
                to = waterEnd;
            }
            else
            {
                from = waterEnd;
                to = bottom;
            }
            from = Math.Max(from, top);
            to = Math.Min(to, bottom);
            if (Scientific.IsLess(to, from) || (zone != 2 && Scientific.IsEqual(to, from)))
            {
                return Tuple.Create(0.0, -1.0);
            }
            return Tuple.Create(from, to);
        }
    }

    /// <summary>Where the well head is and the levels around it (depths in m below the depth reference).</summary>
    public partial class WellTopology : DmlObject
    {
        private bool _canHaveRiser;
        private WellHeadTypeDef _wellHeadType = WellHeadTypeDef.Surface;
        private double _surfaceLevel;
        private double _meanSeaLevel;
        private double _seaBedLevel;

        /// <summary>True when the well has a riser above the sea bed (subsea wells).</summary>
        public bool CanHaveRiser
        {
            get { return _canHaveRiser; }
            set { Set(ref _canHaveRiser, value); }
        }

        public WellHeadTypeDef WellHeadType
        {
            get { return _wellHeadType; }
            set { Set(ref _wellHeadType, value); }
        }

        public double SurfaceLevel
        {
            get { return _surfaceLevel; }
            set { Set(ref _surfaceLevel, value); }
        }

        public double MeanSeaLevel
        {
            get { return _meanSeaLevel; }
            set { Set(ref _meanSeaLevel, value); }
        }

        public double SeaBedLevel
        {
            get { return _seaBedLevel; }
            set { Set(ref _seaBedLevel, value); }
        }
    }

    /// <summary>Casings, liners, open hole, riser and the fluids left in the annulus.</summary>
    public partial class WellboreGeometry : DmlObject
    {
        public enum TotalDepthTypeEnum
        {
            Custom,
            PostInitialBitDepth,
            HoleDepth,
            DrillBit,
            MD_RKB
        }

        private double _totalDepth;
        private TotalDepthTypeEnum _totalDepthType = TotalDepthTypeEnum.HoleDepth;
        private double _initialBitDepth;

        public WellboreGeometry()
        {
            Riser = new BindingList<Riser>();
            WellboreSection = new BindingList<WellboreSection>();
            AnnulusFluid = new BindingList<AnnulusFluid>();
        }

        /// <summary>Riser sections (used when WellTopology.CanHaveRiser).</summary>
        public BindingList<Riser> Riser { get; }

        /// <summary>Casings, liners, open hole and debris sections, any order.</summary>
        public BindingList<WellboreSection> WellboreSection { get; }

        /// <summary>Fluids in the tubing annulus, in increasing BottomDepth order; the last one reaches the well bottom.</summary>
        public BindingList<AnnulusFluid> AnnulusFluid { get; }

        /// <summary>Custom total depth (MD, m), used when TotalDepthType is Custom.</summary>
        public double TotalDepth
        {
            get { return _totalDepth; }
            set { Set(ref _totalDepth, value); }
        }

        public TotalDepthTypeEnum TotalDepthType
        {
            get { return _totalDepthType; }
            set { Set(ref _totalDepthType, value); }
        }

        /// <summary>Bit depth (MD, m) at the start of the simulation (drilling cases).</summary>
        public double InitialBitDepth
        {
            get { return _initialBitDepth; }
            set { Set(ref _initialBitDepth, value); }
        }
    }

    /// <summary>One casing, liner, open hole or debris section (the conduit is WellboreComponent).</summary>
    public partial class WellboreSection : DmlObject
    {
        private string _name = string.Empty;
        private WellboreSectionTypeDef _sectionType = WellboreSectionTypeDef.Casing;
        private double _topDepth;
        private double _bottomDepth;
        private double _holeDiameter;
        private TubularComponentType _wellboreComponent = new TubularComponentType();
        private WellboreMaterial _materialBelow;

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }

        public WellboreSectionTypeDef SectionType
        {
            get { return _sectionType; }
            set { Set(ref _sectionType, value); }
        }

        /// <summary>Hanger depth (MD, m).</summary>
        public double TopDepth
        {
            get { return _topDepth; }
            set { Set(ref _topDepth, value); }
        }

        /// <summary>Shoe depth (MD, m).</summary>
        public double BottomDepth
        {
            get { return _bottomDepth; }
            set { Set(ref _bottomDepth, value); }
        }

        /// <summary>Diameter (m) of the drilled hole around this section (for open hole: the hole itself).</summary>
        public double HoleDiameter
        {
            get { return _holeDiameter; }
            set { Set(ref _holeDiameter, value); }
        }

        /// <summary>The pipe (diameters and wall material); for open hole InnerDiameter is the hole diameter.</summary>
        public TubularComponentType WellboreComponent
        {
            get { return _wellboreComponent; }
            set { Set(ref _wellboreComponent, value); }
        }

        /// <summary>Material (e.g. cement) filling the space outside this section from its TopDepth down; null = none.</summary>
        public WellboreMaterial MaterialBelow
        {
            get { return _materialBelow; }
            set { Set(ref _materialBelow, value); }
        }

        [XmlIgnore]
        public double InnerDiameter
        {
            get { return WellboreComponent.InnerDiameter; }
            set { WellboreComponent.InnerDiameter = value; }
        }

        [XmlIgnore]
        public double OuterDiameter
        {
            get { return WellboreComponent.OuterDiameter; }
            set { WellboreComponent.OuterDiameter = value; }
        }
    }

    /// <summary>Fill material outside a wellbore section.</summary>
    public partial class WellboreMaterial : DmlObject
    {
        private string _name = string.Empty;
        private double _topDepth;
        private ThermophysicalProperties _thermophysical = new ThermophysicalProperties();

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }

        /// <summary>Top (MD, m) of the fill (e.g. top of cement).</summary>
        public double TopDepth
        {
            get { return _topDepth; }
            set { Set(ref _topDepth, value); }
        }

        public ThermophysicalProperties Thermophysical
        {
            get { return _thermophysical; }
            set { Set(ref _thermophysical, value); }
        }
    }

    /// <summary>One riser section (a pipe from TopDepth to BottomDepth).</summary>
    public partial class Riser : TubularComponentType
    {
        private double _topDepth;
        private double _bottomDepth;

        public double TopDepth
        {
            get { return _topDepth; }
            set { Set(ref _topDepth, value); }
        }

        public double BottomDepth
        {
            get { return _bottomDepth; }
            set { Set(ref _bottomDepth, value); }
        }
    }

    /// <summary>A fluid standing in the annulus down to BottomDepth.</summary>
    public partial class AnnulusFluid : DmlObject
    {
        private double _bottomDepth;
        private Fluid _fluid = new Fluid();

        public double BottomDepth
        {
            get { return _bottomDepth; }
            set { Set(ref _bottomDepth, value); }
        }

        public Fluid Fluid
        {
            get { return _fluid; }
            set { Set(ref _fluid, value); }
        }
    }

    public partial class Fluid : DmlObject
    {
        private string _name = string.Empty;
        private double _density = 1000.0;
        private ThermophysicalProperties _thermophysicalProperties = new ThermophysicalProperties
        {
            Density = 1000.0, SpecificHeat = 4180.0, ThermalConductivity = 0.6, StaticViscosity = 0.001
        };

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }

        /// <summary>kg/m3.</summary>
        public double Density
        {
            get { return _density; }
            set { Set(ref _density, value); }
        }

        public ThermophysicalProperties ThermophysicalProperties
        {
            get { return _thermophysicalProperties; }
            set { Set(ref _thermophysicalProperties, value); }
        }
    }

    /// <summary>Thermal data of a material: kg/m3, J/(kg K), W/(m K), Pa s.</summary>
    public partial class ThermophysicalProperties : DmlObject
    {
        private double _density;
        private double _specificHeat;
        private double _thermalConductivity;
        private double _staticViscosity;

        public double Density
        {
            get { return _density; }
            set { Set(ref _density, value); }
        }

        public double SpecificHeat
        {
            get { return _specificHeat; }
            set { Set(ref _specificHeat, value); }
        }

        public double ThermalConductivity
        {
            get { return _thermalConductivity; }
            set { Set(ref _thermalConductivity, value); }
        }

        public double StaticViscosity
        {
            get { return _staticViscosity; }
            set { Set(ref _staticViscosity, value); }
        }

        public ThermophysicalProperties Clone()
        {
            return (ThermophysicalProperties)MemberwiseCloneWithoutEvents();
        }
    }

    /// <summary>A pipe type (repository entry or a pipe used in the well); lengths and diameters in m.</summary>
    [XmlInclude(typeof(TubularJointedComponent))]
    [XmlInclude(typeof(Riser))]
    public partial class TubularComponentType : DmlObject
    {
        private string _name = string.Empty;
        private string _description = string.Empty;
        private double _innerDiameter;
        private double _outerDiameter;
        private double _length;
        private double _effectiveDiameter;
        private double _weightPerLength;
        private double _emodulus;
        private double _yieldStrength;
        private double _yieldStress;
        private string _namespace = string.Empty;
        private ThermophysicalProperties _thermophysical = new ThermophysicalProperties
        {
            Density = 7850.0, SpecificHeat = 500.0, ThermalConductivity = 50.0
        };

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }

        public string Description
        {
            get { return _description; }
            set { Set(ref _description, value); }
        }

        public double InnerDiameter
        {
            get { return _innerDiameter; }
            set { Set(ref _innerDiameter, value); }
        }

        public double OuterDiameter
        {
            get { return _outerDiameter; }
            set { Set(ref _outerDiameter, value); }
        }

        /// <summary>Length (m); in a tubing string the length of that section.</summary>
        public double Length
        {
            get { return _length; }
            set { Set(ref _length, value); }
        }

        public double EffectiveDiameter
        {
            get { return _effectiveDiameter; }
            set { Set(ref _effectiveDiameter, value); }
        }

        /// <summary>kg/m.</summary>
        public double WeightPerLength
        {
            get { return _weightPerLength; }
            set { Set(ref _weightPerLength, value); }
        }

        /// <summary>Pa.</summary>
        public double Emodulus
        {
            get { return _emodulus; }
            set { Set(ref _emodulus, value); }
        }

        /// <summary>Pa.</summary>
        public double YieldStrength
        {
            get { return _yieldStrength; }
            set { Set(ref _yieldStrength, value); }
        }

        /// <summary>Pa.</summary>
        public double YieldStress
        {
            get { return _yieldStress; }
            set { Set(ref _yieldStress, value); }
        }

        /// <summary>Wall material.</summary>
        public ThermophysicalProperties Thermophysical
        {
            get { return _thermophysical; }
            set { Set(ref _thermophysical, value); }
        }

        /// <summary>Catalogue the component comes from.</summary>
        public string Namespace
        {
            get { return _namespace; }
            set { Set(ref _namespace, value); }
        }

        /// <summary>A copy of the same kind with its own Thermophysical object and no event handlers.</summary>
        public TubularComponentType Clone()
        {
            var copy = (TubularComponentType)MemberwiseCloneWithoutEvents();
            copy._thermophysical = Thermophysical?.Clone();
            return copy;
        }
    }

    /// <summary>A jointed tubing section; in Tubing.Tubular, Length is the section length.</summary>
    public partial class TubularJointedComponent : TubularComponentType
    {
    }

    /// <summary>One tubing string: sections (top to bottom) hung from StartDepth.</summary>
    public partial class Tubing : DmlObject
    {
        private string _name = string.Empty;
        private double _startDepth;
        private Eccentricity _eccentricity = new Eccentricity();

        public Tubing()
        {
            Tubular = new BindingList<TubularJointedComponent>();
        }

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }

        /// <summary>Top (MD, m) of the string.</summary>
        public double StartDepth
        {
            get { return _startDepth; }
            set { Set(ref _startDepth, value); }
        }

        /// <summary>Sections from the top down; each row's Length is its section length.</summary>
        public BindingList<TubularJointedComponent> Tubular { get; }

        public Eccentricity Eccentricity
        {
            get { return _eccentricity; }
            set { Set(ref _eccentricity, value); }
        }

        /// <summary>Bottom (MD, m) of the string.</summary>
        [XmlIgnore]
        public double EndDepth
        {
            get { return StartDepth + Tubular.Sum(t => t.Length); }
        }

        /// <summary>The section at md, null outside the string.</summary>
        public TubularJointedComponent GetTubularAt(double md)
        {
            var top = StartDepth;
            foreach (var tubular in Tubular)
            {
                var bottom = top + tubular.Length;
                if (md >= top && md < bottom)
                {
                    return tubular;
                }
                top = bottom;
            }
            return null;
        }
    }

    /// <summary>Offset (m) of a tubing string's centre from the well centre.</summary>
    public partial class Eccentricity : DmlObject
    {
        private double _xOffset;
        private double _yOffset;

        public double XOffset
        {
            get { return _xOffset; }
            set { Set(ref _xOffset, value); }
        }

        public double YOffset
        {
            get { return _yOffset; }
            set { Set(ref _yOffset, value); }
        }
    }

    public partial class Equipment : DmlObject
    {
        public Equipment()
        {
            ProductionEquipment = new BindingList<EquipmentBase>();
        }

        /// <summary>All equipment kinds, connection points and observation points of the well.</summary>
        [XmlArrayItem(typeof(Valve))]
        [XmlArrayItem(typeof(Casingchoke))]
        [XmlArrayItem(typeof(SourceInflow))]
        [XmlArrayItem(typeof(ElectricSubmersiblePump))]
        [XmlArrayItem(typeof(Packer))]
        [XmlArrayItem(typeof(Plug))]
        [XmlArrayItem(typeof(Leak))]
        [XmlArrayItem(typeof(GasLiftValve))]
        [XmlArrayItem(typeof(InflowControlValve))]
        [XmlArrayItem(typeof(CheckValve))]
        [XmlArrayItem(typeof(ConnectionPoint))]
        [XmlArrayItem(typeof(Observation))]
        public BindingList<EquipmentBase> ProductionEquipment { get; }
    }

    public abstract partial class DmlObject
    {
        /// <summary>Shallow copy whose PropertyChanged has no handlers.</summary>
        protected object MemberwiseCloneWithoutEvents()
        {
            var copy = (DmlObject)MemberwiseClone();
            copy.PropertyChanged = null;
            return copy;
        }
    }
}
