/*
 * Extension methods for a RadGridView: one shows or hides the details area of each GridViewRow
 * found in the grid's visual tree, and one reports whether no such row shows its details. A null
 * grid is ignored by the first and counts as collapsed by the second.
 */
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace O4W.View
{
    public static class TelerikRadGridViewExtensions
    {
        public static void ExpandAllItems(this RadGridView radGridView, bool expand)
        {
            if (radGridView == null)
                return;

            foreach (var row in radGridView.ChildrenOfType<GridViewRow>())
                if (!(row is GridViewNewRow))
                    row.DetailsVisibility = expand ? Visibility.Visible : Visibility.Collapsed;
        }

        public static bool AllItemsCollapsed(this RadGridView radGridView)
        {
            // Hidden and Collapsed both count as not shown, and with no rows found All returns
            // true.
            return radGridView == null || radGridView.ChildrenOfType<GridViewRow>().All(row => row.DetailsVisibility != Visibility.Visible);
        }
    }
}
