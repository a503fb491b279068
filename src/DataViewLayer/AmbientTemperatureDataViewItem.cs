using Dml;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// An ambient temperature section in client units, as the chart draws it.
    /// </summary>
    public class AmbientTemperatureDataViewItem
    {
        public AmbientTemperatureDataViewItem(TemperatureSection ambientTemperatureSection, IUnitHandler unitHandler)
        {
            Temperature = unitHandler.ConvertToClient(O4WConversionToken.TemperatureUnitToken, ambientTemperatureSection.Temperature);
            AmbientTemperatureSection = new TemperatureSection
            {
                Depth = unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, ambientTemperatureSection.Depth),
                Temperature = Temperature
            };
        }

        public TemperatureSection AmbientTemperatureSection { get; private set; }

        public double Temperature { get; private set; }

        /// <summary>
        /// A section without a temperature is not drawn.
        /// </summary>
        public bool IsEmpty
        {
            get { return double.IsNaN(Temperature); }
        }
    }
}
