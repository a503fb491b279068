/*
 * A dialog for editing a source inflow's time series and flow options. The constructor wraps the
 * caller's SourceInflow in a SourceInputData object, binds the grid and option controls to it, and
 * records the selected units. Every property change on that data object re-runs the column and
 * option visibility logic. Undo and redo go through the data object. Closing with OK writes the
 * edits back through UpdateOriginal, and closing with Cancel restores the recorded units.
 */
using Dml;
using O4W.DataGridViewExtensions;
using O4W.DataViewLayer;
using O4W.Properties;
using SPTToolBox;
using SPTToolBox.DataGridViewSupport;
using SPTToolBox.DataViewLayer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UnitConversion;

namespace O4W
{
    public class SourceInputDlg : Form
    {
        /// <summary>
        /// Holds the editable state for the dialog. Edits reach the caller's SourceInflow only
        /// through UpdateOriginal, which runs when the dialog closes with OK.
        /// </summary>
        private SourceInputData m_data;
        private HelpProvider m_helper;
        private IContainer components;
        private Button buttonCancel;
        private Button buttonOK;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private SplitContainer splitContainer1;
        private Label lMud;
        private ComboBox cbMud;
        private RadioButton rbFlowInputOption2;
        private RadioButton rbFlowInputOption1;
        private Label lPhase;
        private ComboBox cbPhase;
        private BindingSource m_bsSourceInputData;
        private BindingSource m_bsPhase;
        private BindingSource m_bsMud;
        private DataGridView dgFlowrate;
        private BindingSource m_bsItems;
        private ContextMenuStrip contextMenuStripFlowrate;
        private ToolStripMenuItem insertFlowrateRowAboveToolStripMenuItem;
        private ToolStripMenuItem deleteFlowrateRowsToolStripMenuItem;
        private Panel panel2;
        private RadioButton rbFlowTotalFraction;
        private RadioButton rbFlowFraction;
        private MenuStrip m_hiddenCmds;
        private ToolStripMenuItem cmdsToolStripMenuItem;
        private ToolStripMenuItem miUndo;
        private ToolStripMenuItem miRedo;
        private CheckBox checkBoxUseDrillingFluid;
        private DataGridViewTextBoxColumn timeFlowrateColumn;
        private DataGridViewTextBoxColumn pressureFlowrateColumn;
        private DataGridViewTextBoxColumn temperatureFlowrateColumn;
        private DataGridViewTextBoxColumn massFlowFlowrateColumn;
        private DataGridViewTextBoxColumn gasFractionFlowrateColumn;
        private DataGridViewTextBoxColumn waterFractionFlowrateColumn;
        private DataGridViewTextBoxColumn totalWaterFractionFlowrateColumn;
        private DataGridViewTextBoxColumn volumeRateFlowrateColumn;
        private DataGridViewTextBoxColumn gORFlowrateColumn;
        private DataGridViewTextBoxColumn cGRFlowrateColumn;
        private DataGridViewTextBoxColumn gLRFlowrateColumn;
        private DataGridViewTextBoxColumn waterCutFlowrateColumn;
        private DataGridViewTextBoxColumn wGRFlowrateColumn;
        private DataGridViewTextBoxColumn inhibitorFractionFlowrateColumn;
        private DataGridViewTextBoxColumn totalInhibitorFractionFlowrateColumn;
        /// <summary>
        /// Pairs of unit token and selected unit name, captured at construction and replayed on
        /// Cancel. This undoes unit switches made through the column header menus.
        /// </summary>
        private List<VarAttributes> m_listOrgUnits = new List<VarAttributes>();

        /// <summary>
        /// Sets up the controls, the background colour and the help topic only; no data is bound
        /// here.
        /// </summary>
        public SourceInputDlg()
        {
            InitializeComponent();

            BackColor = SharedResources.O4WBackColor;

            m_helper = Manager.CreateHelpProvider();
            m_helper.SetShowHelp(this, true);
            m_helper.SetHelpKeyword(this, "How_to_use/Equipment/Source_Inflow.htm");
            m_helper.SetHelpNavigator(this, HelpNavigator.Topic);
        }

        /// <summary>
        /// The order matters. The data object must exist before the binding sources receive it.
        /// Units are stored last, so they reflect the state before any user change.
        /// </summary>
        public SourceInputDlg(ref SourceInflow i_orgSI, Case dmlCase, IUnitHandler unitHandler) :
            this()
        {
            m_data = new SourceInputData(ref i_orgSI, unitHandler, dmlCase);
            // Mono drops the designer's chained DataMembers, and its grid fails to move from one
            // list to another: the rows' list is set directly before the parent gets its source.
            m_bsItems.DataSource = m_data.Items;
            m_bsSourceInputData.DataSource = m_data;
            m_bsPhase.DataMember = "PhaseNames";
            m_bsMud.DataMember = "MudNames";
            // Any property change on the data object, whatever its name, recomputes which columns
            // and option controls are visible.
            m_data.PropertyChanged += FlowRateOptionsChanged;

            ControlHandler.SetCommonProperties(dgFlowrate);
            DataGridViewErrorHandler.EnableErrorHandler(dgFlowrate);
            StoreOriginalUnits();
        }

        public bool CanUndo()
        {
            return m_data.CanUndo();
        }

        public bool CanRedo()
        {
            return m_data.CanRedo();
        }

        public void Undo()
        {
            // The undo runs inside a DataGridViewNullCurrent scope, which is disposed even if Undo
            // throws.
            using(new DataGridViewNullCurrent(dgFlowrate))
            {
                m_data.Undo();
            }
        }

        public void Redo()
        {
            using(new DataGridViewNullCurrent(dgFlowrate))
            {
                m_data.Redo();
            }
        }

        /// <summary>
        /// Records the current unit for eight fixed tokens; only these eight are restored on
        /// Cancel. Clearing the list first keeps repeated calls from adding duplicate entries.
        /// </summary>
        void StoreOriginalUnits()
        {
            string[] unitTokens = new string[] { O4WConversionToken.MassFlowUnitToken,
                                                 O4WConversionToken.PressureUnitToken,
                                                 O4WConversionToken.TemperatureUnitToken,
                                                 O4WConversionToken.FractionUnitToken,
                                                 O4WConversionToken.VolumeRateUnitToken,
                                                 O4WConversionToken.TimeUnitToken,
                                                 O4WConversionToken.GasOilRatioUnitToken,
                                                 O4WConversionToken.CondensateGasRatioUnitToken
                                               };

            m_listOrgUnits.Clear();

            foreach(string token in unitTokens)
            {
                var unitRow = m_data.UnitHandler.GetUnitRow(token);
                m_listOrgUnits.Add(new VarAttributes(token, unitRow.Name));
            }
        }

        /// <summary>
        /// Name holds the token and Unit holds the unit name stored for it, so each token is set
        /// back in the order it was recorded.
        /// </summary>
        void RestoreOriginalUnits()
        {
            foreach(var va in m_listOrgUnits)
            {
                m_data.UnitHandler.SetSelectedUnit(va.Name, va.Unit);
            }
        }

        /// <summary>
        /// Visibility here comes from the data object's values, whereas later changes read the
        /// radio buttons. The drilling fluid layout applies only when the option is both visible
        /// and checked: UseDrillingFluid true while hidden still gives the normal layout.
        /// </summary>
        private void SourceInputDlg_Load(object sender, EventArgs e)
        {
            Draw();

            HideUseDrillingFluid(!m_data.UseDrillingFluidVisible);
            bool useDrillingFluid = m_data.UseDrillingFluidVisible && m_data.UseDrillingFluid;
            UpdateFlowrateView(useDrillingFluid, m_data.FlowMassBased, m_data.GiveFraction, m_data.Phase, m_data.UseInhibitor);

            EnterKeySupport.EnableEnterKeySupport(this);
        }

        /// <summary>
        /// OK commits the edits and Cancel restores the units. Any other DialogResult does neither.
        /// </summary>
        private void SourceInputDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            if(DialogResult.OK == this.DialogResult)
            {
                m_data.UpdateOriginal();
            }
            else if(DialogResult.Cancel == this.DialogResult)
            {
                RestoreOriginalUnits();
            }
        }

        void Draw()
        {
            UpdateColumnHeaders();
        }

        /// <summary>
        /// The phase combo must hold a PhaseTypeDef name, because Enum.Parse converts its text into
        /// the enum. The mass/volume and fraction choices come from the radio buttons' Checked
        /// state.
        /// </summary>
        void FlowRateOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            string str = (string)cbPhase.SelectedItem;
            PhaseTypeDef type = (PhaseTypeDef)Enum.Parse(typeof(PhaseTypeDef), str);

            bool isMassOption = this.rbFlowInputOption1.Checked;
            bool isFractionOption = this.rbFlowFraction.Checked;
            HideUseDrillingFluid(!m_data.UseDrillingFluidVisible);
            bool useDrillingFluid = m_data.UseDrillingFluidVisible && m_data.UseDrillingFluid;
            UpdateFlowrateView(useDrillingFluid, isMassOption, isFractionOption, type, m_data.UseInhibitor);
        }

        /// <summary>
        /// Hides every column, then shows Time, P and T plus the set chosen by the options. For
        /// example, mass based with total fraction and an inhibitor shows Massflow, GMF, TWF and
        /// TIF. Volumetric with VapourOil shows volume rate, GOR and Watercut.
        /// </summary>
        private void UpdateFlowrateView(bool useDrillingFluid, bool isMassOption, bool isFractionOption, PhaseTypeDef phaseType, bool useInhibitor)
        {
            foreach(var column in dgFlowrate.Columns)
            {
                ((DataGridViewColumn)column).Visible = false;
            }

            this.timeFlowrateColumn.Visible = true;
            this.pressureFlowrateColumn.Visible = true;
            this.temperatureFlowrateColumn.Visible = true;

            // Both inhibitor columns are set before the branch, so they also apply in the drilling
            // fluid layout.
            this.inhibitorFractionFlowrateColumn.Visible = isFractionOption & useInhibitor;
            this.totalInhibitorFractionFlowrateColumn.Visible = !isFractionOption & useInhibitor;

            if(!useDrillingFluid)
            {
                HideFlowrateInputOptions(false);
                // The fraction radios appear only for mass-based input, and the phase combo only
                // for volumetric input.
                HideFractionOptions(!isMassOption);
                HideFlowratePhaseSelection(isMassOption);
                HideFlowrateMudSelection(true);

                massFlowFlowrateColumn.Visible = isMassOption;
                gasFractionFlowrateColumn.Visible = isMassOption;
                waterFractionFlowrateColumn.Visible = isMassOption & isFractionOption;
                totalWaterFractionFlowrateColumn.Visible = isMassOption && !isFractionOption;

                this.volumeRateFlowrateColumn.Visible = !isMassOption;
                if(!isMassOption)
                {
                    switch(phaseType)
                    {
                        case PhaseTypeDef.VapourOil:
                            gORFlowrateColumn.Visible = true;
                            waterCutFlowrateColumn.Visible = true;
                            break;
                        case PhaseTypeDef.VapourWater:
                            cGRFlowrateColumn.Visible = true;
                            wGRFlowrateColumn.Visible = true;
                            break;
                        case PhaseTypeDef.LiquidOil:
                        case PhaseTypeDef.LiquidWater:
                            gLRFlowrateColumn.Visible = true;
                            waterCutFlowrateColumn.Visible = true;
                            break;
                        // Any other phase shows only the volume rate column besides Time, P and T.
                        default:
                            break;
                    }
                }
            }
            else
            {
                // The drilling fluid layout replaces all flow options with the mud selector and
                // shows only the mass flow column.
                HideFlowrateInputOptions(true);
                HideFractionOptions(true);
                HideFlowratePhaseSelection(true);
                HideFlowrateMudSelection(false);

                massFlowFlowrateColumn.Visible = true;
            }
        }

        void HideFlowrateInputOptions(bool hide)
        {
            this.rbFlowInputOption1.Visible = !hide;
            this.rbFlowInputOption2.Visible = !hide;
        }

        void HideFractionOptions(bool hide)
        {
            this.rbFlowFraction.Visible = !hide;
            this.rbFlowTotalFraction.Visible = !hide;
        }

        void HideFlowrateMudSelection(bool hide)
        {
            this.lMud.Visible = !hide;
            this.cbMud.Visible = !hide;
        }

        void HideFlowratePhaseSelection(bool hide)
        {
            this.lPhase.Visible = !hide;
            this.cbPhase.Visible = !hide;
        }

        void HideUseDrillingFluid(bool hide)
        {
            this.checkBoxUseDrillingFluid.Visible = !hide;
        }

        /// <summary>
        /// Each header is rebuilt with the unit currently selected for its column's property.
        /// </summary>
        void UpdateColumnHeaders()
        {
            foreach(DataGridViewColumn column in dgFlowrate.Columns)
            {
                UpdateColumnHeader(column);
            }
        }

        void UpdateColumnHeader(DataGridViewColumn column)
        {
            DataGridViewColumnHeaderHelper.UpdateColumnHeaderWithUnit(column, m_data.UnitHandler, m_data);
        }

        private void dgFlowrate_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if(grid == null)
            {
                return;
            }
            // Only header cells of real columns get a unit menu. Data cells fall through to the
            // grid's insert and delete menu.
            if(e.RowIndex >= 0 || e.ColumnIndex < 0)
            {
                return;
            }
            string property = grid.Columns[e.ColumnIndex].DataPropertyName;
            // A new strip is built on every request, filled with the items of the unit selection
            // menu for the column's unit token. The strip is tagged with the grid.
            ContextMenuStrip cms = new ContextMenuStrip();
            ContextMenuStrip unitSelMenu = ((UnitConverter)m_data.UnitHandler.Converter).GetUnitSelectionMenu(m_data.ResolveUnitToken(property), OnUnitSelected);
            if(unitSelMenu != null)
            {
                cms.Items.AddRange(unitSelMenu.Items);
            }
            cms.Tag = grid;
            e.ContextMenuStrip = cms;
        }

        private void dgFlowrate_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if(grid == null)
            {
                return;
            }
            if(e.RowIndex >= 0 || e.ColumnIndex < 0)
            {
                return;
            }
            string property = grid.Columns[e.ColumnIndex].DataPropertyName;
            // The key is built from the column's property; for example, the Pressure column looks
            // up Tooltip_SourceInflow_Pressure.
            string helpToken = "Tooltip_SourceInflow_" + property;
            string tooltipText = Resources.ResourceManager.GetString(helpToken);
            e.ToolTipText = tooltipText;
            string selUnitToken = m_data.UnitHandler.GetSelectedUnit(m_data.ResolveUnitToken(property));
            // An empty selected unit leaves the plain resource text. Otherwise the text becomes
            // "text [unit]" followed by a right-click hint on a new line.
            if(selUnitToken.Length > 0)
            {
                e.ToolTipText = tooltipText + " [" + selUnitToken + "]" + "\n(Right-click to change unit)";
            }
        }

        private void OnUnitSelected(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if(menuItem == null)
            {
                return;
            }
            // The menu item's Name and Tag are passed to DataViewBase.ChangeUnit, and the headers
            // are redrawn so they show the new unit.
            string token = (string)menuItem.Tag;
            DataViewBase.ChangeUnit(menuItem.Name, token, m_data);
            Draw();

            if(token != null)
            {
                UpdateColumnHeaders();
            }
        }

        /// <summary>
        /// Enablement is recomputed on each opening from the grid's current state.
        /// </summary>
        void contextMenuStripFlowrate_Opening(object sender, CancelEventArgs e)
        {
            if(sender is ContextMenuStrip)
            {
                bool insertEnabled = ControlHandler.IsInsertEnabled(this.dgFlowrate);
                bool deleteEnabled = ControlHandler.IsDeleteEnabled(this.dgFlowrate);

                insertFlowrateRowAboveToolStripMenuItem.Enabled = insertEnabled;
                deleteFlowrateRowsToolStripMenuItem.Enabled = deleteEnabled;
            }
        }

        private void insertFlowrateRowAboveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ControlHandler.InsertRow(dgFlowrate);
        }

        private void deleteFlowrateRowsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ControlHandler.DeleteRow(dgFlowrate);
        }

        private void cbPhase_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null argument is accepted because FlowRateOptionsChanged never reads its event
            // args.
            FlowRateOptionsChanged(sender, null);
        }

        /// <summary>
        /// Reached through the Ctrl+Z shortcut on the hidden menu strip's undo item.
        /// </summary>
        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Undo();
        }

        /// <summary>
        /// Reached through the Ctrl+Y shortcut on the hidden menu strip's redo item.
        /// </summary>
        private void redoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Redo();
        }

        /// <summary>
        /// The components container owns the binding sources and the flowrate context menu, so
        /// disposing it releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SourceInputDlg));
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.checkBoxUseDrillingFluid = new CheckBox();
            this.m_bsSourceInputData = new BindingSource(this.components);
            this.lPhase = new Label();
            this.cbPhase = new ComboBox();
            this.m_bsPhase = new BindingSource(this.components);
            this.rbFlowInputOption2 = new RadioButton();
            this.rbFlowInputOption1 = new RadioButton();
            this.lMud = new Label();
            this.cbMud = new ComboBox();
            this.m_bsMud = new BindingSource(this.components);
            this.panel2 = new Panel();
            this.rbFlowTotalFraction = new RadioButton();
            this.rbFlowFraction = new RadioButton();
            this.splitContainer1 = new SplitContainer();
            this.dgFlowrate = new DataGridView();
            this.contextMenuStripFlowrate = new ContextMenuStrip(this.components);
            this.insertFlowrateRowAboveToolStripMenuItem = new ToolStripMenuItem();
            this.deleteFlowrateRowsToolStripMenuItem = new ToolStripMenuItem();
            this.m_bsItems = new BindingSource(this.components);
            this.m_hiddenCmds = new MenuStrip();
            this.cmdsToolStripMenuItem = new ToolStripMenuItem();
            this.miUndo = new ToolStripMenuItem();
            this.miRedo = new ToolStripMenuItem();
            this.timeFlowrateColumn = new DataGridViewTextBoxColumn();
            this.pressureFlowrateColumn = new DataGridViewTextBoxColumn();
            this.temperatureFlowrateColumn = new DataGridViewTextBoxColumn();
            this.massFlowFlowrateColumn = new DataGridViewTextBoxColumn();
            this.gasFractionFlowrateColumn = new DataGridViewTextBoxColumn();
            this.waterFractionFlowrateColumn = new DataGridViewTextBoxColumn();
            this.totalWaterFractionFlowrateColumn = new DataGridViewTextBoxColumn();
            this.volumeRateFlowrateColumn = new DataGridViewTextBoxColumn();
            this.gORFlowrateColumn = new DataGridViewTextBoxColumn();
            this.cGRFlowrateColumn = new DataGridViewTextBoxColumn();
            this.gLRFlowrateColumn = new DataGridViewTextBoxColumn();
            this.waterCutFlowrateColumn = new DataGridViewTextBoxColumn();
            this.wGRFlowrateColumn = new DataGridViewTextBoxColumn();
            this.inhibitorFractionFlowrateColumn = new DataGridViewTextBoxColumn();
            this.totalInhibitorFractionFlowrateColumn = new DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.m_bsSourceInputData)).BeginInit();
            ((ISupportInitialize)(this.m_bsPhase)).BeginInit();
            ((ISupportInitialize)(this.m_bsMud)).BeginInit();
            this.panel2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.dgFlowrate)).BeginInit();
            this.contextMenuStripFlowrate.SuspendLayout();
            ((ISupportInitialize)(this.m_bsItems)).BeginInit();
            this.m_hiddenCmds.SuspendLayout();
            this.SuspendLayout();
            //
            // buttonCancel
            //
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(844, 549);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            //
            // buttonOK
            //
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(763, 549);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.BackColor = Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 79.5614F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20.4386F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 0, 1);
            this.tableLayoutPanel1.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Location = new Point(12, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(914, 543);
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // panel1
            //
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.checkBoxUseDrillingFluid);
            this.panel1.Controls.Add(this.lPhase);
            this.panel1.Controls.Add(this.cbPhase);
            this.panel1.Controls.Add(this.rbFlowInputOption2);
            this.panel1.Controls.Add(this.rbFlowInputOption1);
            this.panel1.Controls.Add(this.lMud);
            this.panel1.Controls.Add(this.cbMud);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(908, 74);
            this.panel1.TabIndex = 1;
            //
            // checkBoxUseDrillingFluid
            //
            this.checkBoxUseDrillingFluid.AutoSize = true;
            this.checkBoxUseDrillingFluid.DataBindings.Add(new Binding("Checked", this.m_bsSourceInputData, "UseDrillingFluid", true, DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxUseDrillingFluid.Location = new Point(31, 35);
            this.checkBoxUseDrillingFluid.Name = "checkBoxUseDrillingFluid";
            this.checkBoxUseDrillingFluid.Size = new Size(99, 17);
            this.checkBoxUseDrillingFluid.TabIndex = 9;
            this.checkBoxUseDrillingFluid.Text = "Use drilling fluid";
            this.checkBoxUseDrillingFluid.UseVisualStyleBackColor = true;
            //
            // m_bsSourceInputData
            //
            this.m_bsSourceInputData.DataSource = typeof(SourceInputData);
            //
            // lPhase
            //
            this.lPhase.AutoSize = true;
            this.lPhase.Location = new Point(394, 34);
            this.lPhase.Name = "lPhase";
            this.lPhase.Size = new Size(37, 13);
            this.lPhase.TabIndex = 7;
            this.lPhase.Text = "Phase";
            //
            // cbPhase
            //
            this.cbPhase.DataBindings.Add(new Binding("SelectedItem", this.m_bsSourceInputData, "PhaseString", true));
            this.cbPhase.DataSource = this.m_bsPhase;
            this.cbPhase.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbPhase.FormattingEnabled = true;
            this.cbPhase.Location = new Point(437, 31);
            this.cbPhase.Name = "cbPhase";
            this.cbPhase.Size = new Size(121, 21);
            this.cbPhase.TabIndex = 6;
            this.cbPhase.SelectedIndexChanged += new EventHandler(this.cbPhase_SelectedIndexChanged);
            //
            // m_bsPhase
            //
            this.m_bsPhase.DataMember = "PhaseNames";
            this.m_bsPhase.DataSource = this.m_bsSourceInputData;
            //
            // rbFlowInputOption2
            //
            this.rbFlowInputOption2.AutoSize = true;
            this.rbFlowInputOption2.DataBindings.Add(new Binding("Checked", this.m_bsSourceInputData, "FlowVolumetric", true, DataSourceUpdateMode.OnPropertyChanged));
            this.rbFlowInputOption2.Location = new Point(292, 34);
            this.rbFlowInputOption2.Name = "rbFlowInputOption2";
            this.rbFlowInputOption2.Size = new Size(74, 17);
            this.rbFlowInputOption2.TabIndex = 5;
            this.rbFlowInputOption2.Text = "Volumetric";
            this.rbFlowInputOption2.UseVisualStyleBackColor = true;
            //
            // rbFlowInputOption1
            //
            this.rbFlowInputOption1.AutoSize = true;
            this.rbFlowInputOption1.Checked = true;
            this.rbFlowInputOption1.DataBindings.Add(new Binding("Checked", this.m_bsSourceInputData, "FlowMassBased", true, DataSourceUpdateMode.OnPropertyChanged));
            this.rbFlowInputOption1.Location = new Point(204, 34);
            this.rbFlowInputOption1.Name = "rbFlowInputOption1";
            this.rbFlowInputOption1.Size = new Size(82, 17);
            this.rbFlowInputOption1.TabIndex = 4;
            this.rbFlowInputOption1.TabStop = true;
            this.rbFlowInputOption1.Text = "Mass based";
            this.rbFlowInputOption1.UseVisualStyleBackColor = true;
            //
            // lMud
            //
            this.lMud.AutoSize = true;
            this.lMud.Location = new Point(200, 34);
            this.lMud.Name = "lMud";
            this.lMud.Size = new Size(28, 13);
            this.lMud.TabIndex = 3;
            this.lMud.Text = "Mud";
            //
            // cbMud
            //
            this.cbMud.DataBindings.Add(new Binding("SelectedItem", this.m_bsSourceInputData, "Mud", true, DataSourceUpdateMode.OnPropertyChanged));
            this.cbMud.DataSource = this.m_bsMud;
            this.cbMud.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbMud.FormattingEnabled = true;
            this.cbMud.Location = new Point(255, 31);
            this.cbMud.Name = "cbMud";
            this.cbMud.Size = new Size(121, 21);
            this.cbMud.TabIndex = 2;
            //
            // m_bsMud
            //
            this.m_bsMud.DataMember = "MudNames";
            this.m_bsMud.DataSource = this.m_bsSourceInputData;
            //
            // panel2
            //
            this.panel2.Controls.Add(this.rbFlowTotalFraction);
            this.panel2.Controls.Add(this.rbFlowFraction);
            this.panel2.Location = new Point(397, 9);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(167, 61);
            this.panel2.TabIndex = 8;
            //
            // rbFlowTotalFraction
            //
            this.rbFlowTotalFraction.AutoSize = true;
            this.rbFlowTotalFraction.DataBindings.Add(new Binding("Checked", this.m_bsSourceInputData, "GiveTotalFraction", true, DataSourceUpdateMode.OnPropertyChanged));
            this.rbFlowTotalFraction.Location = new Point(73, 25);
            this.rbFlowTotalFraction.Name = "rbFlowTotalFraction";
            this.rbFlowTotalFraction.Size = new Size(87, 17);
            this.rbFlowTotalFraction.TabIndex = 1;
            this.rbFlowTotalFraction.Text = "Total fraction";
            this.rbFlowTotalFraction.UseVisualStyleBackColor = true;
            //
            // rbFlowFraction
            //
            this.rbFlowFraction.AutoSize = true;
            this.rbFlowFraction.Checked = true;
            this.rbFlowFraction.DataBindings.Add(new Binding("Checked", this.m_bsSourceInputData, "GiveFraction", true, DataSourceUpdateMode.OnPropertyChanged));
            this.rbFlowFraction.Location = new Point(4, 25);
            this.rbFlowFraction.Name = "rbFlowFraction";
            this.rbFlowFraction.Size = new Size(63, 17);
            this.rbFlowFraction.TabIndex = 0;
            this.rbFlowFraction.TabStop = true;
            this.rbFlowFraction.Text = "Fraction";
            this.rbFlowFraction.UseVisualStyleBackColor = true;
            //
            // splitContainer1
            //
            this.tableLayoutPanel1.SetColumnSpan(this.splitContainer1, 2);
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(3, 83);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.dgFlowrate);
            this.splitContainer1.Size = new Size(908, 457);
            this.splitContainer1.SplitterDistance = 714;
            this.splitContainer1.TabIndex = 2;
            //
            // dgFlowrate
            //
            this.dgFlowrate.AutoGenerateColumns = false;
            this.dgFlowrate.BackgroundColor = SystemColors.Control;
            this.dgFlowrate.BorderStyle = BorderStyle.None;
            this.dgFlowrate.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgFlowrate.Columns.AddRange(new DataGridViewColumn[] {
                this.timeFlowrateColumn,
                this.pressureFlowrateColumn,
                this.temperatureFlowrateColumn,
                this.massFlowFlowrateColumn,
                this.gasFractionFlowrateColumn,
                this.waterFractionFlowrateColumn,
                this.totalWaterFractionFlowrateColumn,
                this.volumeRateFlowrateColumn,
                this.gORFlowrateColumn,
                this.cGRFlowrateColumn,
                this.gLRFlowrateColumn,
                this.waterCutFlowrateColumn,
                this.wGRFlowrateColumn,
                this.inhibitorFractionFlowrateColumn,
                this.totalInhibitorFractionFlowrateColumn});
            this.dgFlowrate.ContextMenuStrip = this.contextMenuStripFlowrate;
            this.dgFlowrate.DataSource = this.m_bsItems;
            this.dgFlowrate.Dock = DockStyle.Fill;
            this.dgFlowrate.Location = new Point(0, 0);
            this.dgFlowrate.Name = "dgFlowrate";
            this.dgFlowrate.Size = new Size(714, 457);
            this.dgFlowrate.TabIndex = 0;
            this.dgFlowrate.CellContextMenuStripNeeded += new DataGridViewCellContextMenuStripNeededEventHandler(this.dgFlowrate_CellContextMenuStripNeeded);
            this.dgFlowrate.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(this.dgFlowrate_CellToolTipTextNeeded);
            //
            // contextMenuStripFlowrate
            //
            this.contextMenuStripFlowrate.Items.AddRange(new ToolStripItem[] {
                this.insertFlowrateRowAboveToolStripMenuItem,
                this.deleteFlowrateRowsToolStripMenuItem});
            this.contextMenuStripFlowrate.Name = "contextMenuStripProd";
            this.contextMenuStripFlowrate.Size = new Size(167, 48);
            this.contextMenuStripFlowrate.Opening += new CancelEventHandler(this.contextMenuStripFlowrate_Opening);
            //
            // insertFlowrateRowAboveToolStripMenuItem
            //
            this.insertFlowrateRowAboveToolStripMenuItem.Name = "insertFlowrateRowAboveToolStripMenuItem";
            this.insertFlowrateRowAboveToolStripMenuItem.Size = new Size(166, 22);
            this.insertFlowrateRowAboveToolStripMenuItem.Text = "Insert Row Above";
            this.insertFlowrateRowAboveToolStripMenuItem.Click += new EventHandler(this.insertFlowrateRowAboveToolStripMenuItem_Click);
            //
            // deleteFlowrateRowsToolStripMenuItem
            //
            this.deleteFlowrateRowsToolStripMenuItem.Name = "deleteFlowrateRowsToolStripMenuItem";
            this.deleteFlowrateRowsToolStripMenuItem.Size = new Size(166, 22);
            this.deleteFlowrateRowsToolStripMenuItem.Text = "Delete Row(s)";
            this.deleteFlowrateRowsToolStripMenuItem.Click += new EventHandler(this.deleteFlowrateRowsToolStripMenuItem_Click);
            //
            // m_bsItems
            //
            this.m_bsItems.DataMember = "Items";
            this.m_bsItems.DataSource = this.m_bsSourceInputData;
            //
            // m_hiddenCmds
            //
            this.m_hiddenCmds.Items.AddRange(new ToolStripItem[] {
                this.cmdsToolStripMenuItem});
            this.m_hiddenCmds.Location = new Point(0, 0);
            this.m_hiddenCmds.Name = "m_hiddenCmds";
            this.m_hiddenCmds.Size = new Size(938, 24);
            this.m_hiddenCmds.TabIndex = 9;
            this.m_hiddenCmds.Text = "menuStrip1";
            this.m_hiddenCmds.Visible = false;
            //
            // cmdsToolStripMenuItem
            //
            this.cmdsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.miUndo,
                this.miRedo});
            this.cmdsToolStripMenuItem.Name = "cmdsToolStripMenuItem";
            this.cmdsToolStripMenuItem.Size = new Size(48, 20);
            this.cmdsToolStripMenuItem.Text = "cmds";
            //
            // miUndo
            //
            this.miUndo.Name = "miUndo";
            this.miUndo.ShortcutKeys = Keys.Control | Keys.Z;
            this.miUndo.Size = new Size(143, 22);
            this.miUndo.Text = "undo";
            this.miUndo.Click += new EventHandler(this.undoToolStripMenuItem_Click);
            //
            // miRedo
            //
            this.miRedo.Name = "miRedo";
            this.miRedo.ShortcutKeys = Keys.Control | Keys.Y;
            this.miRedo.Size = new Size(143, 22);
            this.miRedo.Text = "redo";
            this.miRedo.Click += new EventHandler(this.redoToolStripMenuItem_Click);
            //
            // timeFlowrateColumn
            //
            this.timeFlowrateColumn.DataPropertyName = "Time";
            this.timeFlowrateColumn.HeaderText = "Time";
            this.timeFlowrateColumn.Name = "timeFlowrateColumn";
            //
            // pressureFlowrateColumn
            //
            this.pressureFlowrateColumn.DataPropertyName = "Pressure";
            this.pressureFlowrateColumn.HeaderText = "P";
            this.pressureFlowrateColumn.Name = "pressureFlowrateColumn";
            //
            // temperatureFlowrateColumn
            //
            this.temperatureFlowrateColumn.DataPropertyName = "Temperature";
            this.temperatureFlowrateColumn.HeaderText = "T";
            this.temperatureFlowrateColumn.Name = "temperatureFlowrateColumn";
            //
            // massFlowFlowrateColumn
            //
            this.massFlowFlowrateColumn.DataPropertyName = "MassFlow";
            this.massFlowFlowrateColumn.HeaderText = "Massflow";
            this.massFlowFlowrateColumn.Name = "massFlowFlowrateColumn";
            //
            // gasFractionFlowrateColumn
            //
            this.gasFractionFlowrateColumn.DataPropertyName = "GasFraction";
            this.gasFractionFlowrateColumn.HeaderText = "GMF";
            this.gasFractionFlowrateColumn.Name = "gasFractionFlowrateColumn";
            //
            // waterFractionFlowrateColumn
            //
            this.waterFractionFlowrateColumn.DataPropertyName = "WaterFraction";
            this.waterFractionFlowrateColumn.HeaderText = "Water fraction";
            this.waterFractionFlowrateColumn.Name = "waterFractionFlowrateColumn";
            //
            // totalWaterFractionFlowrateColumn
            //
            this.totalWaterFractionFlowrateColumn.DataPropertyName = "TotalWaterFraction";
            this.totalWaterFractionFlowrateColumn.HeaderText = "TWF";
            this.totalWaterFractionFlowrateColumn.Name = "totalWaterFractionFlowrateColumn";
            //
            // volumeRateFlowrateColumn
            //
            this.volumeRateFlowrateColumn.DataPropertyName = "VolumeRate";
            this.volumeRateFlowrateColumn.HeaderText = "Std. Volume rate";
            this.volumeRateFlowrateColumn.Name = "volumeRateFlowrateColumn";
            //
            // gORFlowrateColumn
            //
            this.gORFlowrateColumn.DataPropertyName = "GOR";
            this.gORFlowrateColumn.HeaderText = "GOR";
            this.gORFlowrateColumn.Name = "gORFlowrateColumn";
            //
            // cGRFlowrateColumn
            //
            this.cGRFlowrateColumn.DataPropertyName = "CGR";
            this.cGRFlowrateColumn.HeaderText = "CGR";
            this.cGRFlowrateColumn.Name = "cGRFlowrateColumn";
            //
            // gLRFlowrateColumn
            //
            this.gLRFlowrateColumn.DataPropertyName = "GLR";
            this.gLRFlowrateColumn.HeaderText = "GLR";
            this.gLRFlowrateColumn.Name = "gLRFlowrateColumn";
            //
            // waterCutFlowrateColumn
            //
            this.waterCutFlowrateColumn.DataPropertyName = "WaterCut";
            this.waterCutFlowrateColumn.HeaderText = "Watercut";
            this.waterCutFlowrateColumn.Name = "waterCutFlowrateColumn";
            //
            // wGRFlowrateColumn
            //
            this.wGRFlowrateColumn.DataPropertyName = "WGR";
            this.wGRFlowrateColumn.HeaderText = "WGR";
            this.wGRFlowrateColumn.Name = "wGRFlowrateColumn";
            //
            // inhibitorFractionFlowrateColumn
            //
            this.inhibitorFractionFlowrateColumn.DataPropertyName = "InhibitorFraction";
            this.inhibitorFractionFlowrateColumn.HeaderText = "Inhibitor fraction";
            this.inhibitorFractionFlowrateColumn.Name = "inhibitorFractionFlowrateColumn";
            //
            // totalInhibitorFractionFlowrateColumn
            //
            this.totalInhibitorFractionFlowrateColumn.DataPropertyName = "TotalInhibitorFraction";
            this.totalInhibitorFractionFlowrateColumn.HeaderText = "TIF";
            this.totalInhibitorFractionFlowrateColumn.Name = "totalInhibitorFractionFlowrateColumn";
            //
            // SourceInputDlg
            //
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(938, 584);
            this.Controls.Add(this.m_hiddenCmds);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.m_hiddenCmds;
            this.Name = "SourceInputDlg";
            this.Text = "Input for source inflow";
            this.Load += new EventHandler(this.SourceInputDlg_Load);
            this.FormClosed += new FormClosedEventHandler(this.SourceInputDlg_FormClosed);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.m_bsSourceInputData)).EndInit();
            ((ISupportInitialize)(this.m_bsPhase)).EndInit();
            ((ISupportInitialize)(this.m_bsMud)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.dgFlowrate)).EndInit();
            this.contextMenuStripFlowrate.ResumeLayout(false);
            ((ISupportInitialize)(this.m_bsItems)).EndInit();
            this.m_hiddenCmds.ResumeLayout(false);
            this.m_hiddenCmds.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
