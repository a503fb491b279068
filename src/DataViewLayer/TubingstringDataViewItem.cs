using System;
using System.ComponentModel;
using System.Linq;
using Dml;
using SPTToolBox.DataViewLayer;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// One tubing string of the case: its sections as grid rows, kept in the same order as the
    /// string's Dml list (top down), and its total length.
    /// </summary>
    public class TubingstringDataViewItem : INotifyPropertyChanged, IDataErrorInfo, IUnitTokenResolver
    {
        private readonly Tubing _tubing;

        public TubingstringDataViewItem(TubingDataView parent, Tubing tubing)
        {
            Parent = parent;
            _tubing = tubing;
            TubularItems = new UndoBindingList<TubularDataViewItem>(
                tubing.Tubular.Select(t => new TubularDataViewItem(this, t)).ToList(), parent);
            // A row added by the grid or by ControlHandler.InsertRow is a new, empty section.
            TubularItems.AddingNew += (sender, e) => e.NewObject = new TubularDataViewItem(this, new TubularJointedComponent());
            TubularItems.ListChanged += OnTubularItemsListChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised after the rows changed, so that their error marks can be refreshed.
        /// </summary>
        public event EventHandler ValidationUpdated;

        public TubingDataView Parent { get; private set; }

        public Tubing Tubing
        {
            get { return _tubing; }
        }

        public UndoBindingList<TubularDataViewItem> TubularItems { get; private set; }

        /// <summary>
        /// Sum of the section lengths in the client length unit, with the unit.
        /// </summary>
        public string TotalTubingLength
        {
            get
            {
                var token = O4WConversionToken.LengthUnitToken;
                var length = Parent.UnitHandler.ConvertToClient(token, _tubing.Tubular.Sum(t => t.Length));
                return string.Format("{0:g6} {1}", length, Parent.UnitHandler.GetSelectedUnit(token));
            }
        }

        /// <summary>
        /// The section of grid row (count - 1 - reverseIndex), i.e. counted from the last section;
        /// null outside the string.
        /// </summary>
        public object GetTubular(int reverseIndex)
        {
            var index = TubularItems.Count - 1 - reverseIndex;
            return index >= 0 && index < TubularItems.Count ? TubularItems[index].Tubular : null;
        }

        public string ResolveUnitToken(string dataPropertyName)
        {
            return Parent.ResolveUnitToken(dataPropertyName);
        }

        public string Error
        {
            get { return this["TotalTubingLength"]; }
        }

        public string this[string columnName]
        {
            get
            {
                if (columnName != "TotalTubingLength")
                    return string.Empty;
                if (TubularItems.Count == 0)
                    return "The tubing string has no sections.";
                var invalid = TubularItems.Count(i => !i.IsValid);
                return invalid == 0 ? string.Empty : string.Format("{0} section(s) have invalid values.", invalid);
            }
        }

        /// <summary>
        /// Called when units change: the rows and the total are shown again in the new units.
        /// </summary>
        internal void RefreshValues()
        {
            TubularItems.ResetBindings();
            OnPropertyChanged("TotalTubingLength");
        }

        private void OnTubularItemsListChanged(object sender, ListChangedEventArgs e)
        {
            var sections = _tubing.Tubular;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    sections.Insert(e.NewIndex, TubularItems[e.NewIndex].Tubular);
                    break;
                case ListChangedType.ItemDeleted:
                    sections.RemoveAt(e.NewIndex);
                    break;
                case ListChangedType.ItemChanged:
                    break;
                default:
                    // A reset or move: the case gets the rows' order when it differs.
                    if (!sections.SequenceEqual(TubularItems.Select(i => i.Tubular)))
                    {
                        sections.Clear();
                        foreach (var item in TubularItems)
                            sections.Add(item.Tubular);
                    }
                    break;
            }

            OnPropertyChanged("TotalTubingLength");
            Parent.OnSectionsChanged();
            var handler = ValidationUpdated;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
