using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace O4W.DataGridViewExtensions
{
    /// <summary>
    /// Mono's grid declares CellContextMenuStripNeeded but never raises it. Under Mono a right
    /// press on a cell or header raises it for that cell, and the menu a handler gives becomes the
    /// grid's menu until it closes, so Mono shows it in place of the grid's own, as Windows does.
    /// Mono's press also moves the current cell and selection (and starts editing a current cell),
    /// which Windows leaves for the menu's commands; they are put back when the menu opens. Mono
    /// keeps an item's parent at the menu it was last shown on, which hides the items the handlers
    /// reuse from an earlier menu, so the items are given the new menu.
    /// </summary>
    public static class DataGridViewCellContextMenuHelper
    {
        private static readonly MethodInfo RaiseContextMenuStripNeeded = typeof(DataGridView).GetMethod("OnCellContextMenuStripNeeded", BindingFlags.Instance | BindingFlags.NonPublic);

        private static readonly PropertyInfo ItemParent = typeof(ToolStripItem).GetProperty("Parent", BindingFlags.Instance | BindingFlags.NonPublic);

        public static void ShowCellContextMenuUnderMono(this DataGridView grid)
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                grid.MouseDown += OnMouseDown;
            }
        }

        private static void OnMouseDown(object sender, MouseEventArgs e)
        {
            var grid = (DataGridView)sender;
            var hit = grid.HitTest(e.X, e.Y);
            if (e.Button != MouseButtons.Right || hit.Type == DataGridViewHitTestType.None)
            {
                return;
            }
            var args = new DataGridViewCellContextMenuStripNeededEventArgs(hit.ColumnIndex, hit.RowIndex);
            RaiseContextMenuStripNeeded.Invoke(grid, new object[] { args });
            var menu = args.ContextMenuStrip;
            if (menu != null)
            {
                var own = grid.ContextMenuStrip;
                var current = grid.CurrentCell;
                var selected = grid.SelectedCells.Cast<DataGridViewCell>().ToList();
                grid.ContextMenuStrip = menu;
                foreach (ToolStripItem item in menu.Items)
                {
                    ItemParent.SetValue(item, menu, null);
                }
                menu.Opened += (s, a) =>
                {
                    grid.CancelEdit();
                    grid.Focus();
                    grid.CurrentCell = current;
                    selected.ForEach(c => c.Selected = true);
                };
                menu.Closed += (s, a) => grid.ContextMenuStrip = own;
            }
        }
    }
}
