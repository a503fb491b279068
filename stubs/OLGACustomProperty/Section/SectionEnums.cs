// Stand-in for the host plug-in API OLGACustomProperty.Section (see README): key values of the heat-transfer keywords.
namespace OLGACustomProperty.Section
{
    public enum AmbientTemperatureInterpolation
    {
        SECTIONWISE
    }

    public enum HeatTransferOuterOption
    {
        HGIVEN,
        AIR,
        WATER
    }
}
