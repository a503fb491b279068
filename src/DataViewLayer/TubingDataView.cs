/*
 * Presents a case's tubing strings for the tubing page. It converts depths and offsets between the
 * native values stored in the case and the client units chosen in the unit handler. Load must run
 * before the unit, depth and offset members are used, because it sets the unit handler and the
 * conversion object and subscribes to unit, conversion and tubing-list changes; Dispose removes
 * those subscriptions. Any add, remove or reset of the well's tubing list rebuilds one
 * TubingstringDataViewItem per string, clears the selection and reapplies the automatic offsets,
 * and each change is announced through property-change notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Dml;
using SPTToolBox.DataViewLayer;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// The tubing page's view of a case: single or dual tubing, the strings' start depth and
    /// offsets, and one item per tubing string. Values are shown in client units and written to
    /// the case in native units.
    /// </summary>
    public class TubingDataView : DataViewBase, IUnitTokenResolver
    {
        /// <summary>
        /// The unit-change handler compares incoming variable names against these two tokens, so
        /// offsets follow the diameter unit and the start depth follows the length unit.
        /// </summary>
        private const string OffsetToken = O4WConversionToken.DiameterUnitToken;
        private const string DepthToken = O4WConversionToken.LengthUnitToken;

        private readonly Case _case;
        /// <summary>
        /// The list object is never replaced, only cleared and refilled, so bindings to
        /// TubingstringItems keep working after the strings change.
        /// </summary>
        private readonly BindingList<TubingstringDataViewItem> _tubingstringItems = new BindingList<TubingstringDataViewItem>();
        private O4WDataConversion _conversion;
        private object _selectedDmlObject;
        private TubularDataViewItem _selectedTubularDataViewItem;
        /// <summary>
        /// While false, ApplyAutomaticOffsets may overwrite every string's offset with the computed
        /// one; while true, the stored offsets are left alone.
        /// </summary>
        private bool _userDefinedOffsets;

        public TubingDataView(Case dmlCase)
        {
            _case = dmlCase;
            // Empty until Load fills them, so the unit pickers can bind before any units are
            // known.
            TubingOffsetUnits = new List<UnitRow>();
            TubingStartDepthUnits = new List<UnitRow>();
        }

        /// <summary>
        /// The repository is not needed by the view itself: components are picked on the page.
        /// </summary>
        public void Load(IUnitHandler unitHandler, Dml.Repository repository)
        {
            UnitHandler = unitHandler;
            // Each picker lists every unit the converter knows for its token, wrapped as rows.
            TubingOffsetUnits = unitHandler.Converter.GetUnits(OffsetToken).Select(u => new UnitRow(u)).ToList();
            TubingStartDepthUnits = unitHandler.Converter.GetUnits(DepthToken).Select(u => new UnitRow(u)).ToList();
            unitHandler.ClientUnitChanged += OnClientUnitChanged;

            // Kept in a field so FlowInAnnulus can read it and Dispose can unsubscribe from it.
            _conversion = _case.ApplicationData.O4WData.Conversion;
            _conversion.PropertyChanged += OnConversionPropertyChanged;
            Tubings.ListChanged += OnTubingListChanged;

            // Built after subscribing to the tubing list, so a later add or remove rebuilds the
            // items through OnTubingListChanged.
            BuildTubingstringItems();
            // Offsets other than the automatic ones were entered by the user.
            _userDefinedOffsets = IsDualTubing && !AutomaticOffsetsApplied();
        }

        private BindingList<Tubing> Tubings
        {
            // This is the case's own list, so every change made through this view goes straight
            // into the case.
            get { return _case.Well.Tubing; }
        }

        public IList<TubingstringDataViewItem> TubingstringItems
        {
            get { return _tubingstringItems; }
        }

        public List<UnitRow> TubingOffsetUnits { get; private set; }

        public List<UnitRow> TubingStartDepthUnits { get; private set; }

        #region Selection

        /// <summary>
        /// The Dml object selected here or in the well schematic (a section, casing, ...).
        /// </summary>
        public object SelectedDmlObject
        {
            get { return _selectedDmlObject; }
            set
            {
                // Re-selecting the same object, from here or from the schematic, raises no
                // notifications.
                if (ReferenceEquals(_selectedDmlObject, value))
                    return;
                _selectedDmlObject = value;
                // Searches the rows of every string for the one whose section is the selected
                // object. A casing or other object that is not a tubing section leaves no row
                // selected, and null always clears it.
                _selectedTubularDataViewItem = _tubingstringItems.SelectMany(s => s.TubularItems)
                    .FirstOrDefault(i => value != null && ReferenceEquals(i.Tubular, value));
                OnPropertyChanged("SelectedDmlObject");
                OnPropertyChanged("SelectedTubularDataViewItem");
            }
        }

        public TubularDataViewItem SelectedTubularDataViewItem
        {
            get { return _selectedTubularDataViewItem; }
            // Routed through SelectedDmlObject so that both selection properties stay consistent
            // and both are notified.
            set { SelectedDmlObject = value != null ? value.Tubular : null; }
        }

        #endregion Selection

        #region Single or dual tubing

        /// <summary>
        /// Dual tubing adds a second string, a copy of the first. Single tubing discards every
        /// string after the first, with its input.
        /// </summary>
        public bool IsDualTubing
        {
            // Derived from the tubing list instead of being stored, so it always matches the case.
            get { return Tubings.Count > 1; }
            set
            {
                if (value == IsDualTubing)
                    return;
                if (value)
                {
                    // The list must already hold a first string. The new string starts at that
                    // string's depth and gets a clone of each of its sections; adding it raises
                    // ListChanged, and OnTubingListChanged then rebuilds the items and offsets.
                    var first = Tubings[0];
                    var second = new Tubing { Name = "Tubing 2", StartDepth = first.StartDepth };
                    foreach (var section in first.Tubular)
                        second.Tubular.Add((TubularJointedComponent)section.Clone());
                    Tubings.Add(second);
                }
                else
                {
                    // Strings are removed from the end, each removal raising its own list change,
                    // until only the first string is left.
                    while (Tubings.Count > 1)
                        Tubings.RemoveAt(Tubings.Count - 1);
                }
            }
        }

        public bool IsDualTubing_Readonly
        {
            get { return IsDualTubing; }
        }

        public bool IsSingleTubing
        {
            get { return !IsDualTubing; }
        }

        /// <summary>
        /// Dual tubing needs flow in the annulus (a case definition setting).
        /// </summary>
        public bool FlowInAnnulus
        {
            // False before Load has set the conversion object.
            get { return _conversion != null && _conversion.FlowInAnnulus; }
        }

        public bool NoFlowInAnnulus
        {
            get { return !FlowInAnnulus; }
        }

        #endregion Single or dual tubing

        #region Start depth and offsets

        public UnitRow TubingStartDepthUnit
        {
            // Null before Load, or when the selected unit is not one of the listed rows.
            get { return FindUnitRow(TubingStartDepthUnits, DepthToken); }
            set
            {
                // A null pick is ignored. The new unit comes back through OnClientUnitChanged,
                // which notifies both the unit and the converted value.
                if (value != null)
                    UnitHandler.SetSelectedUnit(DepthToken, value.Name);
            }
        }

        public UnitRow TubingOffsetUnit
        {
            get { return FindUnitRow(TubingOffsetUnits, OffsetToken); }
            set
            {
                if (value != null)
                    UnitHandler.SetSelectedUnit(OffsetToken, value.Name);
            }
        }

        /// <summary>
        /// Top of the tubing (MD); all strings hang from it.
        /// </summary>
        public double TubingStartDepth
        {
            // Only the first string is read, because the setter keeps every string at the same
            // depth; at least one string must exist.
            get { return UnitHandler.ConvertToClient(DepthToken, Tubings[0].StartDepth); }
            set
            {
                // Converted once and written to every string, so the strings never disagree on
                // their start depth.
                var depth = UnitHandler.ConvertToNative(DepthToken, value);
                foreach (var tubing in Tubings)
                    tubing.StartDepth = depth;
                OnPropertyChanged("TubingStartDepth");
            }
        }

        /// <summary>
        /// Off: the strings are placed side by side, touching at the well centre. On: the user
        /// enters the offsets.
        /// </summary>
        public bool UserDefinedOffsets
        {
            get { return _userDefinedOffsets; }
            set
            {
                if (_userDefinedOffsets == value)
                    return;
                _userDefinedOffsets = value;
                // Turning user offsets on leaves the current values in place, because
                // ApplyAutomaticOffsets returns at once; turning them off snaps the strings back
                // to their automatic offsets.
                ApplyAutomaticOffsets();
                OnPropertyChanged("UserDefinedOffsets");
                OnPropertyChanged("EnableOffsetInput");
            }
        }

        public bool EnableOffsetInput
        {
            // Offsets can be typed only for dual tubing, even while the user-offset flag is set.
            get { return IsDualTubing && UserDefinedOffsets; }
        }

        public double XOffsetTubing1
        {
            get { return GetOffset(0); }
            // Index 0 is the first string and 1 the second; with single tubing the second offset
            // reads 0 and writes to it are ignored.
            set { SetOffset(0, value, "XOffsetTubing1"); }
        }

        public double XOffsetTubing2
        {
            get { return GetOffset(1); }
            set { SetOffset(1, value, "XOffsetTubing2"); }
        }

        #endregion Start depth and offsets

        /// <summary>
        /// Maps a bound column or property name to the unit token used for its values; names not
        /// listed here get no token.
        /// </summary>
        public string ResolveUnitToken(string dataPropertyName)
        {
            switch (dataPropertyName)
            {
                case "SectionLength":
                case "TotalTubingLength":
                case "TubingStartDepth":
                    return O4WConversionToken.LengthUnitToken;
                case "InnerDiameter":
                case "OuterDiameter":
                case "XOffsetTubing1":
                case "XOffsetTubing2":
                    return O4WConversionToken.DiameterUnitToken;
                case "Density":
                    return O4WConversionToken.DensityUnitToken;
                case "HeatCapacity":
                    return O4WConversionToken.HeatCapacityUnitToken;
                case "Conductivity":
                    return O4WConversionToken.ConductivityUnitToken;
                default:
                    return string.Empty;
            }
        }

        public override void Dispose()
        {
            // Load may never have run, so each subscription that depends on it is checked before
            // removal.
            if (UnitHandler != null)
                UnitHandler.ClientUnitChanged -= OnClientUnitChanged;
            if (_conversion != null)
                _conversion.PropertyChanged -= OnConversionPropertyChanged;
            Tubings.ListChanged -= OnTubingListChanged;
            base.Dispose();
        }

        /// <summary>
        /// A string's sections changed: automatic offsets follow the new outer diameters.
        /// </summary>
        internal void OnSectionsChanged()
        {
            ApplyAutomaticOffsets();
        }

        private double GetOffset(int tubingIndex)
        {
            // An index past the last string reads 0 instead of throwing.
            return tubingIndex < Tubings.Count
                ? UnitHandler.ConvertToClient(OffsetToken, Tubings[tubingIndex].Eccentricity.XOffset)
                : 0.0;
        }

        private void SetOffset(int tubingIndex, double value, string propertyName)
        {
            if (tubingIndex >= Tubings.Count)
                return;
            Tubings[tubingIndex].Eccentricity.XOffset = UnitHandler.ConvertToNative(OffsetToken, value);
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// The automatic (native) offset of a string: half its largest outer diameter, to the left
        /// for the first string and to the right for the second; a single string is centred.
        /// </summary>
        private double AutomaticOffset(int tubingIndex)
        {
            // A single string is centred at offset 0.
            if (!IsDualTubing)
                return 0.0;
            var tubular = Tubings[tubingIndex].Tubular;
            // Example: a first string with outer diameters 0.1 and 0.12 gets radius 0.06 and
            // offset -0.06, and a second string of 0.08 gets +0.04, so their walls meet at the
            // centre line. A string with no sections gets 0.
            var radius = tubular.Count > 0 ? tubular.Max(t => t.OuterDiameter) / 2.0 : 0.0;
            return tubingIndex == 0 ? -radius : radius;
        }

        private bool AutomaticOffsetsApplied()
        {
            for (var i = 0; i < Tubings.Count; i++)
            {
                // If any string's offset differs from its automatic value, the offsets are treated
                // as entered by hand.
                if (!Scientific.IsEqual(Tubings[i].Eccentricity.XOffset, AutomaticOffset(i)))
                    return false;
            }
            return true;
        }

        private void ApplyAutomaticOffsets()
        {
            // Returns without writing or notifying when the user owns the offsets or the automatic
            // values are already in place.
            if (_userDefinedOffsets || AutomaticOffsetsApplied())
                return;
            for (var i = 0; i < Tubings.Count; i++)
                Tubings[i].Eccentricity.XOffset = AutomaticOffset(i);
            OnPropertyChanged("XOffsetTubing1");
            OnPropertyChanged("XOffsetTubing2");
        }

        private UnitRow FindUnitRow(IEnumerable<UnitRow> rows, string token)
        {
            if (UnitHandler == null)
                return null;
            var unit = UnitHandler.GetSelectedUnit(token);
            return rows.FirstOrDefault(r => r.Name == unit);
        }

        private void BuildTubingstringItems()
        {
            // Clearing the same list raises a reset, so bound grids reload the new items.
            _tubingstringItems.Clear();
            foreach (var tubing in Tubings)
                _tubingstringItems.Add(new TubingstringDataViewItem(this, tubing));
        }

        private void OnTubingListChanged(object sender, ListChangedEventArgs e)
        {
            // An ItemChanged event only refreshes the start depth. Any other change (add, delete,
            // reset) means the set of strings changed.
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                OnPropertyChanged("TubingStartDepth");
                return;
            }

            // The rebuild comes first, because the offset and selection steps below work on the
            // new set of strings.
            BuildTubingstringItems();
            // When only one string is left, the user-offset flag is dropped so the remaining
            // string is recentred at 0.
            if (!IsDualTubing)
                _userDefinedOffsets = false;
            ApplyAutomaticOffsets();
            // The old rows are gone, so the selection is cleared.
            SelectedDmlObject = null;
            OnPropertyChanged("IsDualTubing");
            OnPropertyChanged("IsDualTubing_Readonly");
            OnPropertyChanged("IsSingleTubing");
            OnPropertyChanged("UserDefinedOffsets");
            OnPropertyChanged("EnableOffsetInput");
            OnPropertyChanged("XOffsetTubing1");
            OnPropertyChanged("XOffsetTubing2");
        }

        private void OnConversionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FlowInAnnulus")
            {
                OnPropertyChanged("FlowInAnnulus");
                OnPropertyChanged("NoFlowInAnnulus");
            }
        }

        private void OnClientUnitChanged(IVarUnitManager sender, VarUnitChangedEventArgs e)
        {
            // Only the values tied to the changed unit are renotified. Every string's rows are
            // refreshed in all cases, since they show lengths, diameters and material units.
            if (e.strVariableName == DepthToken)
            {
                OnPropertyChanged("TubingStartDepthUnit");
                OnPropertyChanged("TubingStartDepth");
            }
            if (e.strVariableName == OffsetToken)
            {
                OnPropertyChanged("TubingOffsetUnit");
                OnPropertyChanged("XOffsetTubing1");
                OnPropertyChanged("XOffsetTubing2");
            }
            foreach (var item in _tubingstringItems)
                item.RefreshValues();
        }
    }
}
