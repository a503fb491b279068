/*
 * Adds to the equipment keyword base the pipe label and section index where a point item sits;
 * subclasses write both into their keywords.
 */
using Dml;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
    internal class PointEquipmentKeywordBase : EquipmentKeywordBase
    {
        protected string Pipe;
        protected int Section;

        internal PointEquipmentKeywordBase(IPointOfInterest poi, string equipmentType, string label, string pipe, int section) :
            base(poi, equipmentType, label)
        {
            Pipe = pipe;
            Section = section;
        }
    }
}
