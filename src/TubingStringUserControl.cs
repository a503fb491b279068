/*
 * A WinForms control that edits one tubing string's tubular sections in a grid, with a label
 * showing the total tubing length and unit-aware column headers. Initialize(Manager) must run
 * first: it subscribes to unit changes and types the row binding, and `_manager` must be set
 * before an item is bound because header updates read `_manager.ClientUnits`. Initialize(item)
 * then points three binding sources at the item, its Parent and its TubularItems, and hooks the
 * Parent's PropertyChanged and the item's ValidationUpdated. Selection runs in a loop: RowEnter
 * writes Parent.SelectedTubularDataViewItem, Parent raises PropertyChanged, and the control then
 * re-colours the matching row.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Dml;
using SPTToolBox;
using SPTToolBox.DataGridViewSupport;
using FilterControlLibrary;
using O4W.DataGridViewExtensions;
using O4W.DataViewLayer;
using Properties = O4W.Properties;
using SPTToolBox.DataViewLayer;
using UnitConversion;
using TubularComponentType = Dml.TubularComponentType;

namespace O4W
{
    /// <summary>
    /// Hosts the tubular grid, its row and header context menus, and the error provider bound to
    /// the tubing-string item.
    /// </summary>
    public class TubingStringUserControl : UserControl
    {
        /// <summary>
        /// Set by Initialize(Manager); supplies ClientUnits for header labels and Repository for
        /// the component picker and the add-to-repository command.
        /// </summary>
        private Manager _manager;
        /// <summary>
        /// Null until an item is bound; handlers that check it do nothing while it is null, and the
        /// grid then shows only the column schema.
        /// </summary>
        private TubingstringDataViewItem _tubingstringDataViewItem;

        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        public TubingStringUserControl()
        {
            InitializeComponent();
            // With auto-generation off, only the seven designer columns appear, each bound through
            // its DataPropertyName.
            _tubularDataGridView.AutoGenerateColumns = false;
            ControlHandler.SetCommonProperties(_tubularDataGridView);
            
            DataGridViewErrorHandler.EnableErrorHandler(_tubularDataGridView);
            _tubularDataGridView.GrayOutWhenDisabled();
            _tubularDataGridView.SupportRightClickSelectCell();
        }

        public void Initialize(Manager manager)
        {
            // Detach from the previous manager so that calling this again neither leaves a handler
            // on the old manager nor subscribes twice.
            if (_manager != null)
                _manager.ClientUnits.VarUnitChanged -= OnUnitChanged;

            _manager = manager;
            
            _manager.ClientUnits.VarUnitChanged += OnUnitChanged;
            
            // Mono follows neither the designer's chained DataMember nor a later change of the row
            // type, so the rows' list is typed here and set directly in Initialize(item).
            _tubingTubularItemsBindingSource.DataMember = "";
            // Typing the list as TubularDataViewItem lets the columns' DataPropertyName values
            // resolve before any real item is bound.
            _tubingTubularItemsBindingSource.DataSource = typeof(TubularDataViewItem);
            _tubularDataGridView.DataSource = _tubingTubularItemsBindingSource;
            // UpdateColumnHeader does nothing while no item is bound, so here headers change only
            // if an item was bound earlier.
            UpdateColumnHeaders();
        }

        public void Initialize(TubingstringDataViewItem tubingstringDataViewItem)
        {
            // Unhook from the old item before replacing it, then hook the new one, so events from
            // a previous Parent never reach this control; passing null leaves nothing hooked.
            UnhookDataViewEvents();
            _tubingstringDataViewItem = tubingstringDataViewItem;
            HookDataViewEvents();

            if (_tubingstringDataViewItem != null)
            {
                // The item source drives the total-length label and the error provider, the Parent
                // source the tubing view, and the items source the grid rows.
                _tubingstringDataViewItemBindingSource.DataSource = tubingstringDataViewItem;
                _tubingDataViewBindingSource.DataSource = tubingstringDataViewItem.Parent;
                _tubingTubularItemsBindingSource.DataSource = tubingstringDataViewItem.TubularItems;
            }
            else
            {
                // Resetting each source to its type clears the displayed data while keeping the
                // bound controls' schema intact.
                _tubingstringDataViewItemBindingSource.DataSource = typeof(TubingstringDataViewItem);
                _tubingDataViewBindingSource.DataSource = typeof(TubingDataView);
                _tubingTubularItemsBindingSource.DataSource = typeof(TubularDataViewItem);
            }
    
            UpdateColumnHeaders();
        }

        /// <summary>
        /// Only the depth labels and the grid are toggled; the context menus stay as they are.
        /// </summary>
        public void Enable(bool enable)
        {
            _labelTotalDepth.Enabled = enable;
            _labelTotalDepthValue.Enabled = enable;
            _tubularDataGridView.Enabled = enable;
        }

        #region Private functions

        private void HookDataViewEvents()
        {
            if (null != _tubingstringDataViewItem)
            {
                // Assumes a bound item always has a non-null Parent.
                _tubingstringDataViewItem.Parent.PropertyChanged += TubingDataView_PropertyChanged;
                _tubingstringDataViewItem.ValidationUpdated += OnValidationUpdated;
            }
        }

        private void UnhookDataViewEvents()
        {
            if (null != _tubingstringDataViewItem)
            {
                _tubingstringDataViewItem.Parent.PropertyChanged -= TubingDataView_PropertyChanged;
                _tubingstringDataViewItem.ValidationUpdated -= OnValidationUpdated;
            }
        }

        private void UpdateColumnHeaders()
        {
            foreach (DataGridViewColumn col in _tubularDataGridView.Columns)
                UpdateColumnHeader(col);
        }

        /// <summary>
        /// Relabels only the columns whose property resolves, through Parent.ResolveUnitToken, to
        /// the variable whose unit changed; for example, a change to the variable behind
        /// InnerDiameter updates that header and any other column sharing its token.
        /// </summary>
        private void OnUnitChanged(IVarUnitManager sender, VarUnitChangedEventArgs e)
        {
            foreach (DataGridViewColumn column in _tubularDataGridView.Columns)
            {
                if (_tubingstringDataViewItem != null &&
                    _tubingstringDataViewItem.Parent.ResolveUnitToken(column.DataPropertyName) == e.strVariableName)
                {
                    UpdateColumnHeader(column);
                }
            }
        }

        private void OnValidationUpdated(object sender, EventArgs e)
        {
            // Refreshes the error icons after the item reports new validation results.
            _errorProvider.UpdateBinding();
        }

        private void UpdateColumnHeader(DataGridViewColumn column)
        {
            // Uses the manager's current client units to put the unit into the header text.
            if (_tubingstringDataViewItem != null)
                column.UpdateColumnHeaderWithUnit(
                    _manager.ClientUnits,
                    _tubingstringDataViewItem
                );
        }

        /// <summary>
        /// Reacts only to the button part of a TextAndButton cell, and reads the row and column
        /// from CurrentCell rather than from the event arguments. Only the component-name column
        /// opens the repository picker; the grid row index is then used directly as the index into
        /// TubularItems.
        /// </summary>
        [SuppressMessage("ReSharper", "ExpressionIsAlwaysNull")]
        [SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
        private void TubularDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // check ButtonClicked
            var args = e as TextAndButtonEventArgs;
            if (null == args || !args.ButtonClicked)
                return;

            var dataGrid = _tubularDataGridView;

            var cell = dataGrid.CurrentCell;
            if (null == cell)
                return;

            var rowIndex = cell.RowIndex;

            var column = dataGrid.Columns[cell.ColumnIndex];
            if (null == column)
                return;

            var bDataChanged = false;

            if (column.Equals(TubularComponentName))
            {
                // The picker lists jointed tubular strings from the manager's repository.
                var localForm = new StringFilterForm(_manager.Repository, StringFilterForm.StringTypes.TubularJointedString)
                {
                    FormIcon = Properties.Resources.ApplicationIcon
                };

                var localHelpProvider = Manager.CreateHelpProvider();
                localHelpProvider.SetShowHelp(localForm, true);
                localHelpProvider.SetHelpKeyword(localForm, "How_to_use/Casing/Material_Libraries.htm");
                localHelpProvider.SetHelpNavigator(localForm, HelpNavigator.Topic);

                localForm.ShowDialog();
                // DialogResult is read after the modal ShowDialog has closed; a cancelled dialog
                // leaves the row unchanged.
                if (localForm.DialogResult == DialogResult.OK)
                {
                    var selectedString = localForm.GetSelectedString();
                    _tubingstringDataViewItem.TubularItems[rowIndex].TubularComponent = (TubularComponentType) selectedString;
                    bDataChanged = true;
                }
            }

            if (bDataChanged)
            {
                // After the model changes, the row is repainted and any open in-place editor gets
                // the cell's new value so it does not keep showing the old text.
                _tubularDataGridView.InvalidateRow(rowIndex);
                var editingControl = dataGrid.EditingControl as TextAndButtonEditingControl;
                if (null != editingControl)
                {
                    editingControl.theTextBox.Text = cell.Value.ToString();
                }
            }
        }

        private void TubularDataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The row menu is attached only on a right-click over a cell; copy/paste items are
            // added and the repository item is enabled only when a single row maps to a tubular.
            if (e.Button == MouseButtons.Right)
            {
                //Handle right click of selectable rows.
                _tubularDataGridView.ContextMenuStrip = _tubularDataGridViewMenuStrip;
                _tubularDataGridView.AddCopyPasteContextMenuItem();

                _addElementToTubingRepositoryToolStripMenuItem.Enabled = IsTubingAddRepEnabled();
            }
        }

        private void TubularDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            // Clears the grid's context menu on every mouse press; the row menu is attached again
            // only by CellMouseDown on a right-click over a cell.
            _tubularDataGridView.ContextMenuStrip = null;
        }

        private void TubularDataGridView_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            //detect when the select tubing changes
            var dataGridView = sender as DataGridView;
            // Ignored unless the grid has focus, so row entries raised while rebinding or by code
            // do not change the selection.
            if (null == dataGridView || !dataGridView.Focused)
                return;

            var row = dataGridView.Rows[e.RowIndex];
            if (row.IsNewRow)
            {
                // Entering the new-row placeholder clears the selection instead of indexing past
                // the end of TubularItems.
                _tubingstringDataViewItem.Parent.SelectedTubularDataViewItem = null;
            }
            else if (dataGridView.Equals(_tubularDataGridView))
            {
                // Setting this raises the Parent's PropertyChanged, which leads back to
                // OnSelectedTubularDataViewItemChanged and the row highlight.
                _tubingstringDataViewItem.Parent.SelectedTubularDataViewItem = _tubingstringDataViewItem.TubularItems[row.Index];
            }   
        }

        private void ColumnContextMenuNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            // Only header cells get a menu; it holds the unit choices for the column's resolved
            // unit token and stays empty when the converter returns no menu.
            if (e.RowIndex < 0) //header?
            {
                if (sender is DataGridView dataGridView && e.ColumnIndex >= 0 && e.ColumnIndex < dataGridView.ColumnCount)
                {
                    var strip = new ContextMenuStrip();

                    var columnName = dataGridView.Columns[e.ColumnIndex].DataPropertyName;
                    var unitsMenu = Manager.UnitConverter.GetUnitSelectionMenu(_tubingstringDataViewItem.Parent.ResolveUnitToken(columnName),OnUnitItemSelect);
                    if (null != unitsMenu)
                        strip.Items.AddRange(unitsMenu.Items);

                    strip.Tag = dataGridView;
                    e.ContextMenuStrip = strip;
                }
            }
        }

        private void OnUnitItemSelect(object sender, EventArgs e)
        {
            // The unit menu item carries the unit in Name and the property name in Tag; ChangeUnit
            // applies the chosen unit to the Parent view.
            var unitItem = (ToolStripMenuItem) sender;
            var propertyName = (string) unitItem.Tag;
            DataViewBase.ChangeUnit(unitItem.Name, propertyName, _tubingstringDataViewItem.Parent);
        }

        /// <summary>
        /// Requires exactly one selected row or, failing that, exactly one selected cell. The
        /// resulting tubular is stored in the menu item's Tag, where the click handler reads it.
        /// </summary>
        private bool IsTubingAddRepEnabled()
        {
            int rowIndex = -1;

            //Can select single row only for toolstrip to be enabled
            if (_tubularDataGridView.SelectedRows.Count == 1)
            {
                rowIndex = _tubularDataGridView.SelectedRows[0].Index;
            }
            else if (_tubularDataGridView.SelectedCells.Count == 1)
            {
                rowIndex = _tubularDataGridView.SelectedCells[0].RowIndex;
            }

            bool isTubingAddRepEnabled = false;
            if (rowIndex != -1)
            {
                // GetTubular is indexed in the reverse of grid order, so the grid index is
                // mirrored first.
                var reverseRowIndex = ReverseTubingIndex(rowIndex);
                var tubular = _tubingstringDataViewItem.GetTubular(reverseRowIndex);
                isTubingAddRepEnabled = tubular != null;
                _addElementToTubingRepositoryToolStripMenuItem.Tag = tubular;
            }
            return isTubingAddRepEnabled;
        }

        private int ReverseTubingIndex(int rowIndex)
        {
            // Excludes the new-row placeholder and converts the count to the last index; with
            // three data rows plus the new row (Count 4), grid row 0 maps to 2 and row 2 maps to
            // 0.
            return _tubularDataGridView.Rows.Count - 1 - 1 - rowIndex;  //1 for add row, 1 for index position
        }

        private void OnCellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            // Header cells only, and only for columns whose unit token the converter knows, so the
            // hint appears just where the header menu offers units.
            if (_tubingstringDataViewItem != null && sender is DataGridView dataGridView && (e.RowIndex < 0 && e.ColumnIndex >= 0 && e.ColumnIndex < dataGridView.Columns.Count))
            {
                var columnName = dataGridView.Columns[e.ColumnIndex].DataPropertyName;
                if (Manager.UnitConverter.VariableInfo(_tubingstringDataViewItem.Parent.ResolveUnitToken(columnName)) != null)
                    e.ToolTipText = dataGridView.Columns[e.ColumnIndex].HeaderText + "\n(Right-click to change unit)";
            }
        }

        private void TubularDataGridViewMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (sender is ContextMenuStrip)
            {
                // Insert and delete are enabled from the grid's current state each time the menu
                // opens.
                var insertEnabled = ControlHandler.IsInsertEnabled(_tubularDataGridView);
                var deleteEnabled = ControlHandler.IsDeleteEnabled(_tubularDataGridView);

                _insertTubingRowAboveToolStripMenuItem.Enabled = insertEnabled;
                _deleteTubingRowsToolStripMenuItem.Enabled = deleteEnabled;

                // Tagging both items with the grid lets their click handlers find the grid without
                // naming it.
                _insertTubingRowAboveToolStripMenuItem.Tag = _tubularDataGridView;
                _deleteTubingRowsToolStripMenuItem.Tag = _tubularDataGridView;
            }
        }

        private void addElementToTubingRepositoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Tag was set by IsTubingAddRepEnabled; the `as` cast yields null if it holds
            // anything other than a TubularJointedComponent.
            _manager.Repository.AddUniqueRepository(_addElementToTubingRepositoryToolStripMenuItem.Tag as TubularJointedComponent);
        }

        private void deleteRowsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            if (menuItem != null && menuItem.Tag != null)
            {
                var dataGridView = menuItem.Tag as DataGridView;
                if (dataGridView != null)
                {
                    ControlHandler.DeleteRow(dataGridView);
                    // Clearing the selection after rows shift stops the highlight and any
                    // listeners from pointing at a moved or deleted row.
                    _tubingstringDataViewItem.Parent.SelectedTubularDataViewItem = null;
                }
            }
        }

        private void insertRowAboveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            if (menuItem != null && menuItem.Tag != null)
            {
                var dataGridView = menuItem.Tag as DataGridView;
                if (dataGridView != null)
                {
                    ControlHandler.InsertRow(dataGridView);
                    _tubingstringDataViewItem.Parent.SelectedTubularDataViewItem = null;
                }
            }
        }

        /// <summary>
        /// Matches by reference against each item's Tubular and returns -1 for null or when nothing
        /// matches.
        /// </summary>
        private int TubularToRowIndex(object tubular)
        {
            if (tubular != null)
            {
                for (int i = 0; i < _tubingstringDataViewItem.TubularItems.Count; i++)
                {
                    if (_tubingstringDataViewItem.TubularItems[i].Tubular == tubular)
                        return i;
                }
            }

            return -1;
        }

        private void RestoreCasingTubingBackColor()
        {
            var dataGrid = _tubularDataGridView;
            foreach (DataGridViewRow row in dataGrid.Rows)
            {
                // Resets every row that differs from the grid's default back colour, removing the
                // previous highlight.
                if (row.DefaultCellStyle.BackColor != dataGrid.DefaultCellStyle.BackColor)
                    row.DefaultCellStyle.BackColor = dataGrid.DefaultCellStyle.BackColor;
            }
        }

        private void OnSelectedTubularDataViewItemChanged()
        {
            RestoreCasingTubingBackColor();

            //check if the cassing or tubing is selected and change color if yes
            int rowIndex = TubularToRowIndex(_tubingstringDataViewItem.Parent.SelectedDmlObject);

            // A -1 from TubularToRowIndex, or an index beyond the grid, leaves every row
            // uncoloured; the new-row placeholder is never tinted.
            if (rowIndex >= 0 && rowIndex < _tubularDataGridView.Rows.Count)
            {
                DataGridViewRow dataGridViewRow = _tubularDataGridView.Rows[rowIndex];
                if (!dataGridViewRow.IsNewRow)
                    dataGridViewRow.DefaultCellStyle.BackColor = System.Drawing.Color.LightSkyBlue;
            }
        }

        /// <summary>
        /// Work around missing data binding on .DefaultCellStyle.BackColor property.
        /// </summary>
        private void TubingDataView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (null == _tubingstringDataViewItem)
                return;

            // Compares against the name produced from the property selector instead of a string
            // literal.
            if (e.PropertyName == _tubingstringDataViewItem.Parent.GetPropertyName(d => d.SelectedTubularDataViewItem))
            {
                OnSelectedTubularDataViewItemChanged();
            }
        }
        #endregion
  
        protected override void Dispose(bool disposing)
        {
            // The container owns the binding sources, the menu strip and the error provider
            // created in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the value label's Text is bound with formatting to TotalTubingLength,
        /// the error provider watches the item source, and the items source starts chained to the
        /// item source through DataMember "TubularItems" until Initialize(Manager) replaces that
        /// chain.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TubingStringUserControl));
            this._labelTotalDepthValue = new System.Windows.Forms.Label();
            this._tubingstringDataViewItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._labelTotalDepth = new System.Windows.Forms.Label();
            this._tubularDataGridView = new System.Windows.Forms.DataGridView();
            this.SectionLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TubularComponentName = new SPTToolBox.TextAndButtonColumn();
            this.InnerDiameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OuterDiameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Density = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HeatCapacity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Conductivity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._tubingTubularItemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._tubularDataGridViewMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._addElementToTubingRepositoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this._insertTubingRowAboveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._deleteTubingRowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this._tubingDataViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._tubingstringDataViewItemBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tubularDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tubingTubularItemsBindingSource)).BeginInit();
            this._tubularDataGridViewMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tubingDataViewBindingSource)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _labelTotalDepthValue
            // 
            this._labelTotalDepthValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._tubingstringDataViewItemBindingSource, "TotalTubingLength", true));
            this._labelTotalDepthValue.Dock = System.Windows.Forms.DockStyle.Left;
            this._labelTotalDepthValue.Location = new System.Drawing.Point(200, 0);
            this._labelTotalDepthValue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._labelTotalDepthValue.Name = "_labelTotalDepthValue";
            this._labelTotalDepthValue.Size = new System.Drawing.Size(60, 25);
            this._labelTotalDepthValue.TabIndex = 3;
            this._labelTotalDepthValue.Text = "###";
            this._labelTotalDepthValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tubingstringDataViewItemBindingSource
            // 
            this._tubingstringDataViewItemBindingSource.DataSource = typeof(TubingstringDataViewItem);
            // 
            // _labelTotalDepth
            // 
            this._labelTotalDepth.AutoSize = true;
            this._labelTotalDepth.Dock = System.Windows.Forms.DockStyle.Left;
            this._labelTotalDepth.Location = new System.Drawing.Point(2, 0);
            this._labelTotalDepth.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._labelTotalDepth.Name = "_labelTotalDepth";
            this._labelTotalDepth.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._labelTotalDepth.Size = new System.Drawing.Size(194, 25);
            this._labelTotalDepth.TabIndex = 2;
            this._labelTotalDepth.Text = "Tubing total measured depth:";
            this._labelTotalDepth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tubularDataGridView
            // 
            this._tubularDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this._tubularDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._tubularDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._tubularDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SectionLength,
            this.TubularComponentName,
            this.InnerDiameter,
            this.OuterDiameter,
            this.Density,
            this.HeatCapacity,
            this.Conductivity});
            this._tubularDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tubularDataGridView.Location = new System.Drawing.Point(0, 0);
            this._tubularDataGridView.Margin = new System.Windows.Forms.Padding(2);
            this._tubularDataGridView.Name = "_tubularDataGridView";
            this._tubularDataGridView.RowTemplate.Height = 24;
            this._tubularDataGridView.Size = new System.Drawing.Size(815, 122);
            this._tubularDataGridView.TabIndex = 0;
            this._tubularDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.TubularDataGridView_CellContentClick);
            this._tubularDataGridView.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.ColumnContextMenuNeeded);
            this._tubularDataGridView.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.TubularDataGridView_CellMouseDown);
            this._tubularDataGridView.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.OnCellToolTipTextNeeded);
            this._tubularDataGridView.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.TubularDataGridView_RowEnter);
            this._tubularDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TubularDataGridView_MouseDown);
            // 
            // SectionLength
            // 
            this.SectionLength.DataPropertyName = "SectionLength";
            this.SectionLength.HeaderText = "Section length";
            this.SectionLength.Name = "SectionLength";
            this.SectionLength.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.SectionLength.Width = 80;
            // 
            // TubularComponentName
            // 
            this.TubularComponentName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.TubularComponentName.DataPropertyName = "TubularComponentName";
            this.TubularComponentName.EnableEdit = true;
            this.TubularComponentName.HeaderText = "Tubular component name";
            this.TubularComponentName.MinimumWidth = 60;
            this.TubularComponentName.Name = "TubularComponentName";
            // 
            // InnerDiameter
            // 
            this.InnerDiameter.DataPropertyName = "InnerDiameter";
            this.InnerDiameter.HeaderText = "Inner diameter";
            this.InnerDiameter.Name = "InnerDiameter";
            this.InnerDiameter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.InnerDiameter.Width = 80;
            // 
            // OuterDiameter
            // 
            this.OuterDiameter.DataPropertyName = "OuterDiameter";
            this.OuterDiameter.HeaderText = "Outer diameter";
            this.OuterDiameter.Name = "OuterDiameter";
            this.OuterDiameter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.OuterDiameter.Width = 80;
            // 
            // Density
            // 
            this.Density.DataPropertyName = "Density";
            this.Density.HeaderText = "Density";
            this.Density.Name = "Density";
            this.Density.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Density.Width = 80;
            // 
            // HeatCapacity
            // 
            this.HeatCapacity.DataPropertyName = "HeatCapacity";
            this.HeatCapacity.HeaderText = "Heat capacity";
            this.HeatCapacity.Name = "HeatCapacity";
            this.HeatCapacity.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.HeatCapacity.Width = 80;
            // 
            // Conductivity
            // 
            this.Conductivity.DataPropertyName = "Conductivity";
            this.Conductivity.HeaderText = "Conductivity";
            this.Conductivity.Name = "Conductivity";
            this.Conductivity.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Conductivity.Width = 87;
            // 
            // _tubingTubularItemsBindingSource
            // 
            this._tubingTubularItemsBindingSource.DataMember = "TubularItems";
            this._tubingTubularItemsBindingSource.DataSource = this._tubingstringDataViewItemBindingSource;
            // 
            // _tubularDataGridViewMenuStrip
            // 
            this._tubularDataGridViewMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._addElementToTubingRepositoryToolStripMenuItem,
            this._toolStripSeparator,
            this._insertTubingRowAboveToolStripMenuItem,
            this._deleteTubingRowsToolStripMenuItem});
            this._tubularDataGridViewMenuStrip.Name = "_tubularDataGridViewMenuStrip";
            this._tubularDataGridViewMenuStrip.Size = new System.Drawing.Size(310, 82);
            this._tubularDataGridViewMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.TubularDataGridViewMenuStrip_Opening);
            // 
            // _addElementToTubingRepositoryToolStripMenuItem
            // 
            this._addElementToTubingRepositoryToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_addElementToTubingRepositoryToolStripMenuItem.Image")));
            this._addElementToTubingRepositoryToolStripMenuItem.Name = "_addElementToTubingRepositoryToolStripMenuItem";
            this._addElementToTubingRepositoryToolStripMenuItem.Size = new System.Drawing.Size(309, 24);
            this._addElementToTubingRepositoryToolStripMenuItem.Text = "Add element to tubing repository...";
            this._addElementToTubingRepositoryToolStripMenuItem.Click += new System.EventHandler(this.addElementToTubingRepositoryToolStripMenuItem_Click);
            // 
            // _toolStripSeparator
            // 
            this._toolStripSeparator.Name = "_toolStripSeparator";
            this._toolStripSeparator.Size = new System.Drawing.Size(306, 6);
            // 
            // _insertTubingRowAboveToolStripMenuItem
            // 
            this._insertTubingRowAboveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_insertTubingRowAboveToolStripMenuItem.Image")));
            this._insertTubingRowAboveToolStripMenuItem.Name = "_insertTubingRowAboveToolStripMenuItem";
            this._insertTubingRowAboveToolStripMenuItem.ShortcutKeyDisplayString = "Ins";
            this._insertTubingRowAboveToolStripMenuItem.Size = new System.Drawing.Size(309, 24);
            this._insertTubingRowAboveToolStripMenuItem.Text = "Insert Row Above";
            this._insertTubingRowAboveToolStripMenuItem.Click += new System.EventHandler(this.insertRowAboveToolStripMenuItem_Click);
            // 
            // _deleteTubingRowsToolStripMenuItem
            // 
            this._deleteTubingRowsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_deleteTubingRowsToolStripMenuItem.Image")));
            this._deleteTubingRowsToolStripMenuItem.Name = "_deleteTubingRowsToolStripMenuItem";
            this._deleteTubingRowsToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Del";
            this._deleteTubingRowsToolStripMenuItem.Size = new System.Drawing.Size(309, 24);
            this._deleteTubingRowsToolStripMenuItem.Text = "Delete Row(s)";
            this._deleteTubingRowsToolStripMenuItem.Click += new System.EventHandler(this.deleteRowsToolStripMenuItem_Click);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            this._errorProvider.DataSource = this._tubingstringDataViewItemBindingSource;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this._tubularDataGridView);
            this.panel1.Location = new System.Drawing.Point(10, 37);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(815, 122);
            this.panel1.TabIndex = 10;
            // 
            // _tubingDataViewBindingSource
            // 
            this._tubingDataViewBindingSource.DataSource = typeof(TubingDataView);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._labelTotalDepthValue, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._labelTotalDepth, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 7);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(298, 25);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // TubingStringUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(550, 0);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TubingStringUserControl";
            this.Size = new System.Drawing.Size(829, 173);
            ((System.ComponentModel.ISupportInitialize)(this._tubingstringDataViewItemBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tubularDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tubingTubularItemsBindingSource)).EndInit();
            this._tubularDataGridViewMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._tubingDataViewBindingSource)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        // ReSharper disable once InconsistentNaming
        private Label _labelTotalDepthValue;
        // ReSharper disable once InconsistentNaming
        private Label _labelTotalDepth;

        /// <summary>
        /// The single grid every handler works on; its rows mirror TubularItems, with the new-row
        /// placeholder last.
        /// </summary>
        private DataGridView _tubularDataGridView;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The tubing view source, which Initialize(item) points at the item's Parent.
        /// </summary>
        private BindingSource _tubingDataViewBindingSource;
        private BindingSource _tubingstringDataViewItemBindingSource;
        /// <summary>
        /// The row source for the grid.
        /// </summary>
        private BindingSource _tubingTubularItemsBindingSource;
        private ContextMenuStrip _tubularDataGridViewMenuStrip;
        private ToolStripMenuItem _addElementToTubingRepositoryToolStripMenuItem;
        private ToolStripSeparator _toolStripSeparator;
        private ToolStripMenuItem _insertTubingRowAboveToolStripMenuItem;
        private ToolStripMenuItem _deleteTubingRowsToolStripMenuItem;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Panel panel1;
        private DataGridViewTextBoxColumn SectionLength;
        /// <summary>
        /// Compared by reference in CellContentClick to decide whether the repository picker opens.
        /// </summary>
        private TextAndButtonColumn TubularComponentName;
        private DataGridViewTextBoxColumn InnerDiameter;
        private DataGridViewTextBoxColumn OuterDiameter;
        private DataGridViewTextBoxColumn Density;
        private DataGridViewTextBoxColumn HeatCapacity;
        private DataGridViewTextBoxColumn Conductivity;
        private TableLayoutPanel tableLayoutPanel1;
    }
}
