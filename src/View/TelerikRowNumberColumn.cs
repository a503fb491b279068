namespace O4W.View
{
    using System.Windows;
    using System.Windows.Controls;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Grid column that shows a 1-based row number in each row.
    /// </summary>
    public class TelerikRowNumberColumn : Telerik.Windows.Controls.GridViewColumn
    {
        // This contains the code for adding the serial number to the left side of the grid

        /// <summary>
        /// Creates the cell elements for the row count column
        /// </summary>
        /// <param name="cell">The cell to create</param>
        /// <param name="dataItem">The data item of this cell</param>
        /// <returns>The created cell element</returns>
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            // Reuses the cell's existing TextBlock when there is one, so the cell does not get a
            // new element each time it is created.
            TextBlock content = cell.Content as TextBlock;
            if (content == null)
            {
                content = new TextBlock();
            }

            // When grouping, only the data displayed on screen are loaded - so the row start by 0
            content.Text = string.Format("{0}", this.DataControl.Items.IndexOf(dataItem) + 1);
            return content;
        }
    }
}
