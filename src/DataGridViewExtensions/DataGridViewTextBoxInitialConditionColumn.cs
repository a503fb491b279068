/*
 * Extends the standard text box column with the three extra settings read through
 * IGridViewColumnExtendedProperties, and keeps them when the column is copied.
 */
using System.Windows.Forms;

namespace O4W.DataGridViewExtensions
{
    /// <summary>
    /// Text box column carrying the extended properties; by default it is never visible and allows
    /// interpolation and set-equal.
    /// </summary>
    class DataGridViewTextBoxInitialConditionColumn : DataGridViewTextBoxColumn, IGridViewColumnExtendedProperties
    {
        public DataGridViewTextBoxInitialConditionColumn()
        {
            ColumnVisibility = ColumnVisibility.Never;
            CanInterpolate = true;
            CanSetEqual = true;
        }

        #region IGridViewColumnExtendedProperties Members

        public ColumnVisibility ColumnVisibility { get; set; }

        public bool CanInterpolate { get; set; }

        public bool CanSetEqual { get; set; }

        /// <summary>
        /// DataGridViewColumn.Clone builds a new instance of the runtime type, so the cast succeeds
        /// here and the three settings are copied. Without this override the copy would fall back
        /// to the constructor values (Never, true, true).
        /// </summary>
        public override object Clone()
        {
            var clone = base.Clone() as DataGridViewTextBoxInitialConditionColumn;
            if (clone != null)
            {
                ((IGridViewColumnExtendedProperties)clone).ColumnVisibility = ColumnVisibility;
                ((IGridViewColumnExtendedProperties)clone).CanInterpolate = CanInterpolate;
                ((IGridViewColumnExtendedProperties)clone).CanSetEqual = CanSetEqual;
            }

            return clone;
        }

        #endregion
    }
}
