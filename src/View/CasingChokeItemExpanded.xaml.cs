using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using O4W.DataViewLayer;
using Dml;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace O4W.View
{
    /// <summary>
    /// Casing choke page.
    /// </summary>
    public partial class CasingChokeItemExpanded : UserControl
    {

        /// <summary>
        /// The commands are static, so every instance of this control shares them and their gesture
        /// lists.
        /// </summary>
        public static RoutedCommand CommandInsertItemAbove = new RoutedCommand();
        public static RoutedCommand CommandDeleteItems = new RoutedCommand();
        public static RoutedCommand CommandAddNewItem = new RoutedCommand();

        private TelerikRadGridViewBindColumnHeaders _bindColumnHeaders;

        public CasingChokeItemExpanded()
        {
            InitializeComponent();
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Cycle);
            // Add 'Ctrl + I' as a shortcut key for 'CommandInsertItemAbove'.
            CommandInsertItemAbove.InputGestures.Add(new KeyGesture(Key.I, ModifierKeys.Control));
            // Add 'Ctrl + Delete' as a shortcut key for 'CommandDeleteItems'.
            CommandDeleteItems.InputGestures.Add(new KeyGesture(Key.Delete, ModifierKeys.Control));
            // Initialize the instance of the '_bindColumnHeaders' class variable.
            _bindColumnHeaders = new TelerikRadGridViewBindColumnHeaders(_timeSeriesItemsGridView);
            _timeSeriesItemsGridView.Loaded += ItemsGridView_Loaded;
        }

        /// <summary>
        /// Recreates the header binding when the grid is loaded again after an unload.
        /// </summary>
        private void ItemsGridView_Loaded(object sender, RoutedEventArgs e)
        {
            if (_bindColumnHeaders == null)
            {
                _bindColumnHeaders = new TelerikRadGridViewBindColumnHeaders(_timeSeriesItemsGridView);
            }
        }

        /// <summary>
        /// Disposing here ties the header binding's lifetime to the grid; a control that is
        /// unloaded and loaded again gets a new instance when the grid is loaded.
        /// </summary>
        private void ItemsGridView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_bindColumnHeaders != null)
            {
                _bindColumnHeaders.Dispose();
                _bindColumnHeaders = null;
            }
        }

        /// <summary>
        /// Does nothing when the page is not bound to a casing choke item.
        /// </summary>
        private void ButtonPlotVariables_Click(object sender, RoutedEventArgs e)
        {
            var item = DataContext as CasingChokeDataViewItem;
            if (item == null)
            {
                return;
            }

            PlotVariablesSelectionHelper.SelectPlotVariables(item);
        }

        #region Event handlers for the 'ContextMenu' elements.

        /// <summary>
        /// Populates the length unit items in the 'ContextMenu'.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MdUnitMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Each unit menu is rebuilt on every open, so it reflects the parent's current unit
            // list and selection rather than a snapshot from load time.
            var contextMenu = sender as ContextMenu;
            var dataViewItem = DataContext as CasingChokeDataViewItem;
            if (contextMenu == null || dataViewItem == null)
            {
                return;
            }

            // Choosing a unit sets it on the parent, so the change applies to every item sharing
            // that parent, not just this choke.
            ContextMenuHelper.BuildUnitContextMenu(contextMenu
                , dataViewItem.Parent.LengthUnits
                , dataViewItem.Parent.LengthUnit
                , menuItem => dataViewItem.Parent.LengthUnit = menuItem.Tag as UnitConversion.Unit);
        }

        /// <summary>
        /// Populates the length unit items in the 'ContextMenu'.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InnerDiameterUnitMenu_Opened(object sender, RoutedEventArgs e)
        {
            var contextMenu = sender as ContextMenu;
            var dataViewItem = DataContext as CasingChokeDataViewItem;
            if (contextMenu == null || dataViewItem == null)
            {
                return;
            }

            ContextMenuHelper.BuildUnitContextMenu(contextMenu
                , dataViewItem.Parent.ValveDiameterUnits
                , dataViewItem.Parent.ValveDiameterUnit
                , menuItem => dataViewItem.Parent.ValveDiameterUnit = menuItem.Tag as UnitConversion.Unit);
        }

        /// <summary>
        /// Populates the time unit items in the 'ContextMenu'.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimeUnitMenu_Opened(object sender, RoutedEventArgs e)
        {
            var contextMenu = sender as ContextMenu;
            var dataViewItem = DataContext as CasingChokeDataViewItem;
            if (contextMenu == null || dataViewItem == null)
            {
                return;
            }

            ContextMenuHelper.BuildUnitContextMenu(contextMenu
                , dataViewItem.Parent.TimeUnits
                , dataViewItem.Parent.TimeUnit
                , menuItem => dataViewItem.Parent.TimeUnit = menuItem.Tag as UnitConversion.Unit);
        }

        /// <summary>
        /// Populates the length unit items in the 'ContextMenu'.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpeningUnitMenu_Opened(object sender, RoutedEventArgs e)
        {
            // The opening column uses one of two unit families depending on how the opening is
            // expressed.
            var contextMenu = sender as ContextMenu;
            var dataViewItem = DataContext as CasingChokeDataViewItem;
            if (contextMenu == null || dataViewItem == null)
            {
                return;
            }

            // When the opening is a fraction-style value it uses the opening units; otherwise it
            // is a diameter and shares the valve diameter unit, so changing it here also changes
            // the diameter field's unit.
            if (dataViewItem.ValveOpening)
            {
                ContextMenuHelper.BuildUnitContextMenu(contextMenu
                    , dataViewItem.Parent.OpeningUnits
                    , dataViewItem.Parent.OpeningUnit
                    , menuItem => dataViewItem.Parent.OpeningUnit = menuItem.Tag as UnitConversion.Unit);
            }
            else
            {
                ContextMenuHelper.BuildUnitContextMenu(contextMenu
                , dataViewItem.Parent.ValveDiameterUnits
                , dataViewItem.Parent.ValveDiameterUnit
                , menuItem => dataViewItem.Parent.ValveDiameterUnit = menuItem.Tag as UnitConversion.Unit);
            }


        }

        #endregion Event handlers for the ContextMenu elements.

        #region Event handlers for buttons.

        /// <summary>
        /// Enter appends a new row; Ctrl+Delete deletes the selection, but only within the limit
        /// the choke item enforces on how many rows may remain.
        /// </summary>
        void _timeSeriesItemsGridView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Passing nulls is valid because AddNewItem reads neither argument.
                AddNewItem(null, null);
            }

            // If you press Ctrl + delete.
            if (e.Key == Key.Delete && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                // Without a bound choke item nothing is deleted, yet the key is still marked
                // handled so no other handler reacts to Ctrl+Delete.
                var dataViewItem = DataContext as CasingChokeDataViewItem;
                if (dataViewItem == null)
                {
                    // Doing this will prevent the shortcut from being overridden.
                    e.Handled = true;
                    return;
                }

                // Only allow delete if there is at least a number of item equal to the righe below.
                if ( dataViewItem.CanDeleteTimeSeriesItems(_timeSeriesItemsGridView.SelectedItems.Count))
                {
                    DeleteItems(null, null);
                }

                // Doing this will prevent the shortcut from being overridden.
                e.Handled = true;
            }                                  
        }

        #endregion Event handlers for buttons.

        #region 'CommandInsertItemAbove' event handlers

        /// <summary>
        /// The handler that determines whether the selected grid item can perform 'InsertItemAbove' operation.
        /// </summary>
        /// <param name="sender"> Event sender (source) </param>
        /// <param name="e"> Event Argument that has a reference to the 'CanExecute' property. </param>
        private void CanInsertItemAbove(object sender, CanExecuteRoutedEventArgs e)
        {
            // Defaults to disabled so that an empty selection or a non-time-series selection never
            // enables insertion.
            e.CanExecute = false;

            if (_timeSeriesItemsGridView.SelectedItem is ValveTimeSeriesDataViewItem)
            {
               e.CanExecute = ContextMenuHelper.IsInsertEnabled(_timeSeriesItemsGridView);
            }  
        }

        /// <summary>
        /// The event handler that inserts an empty item before the selected item in grid view.
        /// </summary>
        /// <param name="sender"> Event sender (source) </param>
        /// <param name="e"> Event Argument </param>
        private void InsertItemAbove(object sender, ExecutedRoutedEventArgs e)
        {
            // Assumes the page is bound to a casing choke item; CanInsertItemAbove only checks the
            // selection, not the data context.
            var casingChokeItem = this.DataContext as CasingChokeDataViewItem;
            var selectedItem = _timeSeriesItemsGridView.SelectedItem as ValveTimeSeriesDataViewItem;

            // Get SELECTED MODEL item from grid.
            var selectedIndex = casingChokeItem.TimeSeriesItems.IndexOf(selectedItem);
            // A selection not found in the bound collection leaves the list unchanged.
            if (selectedIndex == -1)
            {
                return;
            }

            // Create a new item and set defaults - this item will be inserted above previous item.
            var newDataViewItem = new ValveTimeSeriesDataViewItem();
            // The new row is initialized against this choke item so it uses the same parent units
            // as existing rows.
            newDataViewItem.Initialize(casingChokeItem, null);
     
            // Insert above previous item.
            casingChokeItem.TimeSeriesItems.Insert(selectedIndex, newDataViewItem);
        }
        #endregion
        #region 'CommandDeleteItems' event handlers

        /// <summary>
        /// The event handler that determines whether the selected item in the grid can perform the 'DeleteItems' operation.
        /// </summary>
        /// <param name="sender"> Event sender (source) </param>
        /// <param name="e"> Event Argument that has a reference to the 'CanExecute' property. </param>
        private void CanDeleteItems(object sender, CanExecuteRoutedEventArgs e)
        {
            // Deletion stays disabled until a choke item is bound, and then depends on how many
            // rows are selected.
            var dataViewItem = DataContext as CasingChokeDataViewItem;
            if (dataViewItem == null)
            {
                e.CanExecute = false;
                return;
            }

            // Only allow delete if there is at least a number of item equal to the righe below.
            e.CanExecute = dataViewItem.CanDeleteTimeSeriesItems(_timeSeriesItemsGridView.SelectedItems.Count);
        }

        /// <summary>
        /// The event handler that deletes the selected grid items.
        /// </summary>
        /// <param name="sender"> Event sender (source) </param>
        /// <param name="e"> Event Argument </param>
        private void DeleteItems(object sender, ExecutedRoutedEventArgs e)
        {
            // The selection is copied first because removing items from the bound collection
            // changes SelectedItems while it is being enumerated.
            var casingChokeDataViewItem = DataContext as CasingChokeDataViewItem;

            // Copy to temporary list of selected items.
            var selectedItems = _timeSeriesItemsGridView.SelectedItems.OfType<ValveTimeSeriesDataViewItem>().ToList();
            foreach (var selectedItem in selectedItems)
            {
                casingChokeDataViewItem.TimeSeriesItems.Remove(selectedItem);
            }
        }

        #endregion
        #region 'CommandAddNewItem' event handlers

        /// <summary>
        /// The event handler that activates the 'AddNewItem' operation when clicking '(*)' button added after the 'DataGrid' bottom row.
        /// </summary>
        /// <param name="sender"> Event sender (source) </param>
        /// <param name="e"> Event Argument </param>
        private void CanAddNewItem(object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding a row is always allowed, even with no selection or an empty series.
            e.CanExecute = true;
        }

        /// <summary>
        /// The event handler that adds a new data control item.
        /// </summary>
        /// <param name="sender"> Event sender (source) </param>
        /// <param name="e"> Event Argument </param>
        private void AddNewItem(object sender, ExecutedRoutedEventArgs e)
        {
            // Does nothing when no choke item is bound.
            var casingChokeDataViewItem = DataContext as CasingChokeDataViewItem;
            if (casingChokeDataViewItem != null)
            {
                // Get new item.
                ValveTimeSeriesDataViewItem valveTimeSeriesDataViewItem = casingChokeDataViewItem.AddNewItem();

                // Set 'CurrentItem' explicitly, so Id-cell receives current focus.	
                _timeSeriesItemsGridView.CurrentItem = valveTimeSeriesDataViewItem;
                // Clearing the selection after setting CurrentItem leaves focus on the new row
                // without it being selected for delete or insert commands.
                _timeSeriesItemsGridView.SelectedItem = null;
            }
        }
        #endregion


        #region Event handlers for the GridViewRow
        /// <summary>
        /// For the purpose of the unit context menu, when the right-clicking a row then it is also selected.
        /// </summary>
        /// <param name="sender"> Event sender (source) </param>
        /// <param name="e"> Event Argument </param>
        private void GridViewRow_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Selecting on right-click makes commands opened from the row's context menu act on
            // the clicked row instead of the previous selection.
            var row = sender as GridViewRow;
            if (row == null)
            {
                return;
            }
            row.IsSelected = true;
        }

        #endregion Event handlers for the GridViewRow


    }
}
