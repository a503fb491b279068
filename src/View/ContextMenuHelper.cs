/*
 * Shared view helpers: fills a context menu with a one-level unit picker, and reports whether grid
 * insert and delete commands apply to the current selection.
 */
namespace O4W.View
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;

	using Telerik.Windows.Controls;
	using UnitConversion;
	using Unit = UnitConversion.Unit;

	public static class ContextMenuHelper
	{
		public static void BuildUnitContextMenu(
												this ContextMenu contextMenu,
												IEnumerable<Unit> units,
												Unit unit,
												Func<MenuItem, object> setUnit)
		{
			contextMenu.Items.Clear();

			var unitItem = new MenuItem { Header = "Unit" };

			foreach (var item in units)
			{
				var menuItem = new MenuItem
									{
										Tag = item,
										Header = item.Name,
										IsChecked = item == unit
									};

				// menuItem is declared inside the loop, so each handler passes its own item to
				// setUnit, which reads the Unit back from Tag.
				menuItem.Click += (sender, e) => setUnit(menuItem);

				unitItem.Items.Add(menuItem);
			}

			contextMenu.Items.Add(unitItem);
		}

		public static bool IsInsertEnabled(RadGridView rgv)
		{
			return rgv.SelectedItems.Count == 1;
		}

		public static bool IsDeleteEnabled(RadGridView rgv)
		{
			return rgv.SelectedItems.Count > 0;
		}
	}
}
