/*
 * Two internal classes expose fixed uppercase strings through static read-only properties, so
 * callers read keys and keywords without creating an instance. Each getter returns the same
 * literal every time, and each value is its property name in uppercase.
 */
namespace O4W.DmlToOlga
{
    /// <summary>
    /// Key names, looked up through the class name, such as OlgaKeys.Pipe returning "PIPE".
    /// </summary>
    class OlgaKeys
    {
        internal static string Pipe { get { return "PIPE"; } }
        internal static string Section { get { return "SECTION"; } }
        internal static string Interpolation { get { return "INTERPOLATION"; } }
        internal static string InTAmbient { get { return "INTAMBIENT"; } }
        internal static string OutTAmbient { get { return "OUTTAMBIENT"; } }
        internal static string TAmbientSeries { get { return "TAMBIENTSERIES"; } }
        internal static string TAmbSeriesFactor { get { return "TAMBSERIESFACTOR"; } }
        internal static string TAmbient { get { return "TAMBIENT"; } }
        internal static string HMinInnerWall { get { return "HMININNERWALL"; } }
        internal static string HOuterOption { get { return "HOUTEROPTION"; } }
        internal static string InHAmbient { get { return "INHAMBIENT"; } }
        internal static string OutHAmbient { get { return "OUTHAMBIENT"; } }
        internal static string HAmbient { get { return "HAMBIENT"; } }
        internal static string Velocity { get { return "VELOCITY"; } }
        internal static string Capacity { get { return "CAPACITY"; } }
        internal static string Conductivity { get { return "CONDUCTIVITY"; } }
        internal static string Density { get { return "DENSITY"; } }
        internal static string Viscosity { get { return "VISCOSITY"; } }
        internal static string Expansion { get { return "EXPANSION"; } }
    }

    /// <summary>
    /// Kept apart from OlgaKeys and holding a single keyword, so a keyword and a key are reached
    /// through different class names.
    /// </summary>
    class OlgaKeywords
    {
        internal static string HeatTransfer { get { return "HEATTRANSFER"; } }
    }
}
