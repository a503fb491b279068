/*
 * Connects the annulus to the shared initial condition profile logic. The overrides pick the case
 * lists this view reads and writes and the MD range of its rows. The two callbacks pass row
 * changes and fluid line updates to the parent page, which raises them as its casing events. The
 * range depends on the parent's FlowInAnnulus, so the parent reloads this view when that option,
 * the geometry or the tubing list changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Dml;
using SPTToolBox.DataViewLayer;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// Initial conditions of the annulus (casing, liner, open hole): the case's
    /// StartupConditions.Annulus* lists and TemperatureProperties.AnnulusTemperature. The rows run
    /// from the shallowest casing (flow in the annulus) or the tubing bottom (no flow in the
    /// annulus) down to the total depth.
    /// </summary>
    public class InitialConditionCasingDataView : InitialConditionProfileDataView<InitialConditionCasingDataViewItem>
    {
        public InitialConditionCasingDataView(InitialConditionDataView parent)
            : base(parent)
        {
            // The rows are built at once, so the parent must already have its case and unit
            // handler; the parent creates this view in Load after setting UnitHandler.
            Reload();
        }

        public UndoBindingList<InitialConditionCasingDataViewItem> InitialConditionCasingItems
        {
            get { return Items; }
        }

        public void UpdateCasingFluidLine()
        {
            OnFluidLineUpdated();
        }

        public IList<ChartDrawDrillingfluidLineData> GetCasingFluidPlotData()
        {
            return GetFluidPlotData();
        }

        private Well Well
        {
            get { return Parent.DmlCase.Well; }
        }

        private StartupConditions StartupConditions
        {
            get { return Parent.DmlCase.Operation.StartupConditions; }
        }

        protected override double TopMd
        {
            // With flow in the annulus the rows start at the shallowest casing MD, otherwise at
            // Well.MaxTubingBottomDepth; e.g. a value of 2500 m there and a total depth of 3000 m
            // give rows from 2500 to 3000 m.
            get { return Parent.FlowInAnnulus ? Well.MinCasingMd : Well.MaxTubingBottomDepth; }
        }

        protected override double BottomMd
        {
            get { return Well.TotalDepth; }
        }

        protected override BindingList<TemperatureSection> DmlTemperature
        {
            get { return Parent.DmlCase.TemperatureProperties.AnnulusTemperature.TemperatureSection; }
        }

        protected override BindingList<DepthProperty> DmlPressure
        {
            get { return StartupConditions.AnnulusPressure; }
        }

        protected override BindingList<DepthProperty> DmlVoidfraction
        {
            get { return StartupConditions.AnnulusVoidfraction; }
        }

        protected override BindingList<DepthProperty> DmlWatercut
        {
            get { return StartupConditions.AnnulusWatercut; }
        }

        protected override BindingList<DepthProperty> DmlMassflow
        {
            get { return StartupConditions.AnnulusMassflow; }
        }

        protected override BindingList<DepthStringProperty> DmlDrillingFluid
        {
            get { return StartupConditions.AnnulusDrillingFluid; }
        }

        protected override void OnRowsChanged(ListChangedEventArgs e)
        {
            // The view itself is passed so that subscribers of the parent's casing event receive
            // it as the sender.
            Parent.OnCasingRowsChanged(this, e);
        }

        protected override void OnFluidLineUpdated()
        {
            Parent.OnCasingFluidLineUpdated(this);
        }
    }
}
