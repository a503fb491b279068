// Stand-in for SPTToolBox.TooltipUtility of the toolbox library (see README): one shared ToolTip for all controls.
using System.Windows.Forms;

namespace SPTToolBox
{
    public static class TooltipUtility
    {
        private static ToolTip _toolTip;

        public static void SetToolTip(Control control, string text)
        {
            if (_toolTip == null)
            {
                _toolTip = new ToolTip { AutoPopDelay = 20000, InitialDelay = 500, ReshowDelay = 100 };
            }
            _toolTip.SetToolTip(control, text);
        }
    }
}
