// Stand-in for the well data model library Dml (see README): points of interest and the equipment kinds of a well.
using System.ComponentModel;
using System.Xml.Serialization;

namespace Dml
{
    /// <summary>Anything placed at a depth of the well (equipment, reservoir inflow, connection point, observation).</summary>
    public interface IPointOfInterest
    {
        /// <summary>MD (m).</summary>
        double Depth { get; }

        /// <summary>Depth snapped to the discretization by the converter (equals Depth until set).</summary>
        double AdjustedDepth { get; set; }

        string Name { get; }

        /// <summary>Human-readable kind.</summary>
        string Type { get; }

        BindingList<string> PlotVariables { get; }
    }

    /// <summary>Base of the equipment kinds stored in Equipment.ProductionEquipment.</summary>
    [XmlInclude(typeof(Valve))]
    [XmlInclude(typeof(Casingchoke))]
    [XmlInclude(typeof(SourceInflow))]
    [XmlInclude(typeof(ElectricSubmersiblePump))]
    [XmlInclude(typeof(Packer))]
    [XmlInclude(typeof(Plug))]
    [XmlInclude(typeof(Leak))]
    [XmlInclude(typeof(GasLiftValve))]
    [XmlInclude(typeof(InflowControlValve))]
    [XmlInclude(typeof(CheckValve))]
    [XmlInclude(typeof(ConnectionPoint))]
    [XmlInclude(typeof(Observation))]
    public abstract partial class EquipmentBase : DmlObject, IPointOfInterest
    {
        private string _name = string.Empty;
        private double _depth;
        private double? _adjustedDepth;
        private int _tubingIndex;

        protected EquipmentBase()
        {
            PlotVariables = new BindingList<string>();
        }

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }

        /// <summary>MD (m).</summary>
        public double Depth
        {
            get { return _depth; }
            set { Set(ref _depth, value); }
        }

        [XmlIgnore]
        public double AdjustedDepth
        {
            get { return _adjustedDepth ?? Depth; }
            set { _adjustedDepth = value; }
        }

        /// <summary>0-based index of the tubing string the equipment sits in (or points to).</summary>
        public int TubingIndex
        {
            get { return _tubingIndex; }
            set { Set(ref _tubingIndex, value); }
        }

        /// <summary>Output variables written for this point (trend data).</summary>
        public BindingList<string> PlotVariables { get; }

        [XmlIgnore]
        public abstract string Type { get; }
    }

    /// <summary>A value at a time: Property = time (s), Value.</summary>
    public partial class TimeProperty : DmlObject
    {
        private double _property;
        private double _value;

        public double Property
        {
            get { return _property; }
            set { Set(ref _property, value); }
        }

        public double Value
        {
            get { return _value; }
            set { Set(ref _value, value); }
        }
    }

    /// <summary>Equipment with an opening over time: valves and casing chokes.</summary>
    public abstract partial class OpeningEquipmentBase : EquipmentBase
    {
        private CritFlowModelTypeDef _critFlowModel = CritFlowModelTypeDef.FROZEN;
        private double _innerDiameter;
        private bool _size;

        protected OpeningEquipmentBase()
        {
            Opening = new BindingList<TimeProperty>();
        }

        /// <summary>Opening over time: fractions 0..1, or diameters (m) when Size is true.</summary>
        public BindingList<TimeProperty> Opening { get; }

        public CritFlowModelTypeDef CritFlowModel
        {
            get { return _critFlowModel; }
            set { Set(ref _critFlowModel, value); }
        }

        public double InnerDiameter
        {
            get { return _innerDiameter; }
            set { Set(ref _innerDiameter, value); }
        }

        /// <summary>True: Opening values are sizes (m); false: fractions.</summary>
        public bool Size
        {
            get { return _size; }
            set { Set(ref _size, value); }
        }
    }

    /// <summary>Tubing valve.</summary>
    public partial class Valve : OpeningEquipmentBase
    {
        public override string Type
        {
            get { return "Valve"; }
        }
    }

    /// <summary>Choke in the annulus (casing).</summary>
    public partial class Casingchoke : OpeningEquipmentBase
    {
        public override string Type
        {
            get { return "Casing choke"; }
        }
    }

    /// <summary>Mass or volume source into the well.</summary>
    public partial class SourceInflow : EquipmentBase
    {
        private bool _useDrillingFluid;
        private SourceInflowInputOptionTypeDef _flowrateInputOption = SourceInflowInputOptionTypeDef.SIFProporties;
        private SourceInflowInputOptionTypeDef _flowrateFractionOption = SourceInflowInputOptionTypeDef.SIFProporties;
        private PhaseTypeDef _phase = PhaseTypeDef.Gas;
        private string _mud = string.Empty;

        public SourceInflow()
        {
            SourceInflowTimeSeries = new BindingList<SourceInflowTimeSection>();
        }

        public BindingList<SourceInflowTimeSection> SourceInflowTimeSeries { get; }

        public bool UseDrillingFluid
        {
            get { return _useDrillingFluid; }
            set { Set(ref _useDrillingFluid, value); }
        }

        /// <summary>SIFProporties: mass flow with fractions; otherwise volume rate with phase ratios.</summary>
        public SourceInflowInputOptionTypeDef FlowrateInputOption
        {
            get { return _flowrateInputOption; }
            set { Set(ref _flowrateInputOption, value); }
        }

        /// <summary>SIFProporties: fractions per phase; otherwise total fractions.</summary>
        public SourceInflowInputOptionTypeDef FlowrateFractionOption
        {
            get { return _flowrateFractionOption; }
            set { Set(ref _flowrateFractionOption, value); }
        }

        public PhaseTypeDef Phase
        {
            get { return _phase; }
            set { Set(ref _phase, value); }
        }

        /// <summary>Drilling fluid, "Label (pvtfile)".</summary>
        public string Mud
        {
            get { return _mud; }
            set { Set(ref _mud, value); }
        }

        public override string Type
        {
            get { return "Source inflow"; }
        }
    }

    public partial class SourceInflowTimeSection : DmlObject
    {
        private double _time;
        private SourceProperties _source = new SourceProperties();

        /// <summary>s.</summary>
        public double Time
        {
            get { return _time; }
            set { Set(ref _time, value); }
        }

        public SourceProperties Source
        {
            get { return _source; }
            set { Set(ref _source, value); }
        }
    }

    /// <summary>Source values at a time (Pa, C, m3/s, kg/s, fractions 0..1).</summary>
    public partial class SourceProperties : DmlObject
    {
        private double _pressure;
        private double _temperature;
        private double _volumeRate;
        private double _massflow;
        private double _gasFraction;
        private double _waterFraction;
        private double _totalWaterFraction;
        private double _inhibitorFraction;
        private double _totalInhibitorFraction;
        private OilPhase _oil = new OilPhase();
        private GasPhase _gas = new GasPhase();
        private WaterPhase _water = new WaterPhase();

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

        public double VolumeRate
        {
            get { return _volumeRate; }
            set { Set(ref _volumeRate, value); }
        }

        public double Massflow
        {
            get { return _massflow; }
            set { Set(ref _massflow, value); }
        }

        public double GasFraction
        {
            get { return _gasFraction; }
            set { Set(ref _gasFraction, value); }
        }

        public double WaterFraction
        {
            get { return _waterFraction; }
            set { Set(ref _waterFraction, value); }
        }

        public double TotalWaterFraction
        {
            get { return _totalWaterFraction; }
            set { Set(ref _totalWaterFraction, value); }
        }

        public double InhibitorFraction
        {
            get { return _inhibitorFraction; }
            set { Set(ref _inhibitorFraction, value); }
        }

        public double TotalInhibitorFraction
        {
            get { return _totalInhibitorFraction; }
            set { Set(ref _totalInhibitorFraction, value); }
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

        public WaterPhase Water
        {
            get { return _water; }
            set { Set(ref _water, value); }
        }
    }

    public partial class ElectricSubmersiblePump : EquipmentBase
    {
        private string _pumpModelName = string.Empty;
        private int _nStages = 1;

        public ElectricSubmersiblePump()
        {
            RotationalSpeeds = new BindingList<TimeProperty>();
        }

        /// <summary>Speed (rpm) over time.</summary>
        public BindingList<TimeProperty> RotationalSpeeds { get; }

        public string PumpModelName
        {
            get { return _pumpModelName; }
            set { Set(ref _pumpModelName, value); }
        }

        public int nStages
        {
            get { return _nStages; }
            set { Set(ref _nStages, value); }
        }

        public override string Type
        {
            get { return "Electric submersible pump"; }
        }
    }

    public partial class Packer : EquipmentBase
    {
        private double _innerDiameter;

        public double InnerDiameter
        {
            get { return _innerDiameter; }
            set { Set(ref _innerDiameter, value); }
        }

        public override string Type
        {
            get { return "Packer"; }
        }
    }

    public partial class Plug : EquipmentBase
    {
        private double _innerDiameter;

        public double InnerDiameter
        {
            get { return _innerDiameter; }
            set { Set(ref _innerDiameter, value); }
        }

        public override string Type
        {
            get { return "Plug"; }
        }
    }

    /// <summary>Leak from the annulus into tubing TubingIndex.</summary>
    public partial class Leak : EquipmentBase
    {
        private double _backPressure;
        private double _innerDiameter;
        private CritFlowModelTypeDef _critFlowModel = CritFlowModelTypeDef.FROZEN;

        /// <summary>Pa.</summary>
        public double BackPressure
        {
            get { return _backPressure; }
            set { Set(ref _backPressure, value); }
        }

        public double InnerDiameter
        {
            get { return _innerDiameter; }
            set { Set(ref _innerDiameter, value); }
        }

        public CritFlowModelTypeDef CritFlowModel
        {
            get { return _critFlowModel; }
            set { Set(ref _critFlowModel, value); }
        }

        public override string Type
        {
            get { return "Leak"; }
        }
    }

    public partial class GasLiftValve : EquipmentBase
    {
        private CritFlowModelTypeDef _critFlowModel = CritFlowModelTypeDef.FROZEN;
        private string _typeName = string.Empty;
        private string _chokeSize = string.Empty;
        private string _portSize = string.Empty;
        private string _correlation = string.Empty;
        private double _testRackOpeningPressure;

        public CritFlowModelTypeDef CritFlowModel
        {
            get { return _critFlowModel; }
            set { Set(ref _critFlowModel, value); }
        }

        public string TypeName
        {
            get { return _typeName; }
            set { Set(ref _typeName, value); }
        }

        public string ChokeSize
        {
            get { return _chokeSize; }
            set { Set(ref _chokeSize, value); }
        }

        public string PortSize
        {
            get { return _portSize; }
            set { Set(ref _portSize, value); }
        }

        public string Correlation
        {
            get { return _correlation; }
            set { Set(ref _correlation, value); }
        }

        /// <summary>Pa.</summary>
        public double TestRackOpeningPressure
        {
            get { return _testRackOpeningPressure; }
            set { Set(ref _testRackOpeningPressure, value); }
        }

        public override string Type
        {
            get { return "Gas lift valve"; }
        }
    }

    public partial class InflowControlValve : EquipmentBase
    {
        private double _cd = 0.84;
        private double _innerDiameter;
        private CritFlowModelTypeDef _critFlowModel = CritFlowModelTypeDef.FROZEN;

        /// <summary>Discharge coefficient.</summary>
        public double CD
        {
            get { return _cd; }
            set { Set(ref _cd, value); }
        }

        public double InnerDiameter
        {
            get { return _innerDiameter; }
            set { Set(ref _innerDiameter, value); }
        }

        public CritFlowModelTypeDef CritFlowModel
        {
            get { return _critFlowModel; }
            set { Set(ref _critFlowModel, value); }
        }

        public override string Type
        {
            get { return "Inflow control valve"; }
        }
    }

    public partial class CheckValve : EquipmentBase
    {
        private bool _direction = true;

        /// <summary>True: flow allowed in positive direction only.</summary>
        public bool Direction
        {
            get { return _direction; }
            set { Set(ref _direction, value); }
        }

        public override string Type
        {
            get { return "Check valve"; }
        }
    }

    /// <summary>A node where the tubing (TubingIndex) or the casing is connected to an outside network.</summary>
    public partial class ConnectionPoint : EquipmentBase
    {
        private bool _isPlacedOnCasing;

        public bool IsPlacedOnCasing
        {
            get { return _isPlacedOnCasing; }
            set { Set(ref _isPlacedOnCasing, value); }
        }

        public override string Type
        {
            get { return "Connection point"; }
        }
    }

    /// <summary>A named position whose PlotVariables are written as trend data.</summary>
    public partial class Observation : EquipmentBase
    {
        public override string Type
        {
            get { return "Observation"; }
        }
    }
}
