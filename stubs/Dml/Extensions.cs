// Stand-in for the well data model library Dml (see README): extension queries on points of interest.
namespace Dml.Extensions
{
    public static partial class PointOfInterestExtensions
    {
        /// <summary>True for equipment that sits on a section boundary (pipe interface), false for equipment inside a section.</summary>
        public static bool IsBoundaryEquipment(this IPointOfInterest poi)
        {
            return poi is Valve || poi is Casingchoke || poi is CheckValve || poi is Packer || poi is Plug
                || poi is ElectricSubmersiblePump || poi is ConnectionPoint;
        }

        /// <summary>0-based tubing string the point belongs to (0 for points that are not equipment).</summary>
        public static int GetTubingIndex(this IPointOfInterest poi)
        {
            var equipment = poi as EquipmentBase;
            return equipment != null ? equipment.TubingIndex : 0;
        }
    }
}
