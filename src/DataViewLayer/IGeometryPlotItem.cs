namespace O4W.DataViewLayer
{
    /// <summary>
    /// A survey point for a chart, in client units.
    /// </summary>
    public interface IGeometryPlotItem
    {
        double HorizontalDistance { get; }
        double Tvd { get; }
    }
}
