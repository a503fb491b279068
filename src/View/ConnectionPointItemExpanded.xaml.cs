/*
 * Code-behind for the expanded connection point panel, driven by a ConnectionPointDataViewItem in
 * DataContext. It fills a length-unit context menu from the item's parent and opens plot-variable
 * selection limited by a network-node filter. Each handler returns without acting when DataContext
 * is not that item type.
 */
using O4W.DataViewLayer;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UnitConversion;

namespace O4W.View
{
  public partial class ConnectionPointItemExpanded : UserControl
  {
    public ConnectionPointItemExpanded()
    {
      InitializeComponent();
      // Cycle wraps Tab focus from the last element back to the first instead of letting it leave
      // the panel.
      KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Cycle);
    }
    private void MdUnitMenu_Opened(object sender, RoutedEventArgs e)
    {
      var contextMenu = sender as ContextMenu;
      var dataViewItem = DataContext as ConnectionPointDataViewItem;
      if (contextMenu == null || dataViewItem == null)
      {
        return;
      }
      // The unit list and current unit come from the parent at each opening. A picked entry's Tag
      // is written back as the parent's LengthUnit, or null if the Tag is not a Unit.
      ContextMenuHelper.BuildUnitContextMenu(contextMenu, dataViewItem.Parent.LengthUnits,
        dataViewItem.Parent.LengthUnit, menuItem => dataViewItem.Parent.LengthUnit = menuItem.Tag as Unit);
    }

    private void ButtonPlotVariables_Click(object sender, RoutedEventArgs e)
    {
      var dataViewItem = DataContext as ConnectionPointDataViewItem;
      if (dataViewItem == null)
      {
        return;
      }
      // Unlike the plain call, this one passes the NetworkNode filter to the helper along with the
      // item.
      PlotVariablesSelectionHelper.SelectPlotVariables(dataViewItem, OutputVariablesFilter.NetworkNode);
    }
  }
}
