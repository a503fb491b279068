// Stand-in for SPTToolBox.DataGridViewSupport.DataGridViewNullCurrent of the toolbox library (see README): a scope without a current cell (e.g. around undo/redo of the bound list).
using System;
using System.Windows.Forms;

namespace SPTToolBox.DataGridViewSupport
{
    /// <summary>
    /// Ends the edit and clears the current cell; Dispose makes the remembered cell current again
    /// when it still exists.
    /// </summary>
    public sealed class DataGridViewNullCurrent : IDisposable
    {
        private readonly DataGridView _grid;
        private readonly int _rowIndex = -1;
        private readonly int _columnIndex = -1;

        public DataGridViewNullCurrent(DataGridView grid)
        {
            _grid = grid;
            grid.EndEdit();
            var current = grid.CurrentCell;
            if (current != null)
            {
                _rowIndex = current.RowIndex;
                _columnIndex = current.ColumnIndex;
                grid.CurrentCell = null;
            }
        }

        public void Dispose()
        {
            if (_rowIndex < 0 || _grid.IsDisposed || _grid.CurrentCell != null)
            {
                return;
            }
            if (_rowIndex < _grid.RowCount && _columnIndex < _grid.ColumnCount)
            {
                var cell = _grid.Rows[_rowIndex].Cells[_columnIndex];
                if (cell.Visible)
                {
                    try
                    {
                        _grid.CurrentCell = cell;
                    }
                    catch (InvalidOperationException)
                    {
                        // The grid refused to move (e.g. a pending validation); leave it without a current cell.
                    }
                }
            }
        }
    }
}
