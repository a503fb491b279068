/*
 * Shows an editable grid of tubing initial-condition rows (MD, TVD, temperature, pressure, void
 * fraction, watercut, mass flow and drilling fluid) bound through chained binding sources to a
 * tubing data view and its parent view. Initialize(Manager) attaches unit-change handling, and
 * Initialize with a data view rebinds the sources, re-attaches list and parent property events,
 * then refreshes headers and column visibility. Column visibility is recomputed from the parent's
 * steady-state and drilling-fluid flags whenever those flags change or the control's visibility
 * changes. Right-click builds fresh menus: unit choices on headers, and insert, delete,
 * interpolate and set-equal on cells, with each item carrying the grid in its Tag so the click
 * handlers can find it. UpdateColumnHeader reads _manager.ClientUnits whenever a data view is set,
 * so Initialize(Manager) must run before a non-null data view is passed in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using O4W.DataGridViewExtensions;
using O4W.DataViewLayer;
using SPTToolBox;
using SPTToolBox.DataGridViewSupport;
using SPTToolBox.DataViewLayer;

namespace O4W
{
    public partial class TubingInitialConditionUserControl : UserControl
    {
        /// <summary>
        /// Source of ClientUnits for header units; set only by Initialize(Manager), and its
        /// unit-change event stays subscribed until the manager is replaced.
        /// </summary>
        private Manager _manager;
        /// <summary>
        /// Current tubing data view; null means unbound, and most handlers return early in that
        /// state.
        /// </summary>
        private InitialConditionTubingDataView _initialConditionTubingDataView = null;

        public TubingInitialConditionUserControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it adjusts the designer-created grid and
            // columns, overriding their designer visibility and interpolation flags.
            InitDataGridView();

            // EnableColumns does nothing while the grid is hidden, so visibility must be reapplied
            // each time the control is shown.
            VisibleChanged += TubingInitialConditionUserControl_VisibleChanged;
        }

        public void Initialize(Manager manager)
        {
            // Detaching from the old manager first keeps repeated calls from leaving OnUnitChanged
            // subscribed twice or to a stale manager.
            UnhookManagerEvents();

            _manager = manager;

            HookManagerEvents();

            // Has no effect until a data view is set, because UpdateColumnHeader skips every
            // column while it is null.
            UpdateColumnHeaders();
        }

        public void Initialize(InitialConditionTubingDataView initialConditionTubingDataView)
        {
            // Events are moved from the old view to the new one so only the current view can
            // invalidate cells or toggle columns.
            UnhookDataViewEvents();

            _initialConditionTubingDataView = initialConditionTubingDataView;

            HookDataViewEvents();

            if (_initialConditionTubingDataView != null)
            {
                // Mono's chained source reads its parent's current row, not yet set, when the
                // parent's empty list is swapped for a filled one: the members are set again below.
                initialConditionTubingDataBindingSource.DataMember = "";
                fluidNameItemsTubingBindingSource.DataMember = "";
                // Bind the data view to the user controls
                _dataViewBindingSource.DataSource = _initialConditionTubingDataView;
                // The parent view supplies FluidLabelItems, the choice list for the drilling-fluid
                // combo column.
                _parentDataViewBindingSource.DataSource = _initialConditionTubingDataView.Parent;
                // Mono drops the designer's chained DataMembers (set before their parents had a source).
                initialConditionTubingDataBindingSource.DataMember = "InitialConditionTubingItems";
                fluidNameItemsTubingBindingSource.DataMember = "FluidLabelItems";
            }
            else
            {
                // Resetting the sources to types leaves the grid showing the column schema with no
                // rows.
                _dataViewBindingSource.DataSource = typeof(InitialConditionTubingDataView);
                _parentDataViewBindingSource.DataSource = typeof(InitialConditionDataView);
            }

            // Runs for both branches, so headers and visibility always match the view just set;
            // with a null view both steps return without changes.
            UpdateColumns();
        }

        private void TubingInitialConditionUserControl_VisibleChanged(object sender, EventArgs e)
        {
            // Also runs when the control is hidden; EnableColumns then stops at its visibility
            // check.
            EnableColumns();
        }

        private void HookManagerEvents()
        {
            if (_manager != null)
            {
                // hook up unit-changed event
                _manager.ClientUnits.VarUnitChanged += OnUnitChanged;
            }
        }

        private void UnhookManagerEvents()
        {
            if (_manager != null)
            {
                // unhook unit-changed event
                _manager.ClientUnits.VarUnitChanged -= OnUnitChanged;
            }
        }

        private void HookDataViewEvents()
        {
            if (_initialConditionTubingDataView != null)
            {
                // Parent flag changes drive column visibility; item list changes drive
                // drilling-fluid cell colors.
                _initialConditionTubingDataView.Parent.PropertyChanged += OnParentDataViewPropertyChanged;
                _initialConditionTubingDataView.InitialConditionTubingItems.ListChanged += OnItemsListChanged;
            }
        }

        private void UnhookDataViewEvents()
        {
            if (_initialConditionTubingDataView != null)
            {
                // Must mirror HookDataViewEvents exactly, using the view still stored in the field
                // before it is replaced.
                _initialConditionTubingDataView.Parent.PropertyChanged -= OnParentDataViewPropertyChanged;
                _initialConditionTubingDataView.InitialConditionTubingItems.ListChanged -= OnItemsListChanged;
            }
        }

        /// <summary>
        /// Raised by the manager's unit system; only columns whose resolved unit token equals the
        /// changed variable name have their headers rebuilt, so a pressure unit change leaves the
        /// MD and temperature headers alone.
        /// </summary>
        private void OnUnitChanged(UnitConversion.IVarUnitManager sender, UnitConversion.VarUnitChangedEventArgs e)
        {
            // check each column to see if the applicable unit has changed
            foreach (DataGridViewColumn column in _initCondTubingDataGridView.Columns)
            {
                if (_initialConditionTubingDataView != null &&
                    _initialConditionTubingDataView.ResolveUnitToken(column.DataPropertyName) == e.strVariableName)
                {
                    UpdateColumnHeader(column);
                }
            }
        }

        private void OnItemsListChanged(object sender, ListChangedEventArgs e)
        {
            // This item serves only as a typed source for the property name passed to
            // PropertyResolver; the match below compares names as strings.
            var name = new InitialConditionCasingDataViewItem();

            // check for added change to Drillingfluid (i.e. update the color)
            if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor != null &&
                e.PropertyDescriptor.Name == PropertyResolver.GetPropertyName(name, v => v.DrillingFluidColor))
            {
                // fluid colors
                if (_initialConditionTubingDataView.Parent.DrillingFluidEnabled)
                {
                    // The list can report an index the grid has not yet shown as a row, so the
                    // repaint is skipped for it.
                    if (_initCondTubingDataGridView.RowCount > e.NewIndex)
                    {
                        // Invalidating repaints the cell, which runs
                        // InitCondDataGridView_CellFormatting and picks up the new fluid color.
                        _initCondTubingDataGridView.InvalidateCell(Drillingfluid_tubing.Index, e.NewIndex);
                    }
                }
            }
        }

        private void OnParentDataViewPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Events raised by anything other than an InitialConditionDataView are ignored.
            InitialConditionDataView parentDataView = sender as InitialConditionDataView;

            if (parentDataView == null)
            {
                return;
            }

            // Any of these three parent properties triggers a full recomputation of column
            // visibility; other property changes are ignored.
            if (e.PropertyName == PropertyResolver.GetPropertyName(parentDataView, v => v.UseSteadyState) ||
                e.PropertyName == PropertyResolver.GetPropertyName(parentDataView, v => v.DrillingFluidEnabled) ||
                e.PropertyName == PropertyResolver.GetPropertyName(parentDataView, v => v.FlowInAnnulus))
            {
                EnableColumns();
            }
        }

        private void UpdateColumns()
        {
            // Headers first, then visibility; the two steps do not depend on each other's results.
            UpdateColumnHeaders();
            EnableColumns();
        }

        private void UpdateColumnHeaders()
        {
            // Update each column with unit
            foreach (DataGridViewColumn column in _initCondTubingDataGridView.Columns)
            {
                // Each column is handled separately so the same helper can serve the targeted
                // refresh in OnUnitChanged.
                UpdateColumnHeader(column);
            }
        }

        private void UpdateColumnHeader(DataGridViewColumn column)
        {
            if (_initialConditionTubingDataView != null)
            {
                // Update column header with new unit.
                DataGridViewColumnHeaderHelper.UpdateColumnHeaderWithUnit(column, _manager.ClientUnits, _initialConditionTubingDataView);
            }
        }

        private void EnableColumns()
        {
            // Without a data view the parent flags below cannot be read.
            if (_initialConditionTubingDataView == null)
            {
                return;
            }

            // A hidden grid is left as is; VisibleChanged brings the control back here once it is
            // shown.
            if (!_initCondTubingDataGridView.Visible)
            {
                return;
            }

            foreach (DataGridViewColumn column in _initCondTubingDataGridView.Columns)
            {
                // Every column in this grid must implement IGridViewColumnExtendedProperties,
                // because the result is used on the next line without a null check.
                IGridViewColumnExtendedProperties extendedProperties = column as IGridViewColumnExtendedProperties;
                var visibility = extendedProperties.ColumnVisibility;
                switch (visibility)
                {
                    case ColumnVisibility.Never:
                        column.Visible = false;
                        break;
                    // SSOn columns are shown only in steady-state mode; InitColumnVisibility
                    // assigns no column this mode.
                    case ColumnVisibility.SSOn:
                        column.Visible = _initialConditionTubingDataView.Parent.UseSteadyState;
                        break;
                    // SSOff columns show only when steady state is off, with the drilling-fluid
                    // flag choosing between the fluid column and the void fraction and watercut
                    // pair. Example: steady state off and drilling fluid enabled shows MD, TVD,
                    // temperature, pressure, mass flow and drilling fluid but hides void fraction
                    // and watercut; turning steady state on hides all eight.
                    case ColumnVisibility.SSOff:

                        var enable = !_initialConditionTubingDataView.Parent.UseSteadyState;

                        if (column.Equals(Drillingfluid_tubing))
                        {
                            enable &= _initialConditionTubingDataView.Parent.DrillingFluidEnabled;
                        }
                        else if (column.Equals(Voidfraction_tubing) || column.Equals(Watercut_tubing))
                        {
                            enable &= !_initialConditionTubingDataView.Parent.DrillingFluidEnabled;
                        }

                        column.Visible = enable;

                        break;
                    default:
                        // A column with any other visibility mode is always shown.
                        column.Visible = true;
                        break;
                }
            }
        }

        private void InitDataGridView()
        {
            // Column-header selection lets a click on a header select a whole column for the
            // interpolate and set-equal checks.
            _initCondTubingDataGridView.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;

            // The helpers below all act on this one grid; the designer also handles its context
            // menu, formatting, editing and tooltip events.
            DataGridViewCommonCommandHandler.SupportInsertAndDeleteKey(_initCondTubingDataGridView);

            ControlHandler.SetCommonProperties(_initCondTubingDataGridView);

            DataGridViewErrorHandler.EnableErrorHandler(_initCondTubingDataGridView);

            // Keeps the grid limited to the eight designer columns when a data view with further
            // properties is bound.
            _initCondTubingDataGridView.AutoGenerateColumns = false;

            DataGridViewCommonCommandHandler.DisableFirstRowAndLastRow(_initCondTubingDataGridView);

            DataGridViewStyleHelper.GrayOutWhenDisabled(_initCondTubingDataGridView);

            // Must run after InitializeComponent, because it overwrites the Never visibility the
            // designer gave every column.
            InitColumnVisibility();

            InitInterpolationVisibility();
        }

        private void InitColumnVisibility()
        {
            // Walls - SS Off
            Tvd_tubing.ColumnVisibility = ColumnVisibility.SSOff;
            Md_tubing.ColumnVisibility = ColumnVisibility.SSOff;
            Pressure_tubing.ColumnVisibility = ColumnVisibility.SSOff;
            Temperature_tubing.ColumnVisibility = ColumnVisibility.SSOff;
            Voidfraction_tubing.ColumnVisibility = ColumnVisibility.SSOff;
            Watercut_tubing.ColumnVisibility = ColumnVisibility.SSOff;
            Massflow_tubing.ColumnVisibility = ColumnVisibility.SSOff;
            Drillingfluid_tubing.ColumnVisibility = ColumnVisibility.SSOff;
        }

        private void InitInterpolationVisibility()
        {
            // MD accepts neither interpolation nor set-equal, so with MD focused the interpolate
            // items stay disabled and set-equal is disabled even when several cells are selected.
            Md_tubing.CanInterpolate = false;
            Md_tubing.CanSetEqual = false;
            // Drilling fluid is a name, so it cannot be interpolated, but it can be set equal
            // through the fluid submenu built in CellContextMenuStripNeeded.
            Drillingfluid_tubing.CanInterpolate = false;
            Drillingfluid_tubing.CanSetEqual = true;
        }

        private void GridContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            // check if it is for column header
            if (e.RowIndex < 0)
            {
                ColumnContextMenuStripNeeded(sender, e);
            }
            else
            {
                CellContextMenuStripNeeded(sender, e);
            }
        }

        private void InterpolateMdToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem interpolateMdToolStripMenuItem = sender as ToolStripMenuItem;
            if (interpolateMdToolStripMenuItem == null)
            {
                return;
            }

            // The grid arrives through the Tag set in CellContextMenuStripNeeded; without it the
            // click does nothing.
            DataGridView dataGridView = interpolateMdToolStripMenuItem.Tag as DataGridView;

            if (dataGridView != null)
            {
                // MD interpolation; the menu only enabled it for a continuous selection of three
                // or more cells in one interpolatable column.
                DataGridViewCommonCommandHandler.InterpolateSelectedCellsContinuousInSameColumn(dataGridView, InterpolationType.MdInterpolation);
            }
        }

        private void InterpolateTvdToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem interpolateTvdToolStripMenuItem = sender as ToolStripMenuItem;
            if (interpolateTvdToolStripMenuItem == null)
            {
                return;
            }

            DataGridView dataGridView = interpolateTvdToolStripMenuItem.Tag as DataGridView;

            if (dataGridView != null)
            {
                // Same as the MD handler but with TVD as the interpolation type.
                DataGridViewCommonCommandHandler.InterpolateSelectedCellsContinuousInSameColumn(dataGridView, InterpolationType.TvdInterpolation);
            }
        }

        private void ColumnContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;

            // Guards against header clicks outside the column range, such as the top-left corner
            // cell.
            if (dataGridView == null || e.ColumnIndex < 0 || e.ColumnIndex >= dataGridView.ColumnCount)
            {
                return;
            }

            // The grid's source is a BindingSource, which implements IBindingList; with fewer than
            // two rows no unit menu is shown.
            IBindingList bindingList = dataGridView.DataSource as IBindingList;
            if (bindingList == null || bindingList.Count <= 1)
            {
                return;
            }

            // Add 'Format' menu for all columns
            string unit = dataGridView.Columns[e.ColumnIndex].DataPropertyName;

            ContextMenuStrip formatMenu = new ContextMenuStrip();
            ContextMenuStrip menuStrip = Manager.UnitConverter.GetUnitSelectionMenu(
                _initialConditionTubingDataView.ResolveUnitToken(unit), OnUnitSelected);
            if (menuStrip != null)
            {
                // The converter's menu may be null when the property has no unit, leaving an empty
                // menu.
                formatMenu.Items.AddRange(menuStrip.Items);
            }

            formatMenu.Tag = dataGridView;
            e.ContextMenuStrip = formatMenu;
        }

        /// <summary>
        /// Each unit item carries the variable name in Name and the chosen unit string in Tag; the
        /// change is applied through the parent data view.
        /// </summary>
        private void OnUnitSelected(object sender, EventArgs e)
        {
            ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;
            if (toolStripMenuItem == null)
            {
                return;
            }

            string selectedUnit = (string)toolStripMenuItem.Tag;
            DataViewBase.ChangeUnit(toolStripMenuItem.Name, selectedUnit, _initialConditionTubingDataView.Parent);
        }

        private void CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;

            // Same column range check as the header menu; clicks outside the columns get no menu.
            if (dataGridView == null || e.ColumnIndex < 0 || e.ColumnIndex >= dataGridView.ColumnCount)
            {
                return;
            }

            // A new menu is built on each right-click, but the four designer items are shared and
            // are re-tagged and re-enabled every time.
            ContextMenuStrip contextMenu = new ContextMenuStrip();

            // Rows - enable interpolation menu if selected cell is not readonly
            interpolateMdToolStripMenuItem.Tag = dataGridView;
            interpolateTvdToolStripMenuItem.Tag = dataGridView;

            // Interpolation starts disabled and is enabled only when the selection checks below
            // pass.
            interpolateMdToolStripMenuItem.Enabled = false;
            interpolateTvdToolStripMenuItem.Enabled = false;

            ToolStripMenuItem setEqualMenuItem = null;
            DataGridViewColumn columnWithFocus = dataGridView.Columns[e.ColumnIndex];
            if (columnWithFocus != null)
            {
                // Drilling fluid gets a Set Equal submenu with one item per fluid label; the
                // parent item itself has no click handler.
                if (columnWithFocus.Equals(Drillingfluid_tubing))
                {
                    // Drilling Fluid
                    if (_initialConditionTubingDataView != null)
                    {
                        var items = new List<ToolStripItem>();
                        foreach (DrillingFluidLabel fluidLabelItem in _initialConditionTubingDataView.Parent.FluidLabelItems)
                        {
                            ToolStripMenuItem menuItem = new ToolStripMenuItem(fluidLabelItem.Label);
                            // Each fluid item gets a new handler, but the item belongs to this
                            // menu, which is rebuilt on every right-click.
                            menuItem.Click += new EventHandler(SetEqualFluidDropDownItem_Click);
                            menuItem.Tag = dataGridView;
                            items.Add(menuItem);
                        }

                        setEqualMenuItem = new ToolStripMenuItem("Set Equal", null, items.ToArray());
                    }
                }
                else
                {
                    // Other columns
                    setEqualMenuItem = new ToolStripMenuItem("Set Equal");
                    // Other columns use a single Set Equal item that copies within the selection.
                    setEqualMenuItem.Click += new EventHandler(SetEqualToolStripMenuItem_Click);
                }
            }

            // enabling
            if (setEqualMenuItem != null)
            {
                setEqualMenuItem.Tag = dataGridView;
                // Set-equal starts disabled and is enabled only by the selection checks below.
                setEqualMenuItem.Enabled = false;
            }

            // Requires the focused cell to be in the right-clicked column, that column to be
            // editable and at least one cell to be selected.
            if (dataGridView.CurrentCell.ColumnIndex == e.ColumnIndex && 
                !dataGridView.Columns[e.ColumnIndex].ReadOnly &&
                dataGridView.SelectedCells.Count > 0)
            {
                // If selection is not in one column, we disable the interpolation
                bool selectionDetected = false;

                // Save selected rows of a column (already sorted by SelectedCells)
                List<int> selectedRowsInAdjacentColumn = new List<int>();
                // Any selected cell in another column disables both interpolation and set-equal.
                foreach (DataGridViewCell cell in dataGridView.SelectedCells)
                {
                    if (cell.ColumnIndex != e.ColumnIndex)
                    {
                        selectionDetected = true;
                        break;
                    }

                    selectedRowsInAdjacentColumn.Add(cell.RowIndex);
                }

                if (!selectionDetected)
                {
                    // Since every selected cell is in this column, this count equals the number of
                    // gathered rows.
                    int cellCount = dataGridView.GetCellCount(DataGridViewElementStates.Selected);
                    // Interpolation needs two end values and at least one cell between them, hence
                    // more than two cells.
                    if (cellCount > 2 && ((IGridViewColumnExtendedProperties)dataGridView.Columns[e.ColumnIndex]).CanInterpolate)
                    {
                        bool continuousSelection = true;

                        selectedRowsInAdjacentColumn.Sort();
                        int previousRow = selectedRowsInAdjacentColumn[0];

                        // Rows must be consecutive once sorted. Example: rows 3, 4, 5 pass; rows
                        // 3, 4, 6 fail at 6 because 5 was expected, and interpolation stays
                        // disabled.
                        for (int i = 1; i < selectedRowsInAdjacentColumn.Count; i++)
                        {
                            // Selected cells are from top left corner to right bottom. The 'SelectedCells' is supposedly sorted.
                            if (selectedRowsInAdjacentColumn[i] == previousRow + 1)
                            {
                                previousRow = selectedRowsInAdjacentColumn[i];
                            }
                            else
                            {
                                continuousSelection = false;
                                break;
                            }
                        }

                        // If rows are same as those that were already created, then we enable the menu item.
                        if (continuousSelection)
                        {
                            interpolateMdToolStripMenuItem.Enabled = true;
                            interpolateTvdToolStripMenuItem.Enabled = true;
                        }
                    }

                    // enable set equal
                    if (setEqualMenuItem != null && cellCount > 1)
                    {
                        // Two or more selected cells enable set-equal, subject to the column's
                        // CanSetEqual flag.
                        setEqualMenuItem.Enabled = ((IGridViewColumnExtendedProperties)dataGridView.Columns[e.ColumnIndex]).CanSetEqual;
                    }
                }
            }


            // Insert and delete follow the shared helper's rules for this grid, independent of the
            // selection checks above.
            insertRowAboveToolStripMenuItem.Enabled = DataGridViewCommonCommandHandler.IsInsertEnabled(dataGridView);
            deleteRowsToolStripMenuItem.Enabled = DataGridViewCommonCommandHandler.IsDeleteEnabled(dataGridView);

            insertRowAboveToolStripMenuItem.Tag = dataGridView;
            deleteRowsToolStripMenuItem.Tag = dataGridView;

            // The shared designer items are added to the new menu on each call.
            contextMenu.Items.Add(insertRowAboveToolStripMenuItem);
            contextMenu.Items.Add(deleteRowsToolStripMenuItem);
            contextMenu.Items.Add(interpolateMdToolStripMenuItem);
            contextMenu.Items.Add(interpolateTvdToolStripMenuItem);


            if (setEqualMenuItem != null)
            {
                // Only added for cells whose column produced a set-equal item.
                contextMenu.Items.Add(setEqualMenuItem);
            }


            contextMenu.Tag = dataGridView;
            e.ContextMenuStrip = contextMenu;
            // Copy and paste items are appended to the menu already assigned to the event.
            DataGridViewCommonCommandHandler.AddCopyPasteContextMenuItem(_initCondTubingDataGridView, e.ContextMenuStrip);
        }

        private void SetEqualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem setEqualToolStripMenuItem = sender as ToolStripMenuItem;
            if (setEqualToolStripMenuItem == null)
            {
                return;
            }

            DataGridView dataGridView = setEqualToolStripMenuItem.Tag as DataGridView;

            if (dataGridView != null)
            {
                // Applies to the grid's current selection; the menu only enabled this for two or
                // more cells in one column.
                DataGridViewCommonCommandHandler.SetEqual(dataGridView);
            }
        }

        private void SetEqualFluidDropDownItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem setEqualFluidDropDownItem = sender as ToolStripMenuItem;

            if (setEqualFluidDropDownItem == null)
            {
                return;
            }

            DataGridView dataGridView = setEqualFluidDropDownItem.Tag as DataGridView;
            if (dataGridView == null)
            {
                return;
            }

            // The clicked item's text is the fluid label written into every selected cell.
            DataGridViewCommonCommandHandler.SetEqualTo(dataGridView, setEqualFluidDropDownItem.Text);

            if (_initialConditionTubingDataView != null)
            {
                // Refreshes the tubing fluid line in the data view after the fluid names have been
                // changed in bulk.
                _initialConditionTubingDataView.UpdateTubingFluidLine();
            }
        }

        private void InsertRowAboveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem contextMenuItem = sender as ToolStripMenuItem;
            if (contextMenuItem == null)
            {
                return;
            }

            DataGridView dataGridView = contextMenuItem.Tag as DataGridView;
            if (dataGridView == null)
                return;

            // Need to switch this temporarily on so we can insert, and then switch back off so that the last blank row
            // stays last
            dataGridView.AllowUserToAddRows = true;
            // The two AllowUserToAddRows assignments must bracket this call.
            ControlHandler.InsertRow(dataGridView);
            dataGridView.AllowUserToAddRows = false;
        }

        private void DeleteRowsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem contextMenuItem = sender as ToolStripMenuItem;
            if (contextMenuItem == null)
            {
                return;
            }

            DataGridView dataGridView = contextMenuItem.Tag as DataGridView;

            if (dataGridView != null)
            {
                // The shared helper decides which rows are removed from the grid's selection.
                ControlHandler.DeleteRow(dataGridView);
            }
        }

        /// <summary>
        /// Runs on every layout pass and refreshes the error text of column 0 for every row, so
        /// cost grows with row count.
        /// </summary>
        private void OnUserControlLayout(object sender, LayoutEventArgs e)
        {
            for (int i = 0; i < _initCondTubingDataGridView.RowCount; i++)
            {
                _initCondTubingDataGridView.UpdateCellErrorText(0, i);
            }
        }

        private void InitCondDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (grid == null || e.RowIndex < 0)
            {
                return;
            }

            // Rows only: header formatting (row index -1) returns above.
            DataGridViewColumn dataGridViewColumn = grid.Columns[e.ColumnIndex];
            if (dataGridViewColumn == null)
            {
                return;
            }

            if (_initialConditionTubingDataView == null)
            {
                return;
            }

            // Color drilling fluid
            if (dataGridViewColumn.Equals(Drillingfluid_tubing))
            {
                // The row index is used directly on InitialConditionTubingItems, so grid rows must
                // stay in the same order as the list; columns sort only programmatically.
                e.CellStyle.BackColor = _initialConditionTubingDataView.InitialConditionTubingItems[e.RowIndex].DrillingFluidColor;

                //HCASE-7945 Striping gets messed up when multiple fluids are defined
                if (e.Value != null && e.Value.Equals(""))
                {
                    // An empty fluid name is displayed as a single space.
                    e.Value = " ";
                }
            }
        }

        private void InitCondTubingDataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            if (dataGridView == null || dataGridView.CurrentCell == null)
            {
                return;
            }

            // Exact type checks, so subclasses of the combo cell or its editing control are not
            // hooked.
            if (dataGridView.CurrentCell.GetType() == typeof(DataGridViewComboBoxCell) &&
                e.Control.GetType() == typeof(DataGridViewComboBoxEditingControl) &&
                e.Control is ComboBox)
            {
                ((ComboBox)e.Control).SelectionChangeCommitted += TubingComboBox_SelectionChangeCommitted;
                // Both handlers are attached each time an editing control appears;
                // TubingComboBox_Leave detaches them so they do not pile up.
                e.Control.Leave += TubingComboBox_Leave;
            }
        }

        /// <summary>
        /// Writes the chosen fluid into the data item as soon as the user commits a selection,
        /// before the cell edit ends.
        /// </summary>
        public void TubingComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            DataGridViewComboBoxEditingControl comboBoxEditingControl = sender as DataGridViewComboBoxEditingControl;
            if (comboBoxEditingControl == null)
            {
                return;
            }

            if (_initialConditionTubingDataView == null)
            {
                return;
            }

            DataGridView dataGridView = comboBoxEditingControl.EditingControlDataGridView;
            if (dataGridView == null)
            {
                return;
            }

            DataGridViewCell cell = dataGridView.CurrentCell;

            if (cell == null)
            {
                return;
            }

            DataGridViewColumn dataGridViewColumn = dataGridView.Columns[cell.ColumnIndex];
            // Only the drilling-fluid column is written back; other combo columns are left to
            // normal binding.
            if (dataGridViewColumn == null || !dataGridViewColumn.Equals(Drillingfluid_tubing))
            {
                return;
            }

            if (cell.Value == null)
            {
                return;
            }

            // The edited formatted value is the display label, which is stored as the item's
            // Drillingfluid value.
            if (cell.FormattedValueType == typeof(string))
            {
                _initialConditionTubingDataView.InitialConditionTubingItems[cell.RowIndex].Drillingfluid = cell.EditedFormattedValue.ToString();
            }
        }

        public void TubingComboBox_Leave(object sender, EventArgs e)
        {
            DataGridViewComboBoxEditingControl comboBoxEditingControl = sender as DataGridViewComboBoxEditingControl;
            if (comboBoxEditingControl == null)
            {
                return;
            }

            /*
              After selecting another fluid, press tab before the combo box loses focus. Without removing  the event handler an
              error will appear when TubingComboBox_SelectionChangeCommmitted is called and comboBoxEditingControl is null. 
            */
            comboBoxEditingControl.Leave -= TubingComboBox_Leave;
            // Detaching both handlers balances the pair attached in
            // InitCondTubingDataGridView_EditingControlShowing.
            comboBoxEditingControl.SelectionChangeCommitted -= TubingComboBox_SelectionChangeCommitted;
        }

        private void DataGridView_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            if (dataGridView == null)
            {
                return;
            }

            // Header tooltips appear only when the column's resolved unit is known to the
            // converter, pointing the user at the right-click unit menu.
            if (e.RowIndex < 0 && e.ColumnIndex >= 0 && e.ColumnIndex < dataGridView.Columns.Count &&
                _initialConditionTubingDataView != null)
            {
                string unit = _initialConditionTubingDataView.ResolveUnitToken(dataGridView.Columns[e.ColumnIndex].DataPropertyName);
                if (Manager.UnitConverter.VariableInfo(unit) != null)
                {
                    e.ToolTipText = dataGridView.Columns[e.ColumnIndex].HeaderText + "\n(Right-click to change unit)";
                }
            }

            // Does not need tool tips for casing, so exit
            if (dataGridView.RowCount < 2)
            {
                return;
            }

            // ColumnIndex is the column's index, not its display position, so column 0 is MD even
            // after the user reorders columns.
            if (e.ColumnIndex == 0 && dataGridView.Equals(_initCondTubingDataGridView))
            {
                if (e.RowIndex == 0)
                {
                    // The first and last rows of the MD column get read-only explanations; rows in
                    // between get no tooltip.
                    e.ToolTipText = "Read only. Limited by start of survey.";
                }
                else if (e.RowIndex == dataGridView.RowCount - 1)
                {
                    e.ToolTipText = "Read only. Limited by tubing length.";
                }
            }
        }

    }
}
