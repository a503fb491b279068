using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Dml;
using O4W.ControlExtensions;
using O4W.DataViewLayer;
using SPTToolBox;
using SPTToolBox.DataViewLayer;
using UnitConversion;
using WellSchematic;
using Project = Dml.Project;

namespace O4W
{
    internal partial class TubingUserControl : UserControl, IO4WControl
    {
        private readonly Manager _manager;
        private TubingDataView _tubingDataView;
        private bool _isChangingDualTubing;
        private const string DualTubingQuestion = "Turning off 'Dual tubing' will discard your input for dual tubing.\nAre you sure you want to turn off dual tubing?";
        public const string SiDefaultDepthUnit = "m";

        #region Constructors

        public TubingUserControl(Manager manager)
        {
            InitializeComponent();
            
            // These colours are set after InitializeComponent so they override the colours set by
            // the designer.
            _splitContainerMain.Panel1.BackColor = SharedResources.O4WBackColor;
            _splitContainerSettingsTubing.Panel1.BackColor = SharedResources.O4WBackColor;
            _firstTubingStringUserControl.BackColor = _dualTubingStringUserControl.BackColor = SharedResources.O4WBackColor;

            _manager = manager;
            manager.ProjectChanged += OnProjectChanged;
            InitializeWellSchematic();

            _firstTubingStringUserControl.Initialize(manager);
            _dualTubingStringUserControl.Initialize(manager);
            SPTToolBox.EnterKeySupport.EnableEnterKeySupport(this);
            Manager.SetHelpPage(this, "How_to_use/Tubing/Tubing_and_String.htm");
        }

        #endregion Constructors

        private void InitializeWellSchematic()
        {
            _wellSchematic.InitializeWellSchematic();
            _wellSchematic.SelectedDmlObjectChanged += OnWellSchematicSelectedDmlObjectChanged;
        }

        public void GenerateO4WReportFile()
        {
            // Only an ArgumentException is caught and reported; any other exception reaches the
            // caller.
            try
            {
                String filePath = _manager.Callback.OLGACasePath;
                var projectName = _manager.DisplayName;
                // The case path is joined to the name with no separator, so it must already end
                // with one. For example, "dir\" and "Well1" give "dir\Well1_casingandtubing.jpg".
                var imageFile = String.Format("{0}{1}_casingandtubing.jpg", filePath, projectName);
                _wellSchematic.SaveImageAs(imageFile, ImageFormat.Jpeg);
            }
            catch (ArgumentException a)
            {
                _manager.ReportInternalSoftwareError(a.Message);
            }
        }

        #region IO4WControl

        /// <summary>
        /// This control keeps no undo history, so undo and redo are never offered.
        /// </summary>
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

        #endregion IO4WControl

        private void OnProjectChanged(object sender, EventArgs e)
        {
            // Unhook before disposing so the old data view can no longer call into this control.
            // Hook again only after the new view, the string controls and the unit combo boxes are
            // set up.
            UnhookDataViewEvents();

            _tubingDataView?.Dispose();
            _tubingDataView = new TubingDataView(_manager.Case);
            _tubingDataView.Load(_manager.UnitHandler, _manager.Repository);

            ResetTubingStringUserControls();
            _tubingDataViewBindingSource.DataSource = _tubingDataView;
            _wellSchematic.Project = _manager.Project;
            var unit = _tubingDataView.UnitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken);
            // This is how many of the selected length unit make up one metre; for "m" it is 1. The
            // schematic scales its depth labels by this.
            var length = Manager.UnitConverter.Convert(O4WConversionToken.LengthUnitToken, SiDefaultDepthUnit, unit, 1);
            _wellSchematic.SetDepthUnit(unit, length);
            
            BindUnitComboBoxes();
            HookDataViewEvents();

            // Pushes the new view's values into every bound control at once.
            _tubingDataViewBindingSource.ResetBindings(false);
        }

        private void UnhookDataViewEvents()
        {
            if (_tubingDataView != null)
            {
                _tubingDataView.PropertyChanged -= TubingDataView_PropertyChanged;
                _tubingDataView.UnitHandler.ClientUnitChanged -= OnUnitChanged;
            }
        }

        private void HookDataViewEvents()
        {
            if (_tubingDataView != null)
            {
                _tubingDataView.PropertyChanged += TubingDataView_PropertyChanged;
                _tubingDataView.UnitHandler.ClientUnitChanged += OnUnitChanged;
            }
        }

        private void BindUnitComboBoxes()
        {
            // Old bindings are cleared first, because this runs on every project change and a
            // second binding to the same property would throw.
            _comboBoxOffsetUnit.DataBindings.Clear();
            _comboBoxOffsetUnit.DataSource = _tubingDataView.TubingOffsetUnits;
            _comboBoxOffsetUnit.DisplayMember = "Name";
            _comboBoxOffsetUnit.DataBindings.Add("SelectedItem", _tubingDataViewBindingSource, "TubingOffsetUnit", true);
            _comboBoxOffsetUnit.DataBindings.Add("Enabled", _tubingDataViewBindingSource, "IsDualTubing_Readonly", true);
            _comboBoxOffsetUnit.SelectedIndexChanged += BindingService.ComboboxRefreshSelectedItem;

            _comboBoxTubingStartDepthUnit.DataBindings.Clear();
            _comboBoxTubingStartDepthUnit.DataSource = _tubingDataView.TubingStartDepthUnits;
            _comboBoxTubingStartDepthUnit.DisplayMember = "Name";
            _comboBoxTubingStartDepthUnit.DataBindings.Add("SelectedItem", _tubingDataViewBindingSource, "TubingStartDepthUnit", true);
            _comboBoxTubingStartDepthUnit.SelectedIndexChanged += BindingService.ComboboxRefreshSelectedItem;
        }

        private void TubingDataView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mono's bindings do not follow the view's property changes, so they are read again.
            foreach (Binding binding in _tubingDataViewBindingSource.CurrencyManager.Bindings)
            {
                binding.ReadValue();
            }
            // The property name comes from an expression, so renaming the property keeps this
            // comparison valid.
            if (e.PropertyName == PropertyResolver.GetPropertyName<TubingDataView>(_tubingDataView, v => v.SelectedDmlObject))
            {
                _wellSchematic.SetSelectedDmlObject(_tubingDataView.SelectedDmlObject);
            }

            if (e.PropertyName == PropertyResolver.GetPropertyName<TubingDataView>(_tubingDataView, v => v.IsDualTubing))
            {
                ResetTubingStringUserControls();
            }
        }

        private void ResetTubingStringUserControls()
        {
            if ((_tubingDataView.TubingstringItems).Count > 0)
            {
                _firstTubingStringUserControl.Initialize(_tubingDataView.TubingstringItems[0]);
            }

            if ((_tubingDataView.TubingstringItems).Count > 1)
            {
                _dualTubingStringUserControl.Initialize(_tubingDataView.TubingstringItems[1]);
                _dualTubingStringUserControl.Enable(true);
            }
            else
            {
                // The cast picks the overload that takes a string item, since a bare null would
                // also fit Initialize(Manager). With fewer than two strings the dual control is
                // cleared and disabled.
                _dualTubingStringUserControl.Initialize((TubingstringDataViewItem)null);
                _dualTubingStringUserControl.Enable(false);
            }
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                _wellSchematic.SaveImage();
            }
            catch (ArgumentException a)
            {
                _manager.ReportInternalSoftwareError(a.Message);
            }
        }

        private void copyImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                _wellSchematic.CopyToClipboard();
            }
            catch (ArgumentException a)
            {
                _manager.ReportInternalSoftwareError(a.Message);
            }
        }

        private void OnWellSchematicSelectedDmlObjectChanged(object sender, EventArgs<object> e)
        {
            // A null argument leaves the current selection unchanged.
            if (e != null)
            {
                _tubingDataView.SelectedDmlObject = e.Value;
            }
        }

        private void radioButtonDual_CheckedChanged(object sender, EventArgs e)
        {
			if (_isChangingDualTubing) { return; } // Prevent recursive call.

            if (!_tubingDataView.FlowInAnnulus) { return; } // Do not allow the user to change Dual/Single tubingstring when Flow in annulus is turned off.

            // The dual button becomes unchecked when the single button is picked. The user must
            // confirm before the dual string input is dropped; answering No puts the dual button
            // back.
            if (!radioButtonDual.Checked)
            {
                var result = MessageBox.Show(DualTubingQuestion, @"Dual tubing", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);

                if (result == DialogResult.Yes)
                {
                    _tubingDataView.IsDualTubing = false;
                }
                else
                {
                    // Setting Checked below raises CheckedChanged again, so this flag makes that
                    // nested call return before it asks the user a second time.
                    _isChangingDualTubing = true;
                    radioButtonDual.Checked = true;
                    _isChangingDualTubing = false;
                }
            }
            else
            {
                _tubingDataView.IsDualTubing = true;
            }
        }

        #region Unit handling

        private void OnUnitChanged(IVarUnitManager sender, VarUnitChangedEventArgs e)
        {
            // Only a change of the length unit rescales the schematic; other unit changes are
            // ignored here.
            if (e.strVariableName == O4WConversionToken.LengthUnitToken)
            {
                var length = Manager.UnitConverter.Convert(O4WConversionToken.LengthUnitToken, SiDefaultDepthUnit, e.strNewUnit, 1);
                _wellSchematic.SetDepthUnit(e.strNewUnit, length);
            }
        }

        #endregion Unit handling

    }
}
