/*
 * An immutable record of one well file: its path and the case description fields read from it. The
 * values are set once in the constructor and read by the library grid through the property names.
 */
namespace O4W.DataViewLayer
{
    /// <summary>One well of the well library: its file and the case description stored in it.</summary>
    public class WellLibraryDataViewItem
    {
        /// <summary>
        /// Null text values become empty strings, so the grid shows blank cells; fileName is kept
        /// exactly as given.
        /// </summary>
        public WellLibraryDataViewItem(string fileName, string wellName, string fieldName, string creatorName, string description)
        {
            FileName = fileName;
            WellName = wellName ?? string.Empty;
            FieldName = fieldName ?? string.Empty;
            CreatorName = creatorName ?? string.Empty;
            Description = description ?? string.Empty;
        }

        public string FileName { get; private set; }

        public string WellName { get; private set; }

        public string FieldName { get; private set; }

        public string CreatorName { get; private set; }

        public string Description { get; private set; }
    }
}
