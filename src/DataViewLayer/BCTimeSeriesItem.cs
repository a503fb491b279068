/*
 * Presents one Dml boundary condition time item as a grid row whose properties read and write that
 * item through the unit handler: values are converted from native to client units on read and back
 * to native on write. A setter only writes the Dml item and raises no event itself, so grid and
 * undo notifications come from the item's own PropertyChanged, which the row re-raises under the
 * same name. RefreshAll announces every value again after a unit change, ResolveUnitToken gives
 * the conversion token for a column name, and Detach ends the forwarding.
 */
using System.ComponentModel;
using Dml;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// One row of a boundary condition time series in client units; edits are written to the Dml
    /// BoundaryConditionTimeItem in native units.
    /// </summary>
    public class BCTimeSeriesItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Used by every getter and setter; nothing is cached, so each read converts the stored
        /// native value with the handler's current client unit.
        /// </summary>
        private readonly IUnitHandler _unitHandler;

        public BCTimeSeriesItem(BoundaryConditionTimeItem timeItem, IUnitHandler unitHandler)
        {
            TimeItem = timeItem;
            _unitHandler = unitHandler;
            // The Dml property names are the row's property names, so a change of the Dml item
            // reaches the grid and the undo list under the same name.
            TimeItem.PropertyChanged += OnTimeItemPropertyChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [Browsable(false)]
        public BoundaryConditionTimeItem TimeItem { get; private set; }

        public double Time
        {
            // Converted on every read, so after a client unit change this already returns the new
            // unit, but the grid only re-reads it once RefreshAll raises its event.
            get { return ToClient(O4WConversionToken.TimeUnitToken, TimeItem.Time); }
            set { TimeItem.Time = ToNative(O4WConversionToken.TimeUnitToken, value); }
        }

        public double Pressure
        {
            get { return ToClient(O4WConversionToken.PressureUnitToken, TimeItem.Pressure); }
            set { TimeItem.Pressure = ToNative(O4WConversionToken.PressureUnitToken, value); }
        }

        public double Temperature
        {
            get { return ToClient(O4WConversionToken.TemperatureUnitToken, TimeItem.Temperature); }
            set { TimeItem.Temperature = ToNative(O4WConversionToken.TemperatureUnitToken, value); }
        }

        public double GasFraction
        {
            // All five fraction properties share FractionUnitToken, so they always display in the
            // same unit.
            get { return ToClient(O4WConversionToken.FractionUnitToken, TimeItem.GasFraction); }
            set { TimeItem.GasFraction = ToNative(O4WConversionToken.FractionUnitToken, value); }
        }

        public double TotalWaterFraction
        {
            get { return ToClient(O4WConversionToken.FractionUnitToken, TimeItem.TotalWaterFraction); }
            set { TimeItem.TotalWaterFraction = ToNative(O4WConversionToken.FractionUnitToken, value); }
        }

        public double WaterFraction
        {
            get { return ToClient(O4WConversionToken.FractionUnitToken, TimeItem.WaterFraction); }
            set { TimeItem.WaterFraction = ToNative(O4WConversionToken.FractionUnitToken, value); }
        }

        public double InhibitorFraction
        {
            get { return ToClient(O4WConversionToken.FractionUnitToken, TimeItem.InhibitorFraction); }
            set { TimeItem.InhibitorFraction = ToNative(O4WConversionToken.FractionUnitToken, value); }
        }

        public double TotalInhibitorFraction
        {
            get { return ToClient(O4WConversionToken.FractionUnitToken, TimeItem.TotalInhibitorFraction); }
            set { TimeItem.TotalInhibitorFraction = ToNative(O4WConversionToken.FractionUnitToken, value); }
        }

        /// <summary>
        /// Tells the grid and the undo list that every value changed (after a client unit change).
        /// </summary>
        public void RefreshAll()
        {
            // An empty property name in PropertyChangedEventArgs tells bound controls that all
            // properties changed, so one event re-reads every column instead of eight.
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Stops following the Dml item (the row is no longer shown).
        /// </summary>
        public void Detach()
        {
            // The subscription made in the constructor holds a reference to this row, so without
            // this call the Dml item keeps the row alive and keeps forwarding events to it.
            TimeItem.PropertyChanged -= OnTimeItemPropertyChanged;
        }

        /// <summary>
        /// Names must match the property names exactly (the switch is case-sensitive); any other
        /// name, such as "TimeItem", returns string.Empty.
        /// </summary>
        public static string ResolveUnitToken(string dataPropertyName)
        {
            switch (dataPropertyName)
            {
                case "Time":
                    return O4WConversionToken.TimeUnitToken;
                case "Pressure":
                    return O4WConversionToken.PressureUnitToken;
                case "Temperature":
                    return O4WConversionToken.TemperatureUnitToken;
                case "GasFraction":
                case "TotalWaterFraction":
                case "WaterFraction":
                case "InhibitorFraction":
                case "TotalInhibitorFraction":
                    return O4WConversionToken.FractionUnitToken;
                default:
                    return string.Empty;
            }
        }

        private double ToClient(string token, double value)
        {
            return _unitHandler.ConvertToClient(token, value);
        }

        private double ToNative(string token, double value)
        {
            return _unitHandler.ConvertToNative(token, value);
        }

        private void OnTimeItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name is passed on unchanged, including names of Dml properties that this row
            // does not expose.
            OnPropertyChanged(e.PropertyName);
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null reference.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
