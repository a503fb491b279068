/*
 * Event arguments carrying one well library item to handlers; only the constructor sets it, so it
 * stays fixed afterward.
 */
using O4W.DataViewLayer;
using System;

namespace O4W.View
{
    public class WellLibraryItemEventArgs : EventArgs
    {
        public WellLibraryItemEventArgs(WellLibraryDataViewItem libraryItem)
        {
            this.LibraryItem = libraryItem;    
        }
        
        public WellLibraryDataViewItem LibraryItem
        {
            get;
            private set;
        }
    }
}
