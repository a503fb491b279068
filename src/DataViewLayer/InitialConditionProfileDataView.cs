using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Dml;
using SPTToolBox.DataViewLayer;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// The initial conditions of one flow path (the annulus or a tubing string) as grid rows by MD.
    /// The rows are read from the case's lists (the union of their depths, values interpolated
    /// linearly in MD between entries) and, after a reload within the stored range and every edit,
    /// written back as one entry per row, so the model gets what the page shows.
    /// The first and last rows sit at the top and bottom of the flow path.
    /// </summary>
    public abstract class InitialConditionProfileDataView<TItem> : DataViewBase, IUnitTokenResolver, IInitialConditionItemOwner
        where TItem : InitialConditionDataViewItem, new()
    {
        /// <summary>Initial pressure (Pa) of rows made where the case holds no pressures.</summary>
        private const double DefaultPressure = 101325.0;

        /// <summary>Initial temperature (C) of rows made where neither the case nor the surroundings give one.</summary>
        private const double DefaultTemperature = 20.0;

        private readonly UndoBindingList<TItem> _items;

        protected InitialConditionProfileDataView(InitialConditionDataView parent)
        {
            Parent = parent;
            UnitHandler = parent.UnitHandler;
            _items = new UndoBindingList<TItem>(null, this);
            _items.AddingNew += OnAddingNew;
            _items.ListChanged += OnItemsListChanged;
        }

        public InitialConditionDataView Parent { get; private set; }

        protected UndoBindingList<TItem> Items
        {
            get { return _items; }
        }

        /// <summary>MD (m) of the first row.</summary>
        protected abstract double TopMd { get; }

        /// <summary>MD (m) of the last row.</summary>
        protected abstract double BottomMd { get; }

        protected abstract BindingList<TemperatureSection> DmlTemperature { get; }

        protected abstract BindingList<DepthProperty> DmlPressure { get; }

        protected abstract BindingList<DepthProperty> DmlVoidfraction { get; }

        protected abstract BindingList<DepthProperty> DmlWatercut { get; }

        protected abstract BindingList<DepthProperty> DmlMassflow { get; }

        protected abstract BindingList<DepthStringProperty> DmlDrillingFluid { get; }

        /// <summary>Passes a change of the rows on to the parent view's event.</summary>
        protected abstract void OnRowsChanged(ListChangedEventArgs e);

        /// <summary>Raises the parent view's fluid line event for this view.</summary>
        protected abstract void OnFluidLineUpdated();

        public string ResolveUnitToken(string dataPropertyName)
        {
            switch (dataPropertyName)
            {
                case "Md":
                case "Tvd":
                    return O4WConversionToken.LengthUnitToken;
                case "Temperature":
                    return O4WConversionToken.TemperatureUnitToken;
                case "Pressure":
                    return O4WConversionToken.PressureUnitToken;
                case "Voidfraction":
                case "Watercut":
                    return O4WConversionToken.FractionUnitToken;
                case "Massflow":
                    return O4WConversionToken.MassFlowUnitToken;
                default:
                    return string.Empty;
            }
        }

        /// <summary>The flow path drawn along the survey (horizontal distance, TVD) in client units, coloured per row by its fluid.</summary>
        protected IList<ChartDrawDrillingfluidLineData> GetFluidPlotData()
        {
            var survey = Parent.DmlCase.Well.Survey;
            return _items.Select(item => new ChartDrawDrillingfluidLineData(
                UnitHandler.ConvertToClient(O4WConversionToken.HorizontalDistanceUnitToken, survey.GetHorizontalDistance(item.NativeMd)),
                item.Tvd,
                item.DrillingFluidColor)).ToList();
        }

        /// <summary>Rebuilds the rows from the case (after a load or a change of the flow path's extent).</summary>
        internal void Reload()
        {
            var top = TopMd;
            var bottom = BottomMd;
            var depths = new List<double> { top };
            var stored = DmlTemperature.Select(t => t.Depth)
                .Concat(DmlPressure.Concat(DmlVoidfraction).Concat(DmlWatercut).Concat(DmlMassflow).Select(p => p.Property))
                .Concat(DmlDrillingFluid.Select(f => f.Property)).ToList();
            depths.AddRange(stored.Where(d => Scientific.IsGreater(d, top) && Scientific.IsLess(d, bottom)).OrderBy(d => d));
            if (Scientific.IsGreater(bottom, top))
            {
                depths.Add(bottom);
            }

            var temperature = DmlTemperature.OrderBy(t => t.Depth).ToList();
            var ambient = Parent.DmlCase.TemperatureProperties.AmbientConditions.TemperatureSection.OrderBy(t => t.Depth).ToList();
            _items.RaiseListChangedEvents = false;
            _items.Clear();
            foreach (var md in depths)
            {
                if (_items.Count > 0 && Scientific.IsEqual(_items[_items.Count - 1].NativeMd, md))
                {
                    continue;
                }
                var fallbackTemperature = ValueAt(ambient.Select(t => t.Depth).ToList(), ambient.Select(t => t.Temperature).ToList(), GetTvd(md), DefaultTemperature);
                var item = new TItem { Owner = this };
                item.SetNativeValues(md,
                    ValueAt(temperature.Select(t => t.Depth).ToList(), temperature.Select(t => t.Temperature).ToList(), md, fallbackTemperature),
                    ValueAt(DmlPressure, md, DefaultPressure),
                    ValueAt(DmlVoidfraction, md, 0.0),
                    ValueAt(DmlWatercut, md, 0.0),
                    ValueAt(DmlMassflow, md, 0.0),
                    FluidAt(DmlDrillingFluid, md));
                _items.Add(item);
            }
            _items.RaiseListChangedEvents = true;
            // Stored entries outside a narrower range (no flow in the annulus, a shorter string) stay as they are.
            if (stored.All(d => !Scientific.IsLess(d, top) && !Scientific.IsGreater(d, bottom)))
            {
                WriteBack();
            }
            ClearUndo();
            _items.ResetBindings();
        }

        /// <summary>Shows the rows again (new client units, new survey, new fluid colours).</summary>
        internal void Refresh()
        {
            _items.ResetBindings();
        }

        /// <summary>Replaces the case's lists of this flow path by one entry per row, in row order.</summary>
        private void WriteBack()
        {
            var rows = _items.Where(i => i.IsInitialized).ToList();
            Replace(DmlTemperature, rows.Select(i => new TemperatureSection { Depth = i.NativeMd, Temperature = i.NativeTemperature }));
            Replace(DmlPressure, rows.Select(i => new DepthProperty { Property = i.NativeMd, Value = i.NativePressure }));
            Replace(DmlVoidfraction, rows.Select(i => new DepthProperty { Property = i.NativeMd, Value = i.NativeVoidfraction }));
            Replace(DmlWatercut, rows.Select(i => new DepthProperty { Property = i.NativeMd, Value = i.NativeWatercut }));
            Replace(DmlMassflow, rows.Select(i => new DepthProperty { Property = i.NativeMd, Value = i.NativeMassflow }));
            Replace(DmlDrillingFluid, rows.Select(i => new DepthStringProperty { Property = i.NativeMd, Value = i.NativeDrillingfluid }));
        }

        private static void Replace<T>(BindingList<T> list, IEnumerable<T> entries)
        {
            list.RaiseListChangedEvents = false;
            list.Clear();
            foreach (var entry in entries)
            {
                list.Add(entry);
            }
            list.RaiseListChangedEvents = true;
            list.ResetBindings();
        }

        private static double ValueAt(IEnumerable<DepthProperty> entries, double md, double fallback)
        {
            var sorted = entries.OrderBy(p => p.Property).ToList();
            return ValueAt(sorted.Select(p => p.Property).ToList(), sorted.Select(p => p.Value).ToList(), md, fallback);
        }

        /// <summary>Linear in depth between the entries around it, the end value beyond them, fallback without entries.</summary>
        private static double ValueAt(IList<double> depths, IList<double> values, double depth, double fallback)
        {
            if (depths.Count == 0)
            {
                return fallback;
            }
            for (var i = 0; i < depths.Count; i++)
            {
                if (Scientific.IsLessEqual(depth, depths[i]))
                {
                    return i == 0 ? values[0] : Scientific.Interpolate(depth, depths[i - 1], depths[i], values[i - 1], values[i]);
                }
            }
            return values[values.Count - 1];
        }

        /// <summary>The fluid of the last entry at or above md (the first entry's above them all).</summary>
        private static string FluidAt(IEnumerable<DepthStringProperty> entries, double md)
        {
            var sorted = entries.OrderBy(p => p.Property).ToList();
            var above = sorted.LastOrDefault(p => Scientific.IsLessEqual(p.Property, md)) ?? sorted.FirstOrDefault();
            return above != null ? above.Value : string.Empty;
        }

        private void OnAddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = new TItem { Owner = this };
        }

        private void OnItemsListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                var item = _items[e.NewIndex];
                // A row the grid adds lands at the end first and is then moved above the current
                // row; it is filled once it sits between two rows: midway in MD and in every value.
                if (!item.IsInitialized && e.NewIndex > 0 && e.NewIndex < _items.Count - 1)
                {
                    var above = _items[e.NewIndex - 1];
                    var below = _items[e.NewIndex + 1];
                    item.SetNativeValues((above.NativeMd + below.NativeMd) / 2.0,
                        (above.NativeTemperature + below.NativeTemperature) / 2.0,
                        (above.NativePressure + below.NativePressure) / 2.0,
                        (above.NativeVoidfraction + below.NativeVoidfraction) / 2.0,
                        (above.NativeWatercut + below.NativeWatercut) / 2.0,
                        (above.NativeMassflow + below.NativeMassflow) / 2.0,
                        above.NativeDrillingfluid);
                }
                if (item.IsInitialized)
                {
                    WriteBack();
                }
            }
            else if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                WriteBack();
            }
            OnRowsChanged(e);
        }

        private double GetTvd(double md)
        {
            return Parent.DmlCase.Well.Survey.GetTvd(md);
        }

        double IInitialConditionItemOwner.GetTvd(double md)
        {
            return GetTvd(md);
        }

        Color IInitialConditionItemOwner.GetDrillingFluidColor(string fluid)
        {
            return Parent.GetDrillingFluidColor(fluid);
        }

        void IInitialConditionItemOwner.OnItemChanged(InitialConditionDataViewItem item, string propertyName)
        {
            if (!item.IsInitialized)
            {
                return;
            }
            WriteBack();
            if (Parent.DrillingFluidEnabled && (propertyName == "Drillingfluid" || propertyName == "Md"))
            {
                OnFluidLineUpdated();
            }
        }

        public override void Dispose()
        {
            _items.AddingNew -= OnAddingNew;
            _items.ListChanged -= OnItemsListChanged;
            base.Dispose();
        }
    }
}
