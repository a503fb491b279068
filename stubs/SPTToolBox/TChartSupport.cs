// Stand-in for SPTToolBox.TChartSupport (see README): common looks for the project's charts.
using System.Drawing;
using Steema.TeeChart;

namespace SPTToolBox
{
    public static class TChartSupport
    {
        /// <summary>The stand-in chart never hides itself after a paint failure, so there is nothing to unhide.</summary>
        public static void HandleCrashUnhide(TChart chart)
        {
        }

        /// <summary>Plain 2D chart on a white panel.</summary>
        public static void SetCommonProperties(TChart chart)
        {
            chart.Aspect.View3D = false;
            chart.Walls.View3D = false;
            chart.Panel.Brush.Color = Color.White;
        }
    }
}
