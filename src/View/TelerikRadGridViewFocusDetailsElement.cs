/*
 * Makes a RadGridView open the details pane of rows whose item asks for it on load and move
 * keyboard focus into an opened details pane. Calling AutoFocusDetailsElement subscribes static
 * handlers to the grid, and those handlers are removed again when the grid unloads. The first time
 * a row loads its details, the row and its details element store each other in their Tag
 * properties. That link lets focus entering the details pane select the row's item and commit any
 * row being edited.
 */
namespace O4W.View
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    using O4W.DataViewLayer;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Makes the RadGridView always open the details element of a row and select the first focusable item in it
    /// Also makes the RadGridView scroll back to the previously selected row.
    /// </summary>
    public static class TelerikRadGridViewFocusDetailsElement
    {
        /// <summary>
        /// The extend RadGridView method for hooking the grid view events for focus
        /// </summary>
        /// <param name="radGridView">The extended Telerik RadGridView</param>
        public static void AutoFocusDetailsElement(this RadGridView radGridView)
        {
            HookGridViewEvents(radGridView);
        }

        private static void HookGridViewEvents(RadGridView radGridView)
        {
            // Subscribing to Unloaded here lets the grid remove all four handlers itself, so the
            // static class holds no lasting subscriptions to it.
            radGridView.RowLoaded += ItemsGridView_RowLoaded;
            radGridView.LoadingRowDetails += ItemsGridView_LoadingRowDetails;
            radGridView.RowDetailsVisibilityChanged += ItemsGridView_RowDetailsVisibilityChanged;
            radGridView.Unloaded += ItemsGridView_Unloaded;
        }

        private static void ItemsGridView_Unloaded(object sender, RoutedEventArgs e)
        {
            RadGridView gridView = sender as RadGridView;
            if (gridView == null)
            {
                return;
            }

            // If the grid is loaded again later, it stays unhooked unless AutoFocusDetailsElement
            // is called again.
            UnhookGridViewEvents(gridView);
        }

        private static void UnhookGridViewEvents(RadGridView radGridView)
        {
            radGridView.RowLoaded -= ItemsGridView_RowLoaded;
            radGridView.LoadingRowDetails -= ItemsGridView_LoadingRowDetails;
            radGridView.RowDetailsVisibilityChanged -= ItemsGridView_RowDetailsVisibilityChanged;
            radGridView.Unloaded -= ItemsGridView_Unloaded;
        }

        private static void ItemsGridView_RowLoaded(object sender, RowLoadedEventArgs e)
        {
            GridViewRow gridViewRow = e.Row as GridViewRow;
            if (gridViewRow == null)
            {
                return;
            }

            // Only items implementing IExpandedSupport with AutoExpandedOnLoad set are expanded;
            // rows of any other item keep their current details visibility.
            IExpandedSupport dataViewItem = gridViewRow.DataContext as IExpandedSupport;
            if (dataViewItem != null && dataViewItem.AutoExpandedOnLoad)
            {
                // Scrolling first brings the row on screen before its details pane is opened.
                gridViewRow.GridViewDataControl.ScrollIntoView(dataViewItem);
                gridViewRow.DetailsVisibility = Visibility.Visible;
            }
        }

        private static void ItemsGridView_LoadingRowDetails(object sender, GridViewRowDetailsEventArgs e)
        {
            // A null Tag marks a row whose details have not been linked yet, so the pairing and
            // hooking run once per row.
            if (e.Row.Tag == null)
            {
                e.Row.Tag = e.DetailsElement;
                e.DetailsElement.Tag = e.Row;

                // Note: This is done to be sure the EventHandler is not added several times.
                UnhookDetailsElementEvents(e.DetailsElement);
                // Removing a handler that was never added does nothing, so unhooking first leaves
                // exactly one subscription of each handler.
                HookDetailsElementEvents(e.DetailsElement);
            }
        }

        private static void ItemsGridView_RowDetailsVisibilityChanged(object sender, GridViewRowDetailsEventArgs e)
        {
            if (e.DetailsElement == null)
            {
                return;
            }

            // Only showing details moves focus; collapsing them does nothing.
            if (e.Visibility == Visibility.Visible)
            {
                FocusFirstItem(e.DetailsElement);
            }
        }

        private static void HookDetailsElementEvents(FrameworkElement element)
        {
            element.Loaded += DetailsElement_Loaded;
            element.GotFocus += DetailsElement_GotFocus;
        }

        private static void UnhookDetailsElementEvents(FrameworkElement element)
        {
            element.Loaded -= DetailsElement_Loaded;
            element.GotFocus -= DetailsElement_GotFocus;
        }

        private static void DetailsElement_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            // Loaded can fire while the details pane is collapsed, and the IsVisible check keeps a
            // hidden pane from taking focus.
            if (element == null || !element.IsVisible)
            {
                return;
            }

            FocusFirstItem(sender as FrameworkElement);
        }

        private static void DetailsElement_GotFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element == null)
            {
                return;
            }

            GridViewRow row = element.Tag as GridViewRow;
            if (row != null && row.GridViewDataControl != null)
            {
                // Selecting the row's item keeps the grid's selection on the row whose details the
                // user is working in.
                row.GridViewDataControl.SelectedItem = row.DataContext;
                if (row.GridViewDataControl.RowInEditMode != null)
                {
                    // Note: Commit edit on row before hiding the row.
                    row.GridViewDataControl.RowInEditMode.CommitEdit();
                }
            }
        }

        private static void FocusFirstItem(FrameworkElement element)
        {
            if (element == null)
            {
                return;
            }

            // Takes the first control with IsTabStop set in the order ChildrenOfType returns them;
            // if there is none, focus is left where it was.
            Control firstFocusableItem = element.ChildrenOfType<Control>().Where(c => c.IsTabStop).FirstOrDefault();

            if (firstFocusableItem != null)
            {
                firstFocusableItem.Focus();
            }
        }
    }
}
