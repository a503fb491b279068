/*
 * An image hosted inside a RadGridView that expands or collapses the row details of the grid's
 * rows at once. On load it walks up the visual tree to find its grid and subscribes to the grid's
 * row-details visibility changes. Those events keep Collapsed in step with the rows. A click
 * passes Collapsed to ExpandAllItems, so alternate clicks expand and collapse.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace O4W.View
{
    public class ToggleRowDetailsColumnHeader : Image
    {
        public ToggleRowDetailsColumnHeader()
        {
            Loaded += ToggleRowDetailsColumnHeader_Loaded;
            MouseLeftButtonDown += ToggleRowDetailsColumnHeader_MouseLeftButtonDown;
            // Starting true makes the first click expand the rows.
            Collapsed = true;
        }
        
        public static readonly DependencyProperty CollapsedProperty = DependencyProperty.Register(
            "Collapsed", typeof(bool), typeof(ToggleRowDetailsColumnHeader));

        public bool Collapsed
        {
            get => (bool) GetValue(CollapsedProperty);
            set => SetValue(CollapsedProperty, value);
        }

        /// <summary>
        /// Set on load, and stays null when no RadGridView ancestor is found.
        /// </summary>
        private RadGridView _radGridView;

        private void ToggleRowDetailsColumnHeader_Loaded(object sender, RoutedEventArgs e)
        {
            _radGridView = FindParentOfType<RadGridView>(sender as DependencyObject);

            if (_radGridView != null)
                _radGridView.RowDetailsVisibilityChanged += RadGridView_RowDetailsVisibilityChanged;
        }

        private void RadGridView_RowDetailsVisibilityChanged(object sender, GridViewRowDetailsEventArgs e)
        {
            // One row opening sets false at once, while a row closing sets true only if
            // AllItemsCollapsed finds no other row still showing details.
            Collapsed = (e.Visibility != Visibility.Visible) && _radGridView.AllItemsCollapsed();
        }

        private void ToggleRowDetailsColumnHeader_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // Collapsed true asks for expanding, false for collapsing.
            _radGridView.ExpandAllItems(Collapsed);
        }

        /// <summary>
        /// Returns the nearest visual ancestor of type T above the given object, or null when the
        /// root is reached without a match.
        /// </summary>
        private static T FindParentOfType<T>(DependencyObject dependencyObject) where T : DependencyObject
        {
            var parent = VisualTreeHelper.GetParent(dependencyObject);

            while (parent != null && !(parent is T))
                parent = VisualTreeHelper.GetParent(parent);

            return parent as T;
        }
    }
}
