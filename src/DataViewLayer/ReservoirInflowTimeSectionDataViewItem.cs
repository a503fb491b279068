/*
 * Presents one reservoir inflow TimeSection as flat double properties for a grid, converting
 * between the Dml's native units and the user's client units. The static Fields table drives
 * everything: each property passes its own name to Get or Set, which look the column up in
 * FieldsByName, read or write the Dml member through the column's delegates, and convert through
 * the IUnitHandler unless the column has no unit token. Each Field also carries an IsUsed test
 * over the used-property flags and the inflow. CopyOf reuses the same delegates to clone a
 * section, and PropertyChanged reports edits per property or, through RaiseAllChanged, for all of
 * them at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Dml;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// One row of a reservoir inflow's time series, in client units. Each property writes its Dml
    /// member at once; the property names are the Tooltip_ReservoirInflow_* field names.
    /// </summary>
    public class ReservoirInflowTimeSectionDataViewItem : INotifyPropertyChanged
    {
        /// <summary>
        /// A column: its unit token (empty when it has none), the Dml member it edits and whether the
        /// inflow's model and options write it.
        /// </summary>
        internal sealed class Field
        {
            /// <summary>
            /// Get and Set reach the member in native units and do no conversion, so code that
            /// shows a value applies Token itself, as the outer class's Get and Set do.
            /// </summary>
            public Field(string name, string token, Func<TimeSection, double> get, Action<TimeSection, double> set,
                Func<ReservoirInflowUsedProperties, ReservoirInflow, bool> isUsed)
            {
                // The constructor only stores the five arguments; a Field is never changed
                // afterwards because every setter is private.
                Name = name;
                Token = token;
                Get = get;
                Set = set;
                IsUsed = isUsed;
            }

            /// <summary>
            /// This is the key in FieldsByName and the name of the matching public property; a
            /// second Field with the same name makes the FieldsByName initialiser throw.
            /// </summary>
            public string Name { get; private set; }
            /// <summary>
            /// An empty token marks a dimensionless column whose value is shown exactly as stored,
            /// with no unit conversion.
            /// </summary>
            public string Token { get; private set; }
            public Func<TimeSection, double> Get { get; private set; }
            public Action<TimeSection, double> Set { get; private set; }
            /// <summary>
            /// Takes the used-property flags and the inflow and returns whether the column applies;
            /// the Time and Temperature columns return true in every case.
            /// </summary>
            public Func<ReservoirInflowUsedProperties, ReservoirInflow, bool> IsUsed { get; private set; }
        }

        /// <summary>
        /// The columns in display order. Pressure and temperature are the top values of a zone; the
        /// bottom ones are used only by a zone that interpolates (see ReservoirContact).
        /// </summary>
        internal static readonly Field[] Fields =
        {
            new Field("Time", O4WConversionToken.TimeUnitToken, s => s.Time, (s, v) => s.Time = v, (u, r) => true),
            new Field("Pressure", O4WConversionToken.PressureUnitToken, s => s.Reservoir.Pressure, (s, v) => s.Reservoir.Pressure = v,
                (u, r) => !(Interpolates(r) && r.InflowZone.Interpolation == InflowZoneInterpolation.BottomOfZone)),
            new Field("Temperature", O4WConversionToken.TemperatureUnitToken, s => s.Reservoir.Temperature, (s, v) => s.Reservoir.Temperature = v, (u, r) => true),
            new Field("BottomPressure", O4WConversionToken.PressureUnitToken, s => s.Reservoir.PressureSecondary, (s, v) => s.Reservoir.PressureSecondary = v,
                (u, r) => Interpolates(r) && r.InflowZone.Interpolation != InflowZoneInterpolation.TopOfZone),
            new Field("BottomTemperature", O4WConversionToken.TemperatureUnitToken, s => s.Reservoir.TemperatureSecondary, (s, v) => s.Reservoir.TemperatureSecondary = v,
                (u, r) => Interpolates(r) && r.InflowZone.Interpolation == InflowZoneInterpolation.Vertical),
            new Field("ProductionIndex", O4WConversionToken.ProductionIndexUnitToken, s => s.Reservoir.FlowValue, (s, v) => s.Reservoir.FlowValue = v, (u, r) => u.UseProductionIndex),
            new Field("Aprod", string.Empty, s => s.Reservoir.A.Productivity, (s, v) => s.Reservoir.A.Productivity = v, (u, r) => u.UseAproductivity),
            new Field("Bprod", string.Empty, s => s.Reservoir.B.Productivity, (s, v) => s.Reservoir.B.Productivity = v, (u, r) => u.UseBproductivity),
            new Field("Cprod", string.Empty, s => s.Reservoir.C.Productivity, (s, v) => s.Reservoir.C.Productivity = v, (u, r) => u.UseCproductivity),
            new Field("BackpressureExp", string.Empty, s => s.Reservoir.BackpressureExp, (s, v) => s.Reservoir.BackpressureExp = v, (u, r) => u.UseBackpressureExp),
            new Field("BubblePointPressure", O4WConversionToken.PressureUnitToken, s => s.Reservoir.BubblePointPressure, (s, v) => s.Reservoir.BubblePointPressure = v, (u, r) => u.UseBubblePointPressure),
            new Field("MaxFlow", O4WConversionToken.VolumeRateUnitToken, s => s.Reservoir.MaxFlow, (s, v) => s.Reservoir.MaxFlow = v, (u, r) => u.UseMaxFlow),
            new Field("EffPermeability", O4WConversionToken.EffPermeabilityUnitToken, s => s.Reservoir.EffPermeability, (s, v) => s.Reservoir.EffPermeability = v, (u, r) => u.UseEffPermeability),
            new Field("EffNetPay", O4WConversionToken.LengthUnitToken, s => s.Reservoir.EffNetPay, (s, v) => s.Reservoir.EffNetPay = v, (u, r) => u.UseEffNetPay),
            new Field("TurbulenceSkin", O4WConversionToken.TurbulenceSkinUnitToken, s => s.Reservoir.TurbulenceSkin, (s, v) => s.Reservoir.TurbulenceSkin = v, (u, r) => u.UseTurbulenceSkin),
            new Field("MechSkin", string.Empty, s => s.Reservoir.MechSkin, (s, v) => s.Reservoir.MechSkin = v, (u, r) => u.UseMechSkin),
            new Field("ResExtension", O4WConversionToken.LengthUnitToken, s => s.Reservoir.ResExtension, (s, v) => s.Reservoir.ResExtension = v, (u, r) => u.UseResExtension),
            new Field("WellboreRadius", O4WConversionToken.DiameterUnitToken, s => s.Reservoir.WellboreRadius, (s, v) => s.Reservoir.WellboreRadius = v, (u, r) => u.UseWellboreRadius),
            new Field("IprPermHorPerp", O4WConversionToken.EffPermeabilityUnitToken, s => s.Reservoir.HorIprPermeabilities.PermeabilityHorizontalPerpendicular,
                (s, v) => s.Reservoir.HorIprPermeabilities.PermeabilityHorizontalPerpendicular = v, (u, r) => u.UseIprPermHorPerp),
            new Field("IprPermHorPar", O4WConversionToken.EffPermeabilityUnitToken, s => s.Reservoir.HorIprPermeabilities.PermeabilityHorizontalParallel,
                (s, v) => s.Reservoir.HorIprPermeabilities.PermeabilityHorizontalParallel = v, (u, r) => u.UseIprPermHorPar),
            new Field("IprPermVer", O4WConversionToken.EffPermeabilityUnitToken, s => s.Reservoir.HorIprPermeabilities.PermeabilityVertical,
                (s, v) => s.Reservoir.HorIprPermeabilities.PermeabilityVertical = v, (u, r) => u.UseIprPermVer),
            new Field("IprPermDamagedZone", O4WConversionToken.EffPermeabilityUnitToken, s => s.Reservoir.HorIprPermeabilities.PermeabilityDamagedZone,
                (s, v) => s.Reservoir.HorIprPermeabilities.PermeabilityDamagedZone = v, (u, r) => u.UseIprPermDamagedZone),
            new Field("CondensateGasRatio", O4WConversionToken.CondensateGasRatioUnitToken, s => s.Reservoir.Gas.CondensateGasRatio, (s, v) => s.Reservoir.Gas.CondensateGasRatio = v, (u, r) => u.UseCondensateGasRatio),
            new Field("Gorst", O4WConversionToken.GorstUnitToken, s => s.Reservoir.Oil.Gor, (s, v) => s.Reservoir.Oil.Gor = v, (u, r) => u.UseGor),
            new Field("WaterGasRatio", O4WConversionToken.CondensateGasRatioUnitToken, s => s.Reservoir.Water.WaterGasRatio, (s, v) => s.Reservoir.Water.WaterGasRatio = v, (u, r) => u.UseWaterGasRatio),
            new Field("Watercut", O4WConversionToken.FractionUnitToken, s => s.Reservoir.Water.WaterCut, (s, v) => s.Reservoir.Water.WaterCut = v, (u, r) => u.UseWaterCut),
            new Field("GasFraction", O4WConversionToken.FractionUnitToken, s => s.Reservoir.Gas.MassFraction, (s, v) => s.Reservoir.Gas.MassFraction = v, (u, r) => u.UseGasMassFraction),
            new Field("TotalWaterFraction", O4WConversionToken.FractionUnitToken, s => s.Reservoir.Water.MassFraction, (s, v) => s.Reservoir.Water.MassFraction = v, (u, r) => u.UseTotalWaterFraction),
            new Field("GasInjectivity", O4WConversionToken.InjectivityUnitToken, s => s.Reservoir.GasInjectivity, (s, v) => s.Reservoir.GasInjectivity = v,
                (u, r) => r.UsePhaseWiseInjectivity && u.UseGasInjectivity),
            new Field("OilInjectivity", O4WConversionToken.InjectivityUnitToken, s => s.Reservoir.OilInjectivity, (s, v) => s.Reservoir.OilInjectivity = v,
                (u, r) => r.UsePhaseWiseInjectivity && u.UseOilInjectivity),
            new Field("WaterInjectivity", O4WConversionToken.InjectivityUnitToken, s => s.Reservoir.WaterInjectivity, (s, v) => s.Reservoir.WaterInjectivity = v,
                (u, r) => r.UsePhaseWiseInjectivity && u.UseWaterInjectivity)
        };

        /// <summary>
        /// Built once from Fields when the type initialises. Every public double property's name
        /// has an entry, so the lookups in Get and Set cannot miss for those names, and a duplicate
        /// Name would make ToDictionary throw while the type loads.
        /// </summary>
        internal static readonly Dictionary<string, Field> FieldsByName = Fields.ToDictionary(f => f.Name);

        /// <summary>
        /// Converts between native and client units by token and is asked on each read and write,
        /// so every value reflects the client unit in force at that moment.
        /// </summary>
        private readonly IUnitHandler _unitHandler;

        /// <summary>
        /// The section is wrapped, not copied, so every Set writes straight into the caller's
        /// TimeSection.
        /// </summary>
        public ReservoirInflowTimeSectionDataViewItem(TimeSection timeSection, IUnitHandler unitHandler)
        {
            TimeSection = timeSection;
            _unitHandler = unitHandler;
        }

        /// <summary>
        /// Raised with the changed property's name after a write, or with an empty name from
        /// RaiseAllChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public TimeSection TimeSection { get; private set; }

        /// <summary>
        /// Each property below forwards its own name through nameof, so renaming a property without
        /// renaming its Field makes the FieldsByName lookup throw KeyNotFoundException.
        /// </summary>
        public double Time { get { return Get(nameof(Time)); } set { Set(nameof(Time), value); } }
        public double Pressure { get { return Get(nameof(Pressure)); } set { Set(nameof(Pressure), value); } }
        public double Temperature { get { return Get(nameof(Temperature)); } set { Set(nameof(Temperature), value); } }
        public double BottomPressure { get { return Get(nameof(BottomPressure)); } set { Set(nameof(BottomPressure), value); } }
        public double BottomTemperature { get { return Get(nameof(BottomTemperature)); } set { Set(nameof(BottomTemperature), value); } }
        public double ProductionIndex { get { return Get(nameof(ProductionIndex)); } set { Set(nameof(ProductionIndex), value); } }
        public double Aprod { get { return Get(nameof(Aprod)); } set { Set(nameof(Aprod), value); } }
        public double Bprod { get { return Get(nameof(Bprod)); } set { Set(nameof(Bprod), value); } }
        public double Cprod { get { return Get(nameof(Cprod)); } set { Set(nameof(Cprod), value); } }
        public double BackpressureExp { get { return Get(nameof(BackpressureExp)); } set { Set(nameof(BackpressureExp), value); } }
        public double BubblePointPressure { get { return Get(nameof(BubblePointPressure)); } set { Set(nameof(BubblePointPressure), value); } }
        public double MaxFlow { get { return Get(nameof(MaxFlow)); } set { Set(nameof(MaxFlow), value); } }
        public double EffPermeability { get { return Get(nameof(EffPermeability)); } set { Set(nameof(EffPermeability), value); } }
        public double EffNetPay { get { return Get(nameof(EffNetPay)); } set { Set(nameof(EffNetPay), value); } }
        public double TurbulenceSkin { get { return Get(nameof(TurbulenceSkin)); } set { Set(nameof(TurbulenceSkin), value); } }
        public double MechSkin { get { return Get(nameof(MechSkin)); } set { Set(nameof(MechSkin), value); } }
        public double ResExtension { get { return Get(nameof(ResExtension)); } set { Set(nameof(ResExtension), value); } }
        public double WellboreRadius { get { return Get(nameof(WellboreRadius)); } set { Set(nameof(WellboreRadius), value); } }
        public double IprPermHorPerp { get { return Get(nameof(IprPermHorPerp)); } set { Set(nameof(IprPermHorPerp), value); } }
        public double IprPermHorPar { get { return Get(nameof(IprPermHorPar)); } set { Set(nameof(IprPermHorPar), value); } }
        public double IprPermVer { get { return Get(nameof(IprPermVer)); } set { Set(nameof(IprPermVer), value); } }
        public double IprPermDamagedZone { get { return Get(nameof(IprPermDamagedZone)); } set { Set(nameof(IprPermDamagedZone), value); } }
        public double CondensateGasRatio { get { return Get(nameof(CondensateGasRatio)); } set { Set(nameof(CondensateGasRatio), value); } }
        public double Gorst { get { return Get(nameof(Gorst)); } set { Set(nameof(Gorst), value); } }
        public double WaterGasRatio { get { return Get(nameof(WaterGasRatio)); } set { Set(nameof(WaterGasRatio), value); } }
        public double Watercut { get { return Get(nameof(Watercut)); } set { Set(nameof(Watercut), value); } }
        public double GasFraction { get { return Get(nameof(GasFraction)); } set { Set(nameof(GasFraction), value); } }
        public double TotalWaterFraction { get { return Get(nameof(TotalWaterFraction)); } set { Set(nameof(TotalWaterFraction), value); } }
        public double GasInjectivity { get { return Get(nameof(GasInjectivity)); } set { Set(nameof(GasInjectivity), value); } }
        public double OilInjectivity { get { return Get(nameof(OilInjectivity)); } set { Set(nameof(OilInjectivity), value); } }
        public double WaterInjectivity { get { return Get(nameof(WaterInjectivity)); } set { Set(nameof(WaterInjectivity), value); } }

        /// <summary>
        /// True only for an inflow zone with interpolation turned on. With it, the Fields tests
        /// give: TopOfZone uses Pressure but neither bottom value, BottomOfZone uses BottomPressure
        /// instead of Pressure, and Vertical uses Pressure, BottomPressure and BottomTemperature.
        /// Without it, Pressure is used and both bottom values are not.
        /// </summary>
        private static bool Interpolates(ReservoirInflow inflow)
        {
            return inflow.IsInflowZone && inflow.InflowZone.UseInterpolation;
        }

        /// <summary>A new section holding the values of <paramref name="source"/> (all zero without one).</summary>
        internal static TimeSection CopyOf(TimeSection source)
        {
            // Copies through every Field's Get and Set in array order, so values move in native
            // units without passing through the unit handler; only members that some Field reaches
            // are copied.
            var copy = new TimeSection();
            // A null source gives back the freshly constructed section unchanged.
            if (source != null)
            {
                foreach (var field in Fields)
                {
                    field.Set(copy, field.Get(source));
                }
            }
            return copy;
        }

        /// <summary>Tells bound grids that every value changed (e.g. after a unit change).</summary>
        internal void RaiseAllChanged()
        {
            // An empty property name is the PropertyChangedEventArgs convention for all
            // properties, so bound views re-read every column and so reconvert with the current
            // client unit.
            OnPropertyChanged(string.Empty);
        }

        private double Get(string name)
        {
            var field = FieldsByName[name];
            var value = field.Get(TimeSection);
            // For example, a Pressure read goes through ConvertToClient with the pressure token,
            // while Aprod or MechSkin is returned exactly as stored.
            return field.Token.Length == 0 ? value : _unitHandler.ConvertToClient(field.Token, value);
        }

        private void Set(string name, double value)
        {
            // Compared in client units, so writing back a shown value is no change.
            if (Get(name).Equals(value))
            {
                // Returns without writing or raising PropertyChanged. Double.Equals is exact, so a
                // value that differs only in the last bit still counts as an edit, and a NaN
                // written over a stored NaN counts as no change.
                return;
            }
            var field = FieldsByName[name];
            // Converts back to native units before writing. For example, a pressure typed in
            // client units is stored through ConvertToNative with the pressure token, while a
            // Bprod value is written unchanged.
            field.Set(TimeSection, field.Token.Length == 0 ? value : _unitHandler.ConvertToNative(field.Token, value));
            // Raised only after the write, so a handler that reads the property sees the new
            // value.
            OnPropertyChanged(name);
        }

        private void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied first so that a handler removed on another thread between the
            // null check and the call cannot cause a null dereference.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
