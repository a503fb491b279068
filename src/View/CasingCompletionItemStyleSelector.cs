using System.Windows;
using System.Windows.Controls;
using O4W.DataViewLayer;
using Dml;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls.GridView;

namespace O4W.View
{
    /// <summary>
    /// Casing template logic.
    /// http://stackoverflow.com/questions/3781975/datatemplate-for-multiple-types
    /// </summary>
    internal class CasingCompletionItemStyleSelector : StyleSelector
    {

        /// <summary>
        /// Gets or sets the 'Style' instance for <see cref="RiserItem"/> type.
        /// </summary>
        public Style RiserItemStyle { get; set; }
        /// <summary>
        /// Gets or sets the 'Style' instance for <see cref="CasingItem"/> type.
        /// </summary>
        public Style CasingItemStyle { get; set; }
        /// <summary>
        /// Gets or sets the 'Style' instance for <see cref="OpenHoleItem"/> type.
        /// </summary>
        public Style OpenHoleItemStyle { get; set; }

        /// <summary>
        /// Picks the row style by the concrete item type; an item of any other type gets null,
        /// which leaves the grid's default row style.
        /// </summary>
        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is RiserDataViewItem)
            {
                return RiserItemStyle;
            }
            else if (item is CasingDataViewItem)
            {
                return CasingItemStyle;
            }
            else if (item is OpenHoleDataViewItem)
            {
                return OpenHoleItemStyle;
            }

            return null;
        }
    }
}
