using Dml;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// An air or water velocity section; the velocity in client units.
    /// </summary>
    public class VelocityDataViewItem
    {
        public VelocityDataViewItem(VelocitySection velocitySection, IUnitHandler unitHandler)
        {
            VelocitySection = velocitySection;
            Velocity = unitHandler.ConvertToClient(O4WConversionToken.VelocityUnitToken, velocitySection.Velocity);
        }

        public VelocitySection VelocitySection { get; private set; }

        public double Velocity { get; private set; }
    }
}
