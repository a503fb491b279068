/*
 * Adapts one Dml boundary condition to the page's bindings. Pairs of boolean properties stand for
 * radio buttons. Their setters skip no-op writes and hand an apply action and a revert action to
 * DoUndoable. Each apply action raises PropertyChanged for every property it can flip. The time
 * series rows live in Items, whose list events are copied into the Dml series so both keep the
 * same order. The item also listens to the case conversion settings and to client unit changes, so
 * Dispose must be called to unhook those handlers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Dml;
using SPTToolBox.DataViewLayer;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// One boundary (a tubing top, the annulus top or the well bottom) as the boundary conditions
    /// page edits it. Node type radio buttons map onto BoundaryTypeDef the way the converter reads
    /// it: Closed = closed node, ConstantPressure = pressure node with the time series,
    /// ConstantMassflow = internal node (the "Internal" connection point), Separator = no node.
    /// </summary>
    public class BCDataViewItem : DataViewBase, IUnitTokenResolver
    {
        private readonly BoundaryCondition _boundaryCondition;
        private readonly Case _case;
        /// <summary>
        /// The case-wide conversion settings; the drilling fluid and inhibitor flags are read from
        /// them, not from the boundary.
        /// </summary>
        private readonly O4WDataConversion _conversion;

        public BCDataViewItem(BoundaryCondition boundaryCondition, Case dmlCase, IUnitHandler unitHandler)
        {
            _boundaryCondition = boundaryCondition;
            _case = dmlCase;
            UnitHandler = unitHandler;
            _conversion = dmlCase.ApplicationData.O4WData.Conversion;

            // Each existing time item is wrapped with the unit handler, so the rows start in the
            // same order as the Dml series.
            Items = new BCTimeSeriesItemList(boundaryCondition.BoundaryConditionTimeSerie.Select(t => new BCTimeSeriesItem(t, unitHandler)), this);
            // The list handlers are attached only after Items already holds the existing rows, so
            // filling it cannot insert those rows into the series a second time.
            Items.AddingNew += OnAddingNewItem;
            Items.ListChanged += OnItemsListChanged;

            _conversion.PropertyChanged += OnConversionPropertyChanged;
            UnitHandler.ClientUnitChanged += OnClientUnitChanged;
        }

        public BoundaryCondition BoundaryCondition
        {
            get { return _boundaryCondition; }
        }

        /// <summary>
        /// The time series rows in client units; adding, removing and editing rows changes the
        /// Dml time series.
        /// </summary>
        public BCTimeSeriesItemList Items { get; private set; }

        /// <summary>
        /// The four type properties are bound to one radio group; at most one getter is true at a
        /// time, since each compares BoundaryType with a different value.
        /// </summary>
        public bool UseClosedBoundary
        {
            get { return _boundaryCondition.BoundaryType == BoundaryTypeDef.Closed; }
            set { SetBoundaryType(value, BoundaryTypeDef.Closed); }
        }

        public bool UsePressureBoundary
        {
            get { return _boundaryCondition.BoundaryType == BoundaryTypeDef.ConstantPressure; }
            set { SetBoundaryType(value, BoundaryTypeDef.ConstantPressure); }
        }

        public bool UseConnectionPoint
        {
            get { return _boundaryCondition.BoundaryType == BoundaryTypeDef.ConstantMassflow; }
            set { SetBoundaryType(value, BoundaryTypeDef.ConstantMassflow); }
        }

        public bool UseNoBoundary
        {
            get { return _boundaryCondition.BoundaryType == BoundaryTypeDef.Separator; }
            set { SetBoundaryType(value, BoundaryTypeDef.Separator); }
        }

        /// <summary>
        /// Complementary pairs bound to two radio buttons; either setter goes through the same Set
        /// method, negated for the second of the pair.
        /// </summary>
        public bool UseTotalFractions
        {
            get { return _boundaryCondition.UseTotalFractions; }
            set { SetUseTotalFractions(value); }
        }

        public bool DontUseTotalFractions
        {
            get { return !_boundaryCondition.UseTotalFractions; }
            set { SetUseTotalFractions(!value); }
        }

        public bool UseDrillingFluid
        {
            get { return _boundaryCondition.UseDrillingFluid; }
            set { SetUseDrillingFluid(value); }
        }

        public bool NotUseDrillingFluid
        {
            get { return !_boundaryCondition.UseDrillingFluid; }
            set { SetUseDrillingFluid(!value); }
        }

        /// <summary>
        /// Drilling fluid can be chosen only when the case uses drilling fluids.
        /// </summary>
        public bool UseDrillingFluidVisible
        {
            get { return _conversion.UseDrillingFluid; }
        }

        public bool UseInhibitor
        {
            get { return _conversion.UseInhibitor; }
        }

        public string FluidTag
        {
            get { return _boundaryCondition.FluidTag; }
            set
            {
                // A null from the combo box is stored as an empty string.
                SetUndoable(() => _boundaryCondition.FluidTag, v => _boundaryCondition.FluidTag = v, value ?? string.Empty, "FluidTag");
            }
        }

        public string DrillingFluidTag
        {
            get { return _boundaryCondition.DrillingFluidTag; }
            set
            {
                SetUndoable(() => _boundaryCondition.DrillingFluidTag, v => _boundaryCondition.DrillingFluidTag = v, value ?? string.Empty, "DrillingFluidTag");
            }
        }

        /// <summary>
        /// The fluids of the case's PVT files that are not drilling fluids, "Label (pvtfile)".
        /// </summary>
        public IList<string> FluidTags
        {
            get
            {
                var tags = new List<string>();
                foreach (var entry in _case.Operation.PvtFilename)
                {
                    // Relative PVT entries are resolved against the case folder, e.g. base
                    // "C:\case" and entry "fluid.tab" give "C:\case\fluid.tab". A rooted entry, or
                    // a case without a base path, is used as written.
                    var path = string.IsNullOrEmpty(_case.BasePath) || Path.IsPathRooted(entry) ? entry : Path.Combine(_case.BasePath, entry);
                    // Mud files are skipped here because their fluids belong in DrillingFluidTags.
                    if (PvtFilesParser.IsMudFileType(PvtFilesParser.GetFileType(path)))
                    {
                        continue;
                    }
                    // The label keeps only the file name of the entry, e.g. label OIL in entry
                    // "pvt\fluid.tab" becomes "OIL (fluid.tab)".
                    tags.AddRange(PvtFilesParser.GetFluidLabels(path).Select(label => label + " (" + Path.GetFileName(entry) + ")"));
                }
                return WithCurrent(tags, FluidTag);
            }
        }

        /// <summary>
        /// The drilling fluids of the case's PVT files, "Label (pvtfile)".
        /// </summary>
        public IList<string> DrillingFluidTags
        {
            get { return WithCurrent(_case.GetPvtMudTags().Select(t => t.Tag).ToList(), DrillingFluidTag); }
        }

        /// <summary>
        /// Every row resolves a column's unit token the same way, so the item delegates to the row
        /// type's static resolver.
        /// </summary>
        public string ResolveUnitToken(string dataPropertyName)
        {
            return BCTimeSeriesItem.ResolveUnitToken(dataPropertyName);
        }

        /// <summary>
        /// The conversion settings and the unit handler outlive this item; unhooking stops them
        /// from keeping it alive and calling into it after disposal.
        /// </summary>
        public override void Dispose()
        {
            _conversion.PropertyChanged -= OnConversionPropertyChanged;
            UnitHandler.ClientUnitChanged -= OnClientUnitChanged;
            foreach (var item in Items)
            {
                item.Detach();
            }
            base.Dispose();
        }

        /// <summary>
        /// A stored tag that no PVT file defines stays selectable, so showing the page does not
        /// clear it; an empty one too, so the combo box has it selected and never writes back none.
        /// </summary>
        private static IList<string> WithCurrent(List<string> tags, string current)
        {
            // A null current tag is not added. For example, tags {A, B} with current C give {A, B,
            // C}, and with current A they stay {A, B}.
            if (current != null && !tags.Contains(current))
            {
                tags.Add(current);
            }
            return tags;
        }

        /// <summary>
        /// Radio buttons write false to the one being unchecked; only the checked one sets the type.
        /// </summary>
        private void SetBoundaryType(bool isChecked, BoundaryTypeDef type)
        {
            // Switching Closed to ConstantPressure writes false to UseClosedBoundary, which is
            // ignored, then true to UsePressureBoundary, which applies. Writing true for the type
            // already set also does nothing.
            if (!isChecked || _boundaryCondition.BoundaryType == type)
            {
                return;
            }
            // The old type is copied into a local before the change; a revert lambda reading
            // BoundaryType later would see the new value.
            var old = _boundaryCondition.BoundaryType;
            DoUndoable(() => ApplyBoundaryType(type), () => ApplyBoundaryType(old));
        }

        private void ApplyBoundaryType(BoundaryTypeDef type)
        {
            // All four notifications are raised because one change flips two of the properties,
            // the old type's and the new type's.
            _boundaryCondition.BoundaryType = type;
            OnPropertyChanged("UseClosedBoundary");
            OnPropertyChanged("UsePressureBoundary");
            OnPropertyChanged("UseConnectionPoint");
            OnPropertyChanged("UseNoBoundary");
        }

        private void SetUseTotalFractions(bool value)
        {
            // Both properties of the pair write on one click; when the stored value already
            // matches, nothing is passed to DoUndoable.
            var old = _boundaryCondition.UseTotalFractions;
            if (old != value)
            {
                DoUndoable(() => ApplyUseTotalFractions(value), () => ApplyUseTotalFractions(old));
            }
        }

        private void ApplyUseTotalFractions(bool value)
        {
            _boundaryCondition.UseTotalFractions = value;
            OnPropertyChanged("UseTotalFractions");
            OnPropertyChanged("DontUseTotalFractions");
        }

        private void SetUseDrillingFluid(bool value)
        {
            var old = _boundaryCondition.UseDrillingFluid;
            if (old != value)
            {
                DoUndoable(() => ApplyUseDrillingFluid(value), () => ApplyUseDrillingFluid(old));
            }
        }

        private void ApplyUseDrillingFluid(bool value)
        {
            _boundaryCondition.UseDrillingFluid = value;
            OnPropertyChanged("UseDrillingFluid");
            OnPropertyChanged("NotUseDrillingFluid");
        }

        private void OnAddingNewItem(object sender, AddingNewEventArgs e)
        {
            // A new row wraps a fresh Dml time item; the ItemAdded event that follows inserts that
            // same object into the series.
            e.NewObject = new BCTimeSeriesItem(new BoundaryConditionTimeItem(), UnitHandler);
        }

        /// <summary>
        /// Keeps the Dml time series in the order of the rows.
        /// </summary>
        private void OnItemsListChanged(object sender, ListChangedEventArgs e)
        {
            // Keeps series[i] the same object as Items[i].TimeItem for every i; the Added and
            // Deleted cases rely on this to reuse the list index in the series.
            var series = _boundaryCondition.BoundaryConditionTimeSerie;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    series.Insert(e.NewIndex, Items[e.NewIndex].TimeItem);
                    break;
                case ListChangedType.ItemDeleted:
                    // NewIndex is the removed row's position, which is the same position in the
                    // series while the invariant holds.
                    series.RemoveAt(e.NewIndex);
                    break;
                case ListChangedType.ItemChanged:
                    // A null property descriptor means the row object itself was replaced; edits
                    // of a row's property leave the series alone here.
                    if (e.PropertyDescriptor == null && series[e.NewIndex] != Items[e.NewIndex].TimeItem)
                    {
                        series[e.NewIndex] = Items[e.NewIndex].TimeItem;
                    }
                    break;
                case ListChangedType.Reset:
                    // A reset rebuilds the series only when its order differs from the rows, so a
                    // plain refresh does not rewrite it.
                    if (series.SequenceEqual(Items.Select(i => i.TimeItem)))
                    {
                        break;
                    }
                    series.Clear();
                    foreach (var item in Items)
                    {
                        series.Add(item.TimeItem);
                    }
                    break;
            }
        }

        private void OnConversionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The page binds to UseDrillingFluidVisible and UseInhibitor, which read the
            // conversion settings, so their changes are passed on under those names.
            if (e.PropertyName == "UseDrillingFluid")
            {
                OnPropertyChanged("UseDrillingFluidVisible");
            }
            else if (e.PropertyName == "UseInhibitor")
            {
                OnPropertyChanged("UseInhibitor");
            }
        }

        private void OnClientUnitChanged(IVarUnitManager sender, VarUnitChangedEventArgs e)
        {
            // Rows hold values in client units, so each row is refreshed through RefreshAll when
            // the client unit changes.
            foreach (var item in Items)
            {
                item.RefreshAll();
            }
        }
    }
}
