/*
 * Hosts the case-definition panel and keeps its controls in step with a CaseDefDataView built from
 * the manager's current case. The data view is created only when the manager raises
 * ProjectChanged, so undo, redo, option handlers and library buttons all expect that event to have
 * fired first. Text boxes get their bindings here, and checkboxes and radio buttons get theirs in
 * the designer, all through the same binding source. Two checkbox handlers ask for confirmation
 * before discarding data and use re-entry flags to revert the box without looping.
 */
using System;
using System.Windows.Forms;
using UnitConversion;
using O4W.DataViewLayer;
using SPTToolBox;
using PropertyResolver = SPTToolBox.PropertyResolver;

namespace O4W
{
    internal partial class CaseDefUserControl : UserControl, IO4WControl
    {
        private const string FlowInAnnulusQuestion = "Turning off 'Flow in annulus' will discard your input for dual tubing.\nAre you sure you want to turn off flow in annulus?";
        private const string DrillingFluidQuestion = "Drilling fluid is set to OFF. Do you want to turn off drilling fluid for all the wells in the case?";
        /// <summary>
        /// Gives access to the manager, whose ProjectChanged event drives rebuilding the data view.
        /// </summary>
        private readonly ControlHandler _controlHandler;
        /// <summary>
        /// Stays null until the first ProjectChanged; it is replaced and disposed on each later
        /// one.
        /// </summary>
        private CaseDefDataView _dataView;
        private readonly IWellLibraryParser _wellLibraryParser = new WellLibraryParser();
        /// <summary>
        /// Set only while a handler reverts a checkbox itself, so that the CheckedChanged it raises
        /// returns at once instead of asking again.
        /// </summary>
        private bool _isChangingFlowInAnnulus;
        private bool _isChangingUseDrillingFluid; 

        public CaseDefUserControl(ControlHandler controlHandler)
        {
            InitializeComponent();

            SetupToolTips();

            this.authorTextBox.DataBindings.Add("Text", _dataViewBindingSource, "CreatorName", true).BindingComplete +=
                TextBox_BindingComplete;
            // Binds to the string-array Lines property, so each line of the multiline box maps to
            // one element of Description.
            this.informationTextBox.DataBindings.Add("Lines", _dataViewBindingSource, "Description", true).BindingComplete +=
                TextBox_BindingComplete;
            this._wellTextBox.DataBindings.Add("Text", _dataViewBindingSource, PropertyResolver.GetPropertyName(_dataView, v => v.WellDisplayName), true).BindingComplete +=
                TextBox_BindingComplete;
            this._fieldTextBox.DataBindings.Add("Text", _dataViewBindingSource, PropertyResolver.GetPropertyName(_dataView, v => v.FieldName), true).BindingComplete +=
                TextBox_BindingComplete;
            this.textBoxWellLibraryLocation.DataBindings.Add("Text", _dataViewBindingSource, PropertyResolver.GetPropertyName(_dataView, v => v.WellLibraryLocation), true).BindingComplete +=
                TextBox_BindingComplete;

            // Leaving these boxes clears any error icon shown beside them.
            authorTextBox.Leave += TextBox_Leave;
            informationTextBox.Leave += TextBox_Leave;
            _wellTextBox.Leave += TextBox_Leave;
            _fieldTextBox.Leave += TextBox_Leave;

            EnterKeySupport.EnableEnterKeySupport(this);

            _controlHandler = controlHandler;
            _controlHandler.Manager.ProjectChanged += Manager_ProjectChanged;

            // The import/export group and the library location controls start hidden; a
            // Ctrl+Shift+Alt double-click toggles them.
            HideExtendedGuiWhichIsUsedForTestApplication();

            this.DoubleClick += CaseDefUserControl_DoubleClick;

            Manager.SetHelpPage(this, "How_to_use/CaseDefinition/Case_Definition.htm");
        }

        private void SetupToolTips()
        {

            TooltipUtility.SetToolTip(inhibitorCheckBox, "Check this if you want to use inhibitor (Meg, MeOh, EtOH)");
            TooltipUtility.SetToolTip(importExportCaseDefGroupBox,
                "Import and export files to exchange well data models between OLGA and Drillbench");
            TooltipUtility.SetToolTip(wellExportbutton, "Export the well case to file");
            TooltipUtility.SetToolTip(wellImportButton, "Import a well case from file");
            TooltipUtility.SetToolTip(libraryAddWellButton, "Add the well case to well library");
            TooltipUtility.SetToolTip(libraryImportButton, "Import a well case from library");
            TooltipUtility.SetToolTip(buttonWellLibraryLocationBrowser, "Change well library location");
        }

        public bool CanUndo()
        {
            return _dataView.CanUndo();
        }

        public bool CanRedo()
        {
            return _dataView.CanRedo();
        }

        public void Undo()
        {
            _dataView.Undo();
        }

        public void Redo()
        {
            _dataView.Redo();
        }

        private void HideExtendedGuiWhichIsUsedForTestApplication()
        {
            var visible = false;
            this.importExportCaseDefGroupBox.Visible = visible;
            this.textBoxWellLibraryLocation.Visible = visible;
            this.buttonWellLibraryLocationBrowser.Visible = visible;
        }

        void CaseDefUserControl_DoubleClick(object sender, EventArgs e)
        {
            // All three modifiers must be held; the mask drops other keys and the comparison
            // requires every one of the three bits.
            if ((Control.ModifierKeys & (Keys.Control | Keys.Shift | Keys.Alt)) == (Keys.Control | Keys.Shift | Keys.Alt))
            {
                this.importExportCaseDefGroupBox.Visible = !this.importExportCaseDefGroupBox.Visible;
                // The two library-location controls copy the group box's new visibility, so all
                // three always show or hide together.
                this.textBoxWellLibraryLocation.Visible = this.importExportCaseDefGroupBox.Visible;
                this.buttonWellLibraryLocationBrowser.Visible = this.importExportCaseDefGroupBox.Visible;
            }
        }

        /// <summary>
        /// Rebuilds the data view for the manager's current case. The old view is unhooked before
        /// it is disposed so its unit handler and PropertyChanged no longer call into this control.
        /// Events are hooked after Load, and only then is the view handed to the binding source;
        /// ResetBindings(false) makes every bound control re-read its value without treating the
        /// schema as changed.
        /// </summary>
        private void CreateDataViewAndBindings()
        {
            var manager = _controlHandler.Manager;
            if (_dataView != null)
            {
                UnhookDataViewEvents();
                _dataView.Dispose();
            }
            _dataView = new CaseDefDataView(manager.UnitHandler, manager.UserSettings, manager.WellIdHandler);
            // Passed as a delegate, so the view reads PersistantXML from the manager when asked
            // instead of holding a copy taken now.
            _dataView.WellXml = () => manager.PersistantXML;
            _dataView.Load(manager.Case);
            HookDataViewEvents();
            _dataViewBindingSource.DataSource = _dataView;
            _dataViewBindingSource.ResetBindings(false);
        }

        private void HookDataViewEvents()
        {
            if (_dataView != null)
            {
                _dataView.UnitHandler.ClientUnitChanged += OnUnitChanged;
                _dataView.PropertyChanged += DataView_PropertyChanged;
            }
        }

        private void UnhookDataViewEvents()
        {
            if (_dataView != null)
            {
                _dataView.UnitHandler.ClientUnitChanged -= OnUnitChanged;
                _dataView.PropertyChanged -= DataView_PropertyChanged;
            }
        }

        /// <summary>
        /// Copies the well id to the manager's label only when the id handler accepts it; an
        /// invalid id leaves the previous label in place.
        /// </summary>
        private void SynchronizePluginLabelToWellId()
        {
            if (_controlHandler.Manager.WellIdHandler.IsPluginIdValid(_dataView.WellId))
            {
                _controlHandler.Manager.Label = _dataView.WellId;
            }
        }

        void DataView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyResolver.GetPropertyName(_dataView, v => v.WellId))
            {
                SynchronizePluginLabelToWellId();
            }
        }

        private void Manager_ProjectChanged(object sender, EventArgs e)
        {
            CreateDataViewAndBindings();
            if (_dataView == null)
            {
                return;
            }
            SynchronizePluginLabelToWellId();
        }

        /// <summary>
        /// When pushing a control's value into the data view fails, for example on a conversion
        /// error or a setter that throws, ReadValue reloads the control from the data view so the
        /// rejected text is replaced by the stored value.
        /// </summary>
        private void TextBox_BindingComplete(object sender, BindingCompleteEventArgs e)
        {
            if (e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate && e.BindingCompleteState != BindingCompleteState.Success)
            {
                e.Binding.ReadValue();
            }
        }

        private void TextBox_Leave(object sender, EventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }
            _errorProvider.SetError(textBox, string.Empty);
        }

        /// <summary>
        /// Unchecking while the case is dual tubing asks first, because turning annulus flow off
        /// discards the dual tubing input. On No the box is rechecked under the guard flag; without
        /// the flag that recheck would raise this handler again. Any other change is copied
        /// straight into FlowInAnnulus, since the designer binds the box to a separate read-only
        /// property.
        /// </summary>
        private void annulusCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_isChangingFlowInAnnulus)
            {
                return;
            }
            if (this._dataView.IsDualTubing && !this.annulusCheckBox.Checked)
            {
                if (MessageBox.Show(FlowInAnnulusQuestion, "Flow in annulus", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) ==
                    DialogResult.Yes)
                {
                    this._dataView.FlowInAnnulus = false;
                }
                else
                {
                    _isChangingFlowInAnnulus = true;
                    this.annulusCheckBox.Checked = true;
                    _isChangingFlowInAnnulus = false;
                }
            }
            else
            {
                this._dataView.FlowInAnnulus = this.annulusCheckBox.Checked;
            }
        }

        /// <summary>
        /// Unchecking always asks whether to turn drilling fluid off for all wells. On No the data
        /// view is set back to true under the guard flag, so any CheckedChanged raised while the
        /// binding rechecks the box returns at once.
        /// </summary>
        private void drillingfluidCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (_isChangingUseDrillingFluid)
            {
                return;
            }
            
            if (!drillingfluidCheckbox.Checked)
            {
                if (MessageBox.Show(DrillingFluidQuestion, "Use drilling fluid", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) ==
                    DialogResult.Yes)
                {
                    this._dataView.UseDrillingFluid = false;
                }
                else
                {
                    _isChangingUseDrillingFluid = true;
                    _dataView.UseDrillingFluid = true;
                    _isChangingUseDrillingFluid = false;
                }
            }
            else
            {
                this._dataView.UseDrillingFluid = true;
            }
        }

        /// <summary>
        /// Shared by the export button and the context menu's export item; the import handler below
        /// is shared in the same way.
        /// </summary>
        private void wellExport_Click(object sender, EventArgs e)
        {
            if (_controlHandler != null)
            {
                _controlHandler.Manager.SaveWell();
            }
        }

        private void wellImport_Click(object sender, EventArgs e)
        {
            if (_controlHandler != null)
            {
                _controlHandler.Manager.LoadWell();
            }
        }

        /// <summary>
        /// Only a change of the length unit token refreshes the bindings so bound controls re-read
        /// their values; changes to other unit variables are ignored here.
        /// </summary>
        private void OnUnitChanged(IVarUnitManager sender, VarUnitChangedEventArgs e)
        {
            if ((e.strVariableName == O4WConversionToken.LengthUnitToken) && (_dataViewBindingSource != null))
            {
                _dataViewBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Opens the library browser on the current library location; the manager loads a well only
        /// when the dialog returns OK, using the selected item's file name. Both the form and its
        /// data view are disposed afterwards.
        /// </summary>
        private void libraryImportButton_Click(object sender, EventArgs e)
        {
            using (var wellLibraryDataView = new WellLibraryDataView(_wellLibraryParser, _dataView.WellLibraryLocation))
            {
                using (var wellLibraryForm = new WellLibraryForm(wellLibraryDataView))
                {
                    if (wellLibraryForm.ShowDialog() == DialogResult.OK)
                    {
                        _controlHandler.Manager.LoadWellFromLibrary(wellLibraryDataView.SelectedWellItem.FileName);
                    }
                }
            }
        }

        private void libraryAddButton_Click(object sender, EventArgs e)
        {
            using (var wellInformationConfirmationForm = new WellInformationConfirmationForm(_dataView))
            {
                wellInformationConfirmationForm.ShowDialog();
            }
        }

        /// <summary>
        /// Opens a folder picker starting at the current library location and stores the new path
        /// only when the user confirms with OK.
        /// </summary>
        private void buttonWellLibraryLocationBrowser_Click(object sender, EventArgs e)
        {
            var folderBrowserDialog = new FolderBrowserDialog {SelectedPath = _dataView.WellLibraryLocation};
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                _dataView.WellLibraryLocation = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Enter adds a line break to the multiline description; SuppressKeyPress stops the key
        /// from being processed any further. AppendText adds the break at the end of the text,
        /// whatever the caret position.
        /// </summary>
        private void informationTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                informationTextBox.AppendText(Environment.NewLine);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }
    }
}
