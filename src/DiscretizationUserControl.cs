/*
 * Lets the user edit depth-ranged discretization parameters in a grid, preview how the well is
 * split into pipes and sections, and start model generation. Each time the manager raises
 * ProjectChanged, a new DiscretizationDataView is loaded from the manager's case and set on
 * _dataViewBindingSource, which feeds the grid, the well-id box and the enabled state of the
 * Preview and warnings buttons. Handlers hooked on that view react to unit changes and to its
 * IsDirty flag. Preview asks the model generator for a well geometry, turns its pipe intervals
 * into a depth-to-boundary map for the schematic, and draws boundaries and equipment placements on
 * the chart. Equipment moved by more than 0.1 from its requested depth is recorded on the view so
 * the warnings button can list it.
 */
using Dml;
using DmlWellSchematic;
using O4W.ControlExtensions;
using O4W.DataGridViewExtensions;
using O4W.DataViewLayer;
using O4W.DmlToOlga;
using O4W.Plot;
using O4W.Properties;
using O4W.ViewModel;
using SPT.Olga.PluginUtils;
using SPTToolBox;
using SPTToolBox.DataGridViewSupport;
using SPTToolBox.DataViewLayer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using UnitConversion;
using WellSchematic;

namespace O4W
{
    public partial class DiscretizationUserControl : UserControl, IO4WControl
    {
        /// <summary>
        /// Supplies the case, project, unit handler and model generator; its ProjectChanged event
        /// is what rebuilds the view.
        /// </summary>
        private readonly Manager _manager;

        /// <summary>
        /// Null until the first project change, then replaced and disposed on each later one.
        /// </summary>
        private DiscretizationDataView _dataView;

        /// <summary>
        /// Number of decimal places kept when rounding plotted X and Y coordinates.
        /// </summary>
        private const int Precission = 6;

        /// <summary>
        /// DPI the designer sizes assume; compared with the screen DPI to rescale the splitter.
        /// </summary>
        private const float DesignTimeDpi = 96.0f;

        /// <summary>
        /// Unit that the schematic's scale factor is measured from: converting 1.0 from it to the
        /// selected length unit gives the factor.
        /// </summary>
        public const string SiDefaultDepthUnit = "m";

        /// <summary>
        /// Ratio of current DPI to design DPI; stays 1.0 when the screen runs at 96 DPI.
        /// </summary>
        private float _scaleFactor = 1.0f;

        /// <summary>
        /// Designer controls must exist before the grid and chart are configured, so
        /// InitializeComponent runs first; no data view exists yet, so the grid stays empty until
        /// the manager raises ProjectChanged.
        /// </summary>
        public DiscretizationUserControl(Manager manager)
        {
            _manager = manager;

            InitializeComponent();

            discretizationParamsDataGridView.BackgroundColor = SharedResources.O4WBackColor;

            this.EnableEnterKeySupport();

            _manager.ProjectChanged += Manager_ProjectChanged;

            ControlHandler.SetCommonProperties(discretizationParamsDataGridView);

            discretizationParamsDataGridView.EnableErrorHandler();

            discretizationParamsDataGridView.GrayOutWhenDisabled();

            discretizationParamsDataGridView.SupportRightClickSelectCell();

            // Kept off so only the four designer columns appear, each bound through its
            // DataPropertyName.
            discretizationParamsDataGridView.AutoGenerateColumns = false;

            InitializeWellSchematic();

            _equipmentPlotChart.Initialize(Steema.TeeChart.Styles.HorizontalAxis.Bottom);
            _equipmentPlotChart.Panel.MarginTop = 3;
            _equipmentPlotChart.UseDashLineForOriginalSurvey(true);

            Manager.SetHelpPage(this, @"How_to_use/Discretization/Discretization.htm");

            // Runs last so it scales the splitter distance already set by InitializeComponent.
            GetCurrentDpiSettingsAndSetSplitterDistanceIfNeccessary();
        }

        /// <summary>
        /// Turns on the pipe and section boundary layers so the points passed in by Preview and
        /// ClearDiscretizationFromPlots are drawn.
        /// </summary>
        private void InitializeWellSchematic()
        {
            _wellSchematic.InitializeWellSchematic();

            _wellSchematic.SetEnabled("Pipe boundaries", true);
            _wellSchematic.SetVisible("Pipe boundaries", true);
            _wellSchematic.SetEnabled("Section boundaries", true);
            _wellSchematic.SetVisible("Section boundaries", true);
        }

        /// <summary>
        /// CanUndo, CanRedo, Undo and Redo forward to the current view and therefore need the view
        /// created by a project change.
        /// </summary>
        public bool CanUndo()
        {
            return _dataView.CanUndo();
        }

        public bool CanRedo()
        {
            return _dataView.CanRedo();
        }

        public void Undo()
        {
            _dataView.Undo();
        }

        public void Redo()
        {
            _dataView.Redo();
        }

        private void Manager_ProjectChanged(object sender, EventArgs e)
        {
            CreateDataViewAndBindings();

            UpdatePlot();
        }

        /// <summary>
        /// Redraws axis label, original survey line and level bands from the view; discretization
        /// marks are handled separately by Preview.
        /// </summary>
        private void UpdatePlot()
        {
            _equipmentPlotChart.UpdateAxisLabel(_dataView);
            _equipmentPlotChart.UpdateOriginalSurveyLine(null, _dataView.GetSurvey());
            _equipmentPlotChart.UpdateLevelBands(_dataView);
        }

        /// <summary>
        /// The old view is unhooked before disposal so its events no longer reach this control; the
        /// new view's events are hooked only after headers and plot are refreshed, and
        /// ResetBindings then pushes its values to every bound control.
        /// </summary>
        private void CreateDataViewAndBindings()
        {
            if (_dataView != null)
            {
                UnhookDataViewEvents();
                _dataView.Dispose();
            }

            _dataView = new DiscretizationDataView(_manager.UnitHandler, _manager.WellIdHandler);
            _dataView.Load(_manager.Case);
            _dataViewBindingSource.DataSource = _dataView;
            // Mono drops the designer's chained DataMember (set before its parent had a source),
            // and its grid keeps the columns it mapped then (blank cells), so both are set again.
            itemsBindingSource.DataMember = "Items";
            discretizationParamsDataGridView.DataSource = null;
            discretizationParamsDataGridView.DataSource = itemsBindingSource;
            _wellSchematic.Project = _manager.Project;

            // Converting one metre into the selected unit gives the factor the schematic uses to
            // show its depths in that unit.
            var unit = _dataView.UnitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken);
            var scaleFactor = Manager.UnitConverter.Convert(O4WConversionToken.LengthUnitToken, SiDefaultDepthUnit, unit, 1.0);
            _wellSchematic.SetDepthUnit(unit, scaleFactor);

            UpdateColumnHeaders();
            UpdatePlot();
            HookDataViewEvents();
            _dataViewBindingSource.ResetBindings(false);
        }

        private void HookDataViewEvents()
        {
            if (_dataView != null)
            {
                _dataView.UnitHandler.ClientUnitChanged += OnUnitChanged;
                _dataView.PropertyChanged += OnDataViewPropertyChanged;
            }
        }

        private void UnhookDataViewEvents()
        {
            if (_dataView != null)
            {
                _dataView.UnitHandler.ClientUnitChanged -= OnUnitChanged;
                _dataView.PropertyChanged -= OnDataViewPropertyChanged;
            }
        }

        /// <summary>
        /// Only IsDirty is handled: the red info label follows it here, while the Preview button's
        /// Enabled is bound to the same flag.
        /// </summary>
        private void OnDataViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_dataView != null)
            {
                if (e.PropertyName == (_dataView.GetPropertyName(v => v.IsDirty)))
                {
                    infoLabel.Visible = _dataView.IsDirty;
                }
            }
        }

        /// <summary>
        /// Any unit change relabels headers and redraws the plot; only a length-unit change also
        /// rescales the schematic and refreshes the bindings.
        /// </summary>
        private void OnUnitChanged(IVarUnitManager sender, VarUnitChangedEventArgs e)
        {
            UpdateColumnHeaders();
            
            UpdatePlot();

            if (e.strVariableName == O4WConversionToken.LengthUnitToken)
            {
                var scaleFactor = Manager.UnitConverter.Convert(O4WConversionToken.LengthUnitToken, SiDefaultDepthUnit, e.strNewUnit, 1.0);

                _wellSchematic.SetDepthUnit(e.strNewUnit, scaleFactor);
            }

            if(e.strVariableName == O4WConversionToken.LengthUnitToken && _dataViewBindingSource != null)
            {
                // in the dataview the discretization units (default 0.0000) are defined as well as pipe length which depends on all length units.
                _dataViewBindingSource.ResetBindings(false);
            }
        }

        private void UpdateColumnHeaders()
        {
            foreach (DataGridViewColumn column in discretizationParamsDataGridView.Columns)
            {
                UpdateColumnHeader(column);
            }
        }

        /// <summary>
        /// Skipped while no view exists, since the header text is built from the view's units.
        /// </summary>
        private void UpdateColumnHeader(DataGridViewColumn column)
        {
            if (_dataView != null) 
            {
                column.UpdateColumnHeaderWithUnit(_manager.ClientUnits, _dataView);            
            }
        }

        private void buttonPreview_Click(object sender, EventArgs e)
        {
            Preview(true);
        }

        /// <summary>
        /// Each pipe interval adds its top as a boundary, then each section end except the last as
        /// a non-boundary; the last interval's Bottom closes the well. Example: an interval at top
        /// 100 with sections 10, 20, 30 adds 100 true, 110 false, 130 false, and 160 comes from the
        /// next interval's top or the final Bottom. Dictionary.Add throws on a repeated depth.
        /// </summary>
        public void Preview(bool displayFailurePopup = true)
        {
            var discetizationPoints = new Dictionary<double, bool>();

            var wellGeometry = _manager.OlgaModelGenerator.Preview(displayFailurePopup);
            // A null geometry means the preview produced nothing, so earlier marks are removed
            // instead of left stale.
            if (wellGeometry == null)
            {
                ClearDiscretizationFromPlots();
                return;
            }

            foreach (var pipeInterval in wellGeometry.PipeIntervals)
            {
                var sectionTop = pipeInterval.Top;
                discetizationPoints.Add(sectionTop, true); // boundary              

                for (int i = 0; i < pipeInterval.PipeDef.SectionLengths.Count - 1; i++)
                {
                    sectionTop += pipeInterval.PipeDef.SectionLengths[i];
                    discetizationPoints.Add(sectionTop, false); // no boundary
                }
            }

            if (wellGeometry.PipeIntervals.Count > 0)
            {
                discetizationPoints.Add(wellGeometry.PipeIntervals.Last().Bottom, true); // boundary  
            }

            _wellSchematic.VisualizeDiscretization(discetizationPoints);
            UpdatePlot();
            _equipmentPlotChart.UpdatePipeAndSectionBoundariesInSureveyPlot(wellGeometry, _manager.UnitHandler);
            if (_dataView != null)
            {
                // Clearing IsDirty hides the info label and, through the binding, disables Preview
                // until the input changes again.
                _dataView.IsDirty = false;
            }
            // Also rebuilds EquipmentHasMoved and EquipmentPlacements, which drive the warnings
            // button.
            _equipmentPlotChart.DrawDiscretizedEquipments(GetDiscretizedEquipmentPlotData(wellGeometry));

        }

        /// <summary>
        /// An empty map removes all boundary marks from the schematic.
        /// </summary>
        private void ClearDiscretizationFromPlots()
        {
            _wellSchematic.VisualizeDiscretization(new Dictionary<double, bool>());
            UpdatePlot();
            _equipmentPlotChart.ClearDiscretization();
        }

        private void buttonGenerate_Click(object sender, EventArgs e)
        {
            _manager.OlgaModelGenerator.Apply(false);
        }

        /// <summary>
        /// Moved-equipment state is reset first so it reflects only this geometry. An active inflow
        /// zone yields two points, its top and bottom each snapped to the closest pipe or section
        /// boundary; every other point of interest yields one point from GetPipeAndSection.
        /// </summary>
        private List<PlotData2D> GetDiscretizedEquipmentPlotData(WellGeometry wellGeometry)
        {
            _dataView.EquipmentHasMoved = false;
            _dataView.EquipmentPlacements.Clear();

            var equipmentToPlot = new List<PlotData2D>();
            foreach (var item in _manager.Case.GetSortedPointsOfInterest())
            {
                if (item is ReservoirInflow && (item as ReservoirInflow).IsInflowZone == true)
                {
                    var pipeAndSectionTop = wellGeometry.GetClosestPipeAndSectionBoundary(item.Depth);
                    equipmentToPlot.Add(ConstructPlotPoint(pipeAndSectionTop, item.Name + " Top", item.Depth));

                    var bottomDepth = (item as ReservoirInflow).InflowZone.BottomDepth;
                    var pipeAndSectionBottom = wellGeometry.GetClosestPipeAndSectionBoundary(bottomDepth);
                    equipmentToPlot.Add(ConstructPlotPoint(pipeAndSectionBottom, item.Name + " Bottom", bottomDepth));
                }
                else
                {
                    var pipeAndSection = wellGeometry.GetPipeAndSection(item);
                    equipmentToPlot.Add(ConstructPlotPoint(pipeAndSection, item.Name, item.Depth));
                }
            }
            return equipmentToPlot;
        }

        /// <summary>
        /// Depths in the tooltip are converted to the client length unit with two decimals; the
        /// pipe index is shown one-based while the section is printed as given.
        /// </summary>
        private PlotData2D ConstructPlotPoint(PipeAndSection pipeAndSection, string name, double depth)
        {
            var deviatedDepth = string.Format("{0:0.00}", _manager.UnitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, depth));
            var deviatedPlacement = string.Format("{0:0.00}", _manager.UnitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, pipeAndSection.PlacedAtDepth));
            var correctUnit = _manager.UnitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken);

            var xyz = pipeAndSection.IsSectionBoundary ? "{0} at {1}[{2}] ==> {3}[{2}], pipe {4}, section boundary {5}" : "{0} at {1}[{2}] ==> {3}[{2}], pipe {4}, section {5}";
            var plotData = new PlotData2D
            {
                X = Math.Round(_manager.UnitHandler.ConvertToClient(O4WConversionToken.HorizontalDistanceUnitToken, pipeAndSection.X), Precission),
                Y = Math.Round(_manager.UnitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, pipeAndSection.Y), Precission),
                LineColor = Color.Red,
                MarksText = name,
                TooltipText = string.Format(xyz, name, deviatedDepth, correctUnit, deviatedPlacement, pipeAndSection.Pipe + 1, pipeAndSection.Section)
        };

            // Compared in the internal unit before conversion; for example, a requested depth of
            // 1500.0 placed at 1500.25 differs by 0.25, so it is recorded as moved.
            if (Math.Abs(pipeAndSection.PlacedAtDepth - depth) > 0.1)
            {
                _dataView.EquipmentHasMoved = true;
                _dataView.EquipmentPlacements.Add(plotData.TooltipText);
            }
            return plotData;

        }

        /// <summary>
        /// Clears the row menu on each mouse press; the cell handler below attaches it again for
        /// right-clicks on cells.
        /// </summary>
        private void OnDataGridView_MouseDown(object sender, MouseEventArgs e)
        {           
            discretizationParamsDataGridView.ContextMenuStrip = null;
        }

        private void OnDataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                discretizationParamsDataGridView.ContextMenuStrip = discretizationParamsMenuStrip;
                // Adds copy and paste entries to the menu just attached.
                discretizationParamsDataGridView.AddCopyPasteContextMenuItem();
            }
        }

        /// <summary>
        /// Delete is re-evaluated on each opening because the selection may have changed since the
        /// last one.
        /// </summary>
        private void OnMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (sender is ContextMenuStrip)
            {
                deleteRowsToolStripMenuItem.Enabled = IsDeleteEnabled();
            }
        }

        private void insertFormationRowAboveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertRow();
        }

        /// <summary>
        /// User row-adding is normally off, so it is switched on only for the duration of the
        /// helper's insert.
        /// </summary>
        private void InsertRow()
        {
            discretizationParamsDataGridView.AllowUserToAddRows = true;
            ControlHandler.InsertRow(discretizationParamsDataGridView);
            discretizationParamsDataGridView.AllowUserToAddRows = false;
        }

        private void deleteFormationRowsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteRow();
        }

        private void DeleteRow()
        {
            if (IsDeleteEnabled())
            {
                ControlHandler.DeleteRow(discretizationParamsDataGridView);
            }
        }

        /// <summary>
        /// Insert adds a row and Ctrl+Delete deletes rows; Ctrl+X is marked handled so it has no
        /// effect in the grid.
        /// </summary>
        private void discretizationParamsDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled == true)
            {
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Insert:
                    {
                        InsertRow();
                        e.Handled = true;
                        break;
                    }
            }

            if (e.Control && e.KeyCode == Keys.Delete)
            {
                DeleteRow();
                e.Handled = true;
                return;
            }
            if (e.Control && e.KeyCode == Keys.X)
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// The last row can never be deleted: any selected cell in it disables deletion before the
        /// grid's own check runs.
        /// </summary>
        private bool IsDeleteEnabled()
        {
            var isDeleteEnabled = false;
            if (IsLastRowSelected(discretizationParamsDataGridView) == false)
            {
                isDeleteEnabled = discretizationParamsDataGridView.IsDeleteEnabled();
            }

            return isDeleteEnabled;
        }

        private static bool IsLastRowSelected(DataGridView dgv)
        {
            foreach (DataGridViewCell selectedCell in dgv.SelectedCells)
            {
                if (selectedCell.RowIndex == dgv.RowCount - 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applied while painting, so the read-only gray cell follows whichever row is last after
        /// inserts and deletes.
        /// </summary>
        private void discretizationParamsDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            var dataGridView = sender as DataGridView;
            if (dataGridView == null)
            {
                return;
            }

            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                var cell = dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                var isReadOnly = IsCellReadOnly(cell);
                if (isReadOnly)
                {
                    cell.ReadOnly = true;
                    cell.Style.ForeColor = Color.Gray;
                }
            }
        }

        /// <summary>
        /// Only the first column of the last row, its bottom depth, counts as read-only.
        /// </summary>
        private bool IsCellReadOnly(DataGridViewCell cell)
        {
            if (cell == null)
            {
                return false;
            }

            var dgv = cell.DataGridView;

            var isFirstColumn = cell.ColumnIndex == 0;
            var isLastRow = cell.RowIndex == dgv.RowCount - 1;
            return (isFirstColumn && isLastRow);
        }

        /// <summary>
        /// Example: at 144 DPI the factor is 1.5, so the designer's splitter distance of 460
        /// becomes 690.
        /// </summary>
        private void GetCurrentDpiSettingsAndSetSplitterDistanceIfNeccessary()
        {
            var g = CreateGraphics();
            var dpiNow = g.DpiX;
            if (!dpiNow.Equals(DesignTimeDpi))
            {
                _scaleFactor = dpiNow / DesignTimeDpi;
                // Need to change the splitter distance manualy because of unsynched splitter panes for some computers.
                splitContainer1.SplitterDistance = (int)(splitContainer1.SplitterDistance * _scaleFactor);
            }
        }

        /// <summary>
        /// Message is a fixed header, a blank line, then one tooltip text per moved item recorded
        /// by the last preview.
        /// </summary>
        private void buttonWarnings_Click(object sender, EventArgs e)
        {
            var list = "Due to numerical sectioning the placement of equipment and reservoir are adjusted.\n";
            
            foreach (var equipmentPlacement in _dataView.EquipmentPlacements)
            {
                list = list + "\n" + equipmentPlacement;
            }
            MessageBox.Show(list, "Moved equipment and/or reservoir.", MessageBoxButtons.OK);
        }
    }
}
