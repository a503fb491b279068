using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace O4W.Tests
{
    /// <summary>
    /// A right click on a grid cell (row -1: its column header) as the window system delivers it:
    /// button down and up go through the grid's message handling, which opens its context menu.
    /// </summary>
    internal static class GridMouse
    {
        private const int WmRButtonDown = 0x204;
        private const int WmRButtonUp = 0x205;

        /// <summary>Right-clicks the cell and clicks the menu item reached through the given texts.</summary>
        public static void RightClickAndPick(DataGridView grid, int column, int row, params string[] itemTexts)
        {
            var cell = grid.GetCellDisplayRectangle(column, row, false);
            var lParam = (IntPtr)(((cell.Y + cell.Height / 2) << 16) | (cell.X + cell.Width / 2));
            var wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            wndProc.Invoke(grid, new object[] { Message.Create(grid.Handle, WmRButtonDown, (IntPtr)2, lParam) });
            wndProc.Invoke(grid, new object[] { Message.Create(grid.Handle, WmRButtonUp, IntPtr.Zero, lParam) });
            Application.DoEvents();
            var items = grid.ContextMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (var text in itemTexts)
            {
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text == text);
                items = item.DropDownItems;
            }
            item.PerformClick();
            Application.DoEvents();
        }
    }
}
