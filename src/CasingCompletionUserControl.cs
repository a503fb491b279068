/*
 * Keeps a WPF casing and completion view, hosted in an ElementHost, in step with a well schematic
 * control. Each project change rebuilds the data view, points the schematic at the new project and
 * sets its depth unit, then hooks the data-view events. Selection flows both ways: a selection in
 * the data view is pushed to the schematic and back, and the shared _ignoreEvents flag stops each
 * handler from echoing the other's change. Length-unit changes from the unit handler rescale the
 * schematic's depth axis, and undo and redo are reported as unavailable.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using O4W.ControlExtensions;
using O4W.DataViewLayer;
using O4W.View;
using SPTToolBox;

namespace O4W
{
    public partial class CasingCompletionUserControl : UserControl, IO4WControl
    {
        /// <summary>
        /// Base unit for the schematic's depth factor, which is the value of one of these units
        /// expressed in the client length unit.
        /// </summary>
        public const string SiDefaultDepthUnit = "m";

        private CasingCompletionDataView _casingCompletionDataView;
        /// <summary>
        /// Set while one selection handler pushes a change to the other side, so the change event
        /// that comes back is dropped instead of bouncing between the two controls.
        /// </summary>
        private bool _ignoreEvents;

        public CasingCompletionUserControl(Manager manager)
        {
            InitializeComponent();
            Manager = manager;
            // No data view exists until ProjectChanged fires, so _casingCompletionDataView stays
            // null until then and the handlers below must allow for that.
            manager.ProjectChanged += OnProjectChanged;

            _casingCompletionView.Manager = Manager;

            InitializeWellSchematic();

            Manager.SetHelpPage(this, @"How_to_use/Casing/Casing_and_Tubing.htm");

        }

        public Manager Manager
        {
            get;
            private set;
        }

        #region  IO4WControl interface implementation
        public bool CanUndo()
        {
            return false;
        }

        public bool CanRedo()
        {
            return false;
        }

        public void Undo()
        {
        }

        public void Redo()
        {
        }
        #endregion

        private void OnProjectChanged(object sender, EventArgs e)
        {
            if (_casingCompletionDataView != null)
            {
                // Unhooks before disposing so the old data view can no longer call into this
                // control.
                this.UnhookDataViewEvents();
                _casingCompletionDataView.Dispose();
            }

            _casingCompletionDataView = new CasingCompletionDataView(Manager.Case);
            _casingCompletionDataView.Load(Manager.UnitHandler, Manager.Repository);

            _wellSchematic.Project = Manager.Project;

            string clientLengthUnit = _casingCompletionDataView.UnitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken);
            // Converts exactly 1 base unit into the client unit, which gives the scale factor the
            // schematic needs.
            double clientFactor = Manager.UnitConverter.Convert(O4WConversionToken.LengthUnitToken, SiDefaultDepthUnit, clientLengthUnit, 1);
            _wellSchematic.SetDepthUnit(clientLengthUnit, clientFactor);

            // Binds the WPF view to the new data view before its events are hooked.
            _casingCompletionView.DataContext = _casingCompletionDataView;

            this.HookDataViewEvents();

            UpdateClientUnits();
        }

        private void HookDataViewEvents()
        {
            if (_casingCompletionDataView == null)
            {
                return;
            }

            _casingCompletionDataView.PropertyChanged += this.OnCasingCompletionDataViewPropertyChanged;
            _casingCompletionDataView.UnitHandler.ClientUnitChanged += this.OnUnitChanged;
        }

        private void UnhookDataViewEvents()
        {
            if (_casingCompletionDataView == null)
            {
                return;
            }

            _casingCompletionDataView.PropertyChanged -= this.OnCasingCompletionDataViewPropertyChanged;
            _casingCompletionDataView.UnitHandler.ClientUnitChanged -= this.OnUnitChanged;
        }

        private void InitializeWellSchematic()
        {
            _wellSchematic.InitializeWellSchematic();
            _wellSchematic.SelectedDmlObjectChanged += this.OnWellSchematicSelectedItemChanged;
        }

        private void OnCasingCompletionDataViewPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (_ignoreEvents)
            {
                return;
            }

            // Only a selection change is mirrored to the schematic, and other property changes are
            // ignored.
            if (e.PropertyName == PropertyResolver.GetPropertyName<CasingCompletionDataView>(_casingCompletionDataView, v => v.SelectedCasingCompletionItem))
            {
                _ignoreEvents = true;
                try
                {
                    var selectedItem = _casingCompletionDataView.SelectedCasingCompletionItem;
                    // A null selection clears the schematic's selection instead of leaving a stale
                    // item selected.
                    _wellSchematic.SetSelectedDmlObject(selectedItem == null ? null : selectedItem.DmlObject);
                }
                finally
                {
                    _ignoreEvents = false;
                }
            }
        }

        private void OnWellSchematicSelectedItemChanged(object sender, WellSchematic.EventArgs<object> e)
        {
            if (_ignoreEvents)
            {
                return;
            }

            _ignoreEvents = true;
            try
            {
                // Clears the selection first, so if e is null or no item matches, the data view
                // ends with nothing selected.
                _casingCompletionDataView.SelectedCasingCompletionItem = null;

                if (e != null)
                {
                    // Matches by reference identity between each item's DmlObject and the
                    // schematic's selected object.
                    _casingCompletionDataView.SelectedCasingCompletionItem = _casingCompletionDataView.CasingCompletionItems.FirstOrDefault(item => (object)item.DmlObject == e.Value);
                }
            }
            finally
            {
                _ignoreEvents = false;
            }
        }

        private void UpdateClientUnits()
        {
            if (_casingCompletionDataView != null)
            {
                _casingCompletionDataView.UpdateClientUnits();
            }
        }

        private void OnUnitChanged(UnitConversion.IVarUnitManager sender, UnitConversion.VarUnitChangedEventArgs e)
        {
            // Only the length token affects the schematic, and changes to other variables are
            // ignored.
            if (e.strVariableName == O4WConversionToken.LengthUnitToken)
            {
                double clientFactor = Manager.UnitConverter.Convert(O4WConversionToken.LengthUnitToken, SiDefaultDepthUnit, e.strNewUnit, 1);
                _wellSchematic.SetDepthUnit(e.strNewUnit, clientFactor);
            }
        }
    }
}
