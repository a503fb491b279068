/*
 * Binds the shared initial-condition grid to one tubing string, picked by its index in the case.
 * The string's start and end depth bound the rows, and the six lists the base view reads and
 * rewrites come from the startup drillstring condition and the tubing temperature entry at that
 * same index. The constructor stores the index and then loads the rows at once. Row changes and
 * fluid-line updates go to the parent view's tubing handlers, with this view passed along so the
 * parent knows which string changed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Dml;
using SPTToolBox.DataViewLayer;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// Initial conditions of one tubing string: StartupConditions.DrillstringConditions[i] and
    /// TemperatureProperties.TubingTemperature[i] of the case. The rows run from the top to the
    /// bottom of the string.
    /// </summary>
    public class InitialConditionTubingDataView : InitialConditionProfileDataView<InitialConditionTubingDataViewItem>
    {
        private readonly int _tubingIndex;

        public InitialConditionTubingDataView(InitialConditionDataView parent, int tubingIndex)
            : base(parent)
        {
            // The index must be set before Reload, since Reload reads TopMd, BottomMd and every
            // list through it; called earlier it would read the string at index 0.
            _tubingIndex = tubingIndex;
            Reload();
        }

        public UndoBindingList<InitialConditionTubingDataViewItem> InitialConditionTubingItems
        {
            get { return Items; }
        }

        /// <summary>Title above the grid: the tubing's name, or "Tubing n" without one.</summary>
        public string TubingLabel
        {
            // The shown number is one-based: index 0 with a null or empty name gives "Tubing 1".
            get { return string.IsNullOrEmpty(Tubing.Name) ? "Tubing " + (_tubingIndex + 1) : Tubing.Name; }
        }

        public void UpdateTubingFluidLine()
        {
            OnFluidLineUpdated();
        }

        public IList<ChartDrawDrillingfluidLineData> GetTubingFluidPlotData()
        {
            return GetFluidPlotData();
        }

        /// <summary>
        /// Looked up in the case on every access, so a tubing or condition object replaced in the
        /// case is picked up without reloading this view.
        /// </summary>
        private Tubing Tubing
        {
            get { return Parent.DmlCase.Well.Tubing[_tubingIndex]; }
        }

        private DrillstringCondition Condition
        {
            get { return Parent.DmlCase.Operation.StartupConditions.DrillstringConditions[_tubingIndex]; }
        }

        protected override double TopMd
        {
            get { return Tubing.StartDepth; }
        }

        protected override double BottomMd
        {
            get { return Tubing.EndDepth; }
        }

        /// <summary>
        /// Temperatures come from the temperature properties rather than the drillstring condition,
        /// but at the same index, so both collections need an entry for this string.
        /// </summary>
        protected override BindingList<TemperatureSection> DmlTemperature
        {
            get { return Parent.DmlCase.TemperatureProperties.TubingTemperature[_tubingIndex].TemperatureSection; }
        }

        protected override BindingList<DepthProperty> DmlPressure
        {
            get { return Condition.DrillstringPressure; }
        }

        protected override BindingList<DepthProperty> DmlVoidfraction
        {
            get { return Condition.DrillstringVoidfraction; }
        }

        protected override BindingList<DepthProperty> DmlWatercut
        {
            get { return Condition.DrillstringWatercut; }
        }

        protected override BindingList<DepthProperty> DmlMassflow
        {
            get { return Condition.DrillstringMassflow; }
        }

        protected override BindingList<DepthStringProperty> DmlDrillingFluid
        {
            get { return Condition.DrillstringDrillingFluid; }
        }

        protected override void OnRowsChanged(ListChangedEventArgs e)
        {
            Parent.OnTubingRowsChanged(this, e);
        }

        protected override void OnFluidLineUpdated()
        {
            Parent.OnTubingFluidLineUpdated(this);
        }
    }
}
