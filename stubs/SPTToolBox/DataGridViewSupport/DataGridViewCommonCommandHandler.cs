// Stand-in for SPTToolBox.DataGridViewSupport.DataGridViewCommonCommandHandler of the toolbox library (see README): shared grid commands (copy/paste, insert/delete rows, interpolate, set equal, fixed first/last row).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using SPTToolBox.DataViewLayer;

namespace SPTToolBox.DataGridViewSupport
{
    public enum InterpolationType
    {
        MdInterpolation,
        TvdInterpolation
    }

    public static class DataGridViewCommonCommandHandler
    {
        private const string CopyItemName = "DataGridViewCommonCommandHandler_Copy";
        private const string PasteItemName = "DataGridViewCommonCommandHandler_Paste";

        // Grids whose first and last rows are fixed (DisableFirstRowAndLastRow).
        private static readonly ConditionalWeakTable<DataGridView, object> FixedEndRowGrids = new ConditionalWeakTable<DataGridView, object>();

        /// <summary>A right mouse press on an unselected cell makes it the current, only selected cell.</summary>
        public static void SupportRightClickSelectCell(this DataGridView grid)
        {
            grid.CellMouseDown -= OnCellMouseDownSelect;
            grid.CellMouseDown += OnCellMouseDownSelect;
        }

        private static void OnCellMouseDownSelect(object sender, DataGridViewCellMouseEventArgs e)
        {
            var grid = (DataGridView)sender;
            if (e.Button != MouseButtons.Right || e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            var cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell.Selected || !cell.Visible)
            {
                return;
            }
            try
            {
                grid.CurrentCell = cell;
            }
            catch (InvalidOperationException)
            {
                return;
            }
            grid.ClearSelection();
            cell.Selected = true;
        }

        /// <summary>Adds Copy and Paste items to the grid's own context menu.</summary>
        public static void AddCopyPasteContextMenuItem(this DataGridView grid)
        {
            if (grid.ContextMenuStrip == null)
            {
                grid.ContextMenuStrip = new ContextMenuStrip();
            }
            AddCopyPasteContextMenuItem(grid, grid.ContextMenuStrip);
        }

        /// <summary>
        /// Adds Copy and Paste items (tab-separated text on the clipboard) to <paramref name="menu"/>.
        /// A menu that already has them only gets their enabled state refreshed.
        /// </summary>
        public static void AddCopyPasteContextMenuItem(this DataGridView grid, ContextMenuStrip menu)
        {
            if (menu == null)
            {
                return;
            }
            var copyItem = menu.Items[CopyItemName] as ToolStripMenuItem;
            var pasteItem = menu.Items[PasteItemName] as ToolStripMenuItem;
            if (copyItem == null || pasteItem == null)
            {
                if (menu.Items.Count > 0)
                {
                    menu.Items.Add(new ToolStripSeparator());
                }
                copyItem = new ToolStripMenuItem("Copy") { Name = CopyItemName, ShortcutKeyDisplayString = "Ctrl+C" };
                pasteItem = new ToolStripMenuItem("Paste") { Name = PasteItemName, ShortcutKeyDisplayString = "Ctrl+V" };
                copyItem.Click += (s, e) => CopySelectedCells(grid);
                pasteItem.Click += (s, e) => PasteIntoCells(grid);
                menu.Items.Add(copyItem);
                menu.Items.Add(pasteItem);
            }
            copyItem.Enabled = grid.SelectedCells.Count > 0;
            pasteItem.Enabled = !grid.ReadOnly && (grid.CurrentCell != null || grid.SelectedCells.Count > 0) && ClipboardHasText();
        }

        public static bool IsInsertEnabled(this DataGridView grid)
        {
            var list = BoundList(grid);
            var bindingList = list as IBindingList;
            if (!grid.Enabled || grid.ReadOnly || grid.CurrentCell == null || list == null || list.IsFixedSize || list.IsReadOnly
                || (bindingList != null && !bindingList.AllowNew))
            {
                return false;
            }
            // Nothing may be inserted above a fixed first row.
            return !HasFixedEndRows(grid) || grid.CurrentCell.RowIndex > 0;
        }

        public static bool IsDeleteEnabled(this DataGridView grid)
        {
            var list = BoundList(grid);
            var bindingList = list as IBindingList;
            if (!grid.Enabled || grid.ReadOnly || list == null || list.IsFixedSize || list.IsReadOnly
                || (bindingList != null && !bindingList.AllowRemove))
            {
                return false;
            }
            var rows = SelectedRowIndices(grid);
            if (rows.Count == 0)
            {
                return false;
            }
            if (HasFixedEndRows(grid))
            {
                int last = DataRowCount(grid) - 1;
                return rows.All(r => r != 0 && r != last);
            }
            return true;
        }

        /// <summary>Insert adds a row above the current one; Ctrl+Delete (or Delete on whole selected rows) deletes the selected rows.</summary>
        public static void SupportInsertAndDeleteKey(this DataGridView grid)
        {
            grid.KeyDown -= OnInsertDeleteKeyDown;
            grid.KeyDown += OnInsertDeleteKeyDown;
        }

        private static void OnInsertDeleteKeyDown(object sender, KeyEventArgs e)
        {
            var grid = (DataGridView)sender;
            if (e.Handled || grid.IsCurrentCellInEditMode)
            {
                return;
            }
            if (e.KeyCode == Keys.Insert && e.Modifiers == Keys.None)
            {
                if (IsInsertEnabled(grid))
                {
                    InsertRow(grid);
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Delete && (e.Modifiers == Keys.Control || (e.Modifiers == Keys.None && grid.SelectedRows.Count > 0)))
            {
                if (IsDeleteEnabled(grid))
                {
                    DeleteRows(grid);
                }
                e.Handled = true;
            }
        }

        /// <summary>The first column of the first and last rows is read-only, also after the rows change; those rows cannot be deleted.</summary>
        public static void DisableFirstRowAndLastRow(this DataGridView grid)
        {
            FixedEndRowGrids.Remove(grid);
            FixedEndRowGrids.Add(grid, null);
            grid.DataBindingComplete -= OnRowsChanged;
            grid.DataBindingComplete += OnRowsChanged;
            grid.RowsAdded -= OnRowsChanged;
            grid.RowsAdded += OnRowsChanged;
            grid.RowsRemoved -= OnRowsChanged;
            grid.RowsRemoved += OnRowsChanged;
            // Mono raises no RowsAdded for bound rows and keeps row objects in place when items
            // move, so the flags are also applied when rows are painted.
            grid.RowPrePaint -= OnRowsChanged;
            grid.RowPrePaint += OnRowsChanged;
            grid.UserDeletingRow -= OnUserDeletingRow;
            grid.UserDeletingRow += OnUserDeletingRow;
            ApplyFixedEndRows(grid);
        }

        private static void OnRowsChanged(object sender, EventArgs e)
        {
            ApplyFixedEndRows((DataGridView)sender);
        }

        private static void OnUserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            var grid = (DataGridView)sender;
            if (e.Row.Index == 0 || e.Row.Index == DataRowCount(grid) - 1)
            {
                e.Cancel = true;
            }
        }

        private static void ApplyFixedEndRows(DataGridView grid)
        {
            if (grid.ColumnCount == 0 || grid.Columns[0].ReadOnly)
            {
                return;
            }
            int last = DataRowCount(grid) - 1;
            for (int i = 0; i <= last; i++)
            {
                var row = grid.Rows[i];
                if (row.ReadOnly)
                {
                    continue;
                }
                bool fixedRow = i == 0 || i == last;
                var cell = row.Cells[0];
                if (cell.ReadOnly != fixedRow)
                {
                    cell.ReadOnly = fixedRow;
                }
            }
        }

        /// <summary>
        /// Linear interpolation of the inner selected cells of one column between the values of the
        /// first and last selected cells, against the row's Md or Tvd column (found by DataPropertyName).
        /// </summary>
        public static void InterpolateSelectedCellsContinuousInSameColumn(this DataGridView grid, InterpolationType interpolationType)
        {
            grid.EndEdit();
            var cells = grid.SelectedCells.Cast<DataGridViewCell>().Where(c => c.RowIndex >= 0).OrderBy(c => c.RowIndex).ToList();
            if (cells.Count < 3 || cells.Any(c => c.ColumnIndex != cells[0].ColumnIndex))
            {
                return;
            }
            string abscissaName = interpolationType == InterpolationType.MdInterpolation ? "Md" : "Tvd";
            var abscissaColumn = grid.Columns.Cast<DataGridViewColumn>()
                .FirstOrDefault(c => string.Equals(c.DataPropertyName, abscissaName, StringComparison.OrdinalIgnoreCase));
            if (abscissaColumn == null)
            {
                return;
            }
            var first = cells[0];
            var last = cells[cells.Count - 1];
            double y0, y1, x0, x1;
            if (!TryGetDouble(first.Value, out y0) || !TryGetDouble(last.Value, out y1)
                || !TryGetDouble(grid.Rows[first.RowIndex].Cells[abscissaColumn.Index].Value, out x0)
                || !TryGetDouble(grid.Rows[last.RowIndex].Cells[abscissaColumn.Index].Value, out x1))
            {
                return;
            }
            using (new UndoGroup(grid))
            {
                for (int i = 1; i < cells.Count - 1; i++)
                {
                    var cell = cells[i];
                    if (cell.ReadOnly)
                    {
                        continue;
                    }
                    double fraction;
                    double x;
                    if (x1 != x0 && TryGetDouble(grid.Rows[cell.RowIndex].Cells[abscissaColumn.Index].Value, out x))
                    {
                        fraction = (x - x0) / (x1 - x0);
                    }
                    else
                    {
                        // No usable abscissa: spread evenly over the rows.
                        fraction = (double)(cell.RowIndex - first.RowIndex) / (last.RowIndex - first.RowIndex);
                    }
                    SetNumber(cell, y0 + fraction * (y1 - y0));
                }
            }
            grid.Invalidate();
        }

        /// <summary>Copies the value of the top selected cell of each column into the other selected cells of that column.</summary>
        public static void SetEqual(this DataGridView grid)
        {
            grid.EndEdit();
            var columns = grid.SelectedCells.Cast<DataGridViewCell>().Where(c => c.RowIndex >= 0).GroupBy(c => c.ColumnIndex);
            using (new UndoGroup(grid))
            {
                foreach (var column in columns)
                {
                    var cells = column.OrderBy(c => c.RowIndex).ToList();
                    object value = cells[0].Value;
                    foreach (var cell in cells.Skip(1))
                    {
                        if (!cell.ReadOnly && !Equals(cell.Value, value))
                        {
                            cell.Value = value;
                        }
                    }
                }
            }
            grid.Invalidate();
        }

        /// <summary>Writes <paramref name="value"/> into every selected cell that is not read-only.</summary>
        public static void SetEqualTo(this DataGridView grid, string value)
        {
            grid.EndEdit();
            using (new UndoGroup(grid))
            {
                foreach (DataGridViewCell cell in grid.SelectedCells)
                {
                    if (cell.RowIndex >= 0 && !cell.ReadOnly)
                    {
                        SetFromText(cell, value);
                    }
                }
            }
            grid.Invalidate();
        }

        private static void CopySelectedCells(DataGridView grid)
        {
            var cells = grid.SelectedCells.Cast<DataGridViewCell>().Where(c => c.RowIndex >= 0 && c.Visible).ToList();
            if (cells.Count == 0)
            {
                return;
            }
            var columns = cells.Select(c => c.OwningColumn).Distinct().OrderBy(c => c.DisplayIndex).ToList();
            var selected = new HashSet<DataGridViewCell>(cells);
            var text = new StringBuilder();
            for (int row = cells.Min(c => c.RowIndex); row <= cells.Max(c => c.RowIndex); row++)
            {
                var values = columns.Select(column =>
                {
                    var cell = grid.Rows[row].Cells[column.Index];
                    return selected.Contains(cell) ? Convert.ToString(cell.FormattedValue, CultureInfo.CurrentCulture) : string.Empty;
                });
                text.Append(string.Join("\t", values)).Append("\r\n");
            }
            try
            {
                Clipboard.SetText(text.ToString());
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                // The clipboard is held by another program; nothing is copied.
            }
        }

        /// <summary>
        /// Pastes tab-separated lines from the top-left selected cell on (visible columns in display
        /// order, no new rows). A single value fills every selected cell. Read-only cells and values
        /// that do not parse are skipped.
        /// </summary>
        private static void PasteIntoCells(DataGridView grid)
        {
            if (grid.ReadOnly || !ClipboardHasText())
            {
                return;
            }
            grid.EndEdit();
            var lines = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n').Select(l => l.Split('\t')).ToList();
            var selected = grid.SelectedCells.Cast<DataGridViewCell>().Where(c => c.RowIndex >= 0).ToList();
            using (new UndoGroup(grid))
            {
                if (lines.Count == 1 && lines[0].Length == 1 && selected.Count > 1)
                {
                    foreach (var cell in selected)
                    {
                        if (!cell.ReadOnly)
                        {
                            SetFromText(cell, lines[0][0]);
                        }
                    }
                }
                else
                {
                    var start = selected.Count > 0
                        ? selected.OrderBy(c => c.RowIndex).ThenBy(c => c.OwningColumn.DisplayIndex).First()
                        : grid.CurrentCell;
                    if (start == null)
                    {
                        return;
                    }
                    var columns = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible && c.DisplayIndex >= start.OwningColumn.DisplayIndex)
                        .OrderBy(c => c.DisplayIndex).ToList();
                    int rowCount = DataRowCount(grid);
                    for (int i = 0; i < lines.Count && start.RowIndex + i < rowCount; i++)
                    {
                        var row = grid.Rows[start.RowIndex + i];
                        for (int j = 0; j < lines[i].Length && j < columns.Count; j++)
                        {
                            var cell = row.Cells[columns[j].Index];
                            if (!cell.ReadOnly)
                            {
                                SetFromText(cell, lines[i][j]);
                            }
                        }
                    }
                }
            }
            grid.Invalidate();
        }

        private static bool ClipboardHasText()
        {
            try
            {
                return Clipboard.ContainsText();
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                return false;
            }
        }

        private static void SetFromText(DataGridViewCell cell, string text)
        {
            var type = ValueTypeOf(cell);
            if (type == null || type == typeof(string) || type == typeof(object))
            {
                cell.Value = text;
                return;
            }
            object value;
            try
            {
                value = TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.CurrentCulture, text.Trim());
            }
            catch (Exception)
            {
                // Text that is no value of the column's type (converters throw plain Exception) is skipped.
                return;
            }
            if (value == null && type.IsValueType && Nullable.GetUnderlyingType(type) == null)
            {
                return;
            }
            cell.Value = value;
        }

        private static void SetNumber(DataGridViewCell cell, double value)
        {
            var type = ValueTypeOf(cell);
            if (type == null || type == typeof(object))
            {
                cell.Value = value;
                return;
            }
            type = Nullable.GetUnderlyingType(type) ?? type;
            cell.Value = type == typeof(string)
                ? value.ToString(CultureInfo.CurrentCulture)
                : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>The cell's value type, or (where the grid leaves it open, as Mono does) the bound property's type.</summary>
        private static Type ValueTypeOf(DataGridViewCell cell)
        {
            var type = cell.ValueType;
            if (type != null && type != typeof(object))
            {
                return type;
            }
            var item = cell.OwningRow != null ? cell.OwningRow.DataBoundItem : null;
            var name = cell.OwningColumn != null ? cell.OwningColumn.DataPropertyName : null;
            if (item != null && !string.IsNullOrEmpty(name))
            {
                var property = TypeDescriptor.GetProperties(item).Find(name, true);
                if (property != null)
                {
                    return property.PropertyType;
                }
            }
            return type;
        }

        private static bool TryGetDouble(object value, out double result)
        {
            result = 0;
            if (value == null || value is DBNull)
            {
                return false;
            }
            var text = value as string;
            if (text != null)
            {
                return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out result);
            }
            var convertible = value as IConvertible;
            if (convertible == null)
            {
                return false;
            }
            try
            {
                result = convertible.ToDouble(CultureInfo.InvariantCulture);
            }
            catch (InvalidCastException)
            {
                return false;
            }
            return !double.IsNaN(result);
        }

        private static bool HasFixedEndRows(DataGridView grid)
        {
            object unused;
            return FixedEndRowGrids.TryGetValue(grid, out unused);
        }

        private static int DataRowCount(DataGridView grid)
        {
            return grid.AllowUserToAddRows ? grid.RowCount - 1 : grid.RowCount;
        }

        private static List<int> SelectedRowIndices(DataGridView grid)
        {
            return grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex)
                .Where(i => i >= 0 && !grid.Rows[i].IsNewRow).Distinct().ToList();
        }

        /// <summary>The list behind the grid, through any BindingSource chain.</summary>
        private static IList BoundList(DataGridView grid)
        {
            object source = grid.DataSource;
            if (source == null)
            {
                return null;
            }
            if (!(source is BindingSource) && grid.BindingContext != null)
            {
                var manager = grid.BindingContext[source, grid.DataMember] as CurrencyManager;
                source = manager != null ? manager.List : source;
            }
            var list = source as IList;
            var bindingSource = list as BindingSource;
            while (bindingSource != null && !ReferenceEquals(bindingSource.List, bindingSource))
            {
                list = bindingSource.List;
                bindingSource = list as BindingSource;
            }
            return list;
        }

        private static void InsertRow(DataGridView grid)
        {
            var list = BoundList(grid);
            if (list == null)
            {
                return;
            }
            int index = Math.Min(grid.CurrentCell.RowIndex, list.Count);
            int column = grid.CurrentCell.ColumnIndex;
            using (new UndoGroup(grid))
            {
                object item;
                var bindingSource = grid.DataSource as BindingSource;
                if (bindingSource != null)
                {
                    item = bindingSource.AddNew();
                    bindingSource.EndEdit();
                }
                else
                {
                    var bindingList = (IBindingList)list;
                    item = bindingList.AddNew();
                    var cancelAddNew = list as ICancelAddNew;
                    if (cancelAddNew != null)
                    {
                        cancelAddNew.EndNew(list.IndexOf(item));
                    }
                }
                int at = list.IndexOf(item);
                if (at >= 0 && at != index)
                {
                    list.RemoveAt(at);
                    list.Insert(index, item);
                }
            }
            if (index < grid.RowCount && grid.Columns[column].Visible)
            {
                grid.CurrentCell = grid.Rows[index].Cells[column];
            }
        }

        private static void DeleteRows(DataGridView grid)
        {
            var list = BoundList(grid);
            if (list == null)
            {
                return;
            }
            grid.EndEdit();
            using (new UndoGroup(grid))
            {
                foreach (var index in SelectedRowIndices(grid).OrderByDescending(i => i))
                {
                    if (index < list.Count)
                    {
                        list.RemoveAt(index);
                    }
                }
            }
        }

        /// <summary>Makes one undo step of the edits inside when the bound list is an UndoBindingList.</summary>
        private sealed class UndoGroup : IDisposable
        {
            private readonly IUndoGroupSource _source;

            public UndoGroup(DataGridView grid)
            {
                _source = BoundList(grid) as IUndoGroupSource;
                if (_source != null)
                {
                    _source.BeginUndoGroup();
                }
            }

            public void Dispose()
            {
                if (_source != null)
                {
                    _source.EndUndoGroup();
                }
            }
        }
    }
}
