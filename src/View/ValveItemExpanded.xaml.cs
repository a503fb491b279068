using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using Telerik.Windows.Controls.GridView;
using O4W.DataViewLayer;

namespace O4W.View
{
    /// <summary>
    /// Interaction logic for ValveItemExpanded.xaml
    /// </summary>
    public partial class ValveItemExpanded : UserControl
    {
        public ValveItemExpanded()
        {
            InitializeComponent();

            // By default WPF change the tab focus inside the controls (cell to cell) but we want to move to the next control
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Cycle);

            // Add a key binding to the command InsertItemAbove
            CommandInsertItemAbove.InputGestures.Add(new KeyGesture(Key.I, ModifierKeys.Control));

            // Add a key binding to the command DeleteItems
            CommandDeleteItems.InputGestures.Add(new KeyGesture(Key.Delete, ModifierKeys.Control));

            // This instance survives the first Loaded event, because the Loaded handler builds a
            // helper only when the field is null.
            _bindColumnHeaders = new TelerikRadGridViewBindColumnHeaders(_timeSeriesItemsGridView);
            _timeSeriesItemsGridView.Loaded += ItemsGridView_Loaded;
        }

        private void ItemsGridView_Loaded(object sender, RoutedEventArgs e)
        {
            // The field is null only after the Unloaded handler has disposed the helper, so a
            // reload gets a fresh helper and there is never more than one at a time.
            if (_bindColumnHeaders == null)
            {
                _bindColumnHeaders = new TelerikRadGridViewBindColumnHeaders(_timeSeriesItemsGridView);
            }
        }

        private void ItemsGridView_Unloaded(object sender, RoutedEventArgs e)
        {
            // The grid can be loaded again after Unloaded; ItemsGridView_Loaded then rebuilds
            // _bindColumnHeaders.
            if (_bindColumnHeaders != null)
            {
                // Setting the field to null after disposal is how the Loaded handler knows a new
                // helper is needed.
                _bindColumnHeaders.Dispose();
                _bindColumnHeaders = null;
            }
        }

        private void ButtonPlotVariables_Click(object sender, RoutedEventArgs e)
        {
            ValveDataViewItem dataViewItem = DataContext as ValveDataViewItem;
            
            if (dataViewItem == null)
            {
                return;
            }

            PlotVariablesSelectionHelper.SelectPlotVariables(dataViewItem);
        }

        /// <summary>
        /// The menu is rebuilt each time it opens, so it uses the Parent's current unit list and
        /// unit. The click callback casts the item's Tag to Unit with "as", which gives null if the
        /// Tag holds anything else.
        /// </summary>
        private void MdUnitMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu unitMenu = sender as ContextMenu;
            ValveDataViewItem dataViewItem = DataContext as ValveDataViewItem;
            
            if(unitMenu == null || dataViewItem == null)
            {
                return;
            }

            ContextMenuHelper.BuildUnitContextMenu(unitMenu, dataViewItem.Parent.LengthUnits, dataViewItem.Parent.LengthUnit,
                menuItem => dataViewItem.Parent.LengthUnit = menuItem.Tag as UnitConversion.Unit);
        }

        private void InnerDiameterUnitMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu unitMenu = sender as ContextMenu;
            ValveDataViewItem dataViewItem = DataContext as ValveDataViewItem;

            if (unitMenu == null || dataViewItem == null)
            {
                return;
            }

            ContextMenuHelper.BuildUnitContextMenu(unitMenu, dataViewItem.Parent.ValveDiameterUnits, dataViewItem.Parent.ValveDiameterUnit,
                menuItem => dataViewItem.Parent.ValveDiameterUnit = menuItem.Tag as UnitConversion.Unit);
        }

        private void TimeUnitMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu unitMenu = sender as ContextMenu;
            ValveDataViewItem dataViewItem = DataContext as ValveDataViewItem;

            if (unitMenu == null || dataViewItem == null)
            {
                return;
            }

            ContextMenuHelper.BuildUnitContextMenu(unitMenu, dataViewItem.Parent.TimeUnits, dataViewItem.Parent.TimeUnit,
                menuItem => dataViewItem.Parent.TimeUnit = menuItem.Tag as UnitConversion.Unit);
        }

        private void OpeningUnitMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu unitMenu = sender as ContextMenu;
            ValveDataViewItem dataViewItem = DataContext as ValveDataViewItem;

            if (unitMenu == null || dataViewItem == null)
            {
                return;
            }

            // When ValveOpening is true, the column shows an opening value with its own units.
            // When it is false, the menu uses the same diameter unit list and setter as
            // InnerDiameterUnitMenu_Opened.
            if (dataViewItem.ValveOpening)
            {
                ContextMenuHelper.BuildUnitContextMenu(unitMenu, dataViewItem.Parent.OpeningUnits, dataViewItem.Parent.OpeningUnit,
                    menuItem => dataViewItem.Parent.OpeningUnit = menuItem.Tag as UnitConversion.Unit);
            }
            else
            {
                ContextMenuHelper.BuildUnitContextMenu(unitMenu, dataViewItem.Parent.ValveDiameterUnits, dataViewItem.Parent.ValveDiameterUnit,
                    menuItem => dataViewItem.Parent.ValveDiameterUnit = menuItem.Tag as UnitConversion.Unit);
            }
        }

        #region Keyboard commands

        /// <summary>
        /// These fields are static, so every instance of the control shares the same command
        /// objects and their gesture lists.
        /// </summary>
        public static RoutedCommand CommandInsertItemAbove = new RoutedCommand();
        public static RoutedCommand CommandDeleteItems = new RoutedCommand();
        public static RoutedCommand CommandAddNewItem = new RoutedCommand();

        private void _timeSeriesItemsGridView_KeyUp(object sender, KeyEventArgs e)
        {
            // Return adds a row through the same method as the command. It passes null arguments
            // because AddNewItem does not read them. The key is not marked handled here.
            if (e.Key == Key.Return)
            {
                AddNewItem(null, null);
            }

            // Ctrl+Delete is also checked on KeyUp. Rows are deleted only if the data item accepts
            // the current selection count. The key is marked handled in every branch, including
            // when DataContext is not a valve item.
            if(e.Key == Key.Delete && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                ValveDataViewItem dataViewItem = DataContext as ValveDataViewItem;

                if (dataViewItem == null)
                {
                    e.Handled = true;
                    return;
                }

                if (dataViewItem.CanDeleteTimeSeriesItems(_timeSeriesItemsGridView.SelectedItems.Count))
                {   
                    DeleteItems(null, null);
                }
                e.Handled = true;
            }
        }

        private void CanInsertItemAbove(object sender, CanExecuteRoutedEventArgs e)
        {
            // Starts as false. The command is enabled only when the selected row is a valve
            // time-series item and the grid helper reports that inserting is allowed.
            e.CanExecute = false;
            if (_timeSeriesItemsGridView.SelectedItem is ValveTimeSeriesDataViewItem)
            {
                e.CanExecute = ContextMenuHelper.IsInsertEnabled(_timeSeriesItemsGridView);
            }
        }

        private void InsertItemAbove(object sender, ExecutedRoutedEventArgs e)
        {
            ValveDataViewItem parent = DataContext as ValveDataViewItem;
            ValveTimeSeriesDataViewItem selectedItem = _timeSeriesItemsGridView.SelectedItem as ValveTimeSeriesDataViewItem;
            // IndexOf returns -1 when the selection is null or not in the parent's collection, and
            // then nothing is inserted.
            int selectedItemIndex = parent.TimeSeriesItems.IndexOf(selectedItem);

            if (selectedItemIndex != -1)
            {
                ValveTimeSeriesDataViewItem item = new ValveTimeSeriesDataViewItem();

                item.Initialize(parent, null);

                // Inserting at the selected row's index pushes that row down, so the new row
                // appears above it. For example, if the row at index 2 is selected, the new item
                // goes to index 2 and the selected row moves to index 3.
                parent.TimeSeriesItems.Insert(selectedItemIndex, item);
            }
        }

        private void CanDeleteItems(object sender, CanExecuteRoutedEventArgs e)
        {
            ValveDataViewItem dataViewItem = DataContext as ValveDataViewItem;

            if (dataViewItem == null)
            {
                e.CanExecute = false;
                return;
            }

            // The selected row count is passed on, so the data item alone decides whether this
            // many rows may be deleted.
            e.CanExecute = dataViewItem.CanDeleteTimeSeriesItems(_timeSeriesItemsGridView.SelectedItems.Count);
        }

        private void DeleteItems(object sender, ExecutedRoutedEventArgs e)
        {
            ValveDataViewItem dataViewItem = DataContext as ValveDataViewItem;

            // Copy into a list so we won't attempt to modify the collection we are enumerating
            foreach (ValveTimeSeriesDataViewItem item in _timeSeriesItemsGridView.SelectedItems.OfType<ValveTimeSeriesDataViewItem>().ToList())
            {
                dataViewItem.TimeSeriesItems.Remove(item);
            }
        }

        private void CanAddNewItem(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, because AddNewItem itself does nothing when DataContext is not a
            // valve item.
            e.CanExecute = true;
        }

        private void AddNewItem(object sender, ExecutedRoutedEventArgs e)
        {
            ValveDataViewItem dataViewItem = DataContext as ValveDataViewItem;

            if (dataViewItem != null)
            {
                ValveTimeSeriesDataViewItem item = dataViewItem.AddNewTimeSeriesItem();
                // The new row becomes the current row and the selection is cleared. With no
                // selected item, CanInsertItemAbove reports false until the user selects a row.
                _timeSeriesItemsGridView.CurrentItem = item;
                _timeSeriesItemsGridView.SelectedItem = null;
            }
        }

        private void GridViewRow_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            GridViewRow row = sender as GridViewRow;

            if (row == null)
            {
                return;
            }

            // A right-click selects the row under the mouse, so context-menu commands that read
            // SelectedItem or SelectedItems act on the clicked row.
            row.IsSelected = true;
        }
         
        /// <summary>
        /// Null between an Unloaded event and the next Loaded event, otherwise holds the live
        /// helper for _timeSeriesItemsGridView.
        /// </summary>
        private TelerikRadGridViewBindColumnHeaders _bindColumnHeaders;
        #endregion End Keyboard commands
    }
}
