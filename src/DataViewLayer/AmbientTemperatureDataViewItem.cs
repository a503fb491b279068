using Dml;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// An ambient temperature section; the temperature in client units.
    /// </summary>
    public class AmbientTemperatureDataViewItem
    {
        public AmbientTemperatureDataViewItem(TemperatureSection ambientTemperatureSection, IUnitHandler unitHandler)
        {
            AmbientTemperatureSection = ambientTemperatureSection;
            Temperature = unitHandler.ConvertToClient(O4WConversionToken.TemperatureUnitToken, ambientTemperatureSection.Temperature);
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
