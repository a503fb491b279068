namespace O4W.View
{
    using System.Windows;
    using System.Windows.Controls;

    using O4W.DataViewLayer;

    using UnitConversion;

    /// <summary>
    /// Interaction logic for SourceInflowItemExpanded.xaml
    /// </summary>
    public partial class SourceInflowItemExpanded : UserControl
    {
        public SourceInflowItemExpanded()
        {
            this.InitializeComponent();

            // Make sure the tabbing will loop through the elements
            System.Windows.Input.KeyboardNavigation.SetTabNavigation(this, System.Windows.Input.KeyboardNavigationMode.Cycle);
        }

        /// <summary>
        /// Measured depth has no unit of its own here; it uses the parent's length unit, so a
        /// change affects every item sharing that parent.
        /// </summary>
        private void MdUnitMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu contextMenu = sender as ContextMenu;
            SourceInflowDataViewItem dataViewItem = this.DataContext as SourceInflowDataViewItem;

            if (contextMenu == null || dataViewItem == null)
            {
                return;
            }

            ContextMenuHelper.BuildUnitContextMenu(contextMenu, (dataViewItem as EquipmentDataViewItem).Parent.LengthUnits, (dataViewItem as EquipmentDataViewItem).Parent.LengthUnit, menuItem => (dataViewItem as EquipmentDataViewItem).Parent.LengthUnit = menuItem.Tag as Unit);
        }

        /// <summary>
        /// Shows the SourceInput Properties dialog
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments relevant to the event</param>
        private void ButtonSourceInflowDialog_Click(object sender, RoutedEventArgs e)
        {
            SourceInflowDataViewItem item = this.DataContext as SourceInflowDataViewItem;

            if (item == null)
            {
                return;
            }

            // The dialog gets the parent's unit handler and case so that it shows values in the
            // same units as the grid.
            IUnitHandler unitHandler = item.Parent.UnitHandler;
            Dml.SourceInflow data = item.EquipmentType as Dml.SourceInflow;

            // The item's equipment is passed by reference as a SourceInflow; if the equipment is
            // of another type, null is passed.
            SourceInputDlg dlg = new SourceInputDlg(ref data, item.Parent.DmlCase, unitHandler);

            dlg.ShowDialog();
        }

        /// <summary>
        /// Shows the selector for variables to plot
        /// </summary>
        /// <param name="sender">Sender object from the plot button</param>
        /// <param name="e">Arguments relevant to the plot button</param>
        private void ButtonPlotVariables_Click(object sender, RoutedEventArgs e)
        {
            SourceInflowDataViewItem item = this.DataContext as SourceInflowDataViewItem;

            if (item == null)
            {
                return;
            }

            // Plot variable selection is handed to the shared helper for this inflow item.
            PlotVariablesSelectionHelper.SelectPlotVariables(item);
        }
    }
}
