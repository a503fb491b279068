using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using O4W.DataViewLayer;
using Dml;
using Telerik.Windows.Controls.GridViewHierarchy;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace O4W.View
{
    /// <summary>
    /// Casing page.
    /// </summary>
    public partial class CasingCompletionItemsView : UserControl
    {
        /// <summary>
        ///  Router commands for the casings.
        /// </summary>
        public static RoutedCommand CommandAddItemToRepository = new RoutedCommand();
        /// <summary>
        /// These commands are static and gain a new gesture each time the view is constructed.
        /// </summary>
        public static RoutedCommand CommandInsertItemAbove = new RoutedCommand();
        public static RoutedCommand CommandDeleteItems = new RoutedCommand();


        /// <summary>
        /// Reference to the class that allow to optimize the search of column headers while scrolling.
        /// </summary>
        private TelerikRadGridViewBindColumnHeaders _bindColumnHeaders;

        /// <summary>
        /// Create an instance of the casing page. Bind commands to this page context menu.
        /// </summary>
        public CasingCompletionItemsView()
        {
            InitializeComponent();

            // Add key shortcuts to some commands
            CommandInsertItemAbove.InputGestures.Add(new KeyGesture(Key.I, ModifierKeys.Control));
            CommandDeleteItems.InputGestures.Add(new KeyGesture(Key.Delete, ModifierKeys.Control));

            // Initialize the class that allow to bind column headers to renew search bounds on column changed events. 
            _bindColumnHeaders = new TelerikRadGridViewBindColumnHeaders(_itemsGridView);
            _itemsGridView.Loaded += ItemsGridView_Loaded;

            // Workaround: It is a feature that allows details element to always have focus on cell selected event. This is useful in cases when you need to enter/change details element data.
            TelerikRadGridViewFocusDetailsElement.AutoFocusDetailsElement(_itemsGridView);
        }

        /// <summary>
        /// The event handler that releases event handlers assigned to the 'Telerik.Windows.Controls.GridViewColumnBase.HeaderCellStyleSelector', when the control is about to unload its content.
        /// </summary>
        /// <param name="sender"> Event sender (source) </param>
        /// <param name="e"> Event Argument </param>
        private void ItemsGridView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Disconnect event handler from LoadedEvent.
            if (_bindColumnHeaders != null)
            {
                _bindColumnHeaders.Dispose();
                _bindColumnHeaders = null;
            }
        }

        /// <summary>
        /// Recreates the column header binding when the grid is loaded again after an unload.
        /// </summary>
        private void ItemsGridView_Loaded(object sender, RoutedEventArgs e)
        {
            if (_bindColumnHeaders == null)
            {
                _bindColumnHeaders = new TelerikRadGridViewBindColumnHeaders(_itemsGridView);
            }
        }


        #region Event handlers for the 'ContextMenu' elements.

        /// <summary>
        /// Populates the length unit items in the 'ContextMenu'.
        /// 
        /// The default behavior of adding the menu items to the ContextMenu when you open it
        /// additionally updates the unit tag and currentUnits, so they are up to date when
        /// switching between wells.
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LengthUnitMenu_Opened(object sender, RoutedEventArgs e)
        {
            var contextMenu = sender as ContextMenu;
            var casingCompletionDataView = DataContext as CasingCompletionDataView;
            if (contextMenu == null || casingCompletionDataView == null)
            {
                return;
            }

            // The unit list and current unit are read at open time, so the menu matches the well
            // currently bound.
            ContextMenuHelper.BuildUnitContextMenu(contextMenu
                , casingCompletionDataView.LengthUnits
                , casingCompletionDataView.LengthUnit
                , menuItem => casingCompletionDataView.LengthUnit = menuItem.Tag as UnitConversion.Unit);
        }

        #endregion Event handlers for the 'ContextMenu' elements.

        #region Event handlers for the GridViewRow
        /// <summary>
        /// For the purpose of the unit context menu, when the right-clicking a row then it is also selected.
        /// </summary>
        /// <param name="sender"> Event sender (source) </param>
        /// <param name="e"> Event Argument </param>
        private void GridViewRow_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var row = sender as GridViewRow;
            if (row == null)
            {
                return;
            }
            row.IsSelected = true;
        }

        #endregion Event handlers for the GridViewRow

        #region 'CommandAddItemToRepository' event handlers

        /// <summary>
        /// Only a single selected riser or casing can be saved; open-hole sections never qualify.
        /// </summary>
        private void CanAddItemToRepository(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;          

            var selectedItem = _itemsGridView.SelectedItem as ICasingCompletionItem;
            if (selectedItem != null)
            {
                e.CanExecute = _itemsGridView.SelectedItems.Count == 1 && ( selectedItem is RiserDataViewItem||
                    selectedItem is CasingDataViewItem);
            }
        }

        private void AddItemToRepository(object sender, ExecutedRoutedEventArgs e)
        {
            // Assumes the grid's data context is a casing completion view; there is no null check
            // here.
            var teeCalculatorDataViewItem = ((FrameworkElement)_itemsGridView).DataContext as CasingCompletionDataView;
            var selectedItem = _itemsGridView.SelectedItem as ICasingCompletionItem;

            // If it is a 'RiserItem', i.e.,  then add it as a casing if it does not exists already.
            if (selectedItem is RiserDataViewItem)
            {
                // A riser is saved as a new casing that copies its name, diameters and
                // thermophysical data, so the repository only holds casings.
                var riser = (Riser)selectedItem.DmlObject;
                var casingItem = new Casing() { Name = riser.Name, InnerDiameter = riser.InnerDiameter, OuterDiameter = riser.OuterDiameter, Thermophysical = riser.Thermophysical};
                // AddUniqueRepository is expected to skip items already present, so saving twice
                // does not duplicate.
                teeCalculatorDataViewItem.Repository.AddUniqueRepository(casingItem);
            }
             // If it is a 'CasingItem', i.e., then add it to the repository if it does not exists already.
            else if(selectedItem is CasingDataViewItem)
            {
                // A casing saves its existing wellbore component object rather than a copy.
                teeCalculatorDataViewItem.Repository.AddUniqueRepository(((WellboreSection)selectedItem.DmlObject).WellboreComponent);
            }
        }
        #endregion
        #region 'CommandInsertItemAbove' event handlers

        /// <summary>
        /// The handler that determines whether the selected grid item can perform 'InsertItemAbove' operation.
        /// </summary>
        /// <param name="sender"> Event sender (source) </param>
        /// <param name="e"> Event Argument that has a reference to the 'CanExecute' property. </param>
        private void CanInsertItemAbove(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;

            var selectedItem = _itemsGridView.SelectedItem as ICasingCompletionItem;
            if (selectedItem != null)
            {
                // Nothing can be inserted above a riser, so the riser always stays first.
                e.CanExecute = ContextMenuHelper.IsInsertEnabled(_itemsGridView) && !(selectedItem is RiserDataViewItem);
            }
        }


        /// <summary>
        /// The event handler that inserts an empty item before the selected item in grid view.
        /// </summary>
        /// <param name="sender"> Event sender (source) </param>
        /// <param name="e"> Event Argument </param>
        private void InsertItemAbove(object sender, ExecutedRoutedEventArgs e)
        {
            var teeCalculatorDataViewItem = ((FrameworkElement)_itemsGridView).DataContext as CasingCompletionDataView;
            var selectedItem = _itemsGridView.SelectedItem as ICasingCompletionItem;

            // Get SELECTED MODEL item from grid.
            var selectedIndex = teeCalculatorDataViewItem.CasingCompletionItems.IndexOf(selectedItem);
            if (selectedIndex == -1)
            {
                return;
            }

            // Create a new item and set defaults - this item will be inserted above previous item.
            var newDataViewItem = new CasingDataViewItem();
            // The inserted row is always a casing, whatever the type of the selected row.
            newDataViewItem.Initialize(teeCalculatorDataViewItem, teeCalculatorDataViewItem.DmlCase, null, teeCalculatorDataViewItem.Repository);
     
            // Insert above previous item.
            teeCalculatorDataViewItem.CasingCompletionItems.Insert(selectedIndex, newDataViewItem);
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
            // Unlike the choke page, there is no minimum row count here; only the helper decides.
            e.CanExecute = ContextMenuHelper.IsDeleteEnabled(_itemsGridView);
        }

        /// <summary>
        /// The event handler that deletes the selected grid items.
        /// </summary>
        /// <param name="sender"> Event sender (source) </param>
        /// <param name="e"> Event Argument </param>
        private void DeleteItems(object sender, ExecutedRoutedEventArgs e)
        {
            // Assumes the grid's data context is a casing completion view; there is no null check
            // here.
            var teeCalculatorDataViewItem = ((FrameworkElement)_itemsGridView).DataContext as CasingCompletionDataView;

            // Copy to temporary list of selected items.
            var selectedItems = _itemsGridView.SelectedItems.OfType<ICasingCompletionItem>().ToList();
            foreach (var selectedItem in selectedItems)
            {
                teeCalculatorDataViewItem.CasingCompletionItems.Remove(selectedItem);
            }
        }

        /// <summary>
        /// This key path calls DeleteItems directly, so it skips the CanDeleteItems check and
        /// deletes whatever is selected.
        /// </summary>
        private void ItemsGridView_KeyUp(object sender, KeyEventArgs e)
        {
            // If you press Ctrl + delete
            if (e.Key == Key.Delete && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                // Passing nulls is valid because DeleteItems reads neither argument.
                DeleteItems(null, null);

                // Note: Doing this will prevent the shortcut from being overridden.
                e.Handled = true;
            }
        }
        #endregion
    }
}
