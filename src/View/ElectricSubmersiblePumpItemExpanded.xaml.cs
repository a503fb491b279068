/*
 * Code-behind for the expanded electric submersible pump panel, which edits a rotational-speed
 * time series shown in a Telerik RadGridView. Routed commands for insert-above, delete and
 * add-new, plus key and right-click handlers, change the TimeSeriesItems collection of the
 * ElectricSubmersiblePumpDataViewItem in DataContext. Their CanExecute checks read the grid's
 * current selection. A TelerikRadGridViewBindColumnHeaders helper keeps the grid's column headers
 * in step with the data view. It is created in the constructor, disposed on Unloaded and rebuilt
 * on Loaded. Context menus set the parent's length, time and angular velocity units.
 */
using System;
using O4W.DataViewLayer;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using UnitConversion;

namespace O4W.View
{
  public partial class ElectricSubmersiblePumpItemExpanded : UserControl
  {
    /// <summary>
    /// The commands are static, so every instance of this panel shares the same command objects and
    /// their gesture lists.
    /// </summary>
    public static RoutedCommand CommandInsertItemAbove = new RoutedCommand();
    public static RoutedCommand CommandDeleteItems = new RoutedCommand();
    public static RoutedCommand CommandAddNewItem = new RoutedCommand();

    private TelerikRadGridViewBindColumnHeaders _bindColumnHeaders;

    public ElectricSubmersiblePumpItemExpanded()
    {
      InitializeComponent();
      KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Cycle);
      CommandInsertItemAbove.InputGestures.Add(new KeyGesture(Key.I, ModifierKeys.Control));
      CommandDeleteItems.InputGestures.Add(new KeyGesture(Key.Delete, ModifierKeys.Control));
      // The helper reads the columns' header bindings now, while they are still bound. It also
      // follows later DataContext changes through its own subscription.
      _bindColumnHeaders = new TelerikRadGridViewBindColumnHeaders(_timeSeriesItemsGridView);
      _timeSeriesItemsGridView.Loaded += ItemsGridView_Loaded;
    }

    private void ItemsGridView_Loaded(object sender, RoutedEventArgs e)
    {
      // The field is null only after Unloaded disposed the helper, so a reloaded grid gets a fresh
      // helper subscribed to the current data view.
      if (_bindColumnHeaders == null)
      {
        _bindColumnHeaders = new TelerikRadGridViewBindColumnHeaders(_timeSeriesItemsGridView);
      }
    }

    private void ItemsGridView_Unloaded(object sender, RoutedEventArgs e)
    {
      // Detaches the helper from the grid and the data view so the data view no longer holds this
      // panel alive through its event handler. ItemsGridView_Loaded builds a new one if the grid is
      // loaded again.
      if (_bindColumnHeaders != null)
      {
        _bindColumnHeaders.Dispose();
        _bindColumnHeaders = null;
      }
    }

    /// <summary>
    /// This handler and the two unit menus after it work the same way: each builds its list from
    /// the parent's units on opening and writes the picked Tag back to the matching parent unit
    /// property.
    /// </summary>
    private void MdUnitMenu_Opened(object sender, RoutedEventArgs e)
    {
      var contextMenu = sender as ContextMenu;
      var dataViewItem = DataContext as ElectricSubmersiblePumpDataViewItem;
      if (contextMenu == null || dataViewItem == null)
      {
        return;
      }
      ContextMenuHelper.BuildUnitContextMenu(contextMenu, dataViewItem.Parent.LengthUnits,
        dataViewItem.Parent.LengthUnit, menuItem => dataViewItem.Parent.LengthUnit = menuItem.Tag as Unit);
    }
    private void TimeUnitMenu_Opened(object sender, RoutedEventArgs e)
    {
      var contextMenu = sender as ContextMenu;
      var dataViewItem = DataContext as ElectricSubmersiblePumpDataViewItem;
      if (contextMenu == null || dataViewItem == null)
      {
        return;
      }
      ContextMenuHelper.BuildUnitContextMenu(contextMenu, dataViewItem.Parent.TimeUnits,
        dataViewItem.Parent.TimeUnit, menuItem => dataViewItem.Parent.TimeUnit = menuItem.Tag as Unit);
    }
    private void RotationalSpeedUnitMenu_Opened(object sender, RoutedEventArgs e)
    {
      var contextMenu = sender as ContextMenu;
      var dataViewItem = DataContext as ElectricSubmersiblePumpDataViewItem;
      if (contextMenu == null || dataViewItem == null)
      {
        return;
      }
      ContextMenuHelper.BuildUnitContextMenu(contextMenu, dataViewItem.Parent.AngularVelocityUnits,
        dataViewItem.Parent.AngularVelocityUnit, menuItem => dataViewItem.Parent.AngularVelocityUnit = menuItem.Tag as Unit);
    }

    private void ButtonPlotVariables_Click(object sender, RoutedEventArgs e)
    {
      var dataViewItem = DataContext as ElectricSubmersiblePumpDataViewItem;
      if (dataViewItem == null)
      {
        return;
      }
      PlotVariablesSelectionHelper.SelectPlotVariables(dataViewItem);
    }

    /// <summary>
    /// Return calls AddNewItem directly rather than through the command, so CanAddNewItem is not
    /// consulted. Ctrl+Delete deletes only when the data view accepts the selected row count. The
    /// event is marked handled in both Ctrl+Delete branches, so it stops routing either way.
    /// </summary>
    private void _timeSeriesItemsGridView_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return)
      {
        AddNewItem(null, null);
      }
      if (e.Key == Key.Delete && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
      {
        var dataViewItem = DataContext as ElectricSubmersiblePumpDataViewItem;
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
    
    /// <summary>
    /// The default is false, so insert is enabled only when the selected row is a rotational-speed
    /// row and the helper allows insertion for the grid.
    /// </summary>
    private void CanInsertItemAbove(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = false;
      if (_timeSeriesItemsGridView.SelectedItem is RotationalSpeedTimeSeriesDataViewItem)
      {
        e.CanExecute = ContextMenuHelper.IsInsertEnabled(_timeSeriesItemsGridView);
      }
    }

    /// <summary>
    /// Inserting at the selected row's index pushes that row down, so the new row appears above it.
    /// For example, with the selection at index 2, the new row goes to 2 and the old one moves to
    /// 3. An index of -1, meaning the selection is not in the collection, adds nothing.
    /// </summary>
    private void InsertItemAbove(object sender, ExecutedRoutedEventArgs e)
    {
      var dataViewItem = DataContext as ElectricSubmersiblePumpDataViewItem;
      var timeSeriesItem = _timeSeriesItemsGridView.SelectedItem as RotationalSpeedTimeSeriesDataViewItem;
      var index = dataViewItem.TimeSeriesItems.IndexOf(timeSeriesItem);
      if (index != -1)
      {
        var newTimeSeriesItem = new RotationalSpeedTimeSeriesDataViewItem();
        newTimeSeriesItem.Initialize(dataViewItem, null);
        dataViewItem.TimeSeriesItems.Insert(index, newTimeSeriesItem);
      }
    }

    private void CanDeleteItems(object sender, CanExecuteRoutedEventArgs e)
    {
      var dataViewItem = DataContext as ElectricSubmersiblePumpDataViewItem;
      if (dataViewItem == null)
      {
        e.CanExecute = false;
        return;
      }
      // The decision rests only on how many rows are selected; the data view sets the limit.
      e.CanExecute = dataViewItem.CanDeleteTimeSeriesItems(_timeSeriesItemsGridView.SelectedItems.Count);
    }

    private void DeleteItems(object sender, ExecutedRoutedEventArgs e)
    {
      // Only selected objects that are rotational-speed rows are removed; any other selected
      // object is skipped by the type filter below.
      var dataViewItem = DataContext as ElectricSubmersiblePumpDataViewItem;
      // make a copy of the list of selected items before deleting the items so that removing an item
      // does not affect the iteration
      var selectedItems = _timeSeriesItemsGridView.SelectedItems.OfType<RotationalSpeedTimeSeriesDataViewItem>().ToList();
      selectedItems.ForEach(item => dataViewItem.TimeSeriesItems.Remove(item));
    }

    private void CanAddNewItem(object sender, CanExecuteRoutedEventArgs e)
    {
      // Always enabled; AddNewItem itself does nothing when DataContext is not a pump item.
      e.CanExecute = true;
    }

    private void AddNewItem(object sender, ExecutedRoutedEventArgs e)
    {
      var dataViewItem = DataContext as ElectricSubmersiblePumpDataViewItem;
      if (dataViewItem != null)
      {
        // The data view creates the row and places it in its collection; this panel only brings it
        // into view.
        RotationalSpeedTimeSeriesDataViewItem timeSeries = dataViewItem.AddNewTimeSeriesItem();
        // set _timeSeriesItemsGridView.CurrentItem first or the grid view won't scroll to make new item visible.
        _timeSeriesItemsGridView.CurrentItem = timeSeries;
        // Clearing the selection leaves the new row current but unselected, so the insert and
        // delete commands see no selection until the user picks a row.
        _timeSeriesItemsGridView.SelectedItem = null;
      }
    }

    /// <summary>
    /// Right-click marks the clicked row selected before its context menu opens, so commands whose
    /// CanExecute reads the selection act on that row.
    /// </summary>
    private void GridViewRow_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      var row = sender as Telerik.Windows.Controls.GridView.GridViewRow;
      if (row == null)
      {
        return;
      }
      row.IsSelected = true;
    }
  }
}
