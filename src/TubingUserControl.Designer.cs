namespace O4W
{
    internal partial class TubingUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TubingUserControl));
            this._splitContainerTubing = new System.Windows.Forms.SplitContainer();
            this._tubingDataViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._splitContainerSettingsTubing = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._checkBoxEditOffsets = new System.Windows.Forms.CheckBox();
            this._labelOffsetTubing1 = new System.Windows.Forms.Label();
            this._labelOffsetTubing2 = new System.Windows.Forms.Label();
            this._textBoxOffsetTubing2 = new System.Windows.Forms.TextBox();
            this._textBoxOffsetTubing1 = new System.Windows.Forms.TextBox();
            this._textBoxTubingStartDepth = new System.Windows.Forms.TextBox();
            this._labelTubingStartDepth = new System.Windows.Forms.Label();
            this.radioButtonSingle = new System.Windows.Forms.RadioButton();
            this.radioButtonDual = new System.Windows.Forms.RadioButton();
            this._comboBoxTubingStartDepthUnit = new System.Windows.Forms.ComboBox();
            this._splitContainerMain = new System.Windows.Forms.SplitContainer();
            this._wellSchematic = new DmlWellSchematic.DmlWellSchematicControl();
            this._wellborediagramMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._copyImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._firstTubingStringUserControl = new O4W.TubingStringUserControl();
            this._dualTubingStringUserControl = new O4W.TubingStringUserControl();
            this._comboBoxOffsetUnit = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this._splitContainerTubing)).BeginInit();
            this._splitContainerTubing.Panel1.SuspendLayout();
            this._splitContainerTubing.Panel2.SuspendLayout();
            this._splitContainerTubing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tubingDataViewBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._splitContainerSettingsTubing)).BeginInit();
            this._splitContainerSettingsTubing.Panel1.SuspendLayout();
            this._splitContainerSettingsTubing.Panel2.SuspendLayout();
            this._splitContainerSettingsTubing.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._splitContainerMain)).BeginInit();
            this._splitContainerMain.Panel1.SuspendLayout();
            this._splitContainerMain.Panel2.SuspendLayout();
            this._splitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._wellSchematic)).BeginInit();
            this._wellborediagramMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _splitContainerTubing
            // 
            this._splitContainerTubing.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this._splitContainerTubing.DataBindings.Add(new System.Windows.Forms.Binding("Panel2Collapsed", this._tubingDataViewBindingSource, "NoFlowInAnnulus", true));
            this._splitContainerTubing.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainerTubing.Location = new System.Drawing.Point(0, 0);
            this._splitContainerTubing.Margin = new System.Windows.Forms.Padding(2);
            this._splitContainerTubing.Name = "_splitContainerTubing";
            this._splitContainerTubing.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainerTubing.Panel1
            // 
            this._splitContainerTubing.Panel1.AutoScroll = true;
            this._splitContainerTubing.Panel1.BackColor = System.Drawing.Color.Transparent;
            this._splitContainerTubing.Panel1.Controls.Add(this._splitContainerSettingsTubing);
            // 
            // _splitContainerTubing.Panel2
            // 
            this._splitContainerTubing.Panel2.AutoScroll = true;
            this._splitContainerTubing.Panel2.BackColor = System.Drawing.Color.Transparent;
            this._splitContainerTubing.Panel2.Controls.Add(this._dualTubingStringUserControl);
            this._splitContainerTubing.Size = new System.Drawing.Size(728, 357);
            this._splitContainerTubing.SplitterDistance = 200;
            this._splitContainerTubing.SplitterWidth = 2;
            this._splitContainerTubing.TabIndex = 1;
            // 
            // _tubingDataViewBindingSource
            // 
            this._tubingDataViewBindingSource.DataSource = typeof(O4W.DataViewLayer.TubingDataView);
            // 
            // _splitContainerSettingsTubing
            // 
            this._splitContainerSettingsTubing.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainerSettingsTubing.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this._splitContainerSettingsTubing.Location = new System.Drawing.Point(0, 0);
            this._splitContainerSettingsTubing.Margin = new System.Windows.Forms.Padding(2);
            this._splitContainerSettingsTubing.Name = "_splitContainerSettingsTubing";
            this._splitContainerSettingsTubing.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainerSettingsTubing.Panel1
            // 
            this._splitContainerSettingsTubing.Panel1.AutoScroll = true;
            this._splitContainerSettingsTubing.Panel1.AutoScrollMinSize = new System.Drawing.Size(500, 0);
            this._splitContainerSettingsTubing.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // _splitContainerSettingsTubing.Panel2
            // 
            this._splitContainerSettingsTubing.Panel2.Controls.Add(this._firstTubingStringUserControl);
            this._splitContainerSettingsTubing.Size = new System.Drawing.Size(728, 200);
            this._splitContainerSettingsTubing.SplitterDistance = 59;
            this._splitContainerSettingsTubing.SplitterWidth = 2;
            this._splitContainerSettingsTubing.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._textBoxTubingStartDepth, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._labelTubingStartDepth, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.radioButtonSingle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.radioButtonDual, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._comboBoxTubingStartDepthUnit, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 3, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 47.05882F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 52.94118F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(728, 57);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 5;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this._checkBoxEditOffsets, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this._labelOffsetTubing1, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this._labelOffsetTubing2, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this._comboBoxOffsetUnit, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this._textBoxOffsetTubing2, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this._textBoxOffsetTubing1, 3, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(233, 2);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel1.SetRowSpan(this.tableLayoutPanel2, 2);
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(493, 53);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // _checkBoxEditOffsets
            // 
            this._checkBoxEditOffsets.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._checkBoxEditOffsets.AutoSize = true;
            this._checkBoxEditOffsets.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._tubingDataViewBindingSource, "UserDefinedOffsets", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._checkBoxEditOffsets.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this._tubingDataViewBindingSource, "IsDualTubing_Readonly", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._checkBoxEditOffsets.Location = new System.Drawing.Point(42, 3);
            this._checkBoxEditOffsets.Margin = new System.Windows.Forms.Padding(2);
            this._checkBoxEditOffsets.Name = "_checkBoxEditOffsets";
            this._checkBoxEditOffsets.Size = new System.Drawing.Size(110, 17);
            this._checkBoxEditOffsets.TabIndex = 2;
            this._checkBoxEditOffsets.Text = "Edit tubing offsets";
            this._checkBoxEditOffsets.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._checkBoxEditOffsets.UseVisualStyleBackColor = true;
            // 
            // _labelOffsetTubing1
            // 
            this._labelOffsetTubing1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._labelOffsetTubing1.AutoSize = true;
            this._labelOffsetTubing1.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this._tubingDataViewBindingSource, "IsDualTubing_Readonly", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._labelOffsetTubing1.Location = new System.Drawing.Point(156, 5);
            this._labelOffsetTubing1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._labelOffsetTubing1.Name = "_labelOffsetTubing1";
            this._labelOffsetTubing1.Size = new System.Drawing.Size(91, 13);
            this._labelOffsetTubing1.TabIndex = 4;
            this._labelOffsetTubing1.Text = "Offset of tubing 1:";
            // 
            // _labelOffsetTubing2
            // 
            this._labelOffsetTubing2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._labelOffsetTubing2.AutoSize = true;
            this._labelOffsetTubing2.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this._tubingDataViewBindingSource, "IsDualTubing_Readonly", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._labelOffsetTubing2.Location = new System.Drawing.Point(156, 32);
            this._labelOffsetTubing2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._labelOffsetTubing2.Name = "_labelOffsetTubing2";
            this._labelOffsetTubing2.Size = new System.Drawing.Size(91, 13);
            this._labelOffsetTubing2.TabIndex = 4;
            this._labelOffsetTubing2.Text = "Offset of tubing 2:";
            // 
            // _textBoxOffsetTubing2
            // 
            this._textBoxOffsetTubing2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._textBoxOffsetTubing2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._tubingDataViewBindingSource, "XOffsetTubing2", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, null, "g6"));
            this._textBoxOffsetTubing2.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this._tubingDataViewBindingSource, "EnableOffsetInput", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._textBoxOffsetTubing2.Location = new System.Drawing.Point(251, 28);
            this._textBoxOffsetTubing2.Margin = new System.Windows.Forms.Padding(2);
            this._textBoxOffsetTubing2.Name = "_textBoxOffsetTubing2";
            this._textBoxOffsetTubing2.Size = new System.Drawing.Size(74, 20);
            this._textBoxOffsetTubing2.TabIndex = 3;
            // 
            // _textBoxOffsetTubing1
            // 
            this._textBoxOffsetTubing1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._textBoxOffsetTubing1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._tubingDataViewBindingSource, "XOffsetTubing1", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, null, "g6"));
            this._textBoxOffsetTubing1.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this._tubingDataViewBindingSource, "EnableOffsetInput", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._textBoxOffsetTubing1.Location = new System.Drawing.Point(251, 2);
            this._textBoxOffsetTubing1.Margin = new System.Windows.Forms.Padding(2);
            this._textBoxOffsetTubing1.Name = "_textBoxOffsetTubing1";
            this._textBoxOffsetTubing1.Size = new System.Drawing.Size(74, 20);
            this._textBoxOffsetTubing1.TabIndex = 3;
            // 
            // _textBoxTubingStartDepth
            // 
            this._textBoxTubingStartDepth.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._textBoxTubingStartDepth.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._tubingDataViewBindingSource, "TubingStartDepth", true));
            this._textBoxTubingStartDepth.Location = new System.Drawing.Point(102, 31);
            this._textBoxTubingStartDepth.Margin = new System.Windows.Forms.Padding(2);
            this._textBoxTubingStartDepth.Name = "_textBoxTubingStartDepth";
            this._textBoxTubingStartDepth.Size = new System.Drawing.Size(74, 20);
            this._textBoxTubingStartDepth.TabIndex = 11;
            // 
            // _labelTubingStartDepth
            // 
            this._labelTubingStartDepth.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._labelTubingStartDepth.AutoSize = true;
            this._labelTubingStartDepth.Location = new System.Drawing.Point(2, 35);
            this._labelTubingStartDepth.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._labelTubingStartDepth.Name = "_labelTubingStartDepth";
            this._labelTubingStartDepth.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._labelTubingStartDepth.Size = new System.Drawing.Size(96, 13);
            this._labelTubingStartDepth.TabIndex = 10;
            this._labelTubingStartDepth.Text = "Tubing start depth:";
            // 
            // radioButtonSingle
            // 
            this.radioButtonSingle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radioButtonSingle.AutoSize = true;
            this.radioButtonSingle.Checked = true;
            this.radioButtonSingle.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._tubingDataViewBindingSource, "IsSingleTubing", true));
            this.radioButtonSingle.Location = new System.Drawing.Point(2, 4);
            this.radioButtonSingle.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonSingle.Name = "radioButtonSingle";
            this.radioButtonSingle.Size = new System.Drawing.Size(86, 17);
            this.radioButtonSingle.TabIndex = 0;
            this.radioButtonSingle.TabStop = true;
            this.radioButtonSingle.Text = "Single tubing";
            this.radioButtonSingle.UseVisualStyleBackColor = true;
            // 
            // radioButtonDual
            // 
            this.radioButtonDual.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radioButtonDual.AutoSize = true;
            this.radioButtonDual.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._tubingDataViewBindingSource, "IsDualTubing_Readonly", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButtonDual.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this._tubingDataViewBindingSource, "FlowInAnnulus", true));
            this.radioButtonDual.Location = new System.Drawing.Point(102, 4);
            this.radioButtonDual.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonDual.Name = "radioButtonDual";
            this.radioButtonDual.Size = new System.Drawing.Size(79, 17);
            this.radioButtonDual.TabIndex = 1;
            this.radioButtonDual.Text = "Dual tubing";
            this.radioButtonDual.UseVisualStyleBackColor = true;
            this.radioButtonDual.CheckedChanged += new System.EventHandler(this.radioButtonDual_CheckedChanged);
            // 
            // _comboBoxTubingStartDepthUnit
            // 
            this._comboBoxTubingStartDepthUnit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._comboBoxTubingStartDepthUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxTubingStartDepthUnit.FormattingEnabled = true;
            this._comboBoxTubingStartDepthUnit.Location = new System.Drawing.Point(185, 31);
            this._comboBoxTubingStartDepthUnit.Margin = new System.Windows.Forms.Padding(2);
            this._comboBoxTubingStartDepthUnit.Name = "_comboBoxTubingStartDepthUnit";
            this._comboBoxTubingStartDepthUnit.Size = new System.Drawing.Size(44, 21);
            this._comboBoxTubingStartDepthUnit.TabIndex = 12;
            this._comboBoxTubingStartDepthUnit.Tag = "";
            // 
            // _splitContainerMain
            // 
            this._splitContainerMain.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this._splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainerMain.Location = new System.Drawing.Point(0, 0);
            this._splitContainerMain.Margin = new System.Windows.Forms.Padding(2);
            this._splitContainerMain.Name = "_splitContainerMain";
            // 
            // _splitContainerMain.Panel1
            // 
            this._splitContainerMain.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this._splitContainerMain.Panel1.Controls.Add(this._splitContainerTubing);
            // 
            // _splitContainerMain.Panel2
            // 
            this._splitContainerMain.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this._splitContainerMain.Panel2.Controls.Add(this._wellSchematic);
            this._splitContainerMain.Size = new System.Drawing.Size(993, 357);
            this._splitContainerMain.SplitterDistance = 728;
            this._splitContainerMain.SplitterWidth = 2;
            this._splitContainerMain.TabIndex = 0;
            // 
            // _wellSchematic
            // 
            this._wellSchematic.AddPropertiesToContextMenu = true;
            this._wellSchematic.BackColor = System.Drawing.Color.White;
            this._wellSchematic.ContextMenuStrip = this._wellborediagramMenuStrip;
            this._wellSchematic.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wellSchematic.DrillingFluidColorPalette = new System.Drawing.Color[] {
        System.Drawing.Color.Yellow,
        System.Drawing.Color.Green,
        System.Drawing.Color.Blue};
            this._wellSchematic.FormationWidth = 0F;
            this._wellSchematic.FormatString = "g6";
            this._wellSchematic.Location = new System.Drawing.Point(0, 0);
            this._wellSchematic.Margin = new System.Windows.Forms.Padding(2);
            this._wellSchematic.MinimumSize = new System.Drawing.Size(47, 0);
            this._wellSchematic.Name = "_wellSchematic";
            this._wellSchematic.Product = WellSchematic.WellSchematicControl.ProductType.WellSchematicDML;
            this._wellSchematic.Project = null;
            this._wellSchematic.SelectedFillColor = System.Drawing.Color.LightSkyBlue;
            this._wellSchematic.SelectedOutlineColor = System.Drawing.Color.LightSkyBlue;
            this._wellSchematic.Size = new System.Drawing.Size(263, 357);
            this._wellSchematic.TabIndex = 1;
            this._wellSchematic.TotalDepthType = Dml.WellboreGeometry.TotalDepthTypeEnum.PostInitialBitDepth;
            this._wellSchematic.UseInitialBitDepth = false;
            // 
            // _wellborediagramMenuStrip
            // 
            this._wellborediagramMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._exportToolStripMenuItem,
            this._copyImageToolStripMenuItem});
            this._wellborediagramMenuStrip.Name = "_wellborediagramMenuStrip";
            this._wellborediagramMenuStrip.Size = new System.Drawing.Size(170, 48);
            // 
            // _exportToolStripMenuItem
            // 
            this._exportToolStripMenuItem.Name = "_exportToolStripMenuItem";
            this._exportToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this._exportToolStripMenuItem.Text = "Export...";
            this._exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // _copyImageToolStripMenuItem
            // 
            this._copyImageToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_copyImageToolStripMenuItem.Image")));
            this._copyImageToolStripMenuItem.Name = "_copyImageToolStripMenuItem";
            this._copyImageToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this._copyImageToolStripMenuItem.Text = "Copy to clipboard";
            this._copyImageToolStripMenuItem.Click += new System.EventHandler(this.copyImageToolStripMenuItem_Click);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            this._errorProvider.DataSource = this._tubingDataViewBindingSource;
            // 
            // _firstTubingStringUserControl
            // 
            this._firstTubingStringUserControl.AutoScroll = true;
            this._firstTubingStringUserControl.AutoScrollMinSize = new System.Drawing.Size(550, 0);
            this._firstTubingStringUserControl.BackColor = System.Drawing.SystemColors.Control;
            this._firstTubingStringUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._firstTubingStringUserControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._firstTubingStringUserControl.Location = new System.Drawing.Point(0, 0);
            this._firstTubingStringUserControl.Margin = new System.Windows.Forms.Padding(2);
            this._firstTubingStringUserControl.Name = "_firstTubingStringUserControl";
            this._firstTubingStringUserControl.Size = new System.Drawing.Size(728, 139);
            this._firstTubingStringUserControl.TabIndex = 0;
            // 
            // _dualTubingStringUserControl
            // 
            this._dualTubingStringUserControl.AutoScroll = true;
            this._dualTubingStringUserControl.AutoScrollMinSize = new System.Drawing.Size(550, 0);
            this._dualTubingStringUserControl.BackColor = System.Drawing.SystemColors.Control;
            this._dualTubingStringUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dualTubingStringUserControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._dualTubingStringUserControl.Location = new System.Drawing.Point(0, 0);
            this._dualTubingStringUserControl.Margin = new System.Windows.Forms.Padding(0);
            this._dualTubingStringUserControl.Name = "_dualTubingStringUserControl";
            this._dualTubingStringUserControl.Size = new System.Drawing.Size(728, 155);
            this._dualTubingStringUserControl.TabIndex = 0;
            // 
            // _comboBoxOffsetUnit
            // 
            this._comboBoxOffsetUnit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._comboBoxOffsetUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxOffsetUnit.FormattingEnabled = true;
            this._comboBoxOffsetUnit.Location = new System.Drawing.Point(329, 16);
            this._comboBoxOffsetUnit.Margin = new System.Windows.Forms.Padding(2);
            this._comboBoxOffsetUnit.Name = "_comboBoxOffsetUnit";
            this.tableLayoutPanel2.SetRowSpan(this._comboBoxOffsetUnit, 2);
            this._comboBoxOffsetUnit.Size = new System.Drawing.Size(44, 21);
            this._comboBoxOffsetUnit.TabIndex = 5;
            // 
            // TubingUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.CausesValidation = false;
            this.Controls.Add(this._splitContainerMain);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TubingUserControl";
            this.Size = new System.Drawing.Size(993, 357);
            this._splitContainerTubing.Panel1.ResumeLayout(false);
            this._splitContainerTubing.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitContainerTubing)).EndInit();
            this._splitContainerTubing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._tubingDataViewBindingSource)).EndInit();
            this._splitContainerSettingsTubing.Panel1.ResumeLayout(false);
            this._splitContainerSettingsTubing.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitContainerSettingsTubing)).EndInit();
            this._splitContainerSettingsTubing.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this._splitContainerMain.Panel1.ResumeLayout(false);
            this._splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitContainerMain)).EndInit();
            this._splitContainerMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._wellSchematic)).EndInit();
            this._wellborediagramMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer _splitContainerMain;
        private System.Windows.Forms.SplitContainer _splitContainerTubing;
        private DmlWellSchematic.DmlWellSchematicControl _wellSchematic;
        private System.Windows.Forms.ContextMenuStrip _wellborediagramMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _copyImageToolStripMenuItem;
        private System.Windows.Forms.BindingSource _tubingDataViewBindingSource;
        private TubingStringUserControl _firstTubingStringUserControl;
        private TubingStringUserControl _dualTubingStringUserControl;
        private System.Windows.Forms.RadioButton radioButtonDual;
        private System.Windows.Forms.RadioButton radioButtonSingle;
        private System.Windows.Forms.CheckBox _checkBoxEditOffsets;
        private System.Windows.Forms.Label _labelOffsetTubing1;
        private System.Windows.Forms.TextBox _textBoxOffsetTubing1;
        private System.Windows.Forms.Label _labelOffsetTubing2;
        private System.Windows.Forms.TextBox _textBoxOffsetTubing2;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.SplitContainer _splitContainerSettingsTubing;
        private System.Windows.Forms.Label _labelTubingStartDepth;
        private System.Windows.Forms.TextBox _textBoxTubingStartDepth;
        private System.Windows.Forms.ComboBox _comboBoxTubingStartDepthUnit;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.ComboBox _comboBoxOffsetUnit;
    }
}
