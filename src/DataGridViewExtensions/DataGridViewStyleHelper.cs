/*
 * Lets a DataGridView gray out its cell and header text while it is disabled and get its own
 * colors back when it is enabled again.
 */
using System.Windows.Forms;
using System.Drawing;

namespace O4W.DataGridViewExtensions
{
    public static class DataGridViewStyleHelper
    {
        private static readonly Color ColorGray = Color.Gray;
        /// <summary>
        /// Call this while the grid shows its normal colors. It saves the current cell and header
        /// foreground colors in the Tag of each style, and the EnabledChanged handler later reads
        /// them back from there.
        /// </summary>
        public static void GrayOutWhenDisabled(this DataGridView dataGridView)
        {
            dataGridView.DefaultCellStyle.Tag = dataGridView.ForeColor;
            dataGridView.ColumnHeadersDefaultCellStyle.Tag = dataGridView.ColumnHeadersDefaultCellStyle.ForeColor;
            dataGridView.EnabledChanged += DataGridView_EnabledChanged;
        }

        private static void DataGridView_EnabledChanged(object sender, System.EventArgs e)
        {
            var dataGridView = sender as DataGridView;
            if (dataGridView == null)
            {
                return;
            }

            if (dataGridView.Enabled)
            {
                // The casts rely on the Tags set in GrayOutWhenDisabled; they fail if another part
                // of the program replaces those Tags.
                dataGridView.ForeColor = (Color) dataGridView.DefaultCellStyle.Tag;
                dataGridView.EnableHeadersVisualStyles = true;
                dataGridView.ColumnHeadersDefaultCellStyle.ForeColor =
                    (Color) dataGridView.ColumnHeadersDefaultCellStyle.Tag;
            }
            else
            {
                // Clears the selection so the highlight of selected cells does not stay visible on
                // the grayed grid.
                dataGridView.ClearSelection();
                dataGridView.ForeColor = ColorGray;
                // Visual styles are turned off because, while they are on, WinForms ignores the
                // header ForeColor, so the gray would not show.
                dataGridView.EnableHeadersVisualStyles = false;
                dataGridView.ColumnHeadersDefaultCellStyle.ForeColor = ColorGray;
            }
        }
    }
}
