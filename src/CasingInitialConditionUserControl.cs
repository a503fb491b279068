using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using UnitConversion;
using O4W.DataViewLayer;
using SPTToolBox;
using SPTToolBox.DataGridViewSupport;
using SPTToolBox.DataViewLayer;
using O4W.DataGridViewExtensions;

namespace O4W
{
    public partial class CasingInitialConditionUserControl : UserControl
    {       
        /// <summary>
        /// Supplies ClientUnits for unit-change events and header text; it stays null until
        /// Initialize(Manager) is called.
        /// </summary>
        private Manager _manager;
        /// <summary>
        /// Stays null until Initialize is given a non-null data view, and most handlers below
        /// return early while it is null.
        /// </summary>
        private InitialConditionCasingDataView _initialConditionCasingDataView;

        public CasingInitialConditionUserControl()
        {
            // InitializeComponent must run first, because InitDataGridView reconfigures the
            // columns it creates.
            InitializeComponent();
            // Overrides the designer's column flags: every column becomes SSOff, and MD and
            // drilling fluid get their own interpolation and set-equal rules.
            InitDataGridView();

            // EnableColumns does nothing while the grid is hidden, so visibility is recomputed
            // each time the control is shown or hidden.
            VisibleChanged += CasingInitialConditionUserControl_VisibleChanged;
        }

        /// <summary>
        /// Can be called again with another manager; the old manager's unit event is removed before
        /// the field is replaced, so there is never more than one subscription from this control.
        /// </summary>
        public void Initialize(Manager manager)
        {
            // need to unhook manager events first before setting _manager
            UnhookManagerEvents();
            _manager = manager;
            HookManagerEvents();

            // Header text only changes once a data view is also set, because UpdateColumnHeader
            // returns while the data view is null.
            UpdateColumnHeaders();
        }
        
        /// <summary>
        /// Can be called repeatedly or with null; subscriptions move from the old view to the new
        /// one before any rebinding happens.
        /// </summary>
        public void Initialize(InitialConditionCasingDataView initialConditionCasingDataView)
        {
            // need to unhook dataView's events first before setting _initialConditionCasingDataView
            UnhookDataViewEvents();
            _initialConditionCasingDataView = initialConditionCasingDataView;
            HookDataViewEvents();

            if (_initialConditionCasingDataView != null)
            {
                // Grid rows come from the view's InitialConditionCasingItems, and combo-box
                // choices come from the parent's FluidLabelItems.
                _dataViewBindingSource.DataSource = _initialConditionCasingDataView;
                _parentDataViewBindingSource.DataSource = _initialConditionCasingDataView.Parent;
                // Mono drops the designer's chained DataMembers (set before their parents had a source).
                initialConditionCasingDataBindingSource.DataMember = "InitialConditionCasingItems";
                fluidNameItemsCasingBindingSource.DataMember = "FluidLabelItems";

            }
            else // _initialState can be null, binding must be set
            {
                // Rebinding to the types keeps the property schema, so columns stay bound by
                // DataPropertyName while the grid shows no rows.
                _dataViewBindingSource.DataSource = typeof(InitialConditionCasingDataView);
                _parentDataViewBindingSource.DataSource = typeof(InitialConditionDataView);
            }

            // Runs for both the null and the non-null case, so headers and visibility always match
            // the current binding.
            UpdateColumns();
        }

        private void CasingInitialConditionUserControl_VisibleChanged(object sender, EventArgs e)
        {
            EnableColumns();
        }


        /// <summary>
        /// Subscribes to the current manager only; a null manager leaves nothing hooked.
        /// </summary>
        private void HookManagerEvents()
        {
            if (_manager != null)
            {
                _manager.ClientUnits.VarUnitChanged += OnUnitChanged;
            }
        }

        /// <summary>
        /// Must run before _manager is replaced, or the old manager keeps a handler pointing at
        /// this control.
        /// </summary>
        private void UnhookManagerEvents()
        {
            if (_manager != null)
            {
                _manager.ClientUnits.VarUnitChanged -= OnUnitChanged;
            }
        }

        private void HookDataViewEvents()
        {
            if (_initialConditionCasingDataView != null)
            {
                // Both subscriptions are added together here and removed together in
                // UnhookDataViewEvents; keep them paired so a replaced view keeps no handlers into
                // this control.
                _initialConditionCasingDataView.Parent.PropertyChanged += OnParentDataViewPropertyChanged;
                _initialConditionCasingDataView.InitialConditionCasingItems.ListChanged += OnItemsListChanged;
            }
        }

        private void UnhookDataViewEvents()
        {
            if (_initialConditionCasingDataView != null)
            {
                _initialConditionCasingDataView.Parent.PropertyChanged -= OnParentDataViewPropertyChanged;
                _initialConditionCasingDataView.InitialConditionCasingItems.ListChanged -= OnItemsListChanged;
            }
        }


        /// <summary>
        /// Resolves each column's DataPropertyName to a unit token and refreshes only those columns
        /// whose token equals the changed variable, so changing one variable's unit relabels only
        /// the matching columns.
        /// </summary>
        private void OnUnitChanged(IVarUnitManager sender, VarUnitChangedEventArgs e)
        {
            foreach (DataGridViewColumn column in _initCondCasingDataGridView.Columns)
            {
                if (_initialConditionCasingDataView != null &&
                    _initialConditionCasingDataView.ResolveUnitToken(column.DataPropertyName) == e.strVariableName)
                {
                    UpdateColumnHeader(column);
                }
            }
        }

        /// <summary>
        /// Only an ItemChanged that names DrillingFluidColor triggers work; adds, removes and other
        /// properties are ignored here.
        /// </summary>
        private void OnItemsListChanged(object sender, ListChangedEventArgs e)
        {
            // Serves only as a typed instance, so PropertyResolver can turn the lambda into the
            // property name string; none of its values are read.
            InitialConditionCasingDataViewItem emptyItem = new InitialConditionCasingDataViewItem();
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                if (e.PropertyDescriptor != null)
                {
                    // update color of drilling fluid color in Casing
                    if (e.PropertyDescriptor.Name == PropertyResolver.GetPropertyName(emptyItem, v => v.DrillingFluidColor) &&
                        _initialConditionCasingDataView.Parent.DrillingFluidEnabled &&
                        _initCondCasingDataGridView.RowCount > e.NewIndex)
                    {
                        // Invalidating the cell makes the grid raise CellFormatting again, which
                        // paints the item's new DrillingFluidColor; the RowCount check skips rows
                        // that the grid does not yet show.
                        _initCondCasingDataGridView.InvalidateCell(Drillingfluid_casing.Index, e.NewIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Non-InitialConditionDataView senders are ignored; otherwise any one of the three listed
        /// properties causes a full visibility pass.
        /// </summary>
        private void OnParentDataViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // steady state has been changed or drilling option has been changed
            InitialConditionDataView parent = sender as InitialConditionDataView;
            if (parent == null)
            {
                return;
            }
            if (e.PropertyName == PropertyResolver.GetPropertyName(parent, v => v.UseSteadyState) ||
                e.PropertyName == PropertyResolver.GetPropertyName(parent, v => v.DrillingFluidEnabled) ||
                e.PropertyName == PropertyResolver.GetPropertyName(parent, v => v.FlowInAnnulus))
            {
                EnableColumns();
            }
        }


        /// <summary>
        /// Headers first, then visibility; both are rebuilt from the current manager and data view.
        /// </summary>
        private void UpdateColumns()
        {
            UpdateColumnHeaders();
            EnableColumns();
        }

        /// <summary>
        /// Relabels every column regardless of which unit changed.
        /// </summary>
        private void UpdateColumnHeaders()
        {
            foreach (DataGridViewColumn column in _initCondCasingDataGridView.Columns)
            {
                UpdateColumnHeader(column);
            }
        }

        /// <summary>
        /// Visibility rules: Never hides the column, SSOn shows it only in steady state, SSOff
        /// shows it only outside steady state, and any other value shows it. For SSOff, drilling
        /// fluid also needs DrillingFluidEnabled, while watercut and void fraction need it off.
        /// Example: with UseSteadyState false and DrillingFluidEnabled true, MD, TVD, temperature,
        /// pressure, mass flow and drilling fluid show, and void fraction and watercut hide. With
        /// steady state on, every column here hides, since InitColumnVisibility makes them all
        /// SSOff.
        /// </summary>
        private void EnableColumns()
        {
            if (_initialConditionCasingDataView == null)
            {
                return;
            }

            // Skipped while hidden; the VisibleChanged handler runs this again once the control is
            // shown.
            if (!_initCondCasingDataGridView.Visible)
            {
                return;
            }
            foreach (DataGridViewColumn column in _initCondCasingDataGridView.Columns)
            {
                ColumnVisibility columnVisibility = ((IGridViewColumnExtendedProperties)column).ColumnVisibility;
                switch (columnVisibility)
                {
                    case ColumnVisibility.Never:
                        column.Visible = false;
                        break;
                    case ColumnVisibility.SSOn:
                        column.Visible = _initialConditionCasingDataView.Parent.UseSteadyState;
                        break;
                    case ColumnVisibility.SSOff:
                        {
                            bool visible = !_initialConditionCasingDataView.Parent.UseSteadyState;
                            if (column.Equals(Drillingfluid_casing))
                            {
                                visible = visible && _initialConditionCasingDataView.Parent.DrillingFluidEnabled;
                            }
                            else if (column.Equals(Watercut_casing) ||
                                    column.Equals(Voidfraction_casing))
                            {
                                visible = visible && !_initialConditionCasingDataView.Parent.DrillingFluidEnabled;
                            }
                            column.Visible = visible;
                        }
                        break;
                    default:
                        column.Visible = true;
                        break;

                }
            }
        }

        /// <summary>
        /// The unit shown comes from the manager's ClientUnits, and the view resolves the column to
        /// its unit token.
        /// </summary>
        private void UpdateColumnHeader(DataGridViewColumn column)
        {
            if(_initialConditionCasingDataView != null)
            {
                DataGridViewColumnHeaderHelper.UpdateColumnHeaderWithUnit(column, _manager.ClientUnits, _initialConditionCasingDataView);
            }
        }

        /// <summary>
        /// ColumnHeaderSelect lets a header click select a whole column, which the set-equal and
        /// interpolate checks below then count as selected cells.
        /// </summary>
        private void InitDataGridView()
        {
            _initCondCasingDataGridView.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
            
			_initCondCasingDataGridView.SupportInsertAndDeleteKey();
            ControlHandler.SetCommonProperties(_initCondCasingDataGridView);
            _initCondCasingDataGridView.EnableErrorHandler();
            _initCondCasingDataGridView.AutoGenerateColumns = false;
            _initCondCasingDataGridView.DisableFirstRowAndLastRow();

            // These replace the designer's CanInterpolate, CanSetEqual and ColumnVisibility
            // values, so change column behaviour here rather than in the designer.
            this.InitColumnVisibility();
            this.InitInterpolationVisibility();
        }

        /// <summary>
        /// initialized column visibility
        /// since in array literals, initializers cannot reference other instance members, we cannot use array literal here
        /// </summary>
        private void InitColumnVisibility()
        {
            ((IGridViewColumnExtendedProperties)Tvd_casing).ColumnVisibility = ColumnVisibility.SSOff;
            ((IGridViewColumnExtendedProperties)Md_casing).ColumnVisibility = ColumnVisibility.SSOff;
            ((IGridViewColumnExtendedProperties)Temperature_casing).ColumnVisibility = ColumnVisibility.SSOff;
            ((IGridViewColumnExtendedProperties)Pressure_casing).ColumnVisibility = ColumnVisibility.SSOff;
            ((IGridViewColumnExtendedProperties)Voidfraction_casing).ColumnVisibility = ColumnVisibility.SSOff;
            ((IGridViewColumnExtendedProperties)Watercut_casing).ColumnVisibility = ColumnVisibility.SSOff;
            ((IGridViewColumnExtendedProperties)Massflow_casing).ColumnVisibility = ColumnVisibility.SSOff;
            ((IGridViewColumnExtendedProperties)Drillingfluid_casing).ColumnVisibility = ColumnVisibility.SSOff;
        }

        /// <summary>
        /// initialized column interpolation Visibility
        /// since in array literals, initializers cannot reference other instance members, we cannot use array literal here
        /// </summary>
        private void InitInterpolationVisibility()
        {
            ((IGridViewColumnExtendedProperties)Md_casing).CanInterpolate = false;
            ((IGridViewColumnExtendedProperties)Md_casing).CanSetEqual = false;
            ((IGridViewColumnExtendedProperties)Drillingfluid_casing).CanInterpolate = false;
            ((IGridViewColumnExtendedProperties)Drillingfluid_casing).CanSetEqual = true;
        }


        /// <summary>
        /// A negative RowIndex means the right-click landed on a column header rather than on a
        /// data cell.
        /// </summary>
        private void GridContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            // if the event is triggered by a column header, set an event instance to update "Change Unit" sub menu and bind "Change Unit" sub menu item click event
            if (e.RowIndex < 0)
            {
                ColumnContextMenuStripNeeded(sender, e);
            }
            // if the event is triggered by a normal cell, update "Interpolate" and "Set equal" menu items click event and "Enable/Disable" flag
            else
            {
                CellContextMenuStripNeeded(sender, e);
            }
        }

        /// <summary>
        /// The Tag is set to the grid in CellContextMenuStripNeeded; without it the click does
        /// nothing.
        /// </summary>
        private void InterpolateMdToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            DataGridView dataGridView = item.Tag as DataGridView;
            if (dataGridView != null)
            {
                // MD interpolation here and TVD interpolation in the next handler apply to the
                // same selection; they differ only in the InterpolationType passed.
                dataGridView.InterpolateSelectedCellsContinuousInSameColumn(InterpolationType.MdInterpolation);
            }
        }

        private void InterpolateTvdToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            DataGridView dataGridView = item.Tag as DataGridView;
            if (dataGridView != null)
            {
                dataGridView.InterpolateSelectedCellsContinuousInSameColumn(InterpolationType.TvdInterpolation);
            }
        }

        /// <summary>
        /// A unit menu is offered only when the bound list holds more than one row; with zero or
        /// one row a header right-click shows no menu.
        /// </summary>
        private void ColumnContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            if (dataGridView == null || e.ColumnIndex < 0 || e.ColumnIndex >= dataGridView.ColumnCount)
            {
                return;
            }


            // DataSource is the designer's BindingSource, which implements IBindingList, so Count
            // is the number of casing rows.
            IBindingList bindingList = dataGridView.DataSource as IBindingList;
            if (bindingList != null &&
                bindingList.Count > 1)
            {
                string columnName = dataGridView.Columns[e.ColumnIndex].DataPropertyName;

            	ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
                // create unit selection drop down menu
                ContextMenuStrip unitMenu = Manager.UnitConverter.GetUnitSelectionMenu(_initialConditionCasingDataView.ResolveUnitToken(columnName), OnUnitSelected);
                if (unitMenu != null)
                {
                    // The unit items are added into a fresh strip each time, and the grid is set
                    // as its Tag.
                    contextMenuStrip.Items.AddRange(unitMenu.Items);
                }
                contextMenuStrip.Tag = dataGridView;
                e.ContextMenuStrip = contextMenuStrip;
            }
        }

        /// <summary>
        /// The handler reads the variable from item.Name and the new unit from item.Tag, so the
        /// unit menu items must carry them that way.
        /// </summary>
        private void OnUnitSelected(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }
            string newUnitString = (string)item.Tag;
            // The unit change is applied to the parent view rather than to the casing view.
            DataViewBase.ChangeUnit(item.Name, newUnitString, _initialConditionCasingDataView.Parent);
        }

        /// <summary>
        /// Builds a fresh strip on each request but reuses the designer's shared insert, delete and
        /// interpolate items, tagging them with the grid so their click handlers can find it; Set
        /// Equal is built new each time.
        /// </summary>
        private void CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            if (dataGridView == null || e.ColumnIndex < 0 || e.ColumnIndex >= dataGridView.ColumnCount)
            {
                return;
            }

            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
            interpolateMdToolStripMenuItem.Tag = dataGridView;
            interpolateTvdToolStripMenuItem.Tag = dataGridView;
            // Both interpolate items start disabled and are enabled below only for a qualifying
            // selection.
            interpolateMdToolStripMenuItem.Enabled = false;
            interpolateTvdToolStripMenuItem.Enabled = false;

            ToolStripMenuItem setEqualToolStripMenuItem = null;
            // create a new setEqual menu item with a dynamic drop-down menu if it is fluid column, it will trigger collection change event to all listener
            DataGridViewColumn column = dataGridView.Columns[e.ColumnIndex];
            if (column != null)
            {
                if (column.Equals(Drillingfluid_casing)) 
                {
                    if (_initialConditionCasingDataView != null)
                    {
                        // For the fluid column, Set Equal opens a submenu with one entry per
                        // parent FluidLabelItems label, and the clicked entry's text becomes the
                        // value set.
                        List<ToolStripItem> dropDownMenu = new List<ToolStripItem>();
                        foreach (DrillingFluidLabel label in _initialConditionCasingDataView.Parent.FluidLabelItems)
                        {
                            ToolStripMenuItem fluidToolStripMenuItem = new ToolStripMenuItem(label.Label);
                            fluidToolStripMenuItem.Click += SetEqualFluidDropDownItem_Click;
                            fluidToolStripMenuItem.Tag = dataGridView;
                            dropDownMenu.Add(fluidToolStripMenuItem);
                        }
                        setEqualToolStripMenuItem = new ToolStripMenuItem("Set Equal", null, dropDownMenu.ToArray());
                    }
                }
                else
                {
                    // The plain Set Equal for other columns copies a value through the grid's
                    // SetEqual extension.
                    setEqualToolStripMenuItem = new ToolStripMenuItem("Set Equal");
                    setEqualToolStripMenuItem.Click += SetEqualToolStripMenuItem_Click;
                }

            }
            if (setEqualToolStripMenuItem != null)
            {
                setEqualToolStripMenuItem.Tag = dataGridView;
                // Starts disabled; it is enabled below only if at least two cells of a single
                // column are selected.
                setEqualToolStripMenuItem.Enabled = false;
            }

            // If there are selected cells, enable Set Equal and Interpolate
            if (dataGridView.CurrentCell.ColumnIndex == e.ColumnIndex &&
               !dataGridView.Columns[e.ColumnIndex].ReadOnly && dataGridView.SelectedCells.Count > 0)
            {
                // Check different columns or not
                bool differentcolumns = false;
                // Despite its name this list collects row indices, which the continuity check
                // below uses.
                List<int> columnIndexList = new List<int>();
                foreach (DataGridViewCell cell in dataGridView.SelectedCells)
                {
                    if (cell.ColumnIndex != e.ColumnIndex)
                    {
                        differentcolumns = true;
                        break;
                    }
                    columnIndexList.Add(cell.RowIndex);
                }

                // If selected cells are continuous in same column.
                if (!differentcolumns)
                {
                    // Counts every selected cell; the loop above has already confirmed that they
                    // all lie in the clicked column.
                    int count = dataGridView.GetCellCount(DataGridViewElementStates.Selected);
                    // since each control in the context shared by all column, some cell in certain column 
                    // should not be interpolated (i.e. drilling fluid can be set equal but cannot be interpolated)
                    if (count > 2 && ((IGridViewColumnExtendedProperties)dataGridView.Columns[e.ColumnIndex]).CanInterpolate)
                    {
                        // Interpolation needs more than two cells, meaning two ends and at least
                        // one between, and no gaps. Example: rows 3, 4, 5 pass after sorting; rows
                        // 3, 5, 6 fail at 5 because it is not 3 + 1.
                        bool isContinuous = true;
                        columnIndexList.Sort();
                        int temp = columnIndexList[0];
                        for (int i = 1; i < columnIndexList.Count; i++)
                        {
                            if (columnIndexList[i] == temp + 1)
                            {
                                temp = columnIndexList[i];
                            }
                            else
                            {
                                isContinuous = false;
                                break;
                            }
                        }
                        if (isContinuous)
                        {
                            // Both interpolation kinds are enabled together; the grid's extension
                            // does the calculation on click.
                            interpolateMdToolStripMenuItem.Enabled = true;
                            interpolateTvdToolStripMenuItem.Enabled = true;
                        }
                    }
                    // same with setEual, each column in same row will be set equal but only when they are selected, so the flag should be enabled only when columns are able to set equal
                    if (setEqualToolStripMenuItem != null)
                    {
                        // Set Equal needs at least two selected cells and a column that allows it;
                        // drilling fluid allows it, and MD does not.
                        if (count > 1)
                        {
                            setEqualToolStripMenuItem.Enabled = ((IGridViewColumnExtendedProperties)dataGridView.Columns[e.ColumnIndex]).CanSetEqual;
                        }
                    }
                }               
            }
            // Insert&Delete row
            insertRowAboveToolStripMenuItem.Enabled = dataGridView.IsInsertEnabled();
            // Enablement comes from the grid extensions, and both items are tagged with the grid
            // for their click handlers.
            deleteRowsToolStripMenuItem.Enabled = dataGridView.IsDeleteEnabled();
            insertRowAboveToolStripMenuItem.Tag = dataGridView;
            deleteRowsToolStripMenuItem.Tag = dataGridView;
            // rebuild drop down menu
            contextMenuStrip.Items.Add(insertRowAboveToolStripMenuItem);
            contextMenuStrip.Items.Add(deleteRowsToolStripMenuItem);
            // Items are added in a fixed order: insert, delete, MD interpolation, TVD
            // interpolation, then Set Equal if one was built.
            contextMenuStrip.Items.Add(interpolateMdToolStripMenuItem);
            contextMenuStrip.Items.Add(interpolateTvdToolStripMenuItem);
            if (setEqualToolStripMenuItem != null)
            {
                contextMenuStrip.Items.Add(setEqualToolStripMenuItem);
            }
            contextMenuStrip.Tag = dataGridView;
            // The strip is handed to the grid, which shows it for this cell; copy and paste items
            // are added to it afterwards.
            e.ContextMenuStrip = contextMenuStrip;
            // Copy Paste
            _initCondCasingDataGridView.AddCopyPasteContextMenuItem(e.ContextMenuStrip);
        }

        /// <summary>
        /// Copies across the current selection through the grid's SetEqual extension.
        /// </summary>
        private void SetEqualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            DataGridView dataGridView = item.Tag as DataGridView;
            if (dataGridView != null)
            {
                dataGridView.SetEqual();
            }
        }

        /// <summary>
        /// Sets every selected cell to the clicked fluid label, then asks the view to rebuild its
        /// casing fluid line from the new values.
        /// </summary>
        private void SetEqualFluidDropDownItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            DataGridView dataGridView = item.Tag as DataGridView;
            if (dataGridView == null)
            {
                return;
            }

            dataGridView.SetEqualTo(item.Text);
            if (_initialConditionCasingDataView != null)
            {
                _initialConditionCasingDataView.UpdateCasingFluidLine();
            }
        }

        /// <summary>
        /// Row adding is switched on only around the InsertRow call and then off again, so the grid
        /// otherwise shows no new-row placeholder.
        /// </summary>
        private void InsertRowAboveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            DataGridView dataGridView = item.Tag as DataGridView;
            if (dataGridView == null)
            {
                return;
            }

            dataGridView.AllowUserToAddRows = true;
            ControlHandler.InsertRow(dataGridView);
            dataGridView.AllowUserToAddRows = false;
        }

        /// <summary>
        /// Removes the rows through ControlHandler.DeleteRow, using the grid stored in the menu
        /// item's Tag.
        /// </summary>
        private void DeleteRowsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            DataGridView dataGridView = item.Tag as DataGridView;
            if (dataGridView != null)
            {
                ControlHandler.DeleteRow(dataGridView);
            }
        }

        /// <summary>
        /// On each layout pass, refreshes the error text of the first column for every row, so
        /// error marks follow the new size.
        /// </summary>
        private void OnUserControlLayout(object sender, LayoutEventArgs e)
        {
            // update error on layout occured event to resize the error.
            for (int i = 0; i < _initCondCasingDataGridView.RowCount; i++)
            {
                _initCondCasingDataGridView.UpdateCellErrorText(0, i);
            }
            
        }

        /// <summary>
        /// Only data rows of the drilling fluid column are changed, and only once a data view is
        /// set.
        /// </summary>
        private void InitCondDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (grid == null || e.RowIndex < 0)
            {
                return;
            }

            // Drilling Fluid column, sync fluid color
            DataGridViewColumn column = grid.Columns[e.ColumnIndex];
            if (column == null)
            {
                return;
            }
            if (_initialConditionCasingDataView == null)
            {
                return;
            }

            if (column.Equals(Drillingfluid_casing))
            {
                // Reads the color by grid row index, so grid row order must match the order of
                // InitialConditionCasingItems.
                e.CellStyle.BackColor = _initialConditionCasingDataView.InitialConditionCasingItems[e.RowIndex].DrillingFluidColor;
                if (e.Value != null && e.Value.Equals(string.Empty))
                {
                    e.Value = " "; // when drilling fluid on init_cond is None, then in casing,a space is needed to fill the cell if initial condition table does not match with well sch.
                }
            }
        }

        /// <summary>
        /// This is a fix for a bug where the selection change in a combo box cell in a datagridview didn't notify the datagridview it change until it lost focus
        /// http://stackoverflow.com/questions/1246990/how-to-update-combox-cell-in-a-datagridview-as-soon-as-user-selects-a-combo-box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void initCondCasingDataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Attaches handlers whenever a combo-box editor appears; CasingComboBox_Leave removes
            // them again so handlers do not pile up on the reused editing control.
            DataGridView grid = sender as DataGridView;
            if (grid == null || grid.CurrentCell == null)
            {
                return;
            }


            // Exact type checks, so subclasses of the combo-box cell or editing control are not
            // hooked.
            if (grid.CurrentCell.GetType() == typeof(DataGridViewComboBoxCell) &&
                e.Control.GetType() == typeof(DataGridViewComboBoxEditingControl))
            {
                if (e.Control is ComboBox)
                {
                    (e.Control as ComboBox).SelectionChangeCommitted += CasingComboBox_SelectionChangeCommitted;
                    e.Control.Leave += CasingComboBox_Leave;
                }
            }
        }

        /// <summary>
        /// Writes the committed label into the row's item at once, rather than waiting for the cell
        /// to lose focus, but only for the drilling fluid column.
        /// </summary>
        private void CasingComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            DataGridViewComboBoxEditingControl comboBoxEditingControl = sender as DataGridViewComboBoxEditingControl;
            if (comboBoxEditingControl == null)
            {
                return;
            }

            if (_initialConditionCasingDataView == null)
            {
                return;
            }


            DataGridView grid = comboBoxEditingControl.EditingControlDataGridView;
            if (grid == null)
            {
                return;
            }
            DataGridViewCell currentCell = grid.CurrentCell;
            if (currentCell == null)
            {
                return;
            }
            DataGridViewColumn column = grid.Columns[currentCell.ColumnIndex];
            if (column == null || !column.Equals(Drillingfluid_casing))
            {
                return;
            }
            if (currentCell.Value == null)
            {
                return;
            }

            if (currentCell.FormattedValueType == typeof(string))
            {
                // EditedFormattedValue is the text picked in the editor, which may not yet have
                // been written back to the cell's Value.
                _initialConditionCasingDataView.InitialConditionCasingItems[currentCell.RowIndex].Drillingfluid = currentCell.EditedFormattedValue.ToString();
            }

        }

        /// <summary>
        /// Detaches both handlers added in the EditingControlShowing handler, so each edit session
        /// gets exactly one pair.
        /// </summary>
        private void CasingComboBox_Leave(object sender, EventArgs e)
        {
            DataGridViewComboBoxEditingControl comboBoxEditingControl = sender as DataGridViewComboBoxEditingControl;
            if (comboBoxEditingControl == null)
            {
                return;
            }
            comboBoxEditingControl.Leave -= CasingComboBox_Leave;
            comboBoxEditingControl.SelectionChangeCommitted -= CasingComboBox_SelectionChangeCommitted;
        }


        /// <summary>
        /// Headers get a unit hint only if the column's unit token is known to the unit converter;
        /// body cells in the first column get read-only reasons.
        /// </summary>
        private void DataGridView_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (grid == null)
            {
                return;
            }

            // show column unit
            if (_initialConditionCasingDataView != null && e.RowIndex < 0 && e.ColumnIndex >= 0 && e.ColumnIndex < grid.Columns.Count)
            {
                // The header hint depends on the same unit token lookup used by the header unit
                // menu.
                string columnName = _initialConditionCasingDataView.ResolveUnitToken(grid.Columns[e.ColumnIndex].DataPropertyName);
                if (Manager.UnitConverter.VariableInfo(columnName) != null) // check if column unit can be found in tool database
                {
                    e.ToolTipText = grid.Columns[e.ColumnIndex].HeaderText + "\n(Right-click to change unit)";
                }
            }

            // show tvd readonly caused
            if (grid.RowCount < 2)
            {
                // With fewer than two rows no read-only tooltip is given.
                return;
            }

            // Column index 0 is the MD column in the designer's column order. Example: with 5
            // rows, rows 0 and 4 of that column get read-only text, and rows 1 to 3 get none.
            if (e.ColumnIndex == 0 && grid.Equals(_initCondCasingDataGridView))
            {
                // The first row's message depends on whether flow is in the annulus.
                if (e.RowIndex == 0)
                {
                    //disabled cell
                    if (!_initialConditionCasingDataView.Parent.FlowInAnnulus)
                    {
                        e.ToolTipText = "Read only. Limited by tubing length.";
                    }
                    else
                    {
                        e.ToolTipText = "Read only. Limited by start of minimum casing hanger depth.";
                    }
                }
                else if (e.RowIndex == grid.RowCount - 1)
                {
                    // The last row's message is the same whether or not flow is in the annulus.
                    e.ToolTipText = "Read only. Limited by maximum casing setting depth.";
                }
            }
        }

    }
}
