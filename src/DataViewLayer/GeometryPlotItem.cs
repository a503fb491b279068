/*
 * Converts one survey section's horizontal distance and TVD from native to client units once, in
 * the constructor; the values are fixed afterwards and do not follow later unit changes or edits
 * of the section.
 */
using Dml;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// A survey section converted to client units.
    /// </summary>
    public class GeometryPlotItem : IGeometryPlotItem
    {
        public GeometryPlotItem(SurveySection section, IUnitHandler unitHandler)
        {
            HorizontalDistance = unitHandler.ConvertToClient(O4WConversionToken.HorizontalDistanceUnitToken, section.HorizontalDistance);
            Tvd = unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, section.Tvd);
        }

        public double HorizontalDistance { get; private set; }

        public double Tvd { get; private set; }
    }
}
