/*
 * Backs an expanded casing editor whose handlers act only when the DataContext is a
 * CasingDataViewItem. Two buttons open modal Windows Forms filter dialogs over the item's
 * Repository, with help wired to a fixed topic. On OK, the chosen casing or fluid is written back
 * into the item. Five context menu Opened handlers rebuild a unit menu through
 * ContextMenuHelper.BuildUnitContextMenu each time it opens, so the check mark follows the item's
 * current unit and a click sets that unit on the item.
 */
namespace O4W.View
{
	using System.Windows;
	using System.Windows.Controls;

	using O4W.DataViewLayer;
	using O4W.Properties;

	using UnitConversion;

	using Manager = O4W.Manager;

	/// <summary>
	/// Interaction logic for CasingItemExpanded.xaml
	/// </summary>
	public partial class CasingItemExpanded : UserControl
	{
		public CasingItemExpanded()
		{
			this.InitializeComponent();

			// Cycle keeps Tab focus inside this control: tabbing past the last element wraps to
			// the first instead of moving on to the surrounding view.
			System.Windows.Input.KeyboardNavigation.SetTabNavigation(
				this,
				System.Windows.Input.KeyboardNavigationMode.Cycle);
		}

		private void ButtonCasingName_Click(object sender, RoutedEventArgs e)
		{
			// Without a repository there is nothing to browse, so the click is ignored.
			if ((this.DataContext is CasingDataViewItem dataViewItem) && (dataViewItem.Repository != null))
			{
				var filterForm = new FilterControlLibrary.CasingFilterForm(dataViewItem.Repository)
									{
										FormIcon =
											Properties.Resources
												.ApplicationIcon
									};

				// The help provider is configured before ShowDialog, so pressing F1 inside the
				// dialog opens the material library topic.
				var helpProvider = Manager.CreateHelpProvider();
				helpProvider.SetShowHelp(filterForm, true);
				helpProvider
					.SetHelpKeyword(
						filterForm,
						"How_to_use/Casing/Material_Libraries.htm");
				helpProvider
					.SetHelpNavigator(
						filterForm,
						System.Windows.Forms.HelpNavigator.Topic);

				// ShowDialog blocks until the dialog closes; only an OK result changes the item,
				// so Cancel or closing the window leaves the casing as it was.
				filterForm.ShowDialog();

				if (filterForm.DialogResult == System.Windows.Forms.DialogResult.OK)
				{
					dataViewItem.WellboreComponent = (Dml.TubularComponentType)filterForm.GetSelectedCasing();
				}
			}
		}

		/// <summary>
		/// Same flow as the casing button, but over the fluid library; the chosen fluid goes to
		/// SelectFluidAsMeterialAboveCement instead of being assigned to a property.
		/// </summary>
		private void ButtonMaterialAboveCement_Click(object sender, RoutedEventArgs e)
		{
			if ((this.DataContext is CasingDataViewItem dataViewItem) && (dataViewItem.Repository != null))
			{
				var filterForm = new FilterControlLibrary.FluidFilterForm(dataViewItem.Repository)
				{
					FormIcon =
						Properties.Resources
							.ApplicationIcon
				};

				var helpProvider = Manager.CreateHelpProvider();
				helpProvider.SetShowHelp(filterForm, true);
				helpProvider
					.SetHelpKeyword(
						filterForm,
						"How_to_use/Casing/Material_Libraries.htm");
				helpProvider
					.SetHelpNavigator(
						filterForm,
						System.Windows.Forms.HelpNavigator.Topic);

				filterForm.ShowDialog();

				if (filterForm.DialogResult == System.Windows.Forms.DialogResult.OK)
				{
					dataViewItem.SelectFluidAsMeterialAboveCement(
						filterForm.GetSelectedFluid());
				}
			}
		}

		private void LengthUnitMenu_Opened(
														object sender,
														RoutedEventArgs e)
		{
			// The menu is rebuilt on every open from the sender, so the check mark is always
			// current; the lambda reads the Unit back from the Tag that BuildUnitContextMenu
			// stores on each item.
			if ((sender is ContextMenu contextMenu) && (this.DataContext is CasingDataViewItem dataViewItem))
			{
				contextMenu
					.BuildUnitContextMenu(
											dataViewItem.LengthUnits,
											dataViewItem.LengthUnit,
											menuItem => dataViewItem.LengthUnit =
																				menuItem
																						.Tag as
																					Unit);
			}
		}

		private void DiameterUnitMenu_Opened(
															object sender,
															RoutedEventArgs e)
		{
			if ((sender is ContextMenu contextMenu) && (this.DataContext is CasingDataViewItem dataViewItem))
			{
				contextMenu
					.BuildUnitContextMenu(
											dataViewItem.DiameterUnits,
											dataViewItem.DiameterUnit,
											menuItem => dataViewItem.DiameterUnit =
																					menuItem
																							.Tag as
																						Unit);
			}
		}

		private void DensityUnitMenu_Opened(
															object sender,
															RoutedEventArgs e)
		{
			if ((sender is ContextMenu contextMenu) && (this.DataContext is CasingDataViewItem dataViewItem))
			{
				contextMenu
					.BuildUnitContextMenu(
											dataViewItem.DensityUnits,
											dataViewItem.DensityUnit,
											menuItem => dataViewItem.DensityUnit =
																					menuItem
																							.Tag as
																						Unit);
			}
		}

		private void HeatCapacityUnitMenu_Opened(
																object sender,
																RoutedEventArgs e)
		{
			if ((sender is ContextMenu contextMenu) && (this.DataContext is CasingDataViewItem dataViewItem))
			{
				contextMenu
					.BuildUnitContextMenu(
											dataViewItem.HeatCapacityUnits,
											dataViewItem.HeatCapacityUnit,
											menuItem => dataViewItem
															.HeatCapacityUnit =
														menuItem
															.Tag as
														Unit);
			}
		}

		private void ConductivityUnitMenu_Opened(
																object sender,
																RoutedEventArgs e)
		{
			if ((sender is ContextMenu contextMenu) && (this.DataContext is CasingDataViewItem dataViewItem))
			{
				contextMenu
					.BuildUnitContextMenu(
											dataViewItem.ConductivityUnits,
											dataViewItem.ConductivityUnit,
											menuItem => dataViewItem
															.ConductivityUnit =
														menuItem
															.Tag as
														Unit);
			}
		}
	}
}
