/*
 * Exposes one SourceInflowTimeSection as client-unit double properties for a grid. Each getter
 * reads the native value from the section or its Source and converts it with ConvertToClient,
 * using the token that ResolveUnitToken maps to the property's name. Each setter converts back
 * with ConvertToNative, writes the value and raises PropertyChanged for that name. The static
 * ResolveUnitToken map is shared with SourceInputData, so column names and property names must
 * stay the same.
 */
using System.ComponentModel;
using Dml;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// One time point of a source inflow in client units; edits are written to the Dml
    /// SourceInflowTimeSection in native units (ratios where the converter reads them).
    /// </summary>
    public class SourceInputItem : INotifyPropertyChanged
    {
        private readonly IUnitHandler _unitHandler;

        public SourceInputItem(SourceInflowTimeSection section, IUnitHandler unitHandler)
        {
            // The section is wrapped, not copied, so writes go straight to the caller's object.
            Section = section;
            _unitHandler = unitHandler;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Browsable(false) keeps the section out of the property descriptors that a grid builds
        /// its columns from.
        /// </summary>
        [Browsable(false)]
        public SourceInflowTimeSection Section { get; private set; }

        private SourceProperties Source
        {
            // Every value except Time lives under the section's Source.
            get { return Section.Source; }
        }

        public double Time
        {
            // The string passed must be a name ResolveUnitToken knows; a misspelt name gets the
            // empty token.
            get { return ToClient("Time", Section.Time); }
            set
            {
                // Every assignment writes and raises PropertyChanged, even when the value is
                // unchanged.
                Section.Time = ToNative("Time", value);
                OnPropertyChanged("Time");
            }
        }

        public double Pressure
        {
            get { return ToClient("Pressure", Source.Pressure); }
            set
            {
                Source.Pressure = ToNative("Pressure", value);
                OnPropertyChanged("Pressure");
            }
        }

        public double Temperature
        {
            get { return ToClient("Temperature", Source.Temperature); }
            set
            {
                Source.Temperature = ToNative("Temperature", value);
                OnPropertyChanged("Temperature");
            }
        }

        public double MassFlow
        {
            get { return ToClient("MassFlow", Source.Massflow); }
            set
            {
                Source.Massflow = ToNative("MassFlow", value);
                OnPropertyChanged("MassFlow");
            }
        }

        public double GasFraction
        {
            get { return ToClient("GasFraction", Source.GasFraction); }
            set
            {
                Source.GasFraction = ToNative("GasFraction", value);
                OnPropertyChanged("GasFraction");
            }
        }

        public double WaterFraction
        {
            get { return ToClient("WaterFraction", Source.WaterFraction); }
            set
            {
                Source.WaterFraction = ToNative("WaterFraction", value);
                OnPropertyChanged("WaterFraction");
            }
        }

        public double TotalWaterFraction
        {
            get { return ToClient("TotalWaterFraction", Source.TotalWaterFraction); }
            set
            {
                Source.TotalWaterFraction = ToNative("TotalWaterFraction", value);
                OnPropertyChanged("TotalWaterFraction");
            }
        }

        public double VolumeRate
        {
            get { return ToClient("VolumeRate", Source.VolumeRate); }
            set
            {
                Source.VolumeRate = ToNative("VolumeRate", value);
                OnPropertyChanged("VolumeRate");
            }
        }

        public double GOR
        {
            get { return ToClient("GOR", Source.Oil.Gor); }
            set
            {
                Source.Oil.Gor = ToNative("GOR", value);
                OnPropertyChanged("GOR");
            }
        }

        public double CGR
        {
            get { return ToClient("CGR", Source.Gas.CondensateGasRatio); }
            set
            {
                Source.Gas.CondensateGasRatio = ToNative("CGR", value);
                OnPropertyChanged("CGR");
            }
        }

        /// <summary>
        /// The converter writes GLR from the water phase's VolumeFactor.
        /// </summary>
        public double GLR
        {
            // Converted with the gas-oil ratio token, as GOR is.
            get { return ToClient("GLR", Source.Water.VolumeFactor); }
            set
            {
                Source.Water.VolumeFactor = ToNative("GLR", value);
                OnPropertyChanged("GLR");
            }
        }

        public double WaterCut
        {
            get { return ToClient("WaterCut", Source.Water.WaterCut); }
            set
            {
                Source.Water.WaterCut = ToNative("WaterCut", value);
                OnPropertyChanged("WaterCut");
            }
        }

        public double WGR
        {
            // Uses the condensate-gas ratio token, which it shares with CGR.
            get { return ToClient("WGR", Source.Water.WaterGasRatio); }
            set
            {
                Source.Water.WaterGasRatio = ToNative("WGR", value);
                OnPropertyChanged("WGR");
            }
        }

        public double InhibitorFraction
        {
            get { return ToClient("InhibitorFraction", Source.InhibitorFraction); }
            set
            {
                Source.InhibitorFraction = ToNative("InhibitorFraction", value);
                OnPropertyChanged("InhibitorFraction");
            }
        }

        public double TotalInhibitorFraction
        {
            get { return ToClient("TotalInhibitorFraction", Source.TotalInhibitorFraction); }
            set
            {
                Source.TotalInhibitorFraction = ToNative("TotalInhibitorFraction", value);
                OnPropertyChanged("TotalInhibitorFraction");
            }
        }

        /// <summary>
        /// Tells the grid and the undo list that every value changed (after a client unit change).
        /// </summary>
        public void RefreshAll()
        {
            // An empty name signals all properties, so the grid re-reads each value under the new
            // client unit.
            OnPropertyChanged(string.Empty);
        }

        public static string ResolveUnitToken(string dataPropertyName)
        {
            // Maps grid property names to unit tokens; several properties share one token, for
            // example all six fractions use FractionUnitToken.
            switch (dataPropertyName)
            {
                case "Time":
                    return O4WConversionToken.TimeUnitToken;
                case "Pressure":
                    return O4WConversionToken.PressureUnitToken;
                case "Temperature":
                    return O4WConversionToken.TemperatureUnitToken;
                case "MassFlow":
                    return O4WConversionToken.MassFlowUnitToken;
                case "VolumeRate":
                    return O4WConversionToken.VolumeRateUnitToken;
                case "GOR":
                case "GLR":
                    return O4WConversionToken.GasOilRatioUnitToken;
                case "CGR":
                case "WGR":
                    return O4WConversionToken.CondensateGasRatioUnitToken;
                case "GasFraction":
                case "WaterFraction":
                case "TotalWaterFraction":
                case "WaterCut":
                case "InhibitorFraction":
                case "TotalInhibitorFraction":
                    return O4WConversionToken.FractionUnitToken;
                default:
                    // Any name not listed, such as Section, gets an empty token.
                    return string.Empty;
            }
        }

        private double ToClient(string propertyName, double value)
        {
            // The token is resolved on each call, so reads, writes and grid columns all take it
            // from the one map.
            return _unitHandler.ConvertToClient(ResolveUnitToken(propertyName), value);
        }

        private double ToNative(string propertyName, double value)
        {
            // Used by every setter before writing, so the section always holds native-unit values.
            return _unitHandler.ConvertToNative(ResolveUnitToken(propertyName), value);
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
