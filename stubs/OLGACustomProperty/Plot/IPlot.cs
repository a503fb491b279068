// Stand-in for the host plug-in API OLGACustomProperty.Plot (see README): the plot commands a plug-in offers.
namespace OLGACustomProperty.Plot
{
    public interface IPlot
    {
        bool PlotTPL(bool i_bQueryAvailable);

        bool PlotPPL(bool i_bQueryAvailable);

        bool PlotTAB(bool i_bQueryAvailable);

        bool OpenOUT(bool i_bQueryAvailable);
    }
}
