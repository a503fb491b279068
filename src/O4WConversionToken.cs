/*
 * Unit token strings passed to the unit handler across the program, for example
 * GetSelectedUnit(LengthUnitToken) to get the chosen length unit for an axis title. GetNames
 * returns the same 25 tokens, in the order of the Names array, for code that must go through all
 * of them.
 */
using System.Collections.Generic;

namespace O4W
{
    /// <summary>
    /// Unit tokens: the variable names known to the unit converter (O4WStaticVariables.xml) and to the unit
    /// files (O4WVarUnits.xml, O4WVarUnitsClientDefault.xml). Length and time equal the quantity names
    /// "LENGTH" and "TIME", which the plots also pass directly.
    /// </summary>
    public static class O4WConversionToken
    {
        public const string LengthUnitToken = "LENGTH";
        /// <summary>
        /// Kept apart from LengthUnitToken, so horizontal distance can use another unit than depth,
        /// as in the equipment chart's two axis titles.
        /// </summary>
        public const string HorizontalDistanceUnitToken = "HORIZONTALDISTANCE";
        public const string DiameterUnitToken = "DIAMETER";
        public const string ValveDiameterUnitToken = "VALVEDIAMETER";
        public const string TimeUnitToken = "TIME";
        public const string PressureUnitToken = "PRESSURE";
        public const string TemperatureUnitToken = "TEMPERATURE";
        public const string FractionUnitToken = "FRACTION";
        public const string MassFlowUnitToken = "MASSFLOW";
        public const string VolumeRateUnitToken = "VOLUMERATE";
        public const string GasOilRatioUnitToken = "GOR";
        public const string GorstUnitToken = "GORST";
        public const string CondensateGasRatioUnitToken = "CGR";
        public const string DensityUnitToken = "DENSITY";
        public const string HeatCapacityUnitToken = "HEATCAPACITY";
        public const string ConductivityUnitToken = "CONDUCTIVITY";
        public const string ViscosityUnitToken = "VISCOSITY";
        public const string ThermalExpansionUnitToken = "THERMALEXPANSION";
        public const string ThermalConductanceUnitToken = "THERMALCONDUCTANCE";
        public const string VelocityUnitToken = "VELOCITY";
        public const string AngularVelocityUnitToken = "ANGULARVELOCITY";
        public const string EffPermeabilityUnitToken = "EFFPERMEABILITY";
        public const string InjectivityUnitToken = "INJECTIVITY";
        public const string ProductionIndexUnitToken = "PRODUCTIONINDEX";
        public const string TurbulenceSkinUnitToken = "TURBULENCESKIN";

        /// <summary>
        /// Each constant above appears here once. A new token must be added both as a constant and
        /// to this array, or GetNames will not return it.
        /// </summary>
        private static readonly string[] Names =
        {
            LengthUnitToken, HorizontalDistanceUnitToken, DiameterUnitToken, ValveDiameterUnitToken, TimeUnitToken,
            PressureUnitToken, TemperatureUnitToken, FractionUnitToken, MassFlowUnitToken, VolumeRateUnitToken,
            GasOilRatioUnitToken, GorstUnitToken, CondensateGasRatioUnitToken, DensityUnitToken, HeatCapacityUnitToken,
            ConductivityUnitToken, ViscosityUnitToken, ThermalExpansionUnitToken, ThermalConductanceUnitToken,
            VelocityUnitToken, AngularVelocityUnitToken, EffPermeabilityUnitToken, InjectivityUnitToken,
            ProductionIndexUnitToken, TurbulenceSkinUnitToken
        };

        public static IEnumerable<string> GetNames()
        {
            // The array goes out as a sequence of its 25 names in declaration order.
            return Names;
        }
    }
}
