/*
 * Turns internal lengths and diameters into client-unit text and forwards info, warning and error
 * messages to an optional reporter delegate. Unit conversion and the unit label both come from the
 * same unit handler, so the number and its unit always match.
 */
using System;
using OLGACustomProperty;
using UnitConversion;

namespace O4W.DmlToOlga
{
    /// <summary>
    /// This class provides methods for reporting progress information back to the client.
    /// Lengths and diameters are reported to the client in its current unit system.
    /// </summary>
    public class ReportMessage : IReportMessage
    {
        private readonly IUnitHandler _unitHandler;
        private readonly Manager.Reporter _feedback;

        public ReportMessage(IUnitHandler unitHandler, Manager.Reporter feedback)
        {
            _unitHandler = unitHandler;
            _feedback = feedback;
        }

        #region IReportMessage Members

        /// <summary>
        /// The default "G6" keeps six significant digits, so a converted 1234.5678 prints as
        /// "1234.57" followed by a space and the unit name.
        /// </summary>
        public string GetReportableLength(double length)
        {
            return GetReportableLength(length, "G6");
        }

        public string GetReportableLength(double length, String format)
        {
            return _unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, length).ToString(format) + " " +
                _unitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken);
        }

        /// <summary>
        /// Although the parameter is named length, it is converted with the diameter token.
        /// </summary>
        public String GetReportableDiameter(double length)
        {
            return GetReportableDiameter(length, "G6");
        }

        public String GetReportableDiameter(double length, String format)
        {
            return _unitHandler.ConvertToClient(O4WConversionToken.DiameterUnitToken, length).ToString(format) + " " + 
                _unitHandler.GetSelectedUnit(O4WConversionToken.DiameterUnitToken);
        }

        public void ReportInfo(int messageId, string message)
        {
            Report(Report_e.REPORT_TYPE_INFO, messageId, message);
        }

        public void ReportWarning(int messageId, string message)
        {
            Report(Report_e.REPORT_TYPE_WARNING, messageId, message);
        }

        public void ReportError(int messageId, string message)
        {
            Report(Report_e.REPORT_TYPE_ERROR, messageId, message);
        }

        #endregion

        /// <summary>
        /// With no feedback delegate, each report is dropped without error.
        /// </summary>
        private void Report(Report_e eType, int messageId, string message)
        {
            if (_feedback != null)
            {
                _feedback(eType, messageId, message);
            }
        }
    }
}
