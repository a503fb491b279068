// Stand-in for the well data model library Dml (see README): production, operation (start-up conditions) and temperature data.
using System.ComponentModel;

namespace Dml
{
    /// <summary>Boundary conditions and output requests.</summary>
    public partial class Production : DmlObject
    {
        private BoundaryCondition _annulusBoundaryCondition = new BoundaryCondition();
        private BoundaryCondition _wellBottomBoundaryCondition = new BoundaryCondition { BoundaryType = BoundaryTypeDef.Closed };
        private Observations _observations = new Observations();

        public Production()
        {
            ProductionBoundaryCondition = new BindingList<BoundaryCondition>();
            ProductionFluidTag = new BindingList<string>();
        }

        /// <summary>Top boundary of each tubing string (index = tubing index).</summary>
        public BindingList<BoundaryCondition> ProductionBoundaryCondition { get; }

        /// <summary>Fluid of each tubing string (index = tubing index), "Label (pvtfile)".</summary>
        public BindingList<string> ProductionFluidTag { get; }

        /// <summary>Top boundary of the annulus.</summary>
        public BoundaryCondition AnnulusBoundaryCondition
        {
            get { return _annulusBoundaryCondition; }
            set { Set(ref _annulusBoundaryCondition, value); }
        }

        /// <summary>Boundary at the well bottom.</summary>
        public BoundaryCondition WellBottomBoundaryCondition
        {
            get { return _wellBottomBoundaryCondition; }
            set { Set(ref _wellBottomBoundaryCondition, value); }
        }

        public Observations Observations
        {
            get { return _observations; }
            set { Set(ref _observations, value); }
        }

        /// <summary>Annulus fluid, "Label (pvtfile)".</summary>
        public string AnnulusFluidTag
        {
            get { return _annulusFluidTag; }
            set { Set(ref _annulusFluidTag, value); }
        }

        private string _annulusFluidTag = string.Empty;
    }

    public partial class BoundaryCondition : DmlObject
    {
        private BoundaryTypeDef _boundaryType = BoundaryTypeDef.ConstantPressure;
        private string _fluidTag = string.Empty;
        private bool _useDrillingFluid;
        private string _drillingFluidTag = string.Empty;
        private bool _useTotalFractions;

        public BoundaryCondition()
        {
            BoundaryConditionTimeSerie = new BindingList<BoundaryConditionTimeItem>();
        }

        /// <summary>Values over time (ascending Time).</summary>
        public BindingList<BoundaryConditionTimeItem> BoundaryConditionTimeSerie { get; }

        public BoundaryTypeDef BoundaryType
        {
            get { return _boundaryType; }
            set { Set(ref _boundaryType, value); }
        }

        /// <summary>Fluid, "Label (pvtfile)".</summary>
        public string FluidTag
        {
            get { return _fluidTag; }
            set { Set(ref _fluidTag, value); }
        }

        public bool UseDrillingFluid
        {
            get { return _useDrillingFluid; }
            set { Set(ref _useDrillingFluid, value); }
        }

        /// <summary>Drilling fluid, "Label (pvtfile)".</summary>
        public string DrillingFluidTag
        {
            get { return _drillingFluidTag; }
            set { Set(ref _drillingFluidTag, value); }
        }

        public bool UseTotalFractions
        {
            get { return _useTotalFractions; }
            set { Set(ref _useTotalFractions, value); }
        }
    }

    /// <summary>Boundary values from Time (s) on (Pa, C, kg/s, fractions 0..1).</summary>
    public partial class BoundaryConditionTimeItem : DmlObject
    {
        private double _time;
        private double _pressure = 101325.0;
        private double _temperature = 15.0;
        private double _massflow;
        private double _gasFraction;
        private double _waterFraction;
        private double _totalWaterFraction;
        private double _inhibitorFraction;
        private double _totalInhibitorFraction;

        public double Time
        {
            get { return _time; }
            set { Set(ref _time, value); }
        }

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
    }

    /// <summary>Output variable names requested for the whole well.</summary>
    public partial class Observations : DmlObject
    {
        public Observations()
        {
            TrendVariable = new BindingList<string>();
        }

        public BindingList<string> TrendVariable { get; }

        public BindingList<string> OutputVariable
        {
            get { return _outputVariable; }
            set { Set(ref _outputVariable, value ?? new BindingList<string>()); }
        }

        public BindingList<string> ProfileVariable
        {
            get { return _profileVariable; }
            set { Set(ref _profileVariable, value ?? new BindingList<string>()); }
        }

        private BindingList<string> _outputVariable = new BindingList<string>();
        private BindingList<string> _profileVariable = new BindingList<string>();
    }

    public partial class Operation : DmlObject
    {
        private StartupConditions _startupConditions = new StartupConditions();
        private uint _maxSurveyPoints = 50;

        public StartupConditions StartupConditions
        {
            get { return _startupConditions; }
            set { Set(ref _startupConditions, value); }
        }

        /// <summary>Most survey stations kept in the converted geometry (0 = all).</summary>
        public uint MaxSurveyPoints
        {
            get { return _maxSurveyPoints; }
            set { Set(ref _maxSurveyPoints, value); }
        }

        /// <summary>PVT files (paths, relative ones against Case.BasePath).</summary>
        public BindingList<string> PvtFilename
        {
            get { return _pvtFilename; }
            set { Set(ref _pvtFilename, value ?? new BindingList<string>()); }
        }

        private BindingList<string> _pvtFilename = new BindingList<string>();
    }

    /// <summary>Initial conditions along the annulus and in each tubing string.</summary>
    public partial class StartupConditions : DmlObject
    {
        private bool _useDrillingFluid;

        public StartupConditions()
        {
            AnnulusPressure = new BindingList<DepthProperty>();
            AnnulusVoidfraction = new BindingList<DepthProperty>();
            AnnulusWatercut = new BindingList<DepthProperty>();
            AnnulusMassflow = new BindingList<DepthProperty>();
            AnnulusDrillingFluid = new BindingList<DepthStringProperty>();
            DrillstringConditions = new BindingList<DrillstringCondition>();
        }

        /// <summary>Pa over MD.</summary>
        public BindingList<DepthProperty> AnnulusPressure { get; }

        public BindingList<DepthProperty> AnnulusVoidfraction { get; }

        public BindingList<DepthProperty> AnnulusWatercut { get; }

        /// <summary>kg/s over MD.</summary>
        public BindingList<DepthProperty> AnnulusMassflow { get; }

        public BindingList<DepthStringProperty> AnnulusDrillingFluid { get; }

        /// <summary>One per tubing string (index = tubing index).</summary>
        public BindingList<DrillstringCondition> DrillstringConditions { get; }

        public bool UseDrillingFluid
        {
            get { return _useDrillingFluid; }
            set { Set(ref _useDrillingFluid, value); }
        }
    }

    /// <summary>Initial conditions in one tubing string.</summary>
    public partial class DrillstringCondition : DmlObject
    {
        public DrillstringCondition()
        {
            DrillstringPressure = new BindingList<DepthProperty>();
            DrillstringVoidfraction = new BindingList<DepthProperty>();
            DrillstringWatercut = new BindingList<DepthProperty>();
            DrillstringMassflow = new BindingList<DepthProperty>();
            DrillstringDrillingFluid = new BindingList<DepthStringProperty>();
        }

        public BindingList<DepthProperty> DrillstringPressure { get; }

        public BindingList<DepthProperty> DrillstringVoidfraction { get; }

        public BindingList<DepthProperty> DrillstringWatercut { get; }

        public BindingList<DepthProperty> DrillstringMassflow { get; }

        public BindingList<DepthStringProperty> DrillstringDrillingFluid { get; }
    }

    /// <summary>A value at a depth: Property = MD (m), Value.</summary>
    public partial class DepthProperty : DmlObject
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

    /// <summary>A fluid at a depth: Property = MD (m), Value = "Label (pvtfile)" or "".</summary>
    public partial class DepthStringProperty : DmlObject
    {
        private double _property;
        private string _value = string.Empty;

        public double Property
        {
            get { return _property; }
            set { Set(ref _property, value); }
        }

        public string Value
        {
            get { return _value; }
            set { Set(ref _value, value); }
        }
    }

    public partial class TemperatureProperties : DmlObject
    {
        private AmbientConditions _ambientConditions = new AmbientConditions();
        private TemperatureProfile _annulusTemperature = new TemperatureProfile();

        public TemperatureProperties()
        {
            TubingTemperature = new BindingList<TemperatureProfile>();
        }

        /// <summary>Initial temperature of each tubing string (index = tubing index).</summary>
        public BindingList<TemperatureProfile> TubingTemperature { get; }

        public AmbientConditions AmbientConditions
        {
            get { return _ambientConditions; }
            set { Set(ref _ambientConditions, value); }
        }

        /// <summary>Initial annulus temperature.</summary>
        public TemperatureProfile AnnulusTemperature
        {
            get { return _annulusTemperature; }
            set { Set(ref _annulusTemperature, value); }
        }
    }

    /// <summary>Surroundings of the well, over TVD (m).</summary>
    public partial class AmbientConditions : DmlObject
    {
        public AmbientConditions()
        {
            TemperatureSection = new BindingList<TemperatureSection>();
            AirVelocitySection = new BindingList<VelocitySection>();
            WaterVelocitySection = new BindingList<VelocitySection>();
            ThermophysicalSection = new BindingList<ThermophysicalSection>();
        }

        /// <summary>Ambient temperature over TVD.</summary>
        public BindingList<TemperatureSection> TemperatureSection { get; }

        /// <summary>Air velocity (m/s) over TVD.</summary>
        public BindingList<VelocitySection> AirVelocitySection { get; }

        /// <summary>Sea current (m/s) over TVD.</summary>
        public BindingList<VelocitySection> WaterVelocitySection { get; }

        /// <summary>Formation layers.</summary>
        public BindingList<ThermophysicalSection> ThermophysicalSection { get; }
    }

    public partial class TemperatureProfile : DmlObject
    {
        public TemperatureProfile()
        {
            TemperatureSection = new BindingList<TemperatureSection>();
        }

        /// <summary>Temperature over MD.</summary>
        public BindingList<TemperatureSection> TemperatureSection { get; }
    }

    /// <summary>Temperature (C) at Depth (m).</summary>
    public partial class TemperatureSection : DmlObject
    {
        private double _depth;
        private double _temperature;

        public double Depth
        {
            get { return _depth; }
            set { Set(ref _depth, value); }
        }

        public double Temperature
        {
            get { return _temperature; }
            set { Set(ref _temperature, value); }
        }
    }

    /// <summary>Velocity (m/s) at Depth (TVD, m).</summary>
    public partial class VelocitySection : DmlObject
    {
        private double _depth;
        private double _velocity;

        public double Depth
        {
            get { return _depth; }
            set { Set(ref _depth, value); }
        }

        public double Velocity
        {
            get { return _velocity; }
            set { Set(ref _velocity, value); }
        }
    }

    /// <summary>Formation layer from Depth (TVD, m) down.</summary>
    public partial class ThermophysicalSection : DmlObject
    {
        private string _name = string.Empty;
        private double _depth;
        private ThermophysicalProperties _thermophysicalProperties = new ThermophysicalProperties { Density = 2000.0, SpecificHeat = 900.0, ThermalConductivity = 2.0 };

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }

        public double Depth
        {
            get { return _depth; }
            set { Set(ref _depth, value); }
        }

        public ThermophysicalProperties ThermophysicalProperties
        {
            get { return _thermophysicalProperties; }
            set { Set(ref _thermophysicalProperties, value); }
        }
    }
}
