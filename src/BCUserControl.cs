/*
 * Edits one boundary-condition item in a WinForms control: the designer's binding sources tie the
 * node-type and fluid radio buttons, the fluid combo boxes and the time-series grid to the item.
 * Initialize swaps in a new item, re-points the binding sources to its lists and moves the event
 * handlers from the old item to the new one. The item's PropertyChanged and unit-change events
 * then drive column and panel visibility, column headers and the case's fluid tags. Right-clicking
 * the grid gives a unit menu on header cells and an insert/delete row menu on cells. CanUndo,
 * CanRedo, Undo and Redo act on the item set by Initialize.
 */
using O4W.DataGridViewExtensions;
using O4W.DataViewLayer;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SPTToolBox;
using SPTToolBox.DataGridViewSupport;
using SPTToolBox.DataViewLayer;
using UnitConversion;

namespace O4W
{
    internal partial class BCUserControl : UserControl, IO4WControl
    {
        /// <summary>
        /// Item now shown and bound; it stays null until Initialize is given one, and the handlers
        /// from HookEvents are attached to it.
        /// </summary>
        private BCDataViewItem _bcDataViewItem;

        /// <summary>
        /// Gives the client units for column headers and the case production data that
        /// OnPropertyChanged writes fluid tags into.
        /// </summary>
        private readonly Manager _manager;

        public BCUserControl( ControlHandler controlHandler )
        {
            // Runs first because the calls below configure the grid and the form that it creates.
            InitializeComponent();

            _manager = controlHandler.Manager;
            ControlHandler.SetCommonProperties( bcTimeSeriesDataGridView );
            DataGridViewErrorHandler.EnableErrorHandler( bcTimeSeriesDataGridView );
            DataGridViewStyleHelper.GrayOutWhenDisabled( bcTimeSeriesDataGridView );
            EnterKeySupport.EnableEnterKeySupport( this );
            Manager.SetHelpPage( this, "How_to_use/Boundary_Conditions.htm" );
        }

        public bool CanUndo()
        {
            return _bcDataViewItem.CanUndo();
        }

        public bool CanRedo()
        {
            return _bcDataViewItem.CanRedo();
        }

        public void Undo()
        {
            // The scope object is disposed as soon as the item's undo returns, even if that
            // throws.
            using ( new DataGridViewNullCurrent( bcTimeSeriesDataGridView ) ) {
                _bcDataViewItem.Undo();
            }
        }

        public void Redo()
        {
            using ( new DataGridViewNullCurrent( bcTimeSeriesDataGridView ) ) {
                _bcDataViewItem.Redo();
            }
        }

        /// <summary>
        /// Handlers come off the old item before the field changes, so the old item no longer
        /// drives this control. With a null item the binding sources keep their last data, and
        /// UpdateColumnHeaders changes nothing because UpdateColumnHeader skips a null item.
        /// </summary>
        public void Initialize( BCDataViewItem bcDataViewItem )
        {
            UnhookEvents();
            _bcDataViewItem = bcDataViewItem;
            HookEvents();

            if ( _bcDataViewItem != null ) {
                // Mono drops the designer's chained DataMembers and fails when a chained list
                // follows a new item: the lists are given directly, with no current row left.
                bcTimeSeriesDataGridView.CurrentCell = null;
                itemsBindingSource.DataMember = "";
                itemsBindingSource.DataSource = _bcDataViewItem.Items;
                fluidTagsBindingSource.DataMember = "";
                fluidTagsBindingSource.DataSource = _bcDataViewItem.FluidTags;
                drillingFluidTagsBindingSource.DataMember = "";
                drillingFluidTagsBindingSource.DataSource = _bcDataViewItem.DrillingFluidTags;
                // The parent source is given the item only after the three list sources point at
                // the item's own collections.
                BcDataViewItemBindingSource.DataSource = _bcDataViewItem;
                // Mono never binds the controls of a tab page taken out before it was shown (the
                // second tubing tab); adding the bindings again binds them.
                AddBindingsAgain( this );
                // Makes the grid re-read the item's rows after rebinding; UpdateVisibility then
                // matches columns and panels to the item's flags.
                _bcDataViewItem.Items.ResetBindings();
                UpdateVisibility();
            }

            UpdateColumnHeaders();
        }

        /// <summary>
        /// Walks the whole control tree depth first. The bindings are copied into an array before
        /// Clear, because Clear empties the collection; they are then added back in their old
        /// order.
        /// </summary>
        private static void AddBindingsAgain( Control control )
        {
            var bindings = new Binding[control.DataBindings.Count];
            control.DataBindings.CopyTo( bindings, 0 );
            control.DataBindings.Clear();
            foreach ( var binding in bindings ) {
                control.DataBindings.Add( binding );
            }
            foreach ( Control child in control.Controls ) {
                AddBindingsAgain( child );
            }
        }

        private void HookEvents()
        {
            if ( _bcDataViewItem != null ) {
                _bcDataViewItem.PropertyChanged += OnPropertyChanged;
                _bcDataViewItem.UnitHandler.ClientUnitChanged += OnUnitChanged;
            }
        }

        private void UnhookEvents()
        {
            if ( _bcDataViewItem != null ) {
                _bcDataViewItem.PropertyChanged -= OnPropertyChanged;
                _bcDataViewItem.UnitHandler.ClientUnitChanged -= OnUnitChanged;
            }
        }

        /// <summary>
        /// Only columns whose resolved unit token equals the changed variable name get a new
        /// header. For example, if only the Pressure column resolves to that name, only the
        /// Pressure header is rewritten.
        /// </summary>
        private void OnUnitChanged( IVarUnitManager sender, VarUnitChangedEventArgs e )
        {
            foreach ( DataGridViewColumn column in bcTimeSeriesDataGridView.Columns ) {
                if ( _bcDataViewItem.ResolveUnitToken( column.DataPropertyName ) == e.strVariableName ) {
                    UpdateColumnHeader( column );
                }
            }
        }

        /// <summary>
        /// A change to any of the six listed flags re-runs UpdateVisibility. A FluidTag change
        /// copies the tags of every production boundary condition, not only this item's, plus the
        /// annulus tag into the case's production fluid tags.
        /// </summary>
        private void OnPropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            if ( e.PropertyName == PropertyResolver.GetPropertyName<BCDataViewItem>( _bcDataViewItem, v => v.UseTotalFractions )
                 || e.PropertyName == PropertyResolver.GetPropertyName<BCDataViewItem>( _bcDataViewItem, v => v.DontUseTotalFractions )
                 || e.PropertyName == PropertyResolver.GetPropertyName<BCDataViewItem>( _bcDataViewItem, v => v.UseInhibitor )
                 || e.PropertyName == PropertyResolver.GetPropertyName<BCDataViewItem>( _bcDataViewItem, v => v.UseDrillingFluid )
                 || e.PropertyName == PropertyResolver.GetPropertyName<BCDataViewItem>( _bcDataViewItem, v => v.UseDrillingFluidVisible )
                 || e.PropertyName == PropertyResolver.GetPropertyName<BCDataViewItem>( _bcDataViewItem, v => v.UsePressureBoundary ) ) {
                UpdateVisibility();
            }
            else if ( e.PropertyName == PropertyResolver.GetPropertyName<BCDataViewItem>( _bcDataViewItem, v => v.FluidTag ) ) {
                // ProductionFluidTag is indexed with each boundary condition's position, so it
                // needs at least as many entries as ProductionBoundaryCondition.
                for ( int index = 0; index < _manager.Case.Production.ProductionBoundaryCondition.Count; index++ ) {
                    _manager.Case.Production.ProductionFluidTag[index] = _manager.Case.Production.ProductionBoundaryCondition[index].FluidTag;
                }

                _manager.Case.Production.AnnulusFluidTag = _manager.Case.Production.AnnulusBoundaryCondition.FluidTag;
            }
        }

        private void UpdateColumnHeaders()
        {
            foreach ( DataGridViewColumn column in bcTimeSeriesDataGridView.Columns ) {
                UpdateColumnHeader( column );
            }
        }

        private void UpdateColumnHeader( DataGridViewColumn column )
        {
            if ( _bcDataViewItem != null ) {
                column.UpdateColumnHeaderWithUnit( _manager.ClientUnits, _bcDataViewItem );
            }
        }

        /// <summary>
        /// RowIndex below zero means a header cell, and ColumnIndex of zero or more leaves out the
        /// top-left corner. The hint is added only when the unit converter knows the column's
        /// DataPropertyName, so a column it does not know gets no tooltip.
        /// </summary>
        private void bcTimeSeriesDataGridView_CellToolTipTextNeeded( object sender, DataGridViewCellToolTipTextNeededEventArgs e )
        {
            var dataGridView = (DataGridView)sender;
            if ( e.RowIndex < 0 && e.ColumnIndex >= 0 ) {
                string dataPropertyName = dataGridView.Columns[e.ColumnIndex].DataPropertyName;

                if ( Manager.UnitConverter.VariableInfo( dataPropertyName ) != null ) {
                    e.ToolTipText = dataGridView.Columns[e.ColumnIndex].HeaderText + "\n(Right-click to change unit)";
                }
            }
        }

        /// <summary>
        /// A new menu is built on each header right-click. If the converter returns no unit menu,
        /// an empty menu is still assigned. The grid is stored in Tag for OnUnitSelected to find.
        /// </summary>
        private void bcTimeSeriesDataGridView_CellContextMenuStripNeeded( object sender, DataGridViewCellContextMenuStripNeededEventArgs e )
        {
            var dataGridView = (DataGridView)sender;
            if ( e.RowIndex < 0 && e.ColumnIndex >= 0 )     // Right click in header cells.
            {
                string dataPropertyName = dataGridView.Columns[e.ColumnIndex].DataPropertyName;

                var contextMenuStrip = new ContextMenuStrip();
                ContextMenuStrip unitSelectionMenu = Manager.UnitConverter.GetUnitSelectionMenu( _bcDataViewItem.ResolveUnitToken( dataPropertyName ), OnUnitSelected );
                if ( unitSelectionMenu != null ) {
                    contextMenuStrip.Items.AddRange( unitSelectionMenu.Items );
                }
                contextMenuStrip.Tag = dataGridView;
                e.ContextMenuStrip = contextMenuStrip;
            }
        }

        /// <summary>
        /// The grid is reached through OwnerItem.Owner.Tag, so the clicked item must sit in a
        /// submenu under a top-level item of the menu built above. The unit token comes from the
        /// item's Tag and the item's Name is passed on as the first argument; the change is applied
        /// to the grid's DataSource, which is itemsBindingSource.
        /// </summary>
        private static void OnUnitSelected( object sender, EventArgs e )
        {
            var toolStripMenuItem = (ToolStripMenuItem)sender;
            string unitToken = (string)toolStripMenuItem.Tag;
            var dataGridView = (DataGridView)toolStripMenuItem.OwnerItem.Owner.Tag;
            DataViewBase.ChangeUnit( toolStripMenuItem.Name, unitToken, dataGridView.DataSource );
        }

        private void bcTimeSeriesDataGridView_MouseDown( object sender, MouseEventArgs e )
        {
            // The grid loses its row menu on every press. CellMouseDown attaches it again for
            // right-clicks on cells. An empty grid, which has no new-row line, keeps it.
            bcTimeSeriesDataGridView.ContextMenuStrip = bcTimeSeriesDataGridView.RowCount == 0 ? contextMenuStrip : null;
        }

        /// <summary>
        /// Only the right button attaches the row menu, and each right press also calls
        /// AddCopyPasteContextMenuItem.
        /// </summary>
        private void bcTimeSeriesDataGridView_CellMouseDown( object sender, DataGridViewCellMouseEventArgs e )
        {
            if ( e.Button == MouseButtons.Right ) {
                bcTimeSeriesDataGridView.ContextMenuStrip = contextMenuStrip;
                bcTimeSeriesDataGridView.AddCopyPasteContextMenuItem();
            }
        }

        /// <summary>
        /// Insert and delete are re-checked each time the menu opens, so their enabled state
        /// follows the grid's current selection.
        /// </summary>
        private void contextMenuStrip_Opening( object sender, CancelEventArgs e )
        {
            if ( sender is ContextMenuStrip ) {
                bool isInsertEnabled = ControlHandler.IsInsertEnabled( bcTimeSeriesDataGridView );
                bool isDeleteEnabled = ControlHandler.IsDeleteEnabled( bcTimeSeriesDataGridView );

                insertRowAboveToolStripMenuItem.Enabled = isInsertEnabled;
                deleteRowsToolStripMenuItem.Enabled = isDeleteEnabled;
            }
        }

        private void deleteRowsToolStripMenuItem_Click( object sender, EventArgs e )
        {
            ControlHandler.DeleteRow( bcTimeSeriesDataGridView );
        }

        private void insertRowAboveToolStripMenuItem_Click( object sender, EventArgs e )
        {
            ControlHandler.InsertRow( bcTimeSeriesDataGridView );
        }

        /// <summary>
        /// Drilling fluid counts only while its option is visible. For example,
        /// UseDrillingFluidVisible false with UseDrillingFluid true gives false, so the gas and
        /// water columns and the water-fraction panel stay shown.
        /// </summary>
        private void UpdateVisibility()
        {
            if ( _bcDataViewItem == null ) return;

            bool useDrillingFluid = _bcDataViewItem.UseDrillingFluidVisible && _bcDataViewItem.UseDrillingFluid;
            bool useTotalFractions = _bcDataViewItem.UseTotalFractions;
            bool useInhibitor = _bcDataViewItem.UseInhibitor;

            UpdateColumnsVisibility( useDrillingFluid, useTotalFractions, useInhibitor );
            // The drilling panel and the plain "Production fluid" label panel share one location,
            // and exactly one of them is shown. The drilling choice appears only for a pressure
            // boundary with the option visible.
            ShowMudSelection( _bcDataViewItem.UseDrillingFluidVisible && _bcDataViewItem.UsePressureBoundary );
            ShowFractionSelection( !useDrillingFluid );
        }

        /// <summary>
        /// Every column is hidden first, then only the wanted ones are shown. For example, total
        /// fractions on, inhibitor off and no drilling fluid shows Time, Pressure, Temperature, Gas
        /// fraction and Total water fraction. Drilling fluid hides the gas and water columns but
        /// leaves the inhibitor columns shown.
        /// </summary>
        private void UpdateColumnsVisibility( bool useDrillingFluid, bool useTotalFractions, bool useInhibitor )
        {
            foreach ( DataGridViewColumn column in bcTimeSeriesDataGridView.Columns ) {
                column.Visible = false;
            }

            TimeColumn.Visible = true;
            PressureColumn.Visible = true;
            TemperatureColumn.Visible = true;

            TotalInhibitorFractionColumn.Visible = useTotalFractions & useInhibitor;
            InhibitorFractionColumn.Visible = !useTotalFractions & useInhibitor;

            if ( !useDrillingFluid ) {
                GasFractionColumn.Visible = true;
                TotalWaterFractionColumn.Visible = useTotalFractions;
                WaterFractionColumn.Visible = !useTotalFractions;
            }
        }

        private void ShowMudSelection( bool show )
        {
            _panelBoundaryFluidWithDrilling.Visible = show;
            _panelBoundaryFluidWithoutDrilling.Visible = !show;
        }

        private void ShowFractionSelection( bool show )
        {
            _panelWaterFraction.Visible = show;
        }
    }
}
