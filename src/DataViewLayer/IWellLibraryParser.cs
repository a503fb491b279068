using System.Collections.Generic;

namespace O4W.DataViewLayer
{
    /// <summary>Reads the wells stored in a well library folder.</summary>
    public interface IWellLibraryParser
    {
        /// <summary>One item per well file of the folder that reads as a well; none for a missing folder.</summary>
        IList<WellLibraryDataViewItem> Parse(string location);
    }
}
