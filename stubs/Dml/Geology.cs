// Stand-in for the well data model library Dml (see README): geology, reservoir inflows and their IPR data.
using System.ComponentModel;
using System.Xml.Serialization;

namespace Dml
{
    public partial class Geology : DmlObject
    {
        public Geology()
        {
            ReservoirInflow = new BindingList<ReservoirInflow>();
        }

        /// <summary>Reservoir inflows (points and zones).</summary>
        public BindingList<ReservoirInflow> ReservoirInflow { get; }
    }

    /// <summary>Inflow from the reservoir at Depth (a point) or from Depth down to InflowZone.BottomDepth (a zone).</summary>
    public partial class ReservoirInflow : DmlObject, IPointOfInterest
    {
        private string _name = string.Empty;
        private double _depth;
        private bool _isInflowZone;
        private InflowZone _inflowZone = new InflowZone();
        private IprProperties _iprProperties = new IprProperties();
        private ReservoirInflowModelTypeDef _productionModel = ReservoirInflowModelTypeDef.Pi;
        private ReservoirInflowInputOptionTypeDef _productionInputOption = ReservoirInflowInputOptionTypeDef.Volume;
        private PhaseTypeDef _phase = PhaseTypeDef.Liquid;
        private bool _productionUseIsothermal;
        private bool _usePhaseWiseInjectivity;

        public ReservoirInflow()
        {
            ReservoirInflowTimeSeries = new BindingList<TimeSection>();
            PlotVariables = new BindingList<string>();
        }

        /// <summary>Reservoir values over time.</summary>
        public BindingList<TimeSection> ReservoirInflowTimeSeries { get; }

        /// <summary>Output variables written for this inflow.</summary>
        public BindingList<string> PlotVariables { get; }

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }

        /// <summary>MD (m) of the point, or of the zone top.</summary>
        public double Depth
        {
            get { return _depth; }
            set { Set(ref _depth, value); }
        }

        public bool IsInflowZone
        {
            get { return _isInflowZone; }
            set { Set(ref _isInflowZone, value); }
        }

        public InflowZone InflowZone
        {
            get { return _inflowZone; }
            set { Set(ref _inflowZone, value); }
        }

        public IprProperties IprProperties
        {
            get { return _iprProperties; }
            set { Set(ref _iprProperties, value); }
        }

        public ReservoirInflowModelTypeDef ProductionModel
        {
            get { return _productionModel; }
            set { Set(ref _productionModel, value); }
        }

        public ReservoirInflowInputOptionTypeDef ProductionInputOption
        {
            get { return _productionInputOption; }
            set { Set(ref _productionInputOption, value); }
        }

        /// <summary>Phase the volume rates refer to.</summary>
        public PhaseTypeDef Phase
        {
            get { return _phase; }
            set { Set(ref _phase, value); }
        }

        public bool ProductionUseIsothermal
        {
            get { return _productionUseIsothermal; }
            set { Set(ref _productionUseIsothermal, value); }
        }

        public bool UsePhaseWiseInjectivity
        {
            get { return _usePhaseWiseInjectivity; }
            set { Set(ref _usePhaseWiseInjectivity, value); }
        }

        [XmlIgnore]
        public double AdjustedDepth
        {
            get { return _adjustedDepth ?? Depth; }
            set { _adjustedDepth = value; }
        }

        [XmlIgnore]
        public string Type
        {
            get { return IsInflowZone ? "Reservoir inflow zone" : "Reservoir inflow"; }
        }

        /// <summary>True for the horizontal-well IPR models (VogelHorizontal, DegasHorizontal).</summary>
        [XmlIgnore]
        public bool IsHorizontalIpr
        {
            get
            {
                return ProductionModel == ReservoirInflowModelTypeDef.VogelHorizontal
                    || ProductionModel == ReservoirInflowModelTypeDef.DegasHorizontal;
            }
        }

        private double? _adjustedDepth;
    }

    public partial class InflowZone : DmlObject
    {
        private double _bottomDepth;
        private bool _useInterpolation;
        private InflowZoneInterpolation _interpolation = InflowZoneInterpolation.TopOfZone;
        private PICoeffTypeDef _pICoeffType = PICoeffTypeDef.Total;

        /// <summary>MD (m) of the zone bottom.</summary>
        public double BottomDepth
        {
            get { return _bottomDepth; }
            set { Set(ref _bottomDepth, value); }
        }

        public bool UseInterpolation
        {
            get { return _useInterpolation; }
            set { Set(ref _useInterpolation, value); }
        }

        public InflowZoneInterpolation Interpolation
        {
            get { return _interpolation; }
            set { Set(ref _interpolation, value); }
        }

        public PICoeffTypeDef PICoeffType
        {
            get { return _pICoeffType; }
            set { Set(ref _pICoeffType, value); }
        }

        /// <summary>Bottom snapped to the discretization by the converter (equals BottomDepth until set).</summary>
        [XmlIgnore]
        public double AdjustedBottomDepth
        {
            get { return _adjustedBottomDepth ?? BottomDepth; }
            set { _adjustedBottomDepth = value; }
        }

        private double? _adjustedBottomDepth;
    }

    /// <summary>Horizontal-well IPR geometry (m) and factors.</summary>
    public partial class IprProperties : DmlObject
    {
        private double _reservoirThickness;
        private double _drainageWidthPerpendicular;
        private double _drainageWidthParallel;
        private double _eccentricity;
        private double _perforationInterval;
        private double _oilFormationVolumeFactor = 1.0;
        private double _gasCompressibilityFactor = 1.0;

        public double ReservoirThickness
        {
            get { return _reservoirThickness; }
            set { Set(ref _reservoirThickness, value); }
        }

        public double DrainageWidthPerpendicular
        {
            get { return _drainageWidthPerpendicular; }
            set { Set(ref _drainageWidthPerpendicular, value); }
        }

        public double DrainageWidthParallel
        {
            get { return _drainageWidthParallel; }
            set { Set(ref _drainageWidthParallel, value); }
        }

        public double Eccentricity
        {
            get { return _eccentricity; }
            set { Set(ref _eccentricity, value); }
        }

        public double PerforationInterval
        {
            get { return _perforationInterval; }
            set { Set(ref _perforationInterval, value); }
        }

        public double OilFormationVolumeFactor
        {
            get { return _oilFormationVolumeFactor; }
            set { Set(ref _oilFormationVolumeFactor, value); }
        }

        public double GasCompressibilityFactor
        {
            get { return _gasCompressibilityFactor; }
            set { Set(ref _gasCompressibilityFactor, value); }
        }
    }

    /// <summary>Reservoir values from Time (s) on.</summary>
    public partial class TimeSection : DmlObject
    {
        private double _time;
        private Reservoir _reservoir = new Reservoir();

        public double Time
        {
            get { return _time; }
            set { Set(ref _time, value); }
        }

        public Reservoir Reservoir
        {
            get { return _reservoir; }
            set { Set(ref _reservoir, value); }
        }
    }

    /// <summary>Reservoir values (Pa, C, m, productivity indices in SI).</summary>
    public partial class Reservoir : DmlObject
    {
        private double _pressure;
        private double _temperature;
        private double _pressureSecondary;
        private double _temperatureSecondary;
        private double _flowValue;
        private double _turbulenceSkin;
        private double _effPermeability;
        private double _effNetPay;
        private double _wellboreRadius;
        private double _mechSkin;
        private double _resExtension;
        private double _backpressureExp = 1.0;
        private double _bubblePointPressure;
        private double _maxFlow;
        private double _gasInjectivity;
        private double _oilInjectivity;
        private double _waterInjectivity;
        private ProductivityCoefficient _a = new ProductivityCoefficient();
        private ProductivityCoefficient _b = new ProductivityCoefficient();
        private ProductivityCoefficient _c = new ProductivityCoefficient();
        private HorizontalIprPermeabilities _horIprPermeabilities = new HorizontalIprPermeabilities();
        private WaterPhase _water = new WaterPhase();
        private OilPhase _oil = new OilPhase();
        private GasPhase _gas = new GasPhase();

        public double Pressure
        {
            get { return _pressure; }
            set { Set(ref _pressure, value); }
        }

        public double Temperature
        {
            get { return _temperature; }
            set { Set(ref _temperature, value); }
        }

        /// <summary>Pressure at the zone bottom.</summary>
        public double PressureSecondary
        {
            get { return _pressureSecondary; }
            set { Set(ref _pressureSecondary, value); }
        }

        /// <summary>Temperature at the zone bottom.</summary>
        public double TemperatureSecondary
        {
            get { return _temperatureSecondary; }
            set { Set(ref _temperatureSecondary, value); }
        }

        /// <summary>Productivity index.</summary>
        public double FlowValue
        {
            get { return _flowValue; }
            set { Set(ref _flowValue, value); }
        }

        public double TurbulenceSkin
        {
            get { return _turbulenceSkin; }
            set { Set(ref _turbulenceSkin, value); }
        }

        public double EffPermeability
        {
            get { return _effPermeability; }
            set { Set(ref _effPermeability, value); }
        }

        public double EffNetPay
        {
            get { return _effNetPay; }
            set { Set(ref _effNetPay, value); }
        }

        public double WellboreRadius
        {
            get { return _wellboreRadius; }
            set { Set(ref _wellboreRadius, value); }
        }

        public double MechSkin
        {
            get { return _mechSkin; }
            set { Set(ref _mechSkin, value); }
        }

        public double ResExtension
        {
            get { return _resExtension; }
            set { Set(ref _resExtension, value); }
        }

        public double BackpressureExp
        {
            get { return _backpressureExp; }
            set { Set(ref _backpressureExp, value); }
        }

        public double BubblePointPressure
        {
            get { return _bubblePointPressure; }
            set { Set(ref _bubblePointPressure, value); }
        }

        public double MaxFlow
        {
            get { return _maxFlow; }
            set { Set(ref _maxFlow, value); }
        }

        public double GasInjectivity
        {
            get { return _gasInjectivity; }
            set { Set(ref _gasInjectivity, value); }
        }

        public double OilInjectivity
        {
            get { return _oilInjectivity; }
            set { Set(ref _oilInjectivity, value); }
        }

        public double WaterInjectivity
        {
            get { return _waterInjectivity; }
            set { Set(ref _waterInjectivity, value); }
        }

        public ProductivityCoefficient A
        {
            get { return _a; }
            set { Set(ref _a, value); }
        }

        public ProductivityCoefficient B
        {
            get { return _b; }
            set { Set(ref _b, value); }
        }

        public ProductivityCoefficient C
        {
            get { return _c; }
            set { Set(ref _c, value); }
        }

        public HorizontalIprPermeabilities HorIprPermeabilities
        {
            get { return _horIprPermeabilities; }
            set { Set(ref _horIprPermeabilities, value); }
        }

        public WaterPhase Water
        {
            get { return _water; }
            set { Set(ref _water, value); }
        }

        public OilPhase Oil
        {
            get { return _oil; }
            set { Set(ref _oil, value); }
        }

        public GasPhase Gas
        {
            get { return _gas; }
            set { Set(ref _gas, value); }
        }
    }

    public partial class ProductivityCoefficient : DmlObject
    {
        private double _productivity;

        public double Productivity
        {
            get { return _productivity; }
            set { Set(ref _productivity, value); }
        }
    }

    /// <summary>Permeabilities (m2).</summary>
    public partial class HorizontalIprPermeabilities : DmlObject
    {
        private double _permeabilityHorizontalPerpendicular;
        private double _permeabilityHorizontalParallel;
        private double _permeabilityVertical;
        private double _permeabilityDamagedZone;

        public double PermeabilityHorizontalPerpendicular
        {
            get { return _permeabilityHorizontalPerpendicular; }
            set { Set(ref _permeabilityHorizontalPerpendicular, value); }
        }

        public double PermeabilityHorizontalParallel
        {
            get { return _permeabilityHorizontalParallel; }
            set { Set(ref _permeabilityHorizontalParallel, value); }
        }

        public double PermeabilityVertical
        {
            get { return _permeabilityVertical; }
            set { Set(ref _permeabilityVertical, value); }
        }

        public double PermeabilityDamagedZone
        {
            get { return _permeabilityDamagedZone; }
            set { Set(ref _permeabilityDamagedZone, value); }
        }
    }

    /// <summary>Water ratios (fractions 0..1, volume ratios).</summary>
    public partial class WaterPhase : DmlObject
    {
        private double _waterGasRatio;
        private double _waterCut;
        private double _massFraction;
        private double _volumeFactor;

        public double WaterGasRatio
        {
            get { return _waterGasRatio; }
            set { Set(ref _waterGasRatio, value); }
        }

        public double WaterCut
        {
            get { return _waterCut; }
            set { Set(ref _waterCut, value); }
        }

        public double MassFraction
        {
            get { return _massFraction; }
            set { Set(ref _massFraction, value); }
        }

        /// <summary>Gas/liquid ratio of a source.</summary>
        public double VolumeFactor
        {
            get { return _volumeFactor; }
            set { Set(ref _volumeFactor, value); }
        }
    }

    public partial class OilPhase : DmlObject
    {
        private double _gor;

        /// <summary>Gas/oil ratio.</summary>
        public double Gor
        {
            get { return _gor; }
            set { Set(ref _gor, value); }
        }
    }

    public partial class GasPhase : DmlObject
    {
        private double _condensateGasRatio;
        private double _massFraction;

        public double CondensateGasRatio
        {
            get { return _condensateGasRatio; }
            set { Set(ref _condensateGasRatio, value); }
        }

        public double MassFraction
        {
            get { return _massFraction; }
            set { Set(ref _massFraction, value); }
        }
    }

    /// <summary>Which inputs of a reservoir inflow its model uses (filled by ReservoirInflow.UpdateUsedModelProperties).</summary>
    public partial class ReservoirInflowUsedProperties
    {
        public bool UsePhase { get; set; }

        public bool UseIprReservoirThickness { get; set; }

        public bool UseIprDrainageWidthPerpendicular { get; set; }

        public bool UseIprDrainageWidthParallel { get; set; }

        public bool UseIprEccentricity { get; set; }

        public bool UseIprPerforationInterval { get; set; }

        public bool UseIprOilFormationVolumeFactor { get; set; }

        public bool UseIprGasCompressibilityFactor { get; set; }

        public bool UseProductionIndex { get; set; }

        public bool UseAproductivity { get; set; }

        public bool UseBproductivity { get; set; }

        public bool UseCproductivity { get; set; }

        public bool UseTurbulenceSkin { get; set; }

        public bool UseEffPermeability { get; set; }

        public bool UseEffNetPay { get; set; }

        public bool UseMechSkin { get; set; }

        public bool UseBackpressureExp { get; set; }

        public bool UseMaxFlow { get; set; }

        public bool UseBubblePointPressure { get; set; }

        public bool UseResExtension { get; set; }

        public bool UseWellboreRadius { get; set; }

        public bool UseIprPermHorPerp { get; set; }

        public bool UseIprPermHorPar { get; set; }

        public bool UseIprPermVer { get; set; }

        public bool UseIprPermDamagedZone { get; set; }

        public bool UseTotalWaterFraction { get; set; }

        public bool UseWaterCut { get; set; }

        public bool UseCondensateGasRatio { get; set; }

        public bool UseGor { get; set; }

        public bool UseWaterGasRatio { get; set; }

        public bool UseGasMassFraction { get; set; }

        public bool UseGasInjectivity { get; set; }

        public bool UseOilInjectivity { get; set; }

        public bool UseWaterInjectivity { get; set; }
    }
}
