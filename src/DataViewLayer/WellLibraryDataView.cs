/*
 * Holds the well items one parser reads from one library folder, parsed once in the constructor,
 * and the item the user chose. Setting the choice raises PropertyChanged for SelectedWellItem only
 * when the new item differs from the current one.
 */
using System.ComponentModel;
using SPTToolBox.DataViewLayer;

namespace O4W.DataViewLayer
{
    /// <summary>The wells found in a well library folder and the one the user picked.</summary>
    public class WellLibraryDataView : DataViewBase
    {
        private WellLibraryDataViewItem _selectedWellItem;

        public WellLibraryDataView(IWellLibraryParser parser, string location)
        {
            Location = location;
            Items = new BindingList<WellLibraryDataViewItem>(parser.Parse(location));
        }

        public string Location { get; private set; }

        public BindingList<WellLibraryDataViewItem> Items { get; private set; }

        public WellLibraryDataViewItem SelectedWellItem
        {
            get { return _selectedWellItem; }
            set
            {
                // The item type does not override equality, so this compares references: a
                // different item with equal values still counts as a change.
                if (_selectedWellItem != value)
                {
                    _selectedWellItem = value;
                    OnPropertyChanged("SelectedWellItem");
                }
            }
        }
    }
}
