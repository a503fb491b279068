using System.Collections.Generic;
using SPTToolBox.DataViewLayer;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// The time series rows of a boundary; undo steps go to the owning item. It carries the
    /// owner's unit handler, so a grid bound straight to this list still finds it for a unit
    /// change (DataViewBase.ChangeUnit).
    /// </summary>
    public class BCTimeSeriesItemList : UndoBindingList<BCTimeSeriesItem>
    {
        public BCTimeSeriesItemList(IEnumerable<BCTimeSeriesItem> items, BCDataViewItem owner)
            : base(items, owner)
        {
            UnitHandler = owner.UnitHandler;
        }

        public IUnitHandler UnitHandler { get; private set; }
    }
}
