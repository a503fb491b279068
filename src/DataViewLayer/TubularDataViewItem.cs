/*
 * Wraps one section of a tubing string for a grid row. Each getter converts the stored native
 * value to client units through the parent view's unit handler at every read, and each setter
 * converts back, writes to the section at once and notifies. Validation runs through the
 * IDataErrorInfo indexer, and IsValid combines its three column checks into the count of invalid
 * sections that the string item reports. Picking a repository component copies its data into the
 * section instead of replacing the section object.
 */
using System.ComponentModel;
using Dml;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// One section of a tubing string, shown in client units. Every edit is written at once to the
    /// section's Dml object, in native units.
    /// </summary>
    public class TubularDataViewItem : INotifyPropertyChanged, IDataErrorInfo
    {
        private readonly TubingstringDataViewItem _owner;
        private readonly TubularJointedComponent _tubular;

        public TubularDataViewItem(TubingstringDataViewItem owner, TubularJointedComponent tubular)
        {
            _owner = owner;
            _tubular = tubular;
            // Guarantees a material object, so Density, HeatCapacity and Conductivity can read and
            // write without a null check.
            if (_tubular.Thermophysical == null)
                _tubular.Thermophysical = new ThermophysicalProperties();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The section in the case (the object the well schematic selects).
        /// </summary>
        public TubularJointedComponent Tubular
        {
            get { return _tubular; }
        }

        public double SectionLength
        {
            // No value is cached, so after a unit change a refresh of the bindings shows the new
            // unit.
            get { return ToClient(O4WConversionToken.LengthUnitToken, _tubular.Length); }
            set { SetNative(O4WConversionToken.LengthUnitToken, value, v => _tubular.Length = v, "SectionLength"); }
        }

        public string TubularComponentName
        {
            get { return _tubular.Name; }
            set
            {
                // Null is stored as an empty name, and an unchanged name raises no notification.
                if (_tubular.Name == (value ?? string.Empty))
                    return;
                _tubular.Name = value ?? string.Empty;
                OnPropertyChanged("TubularComponentName");
            }
        }

        public double InnerDiameter
        {
            get { return ToClient(O4WConversionToken.DiameterUnitToken, _tubular.InnerDiameter); }
            set { SetNative(O4WConversionToken.DiameterUnitToken, value, v => _tubular.InnerDiameter = v, "InnerDiameter"); }
        }

        public double OuterDiameter
        {
            get { return ToClient(O4WConversionToken.DiameterUnitToken, _tubular.OuterDiameter); }
            set { SetNative(O4WConversionToken.DiameterUnitToken, value, v => _tubular.OuterDiameter = v, "OuterDiameter"); }
        }

        public double Density
        {
            get { return ToClient(O4WConversionToken.DensityUnitToken, _tubular.Thermophysical.Density); }
            set { SetNative(O4WConversionToken.DensityUnitToken, value, v => _tubular.Thermophysical.Density = v, "Density"); }
        }

        public double HeatCapacity
        {
            get { return ToClient(O4WConversionToken.HeatCapacityUnitToken, _tubular.Thermophysical.SpecificHeat); }
            set { SetNative(O4WConversionToken.HeatCapacityUnitToken, value, v => _tubular.Thermophysical.SpecificHeat = v, "HeatCapacity"); }
        }

        public double Conductivity
        {
            get { return ToClient(O4WConversionToken.ConductivityUnitToken, _tubular.Thermophysical.ThermalConductivity); }
            set { SetNative(O4WConversionToken.ConductivityUnitToken, value, v => _tubular.Thermophysical.ThermalConductivity = v, "Conductivity"); }
        }

        /// <summary>
        /// Setting a component picked from the repository copies its name, diameters and material
        /// into the section; the section length stays.
        /// </summary>
        public TubularComponentType TubularComponent
        {
            // The section is itself a component, so the grid's component picker shows the current
            // section.
            get { return _tubular; }
            set
            {
                // A null pick or the section itself is ignored; otherwise the name, diameters and
                // material are overwritten, while the Length stays unchanged.
                if (value == null || ReferenceEquals(value, _tubular))
                    return;
                _tubular.Name = value.Name;
                _tubular.Description = value.Description;
                _tubular.InnerDiameter = value.InnerDiameter;
                _tubular.OuterDiameter = value.OuterDiameter;
                _tubular.EffectiveDiameter = value.EffectiveDiameter;
                _tubular.WeightPerLength = value.WeightPerLength;
                _tubular.Emodulus = value.Emodulus;
                _tubular.YieldStrength = value.YieldStrength;
                _tubular.YieldStress = value.YieldStress;
                _tubular.Namespace = value.Namespace;
                // The section gets the component's material clone, or new properties when the
                // component has none, so the non-null rule from the constructor still holds.
                _tubular.Thermophysical = value.Thermophysical != null ? value.Thermophysical.Clone() : new ThermophysicalProperties();
                // Each shown value is named: an empty name would reset the whole list, and Mono's grid
                // then keeps an open editor on a cell no longer in the grid.
                foreach (var name in new[] { "TubularComponentName", "InnerDiameter", "OuterDiameter", "Density", "HeatCapacity", "Conductivity" })
                    OnPropertyChanged(name);
            }
        }

        public string Error
        {
            // There is no row-level message; errors come only from the column indexer.
            get { return string.Empty; }
        }

        public string this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    case "SectionLength":
                        // Each rule returns a message when it fails and string.Empty when it
                        // passes.
                        return _tubular.Length > 0 ? string.Empty : "The section length must be greater than zero.";
                    case "InnerDiameter":
                        return _tubular.InnerDiameter > 0 ? string.Empty : "The inner diameter must be greater than zero.";
                    case "OuterDiameter":
                        // Example: inner 0.1 and outer 0.1 fail, because the outer diameter must
                        // be strictly greater; together with the inner check this also keeps the
                        // outer diameter above zero.
                        return _tubular.OuterDiameter > _tubular.InnerDiameter ? string.Empty : "The outer diameter must be greater than the inner diameter.";
                    default:
                        return string.Empty;
                }
            }
        }

        internal bool IsValid
        {
            // Valid only when all three checked columns pass; the material columns are never
            // checked.
            get { return this["SectionLength"] == string.Empty && this["InnerDiameter"] == string.Empty && this["OuterDiameter"] == string.Empty; }
        }

        private double ToClient(string token, double nativeValue)
        {
            return _owner.Parent.UnitHandler.ConvertToClient(token, nativeValue);
        }

        private void SetNative(string token, double clientValue, System.Action<double> setter, string propertyName)
        {
            // There is no equality check, so every set writes and notifies, even for an unchanged
            // value.
            setter(_owner.Parent.UnitHandler.ConvertToNative(token, clientValue));
            OnPropertyChanged(propertyName);
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
