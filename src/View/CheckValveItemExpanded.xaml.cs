/*
 * Code-behind for the expanded check valve panel, acting on a CheckValveDataViewItem taken from
 * DataContext. It opens plot-variable selection for that item and fills the length-unit menu from
 * the item's parent. Both handlers return without acting when DataContext is not that item type.
 */
using O4W.DataViewLayer;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UnitConversion;

namespace O4W.View
{
  public partial class CheckValveItemExpanded : UserControl
  {
    public CheckValveItemExpanded()
    {
      InitializeComponent();
      // Cycle keeps Tab focus inside this panel, wrapping from the last element back to the first.
      KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Cycle);
    }

    private void ButtonPlotVariables_Click(object sender, RoutedEventArgs e)
    {
      var dataViewItem = DataContext as CheckValveDataViewItem;
      if (dataViewItem == null)
      {
        return;
      }
      PlotVariablesSelectionHelper.SelectPlotVariables(dataViewItem);
    }
    private void MdUnitMenu_Opened(object sender, RoutedEventArgs e)
    {
      var contextMenu = sender as ContextMenu;
      var dataViewItem = DataContext as CheckValveDataViewItem;
      if (contextMenu == null || dataViewItem == null)
      {
        return;
      }
      // The menu is built each time it opens, from the parent's length units. Picking an entry
      // stores that entry's Tag as the parent's LengthUnit, or null when the Tag is not a Unit.
      ContextMenuHelper.BuildUnitContextMenu(contextMenu, dataViewItem.Parent.LengthUnits, 
        dataViewItem.Parent.LengthUnit, menuItem => dataViewItem.Parent.LengthUnit = menuItem.Tag as Unit);
    }
  }
}
