/*
 * Mirrors a geology's reservoir inflow list as an observable collection of items and pushes the
 * page's adds and removes back into that list. Load disposes the old items and refills the
 * collection from the geology while a loading flag mutes the change handler, so the rebuild does
 * not insert the inflows again. After loading, an added item's inflow is inserted at the item's
 * position unless the geology already holds it, and a removed item's inflow is removed and the
 * item disposed. Dispose unhooks the handler before disposing the items.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Dml;
using SPTToolBox.DataViewLayer;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// The reservoir inflows of a case's geology, one item per inflow. Adding or removing an item adds
    /// or removes its inflow in Geology.ReservoirInflow at the same place.
    /// </summary>
    public class ReservoirDataView : DataViewBase
    {
        private readonly Geology _geology;
        /// <summary>
        /// True only inside Load; the finally block clears it even if building an item throws, so
        /// the handler is not left muted.
        /// </summary>
        private bool _loading;

        public ReservoirDataView(Geology geology)
        {
            _geology = geology;
            ReservoirInflowDataViewItems = new ObservableCollection<ReservoirInflowDataViewItem>();
            ReservoirInflowDataViewItems.CollectionChanged += OnItemsChanged;
        }

        public ObservableCollection<ReservoirInflowDataViewItem> ReservoirInflowDataViewItems { get; private set; }

        public void Load(IUnitHandler unitHandler, Case dmlCase)
        {
            UnitHandler = unitHandler;
            _loading = true;
            try
            {
                // Clear raises a single reset rather than per-item removes, and the handler
                // ignores it, so the old items are disposed here first.
                DisposeItems();
                ReservoirInflowDataViewItems.Clear();
                foreach (var reservoirInflow in _geology.ReservoirInflow)
                {
                    ReservoirInflowDataViewItems.Add(new ReservoirInflowDataViewItem(reservoirInflow, unitHandler, dmlCase));
                }
            }
            finally
            {
                _loading = false;
            }
        }

        public override void Dispose()
        {
            ReservoirInflowDataViewItems.CollectionChanged -= OnItemsChanged;
            DisposeItems();
            base.Dispose();
        }

        private void DisposeItems()
        {
            foreach (var item in ReservoirInflowDataViewItems)
            {
                item.Dispose();
            }
        }

        /// <summary>Adds and removals only (the page neither moves nor replaces zones).</summary>
        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_loading)
            {
                return;
            }
            var inflows = _geology.ReservoirInflow;
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Only the first new item is read; each Add or Insert on an ObservableCollection
                // raises its own event with one item.
                var item = (ReservoirInflowDataViewItem)e.NewItems[0];
                if (!inflows.Contains(item.ReservoirInflow))
                {
                    // The index is clamped to the list end: with three inflows and an item at
                    // index 5, the inflow is appended at 3.
                    inflows.Insert(Math.Min(e.NewStartingIndex, inflows.Count), item.ReservoirInflow);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var item = (ReservoirInflowDataViewItem)e.OldItems[0];
                inflows.Remove(item.ReservoirInflow);
                item.Dispose();
            }
        }
    }
}
