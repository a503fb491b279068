using System.Collections.Generic;
using System.ComponentModel;
using Dml;
using SPTToolBox.DataViewLayer;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// The boundaries of a case: the top of each tubing string, the annulus top and the well
    /// bottom. The tubing items follow the number of tubing strings.
    /// </summary>
    public class BCDataView : DataViewBase
    {
        private readonly Case _case;
        private readonly Production _production;
        private readonly List<BCDataViewItem> _productionItems = new List<BCDataViewItem>();

        public BCDataView(Case dmlCase, Production production)
        {
            _case = dmlCase;
            _production = production;
        }

        public bool IsDualTubing
        {
            get { return _case.Tubingstrings.Count > 1; }
        }

        public BCDataViewItem AnnulusBcDataViewItem { get; private set; }

        public BCDataViewItem WellBottomBcDataViewItem { get; private set; }

        /// <summary>
        /// One item per tubing string (index = tubing index).
        /// </summary>
        public IList<BCDataViewItem> ProductionBcDataViewItems
        {
            get { return _productionItems; }
        }

        public void Load(IUnitHandler unitHandler)
        {
            UnitHandler = unitHandler;
            AnnulusBcDataViewItem = new BCDataViewItem(_production.AnnulusBoundaryCondition, _case, unitHandler);
            WellBottomBcDataViewItem = new BCDataViewItem(_production.WellBottomBoundaryCondition, _case, unitHandler);
            LoadProductionItems();
            // The case keeps one production boundary per tubing string, so adding or removing a
            // tubing string changes this list.
            _production.ProductionBoundaryCondition.ListChanged += OnProductionBoundaryConditionsChanged;
        }

        public override void Dispose()
        {
            _production.ProductionBoundaryCondition.ListChanged -= OnProductionBoundaryConditionsChanged;
            DisposeProductionItems();
            if (AnnulusBcDataViewItem != null)
            {
                AnnulusBcDataViewItem.Dispose();
                WellBottomBcDataViewItem.Dispose();
            }
            base.Dispose();
        }

        private void LoadProductionItems()
        {
            foreach (var boundaryCondition in _production.ProductionBoundaryCondition)
            {
                _productionItems.Add(new BCDataViewItem(boundaryCondition, _case, UnitHandler));
            }
        }

        private void DisposeProductionItems()
        {
            foreach (var item in _productionItems)
            {
                item.Dispose();
            }
            _productionItems.Clear();
        }

        private void OnProductionBoundaryConditionsChanged(object sender, ListChangedEventArgs e)
        {
            // Edits inside a boundary condition come as ItemChanged with a property; only changes
            // of the list itself rebuild the items.
            if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor != null)
            {
                return;
            }
            DisposeProductionItems();
            LoadProductionItems();
            OnPropertyChanged("IsDualTubing");
        }
    }
}
