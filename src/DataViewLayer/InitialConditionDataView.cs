/*
 * Builds the initial conditions page over one case and keeps it current. Load must run once after
 * construction: it takes the unit handler, fills the fluid labels, builds the annulus view and one
 * tubing view per tubing string, and subscribes to the parts of the case the page depends on. Each
 * subscription is recorded as an unhook action. When a part of the case is replaced, the whole set
 * is dropped and made again against the new objects. Changes then fan out as reloads when the row
 * extent changed, refreshes when units or fluid labels changed, and notifications for the bound
 * options.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Dml;
using SPTToolBox.DataViewLayer;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// The initial conditions page over a case: the annulus view, one view per tubing string, the
    /// options that decide what is shown (steady state, drilling fluid, flow in the annulus, dual
    /// tubing) and the chart data (survey, axis titles, level bands). It follows the case: other
    /// pages' changes of the options, the survey, the geometry, the tubing strings and the PVT files
    /// update it.
    /// </summary>
    public class InitialConditionDataView : DataViewBase
    {
        private readonly Case _case;
        /// <summary>
        /// Colours are picked by a fluid's place in the label list; a null palette becomes empty,
        /// which makes every fluid white.
        /// </summary>
        private readonly Color[] _drillingFluidColorPalette;
        private readonly List<InitialConditionTubingDataView> _tubingViews = new List<InitialConditionTubingDataView>();
        private readonly BindingList<DrillingFluidLabel> _fluidLabelItems = new BindingList<DrillingFluidLabel>();
        /// <summary>
        /// Holds one action per subscription made by HookCase; running them all removes every
        /// handler, so no handler stays on a replaced case object.
        /// </summary>
        private readonly List<Action> _unhookActions = new List<Action>();
        private bool _showChart = true;

        public InitialConditionDataView(Case dmlCase, Color[] drillingFluidColorPalette)
        {
            _case = dmlCase;
            _drillingFluidColorPalette = drillingFluidColorPalette ?? new Color[0];
        }

        /// <summary>A row of the annulus changed; the sender is the annulus view.</summary>
        public event ListChangedEventHandler InitialConditionCasingDataViewItemListChanged;

        /// <summary>A row of a tubing string changed; the sender is that tubing's view.</summary>
        public event ListChangedEventHandler InitialConditionTubingDataViewItemListChanged;

        public event EventHandler TubingFluidLineUpdated;

        public event EventHandler CasingFluidLineUpdated;

        public event EventHandler LevelBandChanged;

        public Case DmlCase
        {
            get { return _case; }
        }

        /// <summary>
        /// Null until Load runs, which Dispose checks for.
        /// </summary>
        public InitialConditionCasingDataView InitialConditionCasingDataView { get; private set; }

        public IList<InitialConditionTubingDataView> InitialConditionTubingDataViewList
        {
            get { return _tubingViews; }
        }

        public bool UseSteadyState
        {
            // Read from the case on every call, so it cannot go stale; OnConversionChanged raises
            // the matching notifications.
            get { return Conversion.UseSteadyStateCalc; }
        }

        public bool UseInitialConditions
        {
            get { return !UseSteadyState; }
        }

        public bool FlowInAnnulus
        {
            get { return Conversion.FlowInAnnulus; }
        }

        /// <summary>The case does not use drilling fluid, so the page offers none.</summary>
        public bool DrillingFluidDisabled
        {
            get { return !Conversion.UseDrillingFluid; }
        }

        /// <summary>The initial conditions name drilling fluids (where the case uses them).</summary>
        public bool UseDrillingFluid
        {
            get { return StartupConditions.UseDrillingFluid; }
            set { StartupConditions.UseDrillingFluid = value; }
        }

        public bool DrillingFluidEnabled
        {
            // Drilling fluid is enabled only when both the case option and the startup conditions
            // option are on; a change of either raises this property's notification.
            get { return Conversion.UseDrillingFluid && StartupConditions.UseDrillingFluid; }
        }

        public bool IsDualTubingEnabled
        {
            // Two or more tubing views count as dual tubing; the count follows the case's tubing
            // list whenever the views are rebuilt.
            get { return _tubingViews.Count > 1; }
        }

        public bool IsDualTubingDisabled
        {
            get { return !IsDualTubingEnabled; }
        }

        /// <summary>Without flow in the annulus the model has only tubing flow paths, and no flow path uses the annulus values.</summary>
        public bool HideCasingInitialConditions
        {
            get { return !FlowInAnnulus; }
        }

        public bool ShowChart
        {
            get { return _showChart; }
            set
            {
                // An equal value returns without notifying; otherwise both properties are notified
                // because ShowWellSchematic is the inverse of ShowChart.
                if (_showChart == value)
                {
                    return;
                }
                _showChart = value;
                OnPropertyChanged("ShowChart");
                OnPropertyChanged("ShowWellSchematic");
            }
        }

        public bool ShowWellSchematic
        {
            get { return !ShowChart; }
            set { ShowChart = !value; }
        }

        /// <summary>"None" and the drilling fluids of the case's PVT files.</summary>
        public BindingList<DrillingFluidLabel> FluidLabelItems
        {
            get { return _fluidLabelItems; }
        }

        /// <summary>The survey stations as (horizontal distance, TVD) in client units.</summary>
        public List<ChartDrawLineData> SurveyPlotData
        {
            get
            {
                // Null sections are skipped, and the list is built anew on each read in the
                // currently selected units; the page notifies it after survey changes.
                return _case.Well.Survey.SurveySection.Where(s => s != null).Select(s => new ChartDrawLineData(
                    UnitHandler.ConvertToClient(O4WConversionToken.HorizontalDistanceUnitToken, s.HorizontalDistance),
                    UnitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, s.Tvd))).ToList();
            }
        }

        public string XAxisLabel
        {
            get
            {
                return string.Format("Temperature [{0}] / Pressure [{1}]",
                    UnitHandler.GetSelectedUnit(O4WConversionToken.TemperatureUnitToken),
                    UnitHandler.GetSelectedUnit(O4WConversionToken.PressureUnitToken));
            }
        }

        public string YAxisLabel
        {
            get { return string.Format("TVD [{0}]", UnitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken)); }
        }

        private O4WDataConversion Conversion
        {
            get { return _case.ApplicationData.O4WData.Conversion; }
        }

        private StartupConditions StartupConditions
        {
            get { return _case.Operation.StartupConditions; }
        }

        /// <summary>
        /// Order matters: the unit handler and the fluid labels must exist before the child views
        /// are built, since the annulus view loads its rows in its constructor. HookCase comes
        /// last, so no case event reaches a view that does not exist yet.
        /// </summary>
        public void Load(IUnitHandler unitHandler)
        {
            UnitHandler = unitHandler;
            UnitHandler.ClientUnitChanged += OnClientUnitChanged;
            UpdateFluidLabels();
            InitialConditionCasingDataView = new InitialConditionCasingDataView(this);
            CreateTubingViews();
            HookCase();
        }

        /// <summary>Colour of a fluid in the chart and the grids: the palette by the fluid's place among the case's fluids; white for none or an unknown one.</summary>
        internal Color GetDrillingFluidColor(string fluid)
        {
            // Skip(1) drops "None", so the first mud gets palette index 0; e.g. with labels None,
            // A, B, C and a two-colour palette, C is at index 2 and gets colour 2 % 2 = 0, the
            // same as A. An empty or unlisted name gives -1 and white.
            var index = string.IsNullOrEmpty(fluid) ? -1 : _fluidLabelItems.Skip(1).ToList().FindIndex(l => l.Label == fluid);
            return index < 0 || _drillingFluidColorPalette.Length == 0
                ? Color.White
                : _drillingFluidColorPalette[index % _drillingFluidColorPalette.Length];
        }

        internal void OnCasingRowsChanged(InitialConditionCasingDataView view, ListChangedEventArgs e)
        {
            // The delegate is copied first so the null check and the call use the same handler
            // list.
            var handler = InitialConditionCasingDataViewItemListChanged;
            if (handler != null)
            {
                handler(view, e);
            }
        }

        internal void OnTubingRowsChanged(InitialConditionTubingDataView view, ListChangedEventArgs e)
        {
            var handler = InitialConditionTubingDataViewItemListChanged;
            if (handler != null)
            {
                handler(view, e);
            }
        }

        internal void OnCasingFluidLineUpdated(InitialConditionCasingDataView view)
        {
            var handler = CasingFluidLineUpdated;
            if (handler != null)
            {
                handler(view, EventArgs.Empty);
            }
        }

        internal void OnTubingFluidLineUpdated(InitialConditionTubingDataView view)
        {
            var handler = TubingFluidLineUpdated;
            if (handler != null)
            {
                handler(view, EventArgs.Empty);
            }
        }

        private void UpdateFluidLabels()
        {
            // Notifications are off while the list is rebuilt, so bound controls see one reset at
            // the end instead of an event per clear and add; "None" is always first, which
            // GetDrillingFluidColor relies on.
            _fluidLabelItems.RaiseListChangedEvents = false;
            _fluidLabelItems.Clear();
            _fluidLabelItems.Add(new DrillingFluidLabel(DrillingFluidLabel.NoneLabel));
            foreach (var tag in _case.GetPvtMudTags())
            {
                _fluidLabelItems.Add(new DrillingFluidLabel(tag.Tag));
            }
            _fluidLabelItems.RaiseListChangedEvents = true;
            _fluidLabelItems.ResetBindings();
        }

        private void CreateTubingViews()
        {
            // Old views are disposed before being dropped; then one view is made per tubing
            // string, each given its string's index.
            foreach (var view in _tubingViews)
            {
                view.Dispose();
            }
            _tubingViews.Clear();
            for (var i = 0; i < _case.Well.Tubing.Count; i++)
            {
                _tubingViews.Add(new InitialConditionTubingDataView(this, i));
            }
        }

        /// <summary>Follows the parts of the case this page depends on; re-hooked when one of them is replaced.</summary>
        private void HookCase()
        {
            // The well and its sub-objects are read at hook time. A replacement of one of them is
            // reported by its owner's PropertyChanged, which leads through OnStructureChanged to a
            // fresh hook on the new object.
            var well = _case.Well;
            Hook(Conversion, OnConversionChanged);
            Hook(StartupConditions, OnStartupConditionsChanged);
            // Only a new PVT file name or a new StartupConditions object causes re-hooking; other
            // Operation properties are ignored.
            Hook(_case.Operation, (s, e) =>
            {
                if (e.PropertyName == "PvtFilename" || e.PropertyName == "StartupConditions")
                {
                    OnStructureChanged(UpdateFluidLabelsAndColors);
                }
            });
            Hook(_case.Operation.PvtFilename, (s, e) => UpdateFluidLabelsAndColors());
            Hook(well, (s, e) => OnStructureChanged(OnGeometryChanged));
            // A property change of the well topology only raises LevelBandChanged; the rows are
            // not touched.
            Hook(well.WellTopology, (s, e) => RaiseLevelBandChanged());
            Hook(well.WellboreGeometry, (s, e) => OnStructureChanged(OnGeometryChanged));
            Hook(well.WellboreGeometry.WellboreSection, (s, e) => OnGeometryChanged());
            Hook(well.WellboreGeometry.Riser, (s, e) => OnGeometryChanged());
            Hook(well.Survey, (s, e) => OnStructureChanged(OnSurveyChanged));
            Hook(well.Survey.SurveySection, (s, e) => OnSurveyChanged());
            // The tubing list and each tubing's Tubular are hooked separately: a tubular edit
            // reloads the rows, while adding or removing a string goes through
            // OnTubingListChanged.
            Hook(well.Tubing, OnTubingListChanged);
            foreach (var tubing in well.Tubing)
            {
                Hook(tubing.Tubular, (s, e) => OnGeometryChanged());
            }
        }

        private void UnhookCase()
        {
            foreach (var unhook in _unhookActions)
            {
                unhook();
            }
            _unhookActions.Clear();
        }

        private void Hook(INotifyPropertyChanged source, PropertyChangedEventHandler handler)
        {
            source.PropertyChanged += handler;
            // The lambda captures this source and handler, so unhooking later removes exactly this
            // subscription, even after the case property returns a different object.
            _unhookActions.Add(() => source.PropertyChanged -= handler);
        }

        private void Hook(IBindingList source, ListChangedEventHandler handler)
        {
            source.ListChanged += handler;
            _unhookActions.Add(() => source.ListChanged -= handler);
        }

        private void OnStructureChanged(Action update)
        {
            // Unhooking before hooking keeps any subscription from being doubled; the new hook
            // reaches the replaced object, and only then does update run against it.
            UnhookCase();
            HookCase();
            update();
        }

        private void OnConversionChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "UseSteadyStateCalc":
                    OnPropertyChanged("UseSteadyState");
                    OnPropertyChanged("UseInitialConditions");
                    break;
                case "UseDrillingFluid":
                    OnPropertyChanged("DrillingFluidDisabled");
                    OnPropertyChanged("DrillingFluidEnabled");
                    break;
                case "FlowInAnnulus":
                    // The annulus rows start at the shallowest casing or at the tubing bottom
                    // depending on this option, so they are rebuilt before the page is notified.
                    InitialConditionCasingDataView.Reload();
                    OnPropertyChanged("HideCasingInitialConditions");
                    OnPropertyChanged("FlowInAnnulus");
                    break;
            }
        }

        private void OnStartupConditionsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "UseDrillingFluid")
            {
                OnPropertyChanged("UseDrillingFluid");
                OnPropertyChanged("DrillingFluidEnabled");
            }
        }

        private void OnTubingListChanged(object sender, ListChangedEventArgs e)
        {
            // An item change is an edit within an existing string, so the views are reloaded in
            // place rather than rebuilt.
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                OnGeometryChanged();
                return;
            }
            // A tubing string came or went: new views for all strings.
            UnhookCase();
            HookCase();
            // Read before the rebuild so IsDualTubingDisabled is notified only when the count
            // crosses one, e.g. going from one string to two but not from two to three.
            var wasDual = IsDualTubingEnabled;
            CreateTubingViews();
            // The annulus can start at the tubing bottom, which can change when strings come or
            // go.
            InitialConditionCasingDataView.Reload();
            OnPropertyChanged("IsDualTubingEnabled");
            if (wasDual != IsDualTubingEnabled)
            {
                OnPropertyChanged("IsDualTubingDisabled");
            }
            OnPropertyChanged("HideCasingInitialConditions");
        }

        /// <summary>The extent of the flow paths may have changed: the rows are rebuilt.</summary>
        private void OnGeometryChanged()
        {
            // Every view is reloaded, even when only one tubing's geometry changed.
            InitialConditionCasingDataView.Reload();
            foreach (var view in _tubingViews)
            {
                view.Reload();
            }
            OnPropertyChanged("HideCasingInitialConditions");
        }

        private void OnSurveyChanged()
        {
            OnGeometryChanged();
            OnPropertyChanged("SurveyPlotData");
        }

        private void UpdateFluidLabelsAndColors()
        {
            UpdateFluidLabels();
            // The rows are refreshed because a row's fluid colour comes from its fluid's place in
            // the label list, which may have changed.
            RefreshRows();
            OnPropertyChanged("FluidLabelItems");
        }

        private void RaiseLevelBandChanged()
        {
            var handler = LevelBandChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void RefreshRows()
        {
            InitialConditionCasingDataView.Refresh();
            foreach (var view in _tubingViews)
            {
                view.Refresh();
            }
        }

        private void OnClientUnitChanged(IVarUnitManager sender, VarUnitChangedEventArgs e)
        {
            // Rows keep native values and convert on read, so a refresh is enough and no reload is
            // needed.
            RefreshRows();
        }

        public override void Dispose()
        {
            // Handlers are removed from the case and the unit handler before the child views are
            // disposed.
            UnhookCase();
            if (UnitHandler != null)
            {
                UnitHandler.ClientUnitChanged -= OnClientUnitChanged;
            }
            if (InitialConditionCasingDataView != null)
            {
                InitialConditionCasingDataView.Dispose();
            }
            foreach (var view in _tubingViews)
            {
                view.Dispose();
            }
            base.Dispose();
        }
    }
}
