/*
 * Holds one grid row's values in native units and converts them on each get and set through the
 * owner's unit handler, so a change of client units needs only a refresh. Setters compare native
 * values and report only real changes, first to the owner, which writes the rows back, then to
 * bound controls. Without an owner the row does no conversion, returns NaN for TVD and white for
 * the colour, and notifies only its own listeners. SetNativeValues fills a row silently and marks
 * it initialized.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// One row of an initial condition grid: the values at one MD. Values are kept in native units
    /// (m, C, Pa, fractions, kg/s) and shown in client units; every edit goes to the owning view,
    /// which writes the rows back into the case.
    /// </summary>
    public abstract class InitialConditionDataViewItem : INotifyPropertyChanged
    {
        private double _md;
        private double _temperature;
        private double _pressure;
        private double _voidfraction;
        private double _watercut;
        private double _massflow;
        private string _drillingfluid = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Set by the owning view; null for an item made only to name its properties.</summary>
        internal IInitialConditionItemOwner Owner { get; set; }

        /// <summary>False for a row the grid has just added, until the owning view fills it.</summary>
        internal bool IsInitialized { get; set; }

        public double Md
        {
            get { return ToClient(O4WConversionToken.LengthUnitToken, _md); }
            // The client value is converted to native before SetNative compares it; e.g. 1000 ft
            // entered with feet selected is stored as about 304.8 m.
            set { SetNative(ref _md, ToNative(O4WConversionToken.LengthUnitToken, value), "Md"); }
        }

        public double Tvd
        {
            // TVD is not stored: it is looked up from the survey for the current native MD on each
            // read.
            get { return Owner == null ? double.NaN : ToClient(O4WConversionToken.LengthUnitToken, Owner.GetTvd(_md)); }
        }

        public double Temperature
        {
            get { return ToClient(O4WConversionToken.TemperatureUnitToken, _temperature); }
            set { SetNative(ref _temperature, ToNative(O4WConversionToken.TemperatureUnitToken, value), "Temperature"); }
        }

        public double Pressure
        {
            get { return ToClient(O4WConversionToken.PressureUnitToken, _pressure); }
            set { SetNative(ref _pressure, ToNative(O4WConversionToken.PressureUnitToken, value), "Pressure"); }
        }

        public double Voidfraction
        {
            get { return ToClient(O4WConversionToken.FractionUnitToken, _voidfraction); }
            set { SetNative(ref _voidfraction, ToNative(O4WConversionToken.FractionUnitToken, value), "Voidfraction"); }
        }

        public double Watercut
        {
            get { return ToClient(O4WConversionToken.FractionUnitToken, _watercut); }
            set { SetNative(ref _watercut, ToNative(O4WConversionToken.FractionUnitToken, value), "Watercut"); }
        }

        public double Massflow
        {
            get { return ToClient(O4WConversionToken.MassFlowUnitToken, _massflow); }
            set { SetNative(ref _massflow, ToNative(O4WConversionToken.MassFlowUnitToken, value), "Massflow"); }
        }

        /// <summary>The fluid label shown in the grid; the "none" label stands for no fluid.</summary>
        public string Drillingfluid
        {
            get { return string.IsNullOrEmpty(_drillingfluid) ? DrillingFluidLabel.NoneLabel : _drillingfluid; }
            set
            {
                // Null and the none label both map to empty text, so choosing "None" on a row with
                // no fluid changes nothing and raises no event.
                var fluid = value == null || value == DrillingFluidLabel.NoneLabel ? string.Empty : value;
                if (fluid == _drillingfluid)
                {
                    return;
                }
                _drillingfluid = fluid;
                Changed("Drillingfluid");
                // The colour depends on the fluid and is notified too, but only to bound controls;
                // the owner hears only of Drillingfluid.
                OnPropertyChanged("DrillingFluidColor");
            }
        }

        public Color DrillingFluidColor
        {
            // The stored native text is passed, so a row with no fluid gives the owner an empty
            // name and thus white.
            get { return Owner == null ? Color.White : Owner.GetDrillingFluidColor(_drillingfluid); }
        }

        internal double NativeMd
        {
            get { return _md; }
        }

        internal double NativeTemperature
        {
            get { return _temperature; }
        }

        internal double NativePressure
        {
            get { return _pressure; }
        }

        internal double NativeVoidfraction
        {
            get { return _voidfraction; }
        }

        internal double NativeWatercut
        {
            get { return _watercut; }
        }

        internal double NativeMassflow
        {
            get { return _massflow; }
        }

        internal string NativeDrillingfluid
        {
            get { return _drillingfluid; }
        }

        /// <summary>Fills the row without notifications (loading, or a row the grid has just added).</summary>
        internal void SetNativeValues(double md, double temperature, double pressure, double voidfraction, double watercut, double massflow, string drillingfluid)
        {
            _md = md;
            _temperature = temperature;
            _pressure = pressure;
            _voidfraction = voidfraction;
            _watercut = watercut;
            _massflow = massflow;
            // Null becomes empty text so that the comparison in the Drillingfluid setter holds
            // later.
            _drillingfluid = drillingfluid ?? string.Empty;
            IsInitialized = true;
        }

        private void SetNative(ref double field, double value, string propertyName)
        {
            // Equals, unlike ==, treats NaN as equal to NaN, so setting NaN twice raises no second
            // change.
            if (field.Equals(value))
            {
                return;
            }
            field = value;
            Changed(propertyName);
            // Tvd follows Md, so it is notified after it, to bound controls only.
            if (propertyName == "Md")
            {
                OnPropertyChanged("Tvd");
            }
        }

        private void Changed(string propertyName)
        {
            // The owner hears of the change before the row's own listeners.
            if (Owner != null)
            {
                Owner.OnItemChanged(this, propertyName);
            }
            OnPropertyChanged(propertyName);
        }

        private double ToClient(string token, double value)
        {
            var units = Owner == null ? null : Owner.UnitHandler;
            // Without an owner or a unit handler the value passes through unchanged, so native and
            // client units are then the same.
            return units == null ? value : units.ConvertToClient(token, value);
        }

        private double ToNative(string token, double value)
        {
            var units = Owner == null ? null : Owner.UnitHandler;
            return units == null ? value : units.ConvertToNative(token, value);
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
