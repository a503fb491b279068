namespace O4W.View
{
    using System.Windows;
    using System.Windows.Controls;
    using FilterControlLibrary;
    using System.Windows.Forms;
    using UserControl = System.Windows.Controls.UserControl;
    using ContextMenu = System.Windows.Controls.ContextMenu;

    using O4W.DataViewLayer;

    /// <summary>
    /// Interaction logic for RiserItemExpanded.xaml
    /// </summary>
    public partial class RiserItemExpanded : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the RiserItemExpanded class.
        /// </summary>
        public RiserItemExpanded()
        {
            InitializeComponent();

            // Make sure the tabbing will loop through the elements
            System.Windows.Input.KeyboardNavigation.SetTabNavigation(this, System.Windows.Input.KeyboardNavigationMode.Cycle);
        }

        /// <summary>
        /// Opens the casing library as a modal Windows Forms dialog and, only when the user
        /// confirms with OK, makes the chosen casing the riser of the bound item.
        /// </summary>
        private void ButtonRiserName_Click(object sender, RoutedEventArgs e)
        {
            RiserDataViewItem riserDataViewItem = this.DataContext as RiserDataViewItem;
            // Without a bound riser item or its repository there is no library to pick from, so
            // the click does nothing.
            if (riserDataViewItem == null || riserDataViewItem.Repository == null)
            {
                return;
            }

            CasingFilterForm form = new CasingFilterForm(riserDataViewItem.Repository) { FormIcon = Properties.Resources.ApplicationIcon };

            // Open F1 help on correct topic
            HelpProvider help = Manager.CreateHelpProvider();
            // The help settings are attached before the dialog is shown so that F1 inside the
            // modal form opens the casing material library topic.
            help.SetShowHelp(form, true);
            help.SetHelpKeyword(form, @"How_to_use/Casing/Material_Libraries.htm");
            help.SetHelpNavigator(form, System.Windows.Forms.HelpNavigator.Topic);

            // ShowDialog blocks until the form closes, so DialogResult and the selected casing are
            // read only after the user has finished.
            form.ShowDialog();

            // Cancel or closing the window leaves the current riser unchanged.
            if (form.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                riserDataViewItem.SelectCasingAsRiser(form.GetSelectedCasing());
            }
        }

        /// <summary>
        /// Shows the length unit selection menu
        /// </summary>
        /// <param name="sender">Sender object from the context menu</param>
        /// <param name="e">Arguments relevant to the context menu</param>
        private void LengthUnitMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Each unit menu is rebuilt every time it opens, so it reflects the units and current
            // selection of the item bound at that moment.
            ContextMenu contextMenu = sender as ContextMenu;
            RiserDataViewItem dataViewItem = this.DataContext as RiserDataViewItem;

            if (contextMenu == null || dataViewItem == null)
            {
                return;
            }

            // Every menu item carries its unit in Tag; picking one writes it back to the item, and
            // a Tag that is not a Unit sets the unit to null.
            ContextMenuHelper.BuildUnitContextMenu(contextMenu, dataViewItem.LengthUnits, dataViewItem.LengthUnit, menuItem => dataViewItem.LengthUnit = menuItem.Tag as UnitConversion.Unit);
        }

        /// <summary>
        /// Shows the diameter unit selection menu
        /// </summary>
        /// <param name="sender">Sender object from the context menu</param>
        /// <param name="e">Arguments relevant to the context menu</param>
        private void DiameterUnitMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu contextMenu = sender as ContextMenu;
            RiserDataViewItem dataViewItem = this.DataContext as RiserDataViewItem;

            if (contextMenu == null || dataViewItem == null)
            {
                return;
            }

            // Same pattern as the length menu, applied to the diameter unit.
            ContextMenuHelper.BuildUnitContextMenu(contextMenu, dataViewItem.DiameterUnits, dataViewItem.DiameterUnit, menuItem => dataViewItem.DiameterUnit = menuItem.Tag as UnitConversion.Unit);
        }
        /// <summary>
        /// Shows the Density unit selection menu
        /// </summary>
        /// <param name="sender">Sender object from the context menu</param>
        /// <param name="e">Arguments relevant to the context menu</param>
        private void DensityUnitMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu contextMenu = sender as ContextMenu;
            RiserDataViewItem dataViewItem = this.DataContext as RiserDataViewItem;

            if (contextMenu == null || dataViewItem == null)
            {
                return;
            }

            // Same pattern as the length menu, applied to the density unit.
            ContextMenuHelper.BuildUnitContextMenu(contextMenu, dataViewItem.DensityUnits, dataViewItem.DensityUnit, menuItem => dataViewItem.DensityUnit = menuItem.Tag as UnitConversion.Unit);
        }

        /// <summary>
        /// Shows the Heat capacity unit selection menu
        /// </summary>
        /// <param name="sender">Sender object from the context menu</param>
        /// <param name="e">Arguments relevant to the context menu</param>
        private void HeatCapacityUnitMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu contextMenu = sender as ContextMenu;
            RiserDataViewItem dataViewItem = this.DataContext as RiserDataViewItem;

            if (contextMenu == null || dataViewItem == null)
            {
                return;
            }
            // Same pattern as the length menu, applied to the heat capacity unit.
            ContextMenuHelper.BuildUnitContextMenu(contextMenu, dataViewItem.HeatCapacityUnits, dataViewItem.HeatCapacityUnit, menuItem => dataViewItem.HeatCapacityUnit = menuItem.Tag as UnitConversion.Unit);
        }
        /// <summary>
        /// Shows the Conductivity unit selection menu
        /// </summary>
        /// <param name="sender">Sender object from the context menu</param>
        /// <param name="e">Arguments relevant to the context menu</param>
        private void ConductivityUnitMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu contextMenu = sender as ContextMenu;
            RiserDataViewItem dataViewItem = this.DataContext as RiserDataViewItem;

            if (contextMenu == null || dataViewItem == null)
            {
                return;
            }

            // Same pattern as the length menu, applied to the conductivity unit.
            ContextMenuHelper.BuildUnitContextMenu(contextMenu, dataViewItem.ConductivityUnits, dataViewItem.ConductivityUnit, menuItem => dataViewItem.ConductivityUnit = menuItem.Tag as UnitConversion.Unit);
        }
    }
}
