/*
 * Decides whether a plot observer's chart is the default plot by walking up its parent controls to
 * the first enclosing TabPage and checking that the page's TabIndex is 0; a chart outside any tab
 * page is not default.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using static JalbeVio.SplitterPanel;

namespace O4W.Plot
{
    [ExcludeFromCodeCoverage]
    public static class PlotObserverHelper
    {
        public static bool IsDefaultPlot(this PlotObserver plotObserver)
        {
            var tabPage = plotObserver.FindTabContainer();
            return tabPage != null && tabPage.TabIndex == 0;
        }

        private static TabPage FindTabContainer(this PlotObserver plotObserver)
        {
            // Starts at the chart itself, so a chart that is a TabPage would match at once.
            Control parent = plotObserver.Chart;
            while (parent != null)
            {
                if (parent is TabPage)
                {
                    break;
                }

                parent = parent.Parent;
            }
            return parent as TabPage;
        }
    }
}
