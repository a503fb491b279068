// Stand-in for the chart library Steema.TeeChart.Themes (see README): palettes and a theme that keeps the plain defaults.
using System.Drawing;

namespace Steema.TeeChart.Themes
{
    public static class Theme
    {
        public static readonly Color[] TeeChartPalette =
        {
            Color.Red, Color.Green, Color.Blue, Color.Fuchsia, Color.Teal, Color.Navy, Color.Maroon,
            Color.Olive, Color.Purple, Color.Gray, Color.DarkOrange, Color.Yellow, Color.White
        };

        public static readonly Color[] SolidPalette =
        {
            Color.FromArgb(31, 119, 180), Color.FromArgb(255, 127, 14), Color.FromArgb(44, 160, 44),
            Color.FromArgb(214, 39, 40), Color.FromArgb(148, 103, 189), Color.FromArgb(140, 86, 75),
            Color.FromArgb(227, 119, 194), Color.FromArgb(127, 127, 127), Color.FromArgb(188, 189, 34),
            Color.FromArgb(23, 190, 207), Color.FromArgb(0, 0, 128), Color.FromArgb(128, 128, 0)
        };
    }

    /// <summary>The stand-in chart already starts in its one plain style, so applying the theme changes nothing.</summary>
    public class TeeChartTheme
    {
        public TeeChartTheme(TChart chart)
        {
        }

        public void Apply()
        {
        }
    }

    public static class ColorPalettes
    {
        /// <summary>Series added to the chart from now on without a colour take palette[i % n].</summary>
        public static void ApplyPalette(TChart chart, Color[] palette)
        {
            if (palette != null && palette.Length > 0)
            {
                chart.Palette = palette;
            }
        }
    }
}
