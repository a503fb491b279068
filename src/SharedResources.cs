/*
 * Supplies one fixed light blue-grey background color shared across controls.
 */
using System.Drawing;

namespace O4W
{
    static class SharedResources
    {
        public static Color O4WBackColor
        {
            get { return Color.FromArgb(233, 240, 249); }
        }
    }
}
