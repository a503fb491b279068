/*
 * Lets the user choose three sets of plot variables (profile, output and global trend), each held
 * as a string on a SimulationDataView that a BindingSource links to the three text boxes. The
 * constructor sets up the bindings and subscribes to the manager's ProjectChanged event. On Load,
 * and again on each project change, the view is rebuilt from the current case's observations and
 * re-bound. Each "..." button opens a selection dialog seeded with the box's text and, on OK,
 * writes the result to the view. Undo and redo go to the view, so they need Load or a project
 * change to have created it first.
 */
using System;

using System.Windows.Forms;
using SPTToolBox;
using O4W.DataViewLayer;

namespace O4W
{
    internal partial class SimulationUserControl : UserControl, IO4WControl
    {
        private SimulationDataView m_DataView;
        private Manager m_Manager;

        public SimulationUserControl(ControlHandler i_controlHandler)
        {
            InitializeComponent();
            SetupToolTips();

            // Each binding has formatting enabled and shares one BindingComplete handler, so a
            // text box whose value fails to reach the view can be reverted.
            m_profileVarsTextBox.DataBindings.Add("Text", m_bindingSource, "ProfileVarsString", true).BindingComplete += TextBox_BindingComplete;
            m_trendVarsTextBox.DataBindings.Add("Text", m_bindingSource, "TrendVarsString", true).BindingComplete += TextBox_BindingComplete;
            m_outputVarsTextBox.DataBindings.Add("Text", m_bindingSource, "OutputVarsString", true).BindingComplete += TextBox_BindingComplete;
            m_profileVarsTextBox.Leave += TextBox_Leave;
            m_trendVarsTextBox.Leave += TextBox_Leave;
            m_outputVarsTextBox.Leave += TextBox_Leave;

            m_Manager = i_controlHandler.Manager;
            // Subscribing here means every later project switch rebuilds the view without the
            // control being reloaded.
            m_Manager.ProjectChanged += Manager_ProjectChanged;
            Manager.SetHelpPage(this, "How_to_use/Simulation/Simulation.htm");
        }

        private void SetupToolTips()
        {
            TooltipUtility.SetToolTip(buttonTrendVars,
                "All selected variables must be \r\nwithin the same sub group");

            TooltipUtility.SetToolTip(m_trendVarsTextBox,
                 "All selected variables must be \r\nwithin the same sub group");
        }

        private void SimulationUserControl_Load(object sender, EventArgs e)
        {
            CreateDataViewAndBindings();
            EnterKeySupport.EnableEnterKeySupport(this);
        }

        private void CreateDataViewAndBindings()
        {
            // Disposing the old view before replacing it keeps repeated project changes from
            // leaving earlier views alive.
            if (m_DataView != null)
                m_DataView.Dispose();

            m_DataView = new SimulationDataView(m_Manager.UnitHandler);
            m_DataView.Load(m_Manager.Case.Production.Observations);
            m_bindingSource.DataSource = m_DataView;
            // The BindingSource now points at a new object, so bound boxes must reread their
            // values; false means the property list itself has not changed.
            m_bindingSource.ResetBindings(false);
        }

        void Manager_ProjectChanged(object sender, EventArgs e)
        {
            CreateDataViewAndBindings();
        }

        #region Public methods

        public bool CanUndo()
        {
            return m_DataView.CanUndo();
        }

        public bool CanRedo()
        {
            return m_DataView.CanRedo();
        }

        public void Undo()
        {
            m_DataView.Undo();
        }

        public void Redo()
        {
            m_DataView.Redo();
        }

        private void OnProfileVarsButtonClick(object sender, EventArgs e)
        {
            // Profile
            VariableSelectionDlg dlg = new VariableSelectionDlg(Manager.StaticOutputVariables, (ushort)OutputVariable.ContainerFlags.Profile);
            dlg.HelpProvider = Manager.CreateHelpProvider();
            dlg.SelectedVariables = m_profileVarsTextBox.Text;
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The view is updated directly rather than through the text box, so the bindings
                // are reset afterwards to show the new string.
                m_DataView.ProfileVarsString = dlg.SelectedVariables;
                m_bindingSource.ResetBindings(false);
            }
        }

        private void OnTrendVarsButtonClick(object sender, EventArgs e)
        {
            VariableSelectionDlg dlg = new VariableSelectionDlg(Manager.StaticOutputVariables, (ushort)OutputVariable.ContainerFlags.Trend, new string[] { "Branch", "Global" });
            dlg.SelectedVariables = m_trendVarsTextBox.Text;
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                m_DataView.TrendVarsString = dlg.SelectedVariables;
                m_bindingSource.ResetBindings(false);
            }
        }
        private void OnOutputVarsButtonClick(object sender, EventArgs e)
        {
            VariableSelectionDlg dlg = new VariableSelectionDlg(Manager.StaticOutputVariables, (ushort)OutputVariable.ContainerFlags.OutPoint);
            dlg.HelpProvider = Manager.CreateHelpProvider();
            dlg.SelectedVariables = m_outputVarsTextBox.Text;
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                m_DataView.OutputVarsString = dlg.SelectedVariables;
                m_bindingSource.ResetBindings(false);
            }
        }
        private void TextBox_Leave(object sender, EventArgs e)
        {
            // Leaving a box clears any error icon the error provider shows beside it.
            m_errorProvider.SetError(sender as TextBox, "");
        }

        private void TextBox_BindingComplete(object sender, BindingCompleteEventArgs e)
        {
            // When pushing text into the view fails, ReadValue reloads the box from the view,
            // discarding the rejected input instead of leaving it on screen.
            if (e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate & e.BindingCompleteState != BindingCompleteState.Success)
                e.Binding.ReadValue();
        }

        #endregion
    }
}
