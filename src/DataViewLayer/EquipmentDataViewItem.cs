using System.Drawing;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// A piece of equipment as the equipment plot draws it: its Dml object and its position in
    /// client units.
    /// </summary>
    public abstract class EquipmentDataViewItem
    {
        /// <summary>The Dml equipment object; null for an item that is not drawn.</summary>
        public abstract object EquipmentType { get; }

        public abstract double Tvd { get; }

        public abstract double HorizontalDistance { get; }

        public abstract Color Color { get; }
    }
}
