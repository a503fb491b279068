// Stand-in for the well data model library Dml (see README): well geometry intervals, casing layers and materials returned by Case.GetWellGeometryIntervals.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dml
{
    /// <summary>
    /// A depth interval [Top, Bottom] (MD, m) of the well with one conduit layout: the hole (OuterDiameter, the
    /// innermost casing/liner/riser/open-hole diameter), its wall (WellboreInterval.CasingLayers) and one
    /// DrillstringInterval per tubing string (type Annulus where that string is absent).
    /// </summary>
    public partial class WellGeometryInterval : ICloneable
    {
        /// <summary>Casing: tubing inside an open annulus; Debris: tubing, annulus blocked; Wellbore: no tubing, cased; WellBottom: no tubing, open hole.</summary>
        public enum WellGeometryType_e
        {
            Casing,
            Debris,
            Wellbore,
            WellBottom
        }

        public WellGeometryInterval()
        {
            MultipleTubingInterval = new MultipleTubingInterval();
            WellboreInterval = new WellboreInterval();
        }

        /// <summary>Deep copy (the casing-layer lists are not shared).</summary>
        public WellGeometryInterval(WellGeometryInterval other)
        {
            Top = other.Top;
            Bottom = other.Bottom;
            TopFixed = other.TopFixed;
            BottomFixed = other.BottomFixed;
            Type = other.Type;
            Inclination = other.Inclination;
            OuterDiameter = other.OuterDiameter;
            MultipleTubingInterval = new MultipleTubingInterval();
            foreach (var drillstring in other.MultipleTubingInterval.DrillstringIntervals)
            {
                MultipleTubingInterval.DrillstringIntervals.Add(drillstring.Clone());
            }
            WellboreInterval = other.WellboreInterval.Clone();
        }

        public double Top { get; set; }

        public double Bottom { get; set; }

        /// <summary>The top must not be moved by merging.</summary>
        public bool TopFixed { get; set; }

        /// <summary>The bottom must not be moved by merging.</summary>
        public bool BottomFixed { get; set; }

        public WellGeometryType_e Type { get; set; }

        /// <summary>Degrees from vertical.</summary>
        public double Inclination { get; set; }

        /// <summary>Diameter (m) of the hole the tubing strings sit in.</summary>
        public double OuterDiameter { get; set; }

        public MultipleTubingInterval MultipleTubingInterval { get; set; }

        public WellboreInterval WellboreInterval { get; set; }

        public int NumberOfTubingStrings
        {
            get { return MultipleTubingInterval.DrillstringIntervals.Count; }
        }

        /// <summary>Tubing strings actually present in this interval.</summary>
        public int NumberOfTubingStringsNotHole
        {
            get { return MultipleTubingInterval.DrillstringIntervals.Count(d => d.Type == DrillstringInterval.DrillstringType_e.Tubing); }
        }

        public bool IsMultipleTubing
        {
            get { return NumberOfTubingStrings > 1; }
        }

        /// <summary>Same kind of interval: same Type and the same tubing strings present.</summary>
        public bool IsSameType(WellGeometryInterval other)
        {
            if (other == null || other.Type != Type || other.NumberOfTubingStrings != NumberOfTubingStrings)
            {
                return false;
            }
            for (var i = 0; i < NumberOfTubingStrings; i++)
            {
                if (MultipleTubingInterval.DrillstringIntervals[i].Type != other.MultipleTubingInterval.DrillstringIntervals[i].Type)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>True where no wellbore section covers the interval (the hole diameter is taken from above).</summary>
        public bool IsGap()
        {
            return WellboreInterval.IsGap;
        }

        public object Clone()
        {
            return new WellGeometryInterval(this);
        }
    }

    public partial class MultipleTubingInterval
    {
        public MultipleTubingInterval()
        {
            DrillstringIntervals = new List<DrillstringInterval>();
        }

        /// <summary>One per tubing string (index = tubing index).</summary>
        public List<DrillstringInterval> DrillstringIntervals { get; }
    }

    /// <summary>One tubing string in an interval; Type Annulus means the string is absent there (flow goes in the hole).</summary>
    public partial class DrillstringInterval
    {
        public enum DrillstringType_e
        {
            Tubing,
            Annulus
        }

        public DrillstringInterval()
        {
            CasingLayers = new CasingLayers();
        }

        public DrillstringType_e Type { get; set; }

        public int TubingIndex { get; set; }

        public string Name { get; set; }

        /// <summary>Flow diameter (m): the tubing inner diameter, or the hole diameter for Annulus.</summary>
        public double Diameter { get; set; }

        /// <summary>Outer radius (m) of the tubing wall; 0 for Annulus.</summary>
        public double OuterRadius { get; set; }

        /// <summary>The tubing wall, inside out.</summary>
        public CasingLayers CasingLayers { get; set; }

        public DrillstringInterval Clone()
        {
            var copy = (DrillstringInterval)MemberwiseClone();
            copy.CasingLayers = CasingLayers.Clone();
            return copy;
        }
    }

    public partial class WellboreInterval
    {
        public WellboreInterval()
        {
            CasingLayers = new CasingLayers();
        }

        /// <summary>The hole's wall: casings and fill, inside out.</summary>
        public CasingLayers CasingLayers { get; set; }

        public bool IsGap { get; set; }

        public WellboreInterval Clone()
        {
            var copy = (WellboreInterval)MemberwiseClone();
            copy.CasingLayers = CasingLayers.Clone();
            return copy;
        }
    }

    public partial class CasingLayers
    {
        public CasingLayers()
        {
            Layers = new List<CasingLayer>();
        }

        public List<CasingLayer> Layers { get; }

        public CasingLayers Clone()
        {
            var copy = new CasingLayers();
            copy.Layers.AddRange(Layers.Select(l => new CasingLayer(l.MaterialLabel, l.CasingLayerMaterial, l.Thickness)));
            return copy;
        }
    }

    /// <summary>One layer of a wall: material and thickness (m).</summary>
    public partial class CasingLayer
    {
        public CasingLayer(string materialLabel, CasingLayerMaterial casingLayerMaterial, double thickness)
        {
            MaterialLabel = materialLabel;
            CasingLayerMaterial = casingLayerMaterial;
            Thickness = thickness;
        }

        public string MaterialLabel { get; set; }

        public CasingLayerMaterial CasingLayerMaterial { get; set; }

        public double Thickness { get; set; }
    }

    /// <summary>Wall material: kg/m3, W/(m K), J/(kg K), Pa s.</summary>
    public partial class CasingLayerMaterial
    {
        /// <summary>FLUID materials carry a viscosity; SOLID and ThermoTypeAssignment (a fluid treated as solid) do not.</summary>
        public enum Type_e
        {
            SOLID,
            FLUID,
            ThermoTypeAssignment
        }

        public CasingLayerMaterial(Type_e type, double density, double thermalConductivity, double specificHeat, double viscosity)
        {
            Type = type;
            Density = density;
            ThermalConductivity = thermalConductivity;
            SpecificHeat = specificHeat;
            Viscosity = viscosity;
        }

        public Type_e Type { get; }

        public double Density { get; }

        public double ThermalConductivity { get; }

        public double SpecificHeat { get; }

        public double Viscosity { get; }

        internal static CasingLayerMaterial FromThermophysical(ThermophysicalProperties properties)
        {
            properties = properties ?? new ThermophysicalProperties();
            return new CasingLayerMaterial(Type_e.SOLID, properties.Density, properties.ThermalConductivity, properties.SpecificHeat, 0.0);
        }
    }
}
