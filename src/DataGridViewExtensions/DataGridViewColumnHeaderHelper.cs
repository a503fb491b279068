/*
 * Rewrites a grid column's header text so that it ends with a unit in square brackets, such as
 * "Pressure [bar]". Both interface overloads use the column's DataPropertyName to get a unit
 * token, look up a unit string with it, and pass that string to the string overload. The string
 * overload does all of the header editing.
 */
using System.Windows.Forms;

using UnitConversion;

using O4W.DataViewLayer;

namespace O4W.DataGridViewExtensions
{
    public static class DataGridViewColumnHeaderHelper
    {
        private const char Space = ' ';
        private const char LeftBraket = '[';
        private const char RightBraket = ']';

        /// <summary>
        /// Returns false without touching the header when the column has no DataPropertyName,
        /// because there is then no token to resolve.
        /// </summary>
        public static bool UpdateColumnHeaderWithUnit(this DataGridViewColumn column,
            IVarUnitManager unitManager, IUnitTokenResolver unitTokenResolver)
        {
            string dataPropertyName = column.DataPropertyName;
            if (string.IsNullOrEmpty(dataPropertyName))
            {
                return false;
            }

            var unit = unitManager[unitTokenResolver.ResolveUnitToken(dataPropertyName)];
            return UpdateColumnHeaderWithUnit(column, unit);
        }

        /// <summary>
        /// Works like the unit-manager overload, but takes the unit currently selected in the unit
        /// handler for the resolved token.
        /// </summary>
        public static bool UpdateColumnHeaderWithUnit(this DataGridViewColumn column,
            IUnitHandler unitHandler, IUnitTokenResolver unitTokenResolver)
        {
            string dataPropertyName = column.DataPropertyName;
            if (string.IsNullOrEmpty(dataPropertyName))
            {
                return false;
            }

            var unit = unitHandler.GetSelectedUnit(unitTokenResolver.ResolveUnitToken(dataPropertyName));
            return UpdateColumnHeaderWithUnit(column, unit);
        }

        public static bool UpdateColumnHeaderWithUnit(this DataGridViewColumn column, string unit)
        {
            var headerText = column.HeaderText;
            // Cuts the header at its first '[' and trims the rest, so a second call replaces the
            // old unit instead of adding another one: "Flow [m3/h]" with unit "l/s" becomes "Flow
            // [l/s]".
            var bracket = headerText.IndexOf(LeftBraket);
            if (bracket >= 0)
            {
                headerText = headerText.Substring(0, bracket).Trim();
            }

            // Writes the stripped text even when no unit follows, so an empty or null unit removes
            // the old suffix, and the method returns false.
            column.HeaderText = headerText;
            if (!string.IsNullOrEmpty(unit))
            {
                column.HeaderText = headerText + " ["+unit+"]";
                // A column not yet added to a grid has no DataGridView, so there is nothing to
                // repaint.
                if (column.DataGridView != null)
                {
                    column.DataGridView.InvalidateColumn(column.Index);
                }

                return true;
            }
            return false;
        }
    }
}
