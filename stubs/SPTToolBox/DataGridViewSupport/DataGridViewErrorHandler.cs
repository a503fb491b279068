// Stand-in for SPTToolBox.DataGridViewSupport.DataGridViewErrorHandler of the toolbox library (see README): shows grid data errors as row error text instead of the default dialog.
using System.Windows.Forms;

namespace SPTToolBox.DataGridViewSupport
{
    public static class DataGridViewErrorHandler
    {
        public static void EnableErrorHandler(this DataGridView grid)
        {
            grid.DataError -= OnDataError;
            grid.DataError += OnDataError;
            grid.CellEndEdit -= OnCellEndEdit;
            grid.CellEndEdit += OnCellEndEdit;
            grid.ControlRemoved -= OnEditingControlRemoved;
            grid.ControlRemoved += OnEditingControlRemoved;
        }

        private static void OnDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            var grid = (DataGridView)sender;
            e.ThrowException = false;
            if (e.RowIndex >= 0 && e.RowIndex < grid.RowCount)
            {
                var message = e.Exception != null ? e.Exception.Message : "Invalid value";
                grid.Rows[e.RowIndex].ErrorText = message;
            }
            // A rejected entry keeps the editor open so the user can correct it (Esc restores the old value).
            if ((e.Context & (DataGridViewDataErrorContexts.Commit | DataGridViewDataErrorContexts.Parsing)) != 0)
            {
                e.Cancel = true;
            }
        }

        private static void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var grid = (DataGridView)sender;
            if (e.RowIndex >= 0 && e.RowIndex < grid.RowCount)
            {
                grid.Rows[e.RowIndex].ErrorText = string.Empty;
            }
        }

        /// <summary>
        /// Mono's grid raises no CellEndEdit when Esc cancels an edit; it only takes the editor away.
        /// </summary>
        private static void OnEditingControlRemoved(object sender, ControlEventArgs e)
        {
            var cell = ((DataGridView)sender).CurrentCell;
            if (cell != null)
            {
                OnCellEndEdit(sender, new DataGridViewCellEventArgs(cell.ColumnIndex, cell.RowIndex));
            }
        }
    }
}
