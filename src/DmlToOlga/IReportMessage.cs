using System;

namespace O4W.DmlToOlga
{
    /// <summary>
    /// Reports conversion messages to the host, with lengths and diameters in the client's units.
    /// </summary>
    public interface IReportMessage
    {
        string GetReportableLength(double length);
        string GetReportableLength(double length, String format);
        String GetReportableDiameter(double length);
        String GetReportableDiameter(double length, String format);
        void ReportInfo(int messageId, string message);
        void ReportWarning(int messageId, string message);
        void ReportError(int messageId, string message);
    }
}
