using System.Windows;
using System.Windows.Controls;
using O4W.DataViewLayer;
using Dml;
using System.Windows.Controls.Primitives;

namespace O4W.View
{
    /// <summary>
    /// Template selector used to get a template based on item type (<see cref="RiserItem"/>, <see cref="CasingItem"/> or <see cref="OpenHoleItem"/>).
    /// It selects between visual elements that allow to edit properies of the corresponding <see cref="WellboreSection"/> item.
    /// It is used for displaying details only. 
    /// </summary>
    internal class CasingCompletionItemTemplateSelector : DataTemplateSelector
    {

        /// <summary>
        /// Gets or sets the 'DataTemplate' instance that holds elements allowed to edit properties of the <see cref="RiserItem"/>.
        /// </summary>
        public DataTemplate RiserItemDetails { get; set; }
        /// <summary>
        /// Gets or sets the 'DataTemplate' instance that holds elements allowed to edit properties of the <see cref="CasingItem"/>.
        /// </summary>
        public DataTemplate CasingItemDetails { get; set; }
        /// <summary>
        /// Gets or sets the 'DataTemplate' instance that holds elements allowed to edit properties of the <see cref="OpenHoleItem"/>.
        /// </summary>
        public DataTemplate OpenHoleItemDetails { get; set; }

        /// <summary>
        /// Chooses the details editor by the concrete item type; any other type yields null and no
        /// details are shown.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is RiserDataViewItem)
            {
                return RiserItemDetails;
            }
            else if (item is CasingDataViewItem)
            {
                return CasingItemDetails;
            }
            else if (item is OpenHoleDataViewItem)
            {
                return OpenHoleItemDetails;
            }

            return null;
        }
    }

    /// <summary>
    /// Template selector used to get a template based on item type (<see cref="RiserItem"/>, <see cref="CasingItem"/> or <see cref="OpenHoleItem"/>).
    /// It displays a collection of cell elements (an element per <see cref="WellboreSection"/> item). The elements contain the corresponding item item name and a progress bar that indicates the item type.
    /// </summary>
    /// <remarks>
    /// This class is intended to be used in the 'Telerik.Windows.Controls.DataControl.CellTemplateSelector' property. The 'Telerik.Windows.Controls.DataControl.CellTemplateSelector' property is only applied for drawing the items within cells.
    /// </remarks>
    /// <seealso cref="T:Telerik.Windows.Controls.DataTemplateSelector" />
    internal class CasingCompletionItemTypeTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the 'DataTemplate' instance that holds the collection of the visual elements for displaying the <see cref="RiserItem"/>.
        /// </summary>
        public DataTemplate RiserTypeCellTemplate { get; set; }
        /// <summary>
        /// Gets or sets the 'DataTemplate' instance that holds the collection of the visual elements for displaying the <see cref="CasingItem"/>.
        /// </summary>
        public DataTemplate CasingTypeCellTemplate { get; set; }
        /// <summary>
        /// Gets or sets the 'DataTemplate' instance that holds the collection of the visual elements for displaying the <see cref="OpenHoleItem"/>.
        /// </summary>
        public DataTemplate OpenHoleTypeCellTemplate { get; set; }

        /// <summary>
        /// Same type mapping as the details selector, but for the type cell; returns null, so the
        /// cell is empty, for any other type.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is RiserDataViewItem)
            {
                return RiserTypeCellTemplate;
            }
            else if (item is CasingDataViewItem)
            {
                return CasingTypeCellTemplate;
            }
            else if (item is OpenHoleDataViewItem)
            {
                return OpenHoleTypeCellTemplate;
            }

            return null;
        }
    }
}
