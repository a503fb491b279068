/*
 * Presents one Dml reservoir inflow to the page in client units and writes each edit straight into
 * it through SetUndoable. Length values are converted between native and client units on every get
 * and set; the name, enums and IPR factors pass through unchanged. The time series is a row list
 * wrapping the inflow's own time sections, and the list handlers keep the Dml series in row order,
 * seeding new rows from the last section. Handlers on the inflow, its current zone and the unit
 * handler refresh the label, tooltip and bindings, and Dispose removes each of them.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Dml;
using SPTToolBox.DataViewLayer;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// One reservoir inflow (point or zone) in client units: its position, IPR model and options,
    /// the horizontal-IPR constants and its time series. Every edit is written into the Dml inflow
    /// at once and can be undone.
    /// </summary>
    public class ReservoirInflowDataViewItem : DataViewBase, IUnitTokenResolver
    {
        private readonly ReservoirInflow _reservoirInflow;
        /// <summary>
        /// The zone whose PropertyChanged is currently hooked, kept so that exactly that handler
        /// can be removed when the inflow gets another zone or the item is disposed.
        /// </summary>
        private InflowZone _inflowZone;

        /// <summary>The case is the one the inflow belongs to; the item needs nothing else of it.</summary>
        public ReservoirInflowDataViewItem(ReservoirInflow reservoirInflow, IUnitHandler unitHandler, Case dmlCase)
        {
            _reservoirInflow = reservoirInflow;
            UnitHandler = unitHandler;

            // The rows are filled into a plain list before it is wrapped and before ListChanged is
            // hooked, so loading does not insert each section into the Dml series a second time.
            var rows = new BindingList<ReservoirInflowTimeSectionDataViewItem>();
            foreach (var timeSection in reservoirInflow.ReservoirInflowTimeSeries)
            {
                rows.Add(new ReservoirInflowTimeSectionDataViewItem(timeSection, unitHandler));
            }
            Items = new UndoBindingList<ReservoirInflowTimeSectionDataViewItem>(rows, this);
            Items.AddingNew += OnItemsAddingNew;
            Items.ListChanged += OnItemsListChanged;

            _reservoirInflow.PropertyChanged += OnReservoirInflowPropertyChanged;
            HookInflowZone();
            UnitHandler.ClientUnitChanged += OnClientUnitChanged;
        }

        public ReservoirInflow ReservoirInflow
        {
            get { return _reservoirInflow; }
        }

        /// <summary>Tab text: the zone name.</summary>
        public string Label
        {
            get { return _reservoirInflow.Name; }
        }

        /// <summary>Tab tooltip: kind, depth and IPR model.</summary>
        public string Tooltip
        {
            get
            {
                var unit = UnitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken);
                // A zone from 1000.5 to 1200 in metres reads "1000.5 - 1200 m"; g6 keeps at most
                // six significant digits.
                var depth = _reservoirInflow.IsInflowZone
                    ? string.Format(CultureInfo.CurrentCulture, "{0:g6} - {1:g6} {2}", TopDepth, BottomDepth, unit)
                    : string.Format(CultureInfo.CurrentCulture, "{0:g6} {1}", TopDepth, unit);
                return string.Format("{0} {1}\nMD: {2}\nIPR model: {3}", _reservoirInflow.Type, _reservoirInflow.Name, depth, _reservoirInflow.ProductionModel);
            }
        }

        public string Name
        {
            get { return _reservoirInflow.Name; }
            // A null name is stored as an empty string.
            set { SetUndoable(() => _reservoirInflow.Name, v => _reservoirInflow.Name = v, value ?? string.Empty, nameof(Name)); }
        }

        /// <summary>MD of the point, or of the zone top.</summary>
        public double TopDepth
        {
            get { return ToClient(O4WConversionToken.LengthUnitToken, _reservoirInflow.Depth); }
            // The getter handed to SetUndoable is the client-unit property and the setter converts
            // its argument to native, so both old and new values pass through SetUndoable in
            // client units.
            set { SetUndoable(() => TopDepth, v => _reservoirInflow.Depth = ToNative(O4WConversionToken.LengthUnitToken, v), value, nameof(TopDepth)); }
        }

        public double BottomDepth
        {
            // Reads the inflow's zone object directly; IsUsed reports this field only while the
            // inflow is a zone.
            get { return ToClient(O4WConversionToken.LengthUnitToken, _reservoirInflow.InflowZone.BottomDepth); }
            set { SetUndoable(() => BottomDepth, v => _reservoirInflow.InflowZone.BottomDepth = ToNative(O4WConversionToken.LengthUnitToken, v), value, nameof(BottomDepth)); }
        }

        public bool IsInflowZone
        {
            get { return _reservoirInflow.IsInflowZone; }
            set { SetUndoable(() => _reservoirInflow.IsInflowZone, v => _reservoirInflow.IsInflowZone = v, value, nameof(IsInflowZone)); }
        }

        public ReservoirInflowModelTypeDef IprModel
        {
            get { return _reservoirInflow.ProductionModel; }
            set { SetUndoable(() => _reservoirInflow.ProductionModel, v => _reservoirInflow.ProductionModel = v, value, nameof(IprModel)); }
        }

        public ReservoirInflowInputOptionTypeDef InputOption
        {
            get { return _reservoirInflow.ProductionInputOption; }
            set { SetUndoable(() => _reservoirInflow.ProductionInputOption, v => _reservoirInflow.ProductionInputOption = v, value, nameof(InputOption)); }
        }

        public PhaseTypeDef Phase
        {
            get { return _reservoirInflow.Phase; }
            set { SetUndoable(() => _reservoirInflow.Phase, v => _reservoirInflow.Phase = v, value, nameof(Phase)); }
        }

        public double IprReservoirThickness
        {
            get { return ToClient(O4WConversionToken.LengthUnitToken, Ipr.ReservoirThickness); }
            set { SetUndoable(() => IprReservoirThickness, v => Ipr.ReservoirThickness = ToNative(O4WConversionToken.LengthUnitToken, v), value, nameof(IprReservoirThickness)); }
        }

        public double IprDrainageWidthPerpendicular
        {
            get { return ToClient(O4WConversionToken.LengthUnitToken, Ipr.DrainageWidthPerpendicular); }
            set { SetUndoable(() => IprDrainageWidthPerpendicular, v => Ipr.DrainageWidthPerpendicular = ToNative(O4WConversionToken.LengthUnitToken, v), value, nameof(IprDrainageWidthPerpendicular)); }
        }

        public double IprDrainageWidthParallel
        {
            get { return ToClient(O4WConversionToken.LengthUnitToken, Ipr.DrainageWidthParallel); }
            set { SetUndoable(() => IprDrainageWidthParallel, v => Ipr.DrainageWidthParallel = ToNative(O4WConversionToken.LengthUnitToken, v), value, nameof(IprDrainageWidthParallel)); }
        }

        public double IprEccentricity
        {
            get { return ToClient(O4WConversionToken.LengthUnitToken, Ipr.Eccentricity); }
            set { SetUndoable(() => IprEccentricity, v => Ipr.Eccentricity = ToNative(O4WConversionToken.LengthUnitToken, v), value, nameof(IprEccentricity)); }
        }

        public double IprPerforationInterval
        {
            get { return ToClient(O4WConversionToken.LengthUnitToken, Ipr.PerforationInterval); }
            set { SetUndoable(() => IprPerforationInterval, v => Ipr.PerforationInterval = ToNative(O4WConversionToken.LengthUnitToken, v), value, nameof(IprPerforationInterval)); }
        }

        public double IprOilFormationVolumeFactor
        {
            // Factors have no length token and are stored without conversion.
            get { return Ipr.OilFormationVolumeFactor; }
            set { SetUndoable(() => Ipr.OilFormationVolumeFactor, v => Ipr.OilFormationVolumeFactor = v, value, nameof(IprOilFormationVolumeFactor)); }
        }

        public double IprGasCompressibilityFactor
        {
            get { return Ipr.GasCompressibilityFactor; }
            set { SetUndoable(() => Ipr.GasCompressibilityFactor, v => Ipr.GasCompressibilityFactor = v, value, nameof(IprGasCompressibilityFactor)); }
        }

        /// <summary>The time series rows; adding, removing and editing rows is undoable and kept in the Dml series.</summary>
        public UndoBindingList<ReservoirInflowTimeSectionDataViewItem> Items { get; private set; }

        private IprProperties Ipr
        {
            get { return _reservoirInflow.IprProperties; }
        }

        /// <summary>
        /// Whether the inflow's model and options write a field (an item property or a time series
        /// column) into the generated model; as ReservoirInflow.UpdateUsedModelProperties decides.
        /// </summary>
        public bool IsUsed(string fieldName)
        {
            // A fresh used-properties object is filled by the inflow on each call, so the answer
            // follows the current model, option and phase.
            var used = new ReservoirInflowUsedProperties();
            _reservoirInflow.UpdateUsedModelProperties(used);
            switch (fieldName)
            {
                case nameof(BottomDepth):
                    return _reservoirInflow.IsInflowZone;
                case nameof(Phase):
                    return used.UsePhase;
                case nameof(IprReservoirThickness):
                    return used.UseIprReservoirThickness;
                case nameof(IprDrainageWidthPerpendicular):
                    return used.UseIprDrainageWidthPerpendicular;
                case nameof(IprDrainageWidthParallel):
                    return used.UseIprDrainageWidthParallel;
                case nameof(IprEccentricity):
                    return used.UseIprEccentricity;
                case nameof(IprPerforationInterval):
                    return used.UseIprPerforationInterval;
                case nameof(IprOilFormationVolumeFactor):
                    return used.UseIprOilFormationVolumeFactor;
                case nameof(IprGasCompressibilityFactor):
                    return used.UseIprGasCompressibilityFactor;
            }
            ReservoirInflowTimeSectionDataViewItem.Field field;
            // Names that are neither matched above nor in the time-series field table count as
            // used; a time-series field asks its own rule with the filled set and the inflow.
            return !ReservoirInflowTimeSectionDataViewItem.FieldsByName.TryGetValue(fieldName, out field) || field.IsUsed(used, _reservoirInflow);
        }

        public string ResolveUnitToken(string dataPropertyName)
        {
            switch (dataPropertyName)
            {
                case nameof(TopDepth):
                case nameof(BottomDepth):
                case nameof(IprReservoirThickness):
                case nameof(IprDrainageWidthPerpendicular):
                case nameof(IprDrainageWidthParallel):
                case nameof(IprEccentricity):
                case nameof(IprPerforationInterval):
                    return O4WConversionToken.LengthUnitToken;
            }
            ReservoirInflowTimeSectionDataViewItem.Field field;
            // Names outside the length cases and the time-series field table get an empty token.
            return ReservoirInflowTimeSectionDataViewItem.FieldsByName.TryGetValue(dataPropertyName, out field) ? field.Token : string.Empty;
        }

        public override void Dispose()
        {
            _reservoirInflow.PropertyChanged -= OnReservoirInflowPropertyChanged;
            // The inflow may have no zone, so only a hooked zone is unhooked.
            if (_inflowZone != null)
            {
                _inflowZone.PropertyChanged -= OnInflowZonePropertyChanged;
            }
            UnitHandler.ClientUnitChanged -= OnClientUnitChanged;
            Items.AddingNew -= OnItemsAddingNew;
            Items.ListChanged -= OnItemsListChanged;
            base.Dispose();
        }

        private double ToClient(string token, double value)
        {
            return UnitHandler.ConvertToClient(token, value);
        }

        private double ToNative(string token, double value)
        {
            return UnitHandler.ConvertToNative(token, value);
        }

        private void HookInflowZone()
        {
            // The previous zone is unhooked first, so a replaced zone stops updating the tooltip
            // and a re-hook never leaves the handler attached twice.
            if (_inflowZone != null)
            {
                _inflowZone.PropertyChanged -= OnInflowZonePropertyChanged;
            }
            _inflowZone = _reservoirInflow.InflowZone;
            if (_inflowZone != null)
            {
                _inflowZone.PropertyChanged += OnInflowZonePropertyChanged;
            }
        }

        /// <summary>Changes made to the Dml inflow by anyone (the page names new zones) reach the label and tooltip.</summary>
        private void OnReservoirInflowPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Dml.ReservoirInflow.Name))
            {
                OnPropertyChanged(nameof(Label));
            }
            else if (e.PropertyName == nameof(Dml.ReservoirInflow.InflowZone))
            {
                HookInflowZone();
            }
            // Raised for any inflow property, since the tooltip shows type, name, depth and IPR
            // model.
            OnPropertyChanged(nameof(Tooltip));
        }

        private void OnInflowZonePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(Tooltip));
        }

        private void OnClientUnitChanged(IVarUnitManager sender, VarUnitChangedEventArgs e)
        {
            foreach (var row in Items)
            {
                // Rows re-raise their values so the grid redraws them in the new units; an empty
                // property name then tells bindings that every property of this item changed.
                row.RaiseAllChanged();
            }
            OnPropertyChanged(string.Empty);
        }

        /// <summary>A new row repeats the values of the last one.</summary>
        private void OnItemsAddingNew(object sender, AddingNewEventArgs e)
        {
            var series = _reservoirInflow.ReservoirInflowTimeSeries;
            // When the series is empty, null is passed to CopyOf.
            var last = series.Count > 0 ? series[series.Count - 1] : null;
            e.NewObject = new ReservoirInflowTimeSectionDataViewItem(ReservoirInflowTimeSectionDataViewItem.CopyOf(last), UnitHandler);
        }

        /// <summary>Keeps the Dml series in the order of the rows (also while undoing and redoing).</summary>
        private void OnItemsListChanged(object sender, ListChangedEventArgs e)
        {
            var series = _reservoirInflow.ReservoirInflowTimeSeries;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    // The index is clamped to the series length: with two sections, a row added at
                    // index 2 is appended, and an undone delete returns to its old place.
                    series.Insert(Math.Min(e.NewIndex, series.Count), Items[e.NewIndex].TimeSection);
                    return;
                case ListChangedType.ItemDeleted:
                    // The deleted row is already gone from Items, so its section is removed by
                    // index, which holds only while the series matches the rows in order.
                    series.RemoveAt(e.NewIndex);
                    return;
                case ListChangedType.ItemChanged:
                    // A change naming a property is an edit already written into the row's
                    // section; a change without one falls through to the check below, as do resets
                    // and moves.
                    if (e.PropertyDescriptor != null)
                    {
                        return;
                    }
                    break;
            }
            // Sections are compared by reference at each index; when the series already matches
            // the rows, nothing is rebuilt.
            if (series.Count == Items.Count && Items.Select((row, i) => row.TimeSection == series[i]).All(same => same))
            {
                return;
            }
            // The series is rebuilt with events off and then announced by one reset, rather than
            // one event per section.
            series.RaiseListChangedEvents = false;
            series.Clear();
            foreach (var row in Items)
            {
                series.Add(row.TimeSection);
            }
            series.RaiseListChangedEvents = true;
            series.ResetBindings();
        }
    }
}
