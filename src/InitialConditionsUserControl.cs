/*
 * Edits and plots a case's initial conditions. A casing table, one or two tubing tables, a chart
 * and a well schematic are all driven by an InitialConditionDataView, which reaches the designer
 * bindings through _dataViewBindingSource. Each ProjectChanged from the manager drops the old data
 * view and builds a new one. The casing and tubing controls are then reset and the chart redrawn
 * before the bindings are refreshed. Events from the data view are then routed to narrow chart
 * updates: single points for cell edits, whole lines for other list changes, and a full redraw
 * when a mode flag changes. Unit changes redraw the chart and rescale the schematic. Undo and redo
 * are reported as unavailable.
 */
using Dml;
using DmlWellSchematic;
using O4W.ControlExtensions;
using O4W.DataViewLayer;
using O4W.Plot;
using Steema.TeeChart;
using SPTToolBox;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using UnitConversion;

namespace O4W
{
    internal partial class InitialConditionsUserControl : UserControl, IO4WControl
    {
        #region Constants

        /// <summary>
        /// Source unit for the schematic's depth scale: one metre is converted into the selected
        /// length unit. For a feet unit the factor is about 3.2808.
        /// </summary>
        public const string SiDefaultDepthUnit = "m";

        #endregion Constants

        #region Private fields

        /// <summary>
        /// Supplies the case, project, unit handlers and report callback. Its ProjectChanged and
        /// unit events are subscribed for the life of the control.
        /// </summary>
        private readonly Manager _manager;

        /// <summary>
        /// Null until the first ProjectChanged. It is replaced and disposed on each later one, and
        /// most handlers below read it without a null check.
        /// </summary>
        private InitialConditionDataView _initCondDataView;

        #endregion Private fields

        #region Constructor

        /// <summary>
        /// Order matters: InitializeComponent creates every field used after it. The chart is
        /// initialized before InitializeWellSchematic reads its palette. No data view exists until
        /// the manager raises ProjectChanged.
        /// </summary>
        public InitialConditionsUserControl(Manager manager)
        {
            InitializeComponent();
            // Overrides the designer panel colours with the shared back colour, but only for the
            // containers listed in SplittableContainers.
            SetBackColorOfSplittableContainers();
            _initialConditionsPlotChart.Initialize();
            _manager = manager;
            _manager.ProjectChanged += OnProjectChanged;
            _manager.ClientUnits.VarUnitChanged += OnUnitChanged;
            // The child table controls get the manager here, and their data views later in
            // ResetCasingUserControl and ResetTubingUserControls.
            InitializeCasingUserControl();
            InitializeTubingUserControls();
            InitializeWellSchematic();
            Manager.SetHelpPage(this, "How_to_use/InitialCond/Initial_Conditions_and_Heat_Transfer.htm");
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Copies the chart's drilling fluid palette so the schematic's fluid colours match the
        /// chart lines. This replaces the palette set in the designer.
        /// </summary>
        private void InitializeWellSchematic()
        {
            _wellSchematic.InitializeWellSchematic();
            _wellSchematic.DrillingFluidColorPalette = _initialConditionsPlotChart.DrillingFluidColorPalette;
        }

        /// <summary>
        /// Toggles the schematic layer named "Results". It is called with DrillingFluidEnabled
        /// after each load and when a mode flag changes.
        /// </summary>
        private void ShowDrillingFluidInWellSchematic(bool visible)
        {
            _wellSchematic.SetVisible("Results", visible);
        }

        /// <summary>
        /// Only these three containers get the shared back colour. The other split containers keep
        /// their designer colours.
        /// </summary>
        private IEnumerable<SplitContainer> SplittableContainers
        {
            get
            {
                return new SplitContainer[] { _splitContainerMain, _splitContainerCasingAndTubings, _splitContainerTubings };
            }
        }

        private void SetBackColorOfSplittableContainers()
        {
            foreach (var container in SplittableContainers)
            {
                container.Panel1.BackColor = SharedResources.O4WBackColor;
                container.Panel2.BackColor = SharedResources.O4WBackColor;
            }
        }

        private void InitializeCasingUserControl()
        {
            _casingInitialConditionUserControl.Initialize(_manager);
        }

        private void InitializeTubingUserControls()
        {
            _firstTubingInitialConditionUserControl.Initialize(_manager);
            _dualTubingInitialConditionUserControl.Initialize(_manager);
        }

        /// <summary>
        /// Unhook runs before Dispose so the old view no longer reaches these handlers. The new
        /// view is loaded before the Reset calls, which read its casing and tubing views.
        /// </summary>
        private void OnProjectChanged(object sender, EventArgs e)
        {
            UnhookDataViewEvents();
            if (_initCondDataView != null)
            {
                _initCondDataView.Dispose();
            }
            _initCondDataView = new InitialConditionDataView(_manager.Case, _initialConditionsPlotChart.DrillingFluidColorPalette);
            _initCondDataView.Load(_manager.UnitHandler);
            ResetCasingUserControl();
            ResetTubingUserControls();
            RedrawChart();
            _wellSchematic.Project = _manager.Project;
            // The depth scale is 1 m expressed in the data view's selected length unit, the same
            // derivation OnUnitChanged uses on a unit change.
            var unit = _initCondDataView.UnitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken);
            var depthScale = Manager.UnitConverter.Convert(O4WConversionToken.LengthUnitToken, SiDefaultDepthUnit, unit, 1);
            _wellSchematic.SetDepthUnit(unit, depthScale);
            // DataSource is set before the events are hooked and before ResetBindings. This way
            // the collapse, check and enabled bindings pick up the new view's values at once.
            _dataViewBindingSource.DataSource = _initCondDataView;
            HookDataViewEvents();
            _dataViewBindingSource.ResetBindings(false);
            ShowDrillingFluidInWellSchematic(_initCondDataView.DrillingFluidEnabled);
        }

        private void ResetCasingUserControl()
        {
            // The casing control always gets a data view or an explicit null. The cast picks the
            // data-view overload of Initialize, since a bare null would also match the Manager
            // overload.
            if (_initCondDataView.InitialConditionCasingDataView != null)
            {
                _casingInitialConditionUserControl.Initialize(_initCondDataView.InitialConditionCasingDataView);
            }
            else
            {
                _casingInitialConditionUserControl.Initialize((InitialConditionCasingDataView)null);
            }
        }

        private void ResetTubingUserControls()
        {
            // The first list entry feeds the first tubing control and the second feeds the dual
            // control; other entries are not shown. With a count of 1, the first control gets
            // entry 0 and the dual control gets null and is disabled.
            if (_initCondDataView.InitialConditionTubingDataViewList.Count > 0)
            {
                _firstTubingInitialConditionUserControl.Initialize(_initCondDataView.InitialConditionTubingDataViewList[0]);
            }
            else
            {
                _firstTubingInitialConditionUserControl.Initialize((InitialConditionTubingDataView)null);
            }
            if (_initCondDataView.InitialConditionTubingDataViewList.Count > 1)
            {
                _dualTubingInitialConditionUserControl.Initialize(_initCondDataView.InitialConditionTubingDataViewList[1]);
                // Enabled is set directly as well as through its IsDualTubingEnabled binding, so
                // the control state follows the list count right after a reset.
                _dualTubingInitialConditionUserControl.Enabled = true;
            }
            else
            {
                _dualTubingInitialConditionUserControl.Initialize((InitialConditionTubingDataView)null);
                _dualTubingInitialConditionUserControl.Enabled = false;
            }
        }

        /// <summary>
        /// Every subscription here must be mirrored in UnhookDataViewEvents. Otherwise a disposed
        /// view would keep calling into this control.
        /// </summary>
        private void HookDataViewEvents()
        {
            if (_initCondDataView != null)
            {
                _initCondDataView.InitialConditionCasingDataViewItemListChanged += OnCasingItemsListChanged;
                _initCondDataView.InitialConditionTubingDataViewItemListChanged += OnTubingItemsListChanged;
                _initCondDataView.PropertyChanged += OnDataViewPropertyChanged;
                _initCondDataView.TubingFluidLineUpdated += OnTubingFluidLineUpdated;
                _initCondDataView.CasingFluidLineUpdated += OnCasingFluidLineUpdated;
                _initCondDataView.LevelBandChanged += LevelBandChanged;
                // OnUnitChanged also handles the manager's ClientUnits.VarUnitChanged. It can
                // therefore run twice for one change if both sources raise it.
                _initCondDataView.UnitHandler.ClientUnitChanged += OnUnitChanged;
            }
        }

        private void UnhookDataViewEvents()
        {
            if (_initCondDataView != null)
            {
                _initCondDataView.InitialConditionCasingDataViewItemListChanged -= OnCasingItemsListChanged;
                _initCondDataView.InitialConditionTubingDataViewItemListChanged -= OnTubingItemsListChanged;
                _initCondDataView.PropertyChanged -= OnDataViewPropertyChanged;
                _initCondDataView.TubingFluidLineUpdated -= OnTubingFluidLineUpdated;
                _initCondDataView.CasingFluidLineUpdated -= OnCasingFluidLineUpdated;
                _initCondDataView.LevelBandChanged -= LevelBandChanged;
                _initCondDataView.UnitHandler.ClientUnitChanged -= OnUnitChanged;
            }
        }

        /// <summary>
        /// Level bands come from the whole data view, so the handler ignores its arguments.
        /// </summary>
        private void LevelBandChanged(object sender, EventArgs e)
        {
            _initialConditionsPlotChart.UpdateLevelBands(_initCondDataView);
        }

        /// <summary>
        /// Every unit change redraws the chart once a data view is loaded. Only a length-unit
        /// change rescales the schematic.
        /// </summary>
        private void OnUnitChanged(IVarUnitManager sender, VarUnitChangedEventArgs e)
        {
            if (_initCondDataView != null)
            {
                RedrawChart();
            }
            // Uses the event's new unit rather than the data view's selection, so the schematic
            // rescales even before a data view is loaded.
            if (e.strVariableName == O4WConversionToken.LengthUnitToken)
            {
                var depthScale = Manager.UnitConverter.Convert(O4WConversionToken.LengthUnitToken, SiDefaultDepthUnit, e.strNewUnit, 1);
                _wellSchematic.SetDepthUnit(e.strNewUnit, depthScale);
            }
        }

        /// <summary>
        /// An ItemChanged that names a property moves only the point at NewIndex. A Tvd edit moves
        /// both the temperature and pressure points, a Temperature edit only the temperature point,
        /// and a Pressure edit only the pressure point. Any other list change, such as an add,
        /// delete or reset, redraws the whole casing lines.
        /// </summary>
        private void OnCasingItemsListChanged(object sender, ListChangedEventArgs e)
        {
            var casingDataView = sender as InitialConditionCasingDataView;
            if (casingDataView == null)
            {
                return;
            }
            var items = casingDataView.InitialConditionCasingItems;
            // Used only as the expression target for resolving property names; its values are
            // never read.
            var temp = new InitialConditionCasingDataViewItem();
            var needToRedraw = true;
            if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor != null)
            {
                var propertyName = e.PropertyDescriptor.Name;
                var count = items.Count;
                if (e.NewIndex >= 0 && e.NewIndex < count)
                {
                    if (propertyName == PropertyResolver.GetPropertyName(temp, v => v.Tvd)
                        || propertyName == PropertyResolver.GetPropertyName(temp, v => v.Temperature))
                    {
                        _initialConditionsPlotChart.UpdateCasingTemperatureLinePoint(e.NewIndex, items);
                    }

                    if (propertyName == PropertyResolver.GetPropertyName(temp, v => v.Tvd)
                        || propertyName == PropertyResolver.GetPropertyName(temp, v => v.Pressure))
                    {
                        _initialConditionsPlotChart.UpdateCasingPressureLinePoint(e.NewIndex, items);
                    }
                }
                // Set even when the index is out of range or another property changed. Such
                // ItemChanged events update nothing.
                needToRedraw = false;
            }
            if (needToRedraw)
            {
                RedrawCasingChartLines();
            }
        }

        /// <summary>
        /// Mirrors the casing handler, but the chart series are chosen by the sender's position in
        /// the tubing list. A tubing not in that list is ignored.
        /// </summary>
        private void OnTubingItemsListChanged(object sender, ListChangedEventArgs e)
        {
            var tubingDataView = sender as InitialConditionTubingDataView;
            if (tubingDataView == null)
            {
                return;
            }
            var idTubing = _initCondDataView.InitialConditionTubingDataViewList.IndexOf(tubingDataView);
            if (idTubing == -1)
            {
                return;
            }
            var items = tubingDataView.InitialConditionTubingItems;
            var temp = new InitialConditionTubingDataViewItem();
            var needToRedraw = true;
            if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor != null)
            {
                var propertyName = e.PropertyDescriptor.Name;
                var count = items.Count;
                if (e.NewIndex >= 0 && e.NewIndex < count)
                {
                    if (propertyName == PropertyResolver.GetPropertyName(temp, v => v.Tvd)
                        || propertyName == PropertyResolver.GetPropertyName(temp, v => v.Temperature))
                    {
                        // Unlike the casing handler, point updates here are skipped in steady
                        // state, where the tubing temperature and pressure lines are not drawn.
                        if (!_initCondDataView.UseSteadyState)
                        {
                            _initialConditionsPlotChart.UpdateTubingTemperatureLinePoint(idTubing, e.NewIndex, items);
                        }
                    }

                    if (propertyName == PropertyResolver.GetPropertyName(temp, v => v.Tvd)
                        || propertyName == PropertyResolver.GetPropertyName(temp, v => v.Pressure))
                    {
                        if (!_initCondDataView.UseSteadyState)
                        {
                            _initialConditionsPlotChart.UpdateTubingPressureLinePoint(idTubing, e.NewIndex, items);
                        }
                    }
                }

                needToRedraw = false;
            }

            if (needToRedraw)
            {
                RedrawTubingChartLines(idTubing);
            }
        }

        /// <summary>
        /// Dispatches on the changed property. A dual tubing toggle rebuilds the tubing controls
        /// and the chart. A fluid label change reassigns the project to refresh the schematic. A
        /// survey change redraws only the survey and level bands. A mode flag redraws everything.
        /// Other properties are left to the bindings.
        /// </summary>
        private void OnDataViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var dataView = sender as InitialConditionDataView;
            if (dataView == null)
            {
                return;
            }
            if (e.PropertyName == PropertyResolver.GetPropertyName(dataView, v => v.IsDualTubingEnabled)) // There can be two tubings
            {
                ResetTubingUserControls();
                RedrawChart();
            }
            else if (e.PropertyName == PropertyResolver.GetPropertyName(dataView, v => v.FluidLabelItems)) // Fluid labels has changed
            {
                _wellSchematic.Project = _manager.Project;
            }
            else if (e.PropertyName == PropertyResolver.GetPropertyName(dataView, v => v.SurveyPlotData)) // Trajectory has changed
            {
                _initialConditionsPlotChart.UpdateOriginalSurveyLine(dataView.SurveyPlotData);
                _initialConditionsPlotChart.UpdateLevelBands(dataView);
            }
            else if (e.PropertyName == PropertyResolver.GetPropertyName(dataView, v => v.UseSteadyState) ||
                e.PropertyName == PropertyResolver.GetPropertyName(dataView, v => v.DrillingFluidEnabled) ||
                e.PropertyName == PropertyResolver.GetPropertyName(dataView, v => v.FlowInAnnulus))
            {
                RedrawChart();
                ShowDrillingFluidInWellSchematic(dataView.DrillingFluidEnabled);
                _wellSchematic.Project = _manager.Project;
            }
        }

        /// <summary>
        /// Redraws one tubing's fluid line and refreshes the schematic by reassigning its project.
        /// The tubing's chart index comes from its list position, as in OnTubingItemsListChanged.
        /// </summary>
        private void OnTubingFluidLineUpdated(object sender, EventArgs e)
        {
            var tubingDataView = sender as InitialConditionTubingDataView;
            if (tubingDataView == null)
            {
                return;
            }
            var idTubing = _initCondDataView.InitialConditionTubingDataViewList.IndexOf(tubingDataView);
            if (idTubing == -1)
            {
                return;
            }
            _initialConditionsPlotChart.UpdateTubingFluidLine(idTubing, tubingDataView.GetTubingFluidPlotData(), tubingDataView.InitialConditionTubingItems);
            _wellSchematic.Project = _manager.Project;
        }

        /// <summary>
        /// Same as the tubing case, but there is a single casing, so no index lookup is needed.
        /// </summary>
        private void OnCasingFluidLineUpdated(object sender, EventArgs e)
        {
            var casingDataView = sender as InitialConditionCasingDataView;
            if (casingDataView == null)
            {
                return;
            }
            _initialConditionsPlotChart.UpdateCasingFluidLine(casingDataView.GetCasingFluidPlotData(), casingDataView.InitialConditionCasingItems);
            _wellSchematic.Project = _manager.Project;
        }

        private void RedrawTubingsChartLines()
        {
            if (_initCondDataView == null)
            {
                return;
            }
            for (var idTubing = 0; idTubing < _initCondDataView.InitialConditionTubingDataViewList.Count; idTubing++)
            {
                RedrawTubingChartLines(idTubing);
            }
        }

        /// <summary>
        /// Ids outside the list are ignored. The fluid line is drawn only with drilling fluid
        /// enabled, and the temperature and pressure lines only outside steady state.
        /// </summary>
        private void RedrawTubingChartLines(int idTubing)
        {
            if (idTubing < 0 || idTubing >= _initCondDataView.InitialConditionTubingDataViewList.Count)
            {
                return;
            }
            var tubingDataView = _initCondDataView.InitialConditionTubingDataViewList[idTubing];
            if (_initCondDataView.DrillingFluidEnabled)
            {
                _initialConditionsPlotChart.UpdateTubingFluidLine(idTubing, tubingDataView.GetTubingFluidPlotData(), tubingDataView.InitialConditionTubingItems);
            }
            if (!_initCondDataView.UseSteadyState)
            {
                var items = tubingDataView.InitialConditionTubingItems;
                _initialConditionsPlotChart.UpdateTubingTemperatureLine(idTubing, items);
                _initialConditionsPlotChart.UpdateTubingPressureLine(idTubing, items);
            }
        }

        /// <summary>
        /// Same gating as RedrawTubingChartLines, applied to the casing data view held by the
        /// current data view.
        /// </summary>
        private void RedrawCasingChartLines()
        {
            if (_initCondDataView != null)
            {
                if (!_initCondDataView.UseSteadyState)
                {
                    var items = _initCondDataView.InitialConditionCasingDataView.InitialConditionCasingItems;
                    _initialConditionsPlotChart.UpdateCasingTemperatureLine(items);
                    _initialConditionsPlotChart.UpdateCasingPressureLine(items);
                }
                if (_initCondDataView.DrillingFluidEnabled)
                {
                    _initialConditionsPlotChart.UpdateCasingFluidLine(_initCondDataView.InitialConditionCasingDataView.GetCasingFluidPlotData(), _initCondDataView.InitialConditionCasingDataView.InitialConditionCasingItems);
                }
            }
        }

        /// <summary>
        /// Requires a loaded data view; callers either run after loading or check for null. Zoom is
        /// undone first so the redrawn lines are seen in the chart's reset view. Flag-dependent
        /// chart properties are applied last, after every line has been rebuilt.
        /// </summary>
        private void RedrawChart()
        {
            _initialConditionsPlotChart.UpdateChartAxesTitle(_initCondDataView.XAxisLabel, _initCondDataView.YAxisLabel);
            _initialConditionsPlotChart.Zoom.Undo();
            _initialConditionsPlotChart.UpdateOriginalSurveyLine(_initCondDataView.SurveyPlotData);
            _initialConditionsPlotChart.UpdateLevelBands(_initCondDataView);
            RedrawCasingChartLines();
            RedrawTubingsChartLines();
            _initialConditionsPlotChart.UpdateChartProperties(_initCondDataView.UseSteadyState, _initCondDataView.DrillingFluidEnabled, _initCondDataView.IsDualTubingEnabled);
        }

        /// <summary>
        /// Edits here are not tracked for undo, so CanUndo and CanRedo return false, and Undo and
        /// Redo do nothing.
        /// </summary>
        public bool CanUndo()
        {
            return false;
        }

        public bool CanRedo()
        {
            return false;
        }

        public void Undo()
        {
        }

        public void Redo()
        {
        }

        /// <summary>
        /// Copies the current chart image, including any zoom the user applied.
        /// </summary>
        private void CopyImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_initialConditionsPlotChart != null)
            {
                ChartHelper.CopyImage(_initialConditionsPlotChart);
            }
        }

        public void GenerateO4WReportFile()
        {
            if (_initialConditionsPlotChart != null)
            {
                var folderPath = _manager.Callback.OLGACasePath;
                var displayName = _manager.DisplayName;
                // No separator is inserted, so folderPath needs a trailing one. For example,
                // folder "C:\cases\", name "Well1" and extension jpg give
                // "C:\cases\Well1_initialcondition.jpg".
                var fileNameFull = string.Format("{0}{1}_initialcondition.{2}", folderPath, displayName, _initialConditionsPlotChart.Export.Image.JPEG.FileExtension);
                ChartHelper.ExportImage(_initialConditionsPlotChart, fileNameFull, 400, 700);
            }
        }

        #endregion Methods

    }
}
