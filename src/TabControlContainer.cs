/*
 * Hosts the editor pages in a TabControl that fills the container and draws its own tab headers.
 * AddPage wraps each control in a new tab and can register an icon in the shared ImageList.
 * OnDrawTab then paints each header: the selected one in SharedResources.O4WBackColor, the others
 * in the system colour, with the icon first and the title centred in the space left.
 */
using System.Drawing;
using System.Windows.Forms;

namespace O4W
{
    /// <summary>
    /// The plug-in's whole UI: one tab per editor page. The active tab is marked in the shared light blue.
    /// </summary>
    public class TabControlContainer : UserControl
    {
        private readonly TabControl _tabControl;

        public TabControlContainer()
        {
            // With OwnerDrawFixed, DrawItem is raised for each tab, so OnDrawTab must paint the
            // background, icon and text itself; the 16×16 image size is what the 19-pixel text
            // offset assumes.
            _tabControl = new TabControl
            {
                Dock = DockStyle.Fill,
                ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) },
                DrawMode = TabDrawMode.OwnerDrawFixed
            };
            _tabControl.DrawItem += OnDrawTab;
            Controls.Add(_tabControl);
        }

        /// <summary>
        /// The "Output &amp; reporting" page.
        /// </summary>
        public Control PlotControl { get; internal set; }

        internal TabControl TabControl
        {
            get { return _tabControl; }
        }

        internal TabPage AddPage(Control page, string title, Icon icon)
        {
            var tabPage = new TabPage(title) { Padding = new Padding(0) };
            if (icon != null)
            {
                _tabControl.ImageList.Images.Add(icon);
                // The icon just added is the last image, so its index is Count - 1. Tabs without
                // an icon keep ImageIndex -1, which OnDrawTab checks.
                tabPage.ImageIndex = _tabControl.ImageList.Images.Count - 1;
            }
            page.Dock = DockStyle.Fill;
            tabPage.Controls.Add(page);
            _tabControl.TabPages.Add(tabPage);
            return tabPage;
        }

        private void OnDrawTab(object sender, DrawItemEventArgs e)
        {
            var tabPage = _tabControl.TabPages[e.Index];
            var selected = e.Index == _tabControl.SelectedIndex;
            using (var back = new SolidBrush(selected ? SharedResources.O4WBackColor : SystemColors.Control))
                e.Graphics.FillRectangle(back, e.Bounds);
            var textBounds = e.Bounds;
            if (tabPage.ImageIndex >= 0)
            {
                e.Graphics.DrawImage(_tabControl.ImageList.Images[tabPage.ImageIndex], e.Bounds.X + 3, e.Bounds.Y + 2);
                // A 3-pixel margin plus the 16-pixel icon gives 19. Moving X and shrinking Width
                // by the same amount centres the title to the right of the icon.
                textBounds.X += 19;
                textBounds.Width -= 19;
            }
            TextRenderer.DrawText(e.Graphics, tabPage.Text, Font, textBounds, SystemColors.ControlText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }
    }
}
