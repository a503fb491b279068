namespace O4W {
    partial class BCUserControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BCUserControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._panelNodeType = new System.Windows.Forms.Panel();
            this._groupBoxNodeType = new System.Windows.Forms.GroupBox();
            this.radioButtonUsePressureBoundary = new System.Windows.Forms.RadioButton();
            this.BcDataViewItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.radioButtonNoBoundary = new System.Windows.Forms.RadioButton();
            this.radioButtonCoonectionPoint = new System.Windows.Forms.RadioButton();
            this.radioButtonUseClosedBoundary = new System.Windows.Forms.RadioButton();
            this._panelFluid = new System.Windows.Forms.Panel();
            this._groupBoxFluid = new System.Windows.Forms.GroupBox();
            this._panelBoundaryFluidWithoutDrilling = new System.Windows.Forms.Panel();
            this._labelBoundaryFluidWithoutDrilling = new System.Windows.Forms.Label();
            this._panelBoundaryFluidWithDrilling = new System.Windows.Forms.Panel();
            this._radioButtonDrillingFluid = new System.Windows.Forms.RadioButton();
            this._comboBoxDrillingFluid = new System.Windows.Forms.ComboBox();
            this.drillingFluidTagsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._radioButtonProductionFluid = new System.Windows.Forms.RadioButton();
            this.comboBoxProductionFluid = new System.Windows.Forms.ComboBox();
            this.fluidTagsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._labelProductionFluidBranch = new System.Windows.Forms.Label();
            this._labelBoundaryFluid = new System.Windows.Forms.Label();
            this._panelWaterFraction = new System.Windows.Forms.Panel();
            this.radioButtonTotalWaterfr = new System.Windows.Forms.RadioButton();
            this.radioButtonWaterFraction = new System.Windows.Forms.RadioButton();
            this._panelTimeSeriesTable = new System.Windows.Forms.Panel();
            this.bcTimeSeriesDataGridView = new System.Windows.Forms.DataGridView();
            this.TimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PressureColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TemperatureColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GasFractionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TotalWaterFractionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WaterFractionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InhibitorFractionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TotalInhibitorFractionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.itemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertRowAboveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteRowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this._panelNodeType.SuspendLayout();
            this._groupBoxNodeType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BcDataViewItemBindingSource)).BeginInit();
            this._panelFluid.SuspendLayout();
            this._groupBoxFluid.SuspendLayout();
            this._panelBoundaryFluidWithoutDrilling.SuspendLayout();
            this._panelBoundaryFluidWithDrilling.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drillingFluidTagsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fluidTagsBindingSource)).BeginInit();
            this._panelWaterFraction.SuspendLayout();
            this._panelTimeSeriesTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bcTimeSeriesDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._panelNodeType, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._panelFluid, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._panelWaterFraction, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._panelTimeSeriesTable, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 61F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(564, 384);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // _panelNodeType
            // 
            this._panelNodeType.Controls.Add(this._groupBoxNodeType);
            this._panelNodeType.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelNodeType.Location = new System.Drawing.Point(2, 2);
            this._panelNodeType.Margin = new System.Windows.Forms.Padding(2);
            this._panelNodeType.Name = "_panelNodeType";
            this._panelNodeType.Size = new System.Drawing.Size(560, 57);
            this._panelNodeType.TabIndex = 1;
            // 
            // _groupBoxNodeType
            // 
            this._groupBoxNodeType.Controls.Add(this.radioButtonUsePressureBoundary);
            this._groupBoxNodeType.Controls.Add(this.radioButtonNoBoundary);
            this._groupBoxNodeType.Controls.Add(this.radioButtonCoonectionPoint);
            this._groupBoxNodeType.Controls.Add(this.radioButtonUseClosedBoundary);
            this._groupBoxNodeType.Location = new System.Drawing.Point(9, 9);
            this._groupBoxNodeType.Margin = new System.Windows.Forms.Padding(2);
            this._groupBoxNodeType.Name = "_groupBoxNodeType";
            this._groupBoxNodeType.Padding = new System.Windows.Forms.Padding(2);
            this._groupBoxNodeType.Size = new System.Drawing.Size(450, 38);
            this._groupBoxNodeType.TabIndex = 6;
            this._groupBoxNodeType.TabStop = false;
            this._groupBoxNodeType.Text = "Node type";
            // 
            // radioButtonUsePressureBoundary
            // 
            this.radioButtonUsePressureBoundary.AutoSize = true;
            this.radioButtonUsePressureBoundary.Checked = true;
            this.radioButtonUsePressureBoundary.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.BcDataViewItemBindingSource, "UsePressureBoundary", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButtonUsePressureBoundary.Location = new System.Drawing.Point(6, 17);
            this.radioButtonUsePressureBoundary.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonUsePressureBoundary.Name = "radioButtonUsePressureBoundary";
            this.radioButtonUsePressureBoundary.Size = new System.Drawing.Size(66, 17);
            this.radioButtonUsePressureBoundary.TabIndex = 0;
            this.radioButtonUsePressureBoundary.TabStop = true;
            this.radioButtonUsePressureBoundary.Text = "Pressure";
            this.radioButtonUsePressureBoundary.UseVisualStyleBackColor = true;
            // 
            // BcDataViewItemBindingSource
            // 
            this.BcDataViewItemBindingSource.DataSource = typeof(O4W.DataViewLayer.BCDataViewItem);
            // 
            // radioButtonNoBoundary
            // 
            this.radioButtonNoBoundary.AutoSize = true;
            this.radioButtonNoBoundary.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.BcDataViewItemBindingSource, "UseNoBoundary", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButtonNoBoundary.Location = new System.Drawing.Point(338, 17);
            this.radioButtonNoBoundary.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonNoBoundary.Name = "radioButtonNoBoundary";
            this.radioButtonNoBoundary.Size = new System.Drawing.Size(51, 17);
            this.radioButtonNoBoundary.TabIndex = 5;
            this.radioButtonNoBoundary.Text = "None";
            this.radioButtonNoBoundary.UseVisualStyleBackColor = true;
            // 
            // radioButtonCoonectionPoint
            // 
            this.radioButtonCoonectionPoint.AutoSize = true;
            this.radioButtonCoonectionPoint.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.BcDataViewItemBindingSource, "UseConnectionPoint", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButtonCoonectionPoint.Location = new System.Drawing.Point(120, 17);
            this.radioButtonCoonectionPoint.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonCoonectionPoint.Name = "radioButtonCoonectionPoint";
            this.radioButtonCoonectionPoint.Size = new System.Drawing.Size(60, 17);
            this.radioButtonCoonectionPoint.TabIndex = 1;
            this.radioButtonCoonectionPoint.Text = "Internal";
            this.radioButtonCoonectionPoint.UseVisualStyleBackColor = true;
            // 
            // radioButtonUseClosedBoundary
            // 
            this.radioButtonUseClosedBoundary.AutoSize = true;
            this.radioButtonUseClosedBoundary.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.BcDataViewItemBindingSource, "UseClosedBoundary", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButtonUseClosedBoundary.Location = new System.Drawing.Point(225, 17);
            this.radioButtonUseClosedBoundary.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonUseClosedBoundary.Name = "radioButtonUseClosedBoundary";
            this.radioButtonUseClosedBoundary.Size = new System.Drawing.Size(57, 17);
            this.radioButtonUseClosedBoundary.TabIndex = 4;
            this.radioButtonUseClosedBoundary.Text = "Closed";
            this.radioButtonUseClosedBoundary.UseVisualStyleBackColor = true;
            // 
            // _panelFluid
            // 
            this._panelFluid.Controls.Add(this._groupBoxFluid);
            this._panelFluid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelFluid.Location = new System.Drawing.Point(2, 63);
            this._panelFluid.Margin = new System.Windows.Forms.Padding(2);
            this._panelFluid.Name = "_panelFluid";
            this._panelFluid.Size = new System.Drawing.Size(560, 88);
            this._panelFluid.TabIndex = 2;
            // 
            // _groupBoxFluid
            // 
            this._groupBoxFluid.Controls.Add(this._panelBoundaryFluidWithoutDrilling);
            this._groupBoxFluid.Controls.Add(this._panelBoundaryFluidWithDrilling);
            this._groupBoxFluid.Controls.Add(this.comboBoxProductionFluid);
            this._groupBoxFluid.Controls.Add(this._labelProductionFluidBranch);
            this._groupBoxFluid.Controls.Add(this._labelBoundaryFluid);
            this._groupBoxFluid.Location = new System.Drawing.Point(9, 9);
            this._groupBoxFluid.Margin = new System.Windows.Forms.Padding(2);
            this._groupBoxFluid.Name = "_groupBoxFluid";
            this._groupBoxFluid.Padding = new System.Windows.Forms.Padding(2);
            this._groupBoxFluid.Size = new System.Drawing.Size(450, 69);
            this._groupBoxFluid.TabIndex = 7;
            this._groupBoxFluid.TabStop = false;
            this._groupBoxFluid.Text = "Fluid";
            // 
            // _panelBoundaryFluidWithoutDrilling
            // 
            this._panelBoundaryFluidWithoutDrilling.Controls.Add(this._labelBoundaryFluidWithoutDrilling);
            this._panelBoundaryFluidWithoutDrilling.Location = new System.Drawing.Point(135, 37);
            this._panelBoundaryFluidWithoutDrilling.Margin = new System.Windows.Forms.Padding(0);
            this._panelBoundaryFluidWithoutDrilling.Name = "_panelBoundaryFluidWithoutDrilling";
            this._panelBoundaryFluidWithoutDrilling.Size = new System.Drawing.Size(100, 25);
            this._panelBoundaryFluidWithoutDrilling.TabIndex = 9;
            // 
            // _labelBoundaryFluidWithoutDrilling
            // 
            this._labelBoundaryFluidWithoutDrilling.AutoSize = true;
            this._labelBoundaryFluidWithoutDrilling.Location = new System.Drawing.Point(0, 3);
            this._labelBoundaryFluidWithoutDrilling.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._labelBoundaryFluidWithoutDrilling.Name = "_labelBoundaryFluidWithoutDrilling";
            this._labelBoundaryFluidWithoutDrilling.Size = new System.Drawing.Size(80, 13);
            this._labelBoundaryFluidWithoutDrilling.TabIndex = 6;
            this._labelBoundaryFluidWithoutDrilling.Text = "Production fluid";
            // 
            // _panelBoundaryFluidWithDrilling
            // 
            this._panelBoundaryFluidWithDrilling.Controls.Add(this._radioButtonDrillingFluid);
            this._panelBoundaryFluidWithDrilling.Controls.Add(this._comboBoxDrillingFluid);
            this._panelBoundaryFluidWithDrilling.Controls.Add(this._radioButtonProductionFluid);
            this._panelBoundaryFluidWithDrilling.Location = new System.Drawing.Point(135, 37);
            this._panelBoundaryFluidWithDrilling.Margin = new System.Windows.Forms.Padding(0);
            this._panelBoundaryFluidWithDrilling.Name = "_panelBoundaryFluidWithDrilling";
            this._panelBoundaryFluidWithDrilling.Size = new System.Drawing.Size(300, 25);
            this._panelBoundaryFluidWithDrilling.TabIndex = 5;
            // 
            // _radioButtonDrillingFluid
            // 
            this._radioButtonDrillingFluid.AutoSize = true;
            this._radioButtonDrillingFluid.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.BcDataViewItemBindingSource, "UseDrillingFluid", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._radioButtonDrillingFluid.Location = new System.Drawing.Point(101, 3);
            this._radioButtonDrillingFluid.Margin = new System.Windows.Forms.Padding(2);
            this._radioButtonDrillingFluid.Name = "_radioButtonDrillingFluid";
            this._radioButtonDrillingFluid.Size = new System.Drawing.Size(78, 17);
            this._radioButtonDrillingFluid.TabIndex = 1;
            this._radioButtonDrillingFluid.TabStop = true;
            this._radioButtonDrillingFluid.Text = "Drilling fluid";
            this._radioButtonDrillingFluid.UseVisualStyleBackColor = true;
            // 
            // _comboBoxDrillingFluid
            // 
            this._comboBoxDrillingFluid.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.BcDataViewItemBindingSource, "DrillingFluidTag", true));
            this._comboBoxDrillingFluid.DataSource = this.drillingFluidTagsBindingSource;
            this._comboBoxDrillingFluid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxDrillingFluid.FormattingEnabled = true;
            this._comboBoxDrillingFluid.Location = new System.Drawing.Point(188, 2);
            this._comboBoxDrillingFluid.Margin = new System.Windows.Forms.Padding(2);
            this._comboBoxDrillingFluid.Name = "_comboBoxDrillingFluid";
            this._comboBoxDrillingFluid.Size = new System.Drawing.Size(108, 21);
            this._comboBoxDrillingFluid.TabIndex = 5;
            // 
            // drillingFluidTagsBindingSource
            // 
            this.drillingFluidTagsBindingSource.DataMember = "DrillingFluidTags";
            this.drillingFluidTagsBindingSource.DataSource = this.BcDataViewItemBindingSource;
            // 
            // _radioButtonProductionFluid
            // 
            this._radioButtonProductionFluid.AutoSize = true;
            this._radioButtonProductionFluid.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.BcDataViewItemBindingSource, "NotUseDrillingFluid", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._radioButtonProductionFluid.Location = new System.Drawing.Point(0, 3);
            this._radioButtonProductionFluid.Margin = new System.Windows.Forms.Padding(2);
            this._radioButtonProductionFluid.Name = "_radioButtonProductionFluid";
            this._radioButtonProductionFluid.Size = new System.Drawing.Size(98, 17);
            this._radioButtonProductionFluid.TabIndex = 0;
            this._radioButtonProductionFluid.TabStop = true;
            this._radioButtonProductionFluid.Text = "Production fluid";
            this._radioButtonProductionFluid.UseVisualStyleBackColor = true;
            // 
            // comboBoxProductionFluid
            // 
            this.comboBoxProductionFluid.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.BcDataViewItemBindingSource, "FluidTag", true));
            this.comboBoxProductionFluid.DataSource = this.fluidTagsBindingSource;
            this.comboBoxProductionFluid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProductionFluid.FormattingEnabled = true;
            this.comboBoxProductionFluid.Location = new System.Drawing.Point(135, 15);
            this.comboBoxProductionFluid.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxProductionFluid.Name = "comboBoxProductionFluid";
            this.comboBoxProductionFluid.Size = new System.Drawing.Size(108, 21);
            this.comboBoxProductionFluid.TabIndex = 3;
            // 
            // fluidTagsBindingSource
            // 
            this.fluidTagsBindingSource.DataMember = "FluidTags";
            this.fluidTagsBindingSource.DataSource = this.BcDataViewItemBindingSource;
            // 
            // _labelProductionFluidBranch
            // 
            this._labelProductionFluidBranch.AutoSize = true;
            this._labelProductionFluidBranch.Location = new System.Drawing.Point(4, 17);
            this._labelProductionFluidBranch.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._labelProductionFluidBranch.Name = "_labelProductionFluidBranch";
            this._labelProductionFluidBranch.Size = new System.Drawing.Size(122, 13);
            this._labelProductionFluidBranch.TabIndex = 2;
            this._labelProductionFluidBranch.Text = "Production fluid (branch)";
            // 
            // _labelBoundaryFluid
            // 
            this._labelBoundaryFluid.AutoSize = true;
            this._labelBoundaryFluid.Location = new System.Drawing.Point(4, 41);
            this._labelBoundaryFluid.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._labelBoundaryFluid.Name = "_labelBoundaryFluid";
            this._labelBoundaryFluid.Size = new System.Drawing.Size(74, 13);
            this._labelBoundaryFluid.TabIndex = 4;
            this._labelBoundaryFluid.Text = "Boundary fluid";
            // 
            // _panelWaterFraction
            // 
            this._panelWaterFraction.Controls.Add(this.radioButtonTotalWaterfr);
            this._panelWaterFraction.Controls.Add(this.radioButtonWaterFraction);
            this._panelWaterFraction.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.BcDataViewItemBindingSource, "UsePressureBoundary", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._panelWaterFraction.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelWaterFraction.Location = new System.Drawing.Point(2, 155);
            this._panelWaterFraction.Margin = new System.Windows.Forms.Padding(2);
            this._panelWaterFraction.Name = "_panelWaterFraction";
            this._panelWaterFraction.Size = new System.Drawing.Size(560, 34);
            this._panelWaterFraction.TabIndex = 0;
            // 
            // radioButtonTotalWaterfr
            // 
            this.radioButtonTotalWaterfr.AutoSize = true;
            this.radioButtonTotalWaterfr.Checked = true;
            this.radioButtonTotalWaterfr.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.BcDataViewItemBindingSource, "UseTotalFractions", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButtonTotalWaterfr.Location = new System.Drawing.Point(128, 9);
            this.radioButtonTotalWaterfr.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonTotalWaterfr.Name = "radioButtonTotalWaterfr";
            this.radioButtonTotalWaterfr.Size = new System.Drawing.Size(116, 17);
            this.radioButtonTotalWaterfr.TabIndex = 7;
            this.radioButtonTotalWaterfr.TabStop = true;
            this.radioButtonTotalWaterfr.Text = "Total water fraction";
            this.radioButtonTotalWaterfr.UseVisualStyleBackColor = true;
            // 
            // radioButtonWaterFraction
            // 
            this.radioButtonWaterFraction.AutoSize = true;
            this.radioButtonWaterFraction.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.BcDataViewItemBindingSource, "DontUseTotalFractions", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButtonWaterFraction.Location = new System.Drawing.Point(15, 9);
            this.radioButtonWaterFraction.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonWaterFraction.Name = "radioButtonWaterFraction";
            this.radioButtonWaterFraction.Size = new System.Drawing.Size(92, 17);
            this.radioButtonWaterFraction.TabIndex = 6;
            this.radioButtonWaterFraction.Text = "Water fraction";
            this.radioButtonWaterFraction.UseVisualStyleBackColor = true;
            // 
            // _panelTimeSeriesTable
            // 
            this._panelTimeSeriesTable.Controls.Add(this.bcTimeSeriesDataGridView);
            this._panelTimeSeriesTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelTimeSeriesTable.Location = new System.Drawing.Point(2, 193);
            this._panelTimeSeriesTable.Margin = new System.Windows.Forms.Padding(2);
            this._panelTimeSeriesTable.Name = "_panelTimeSeriesTable";
            this._panelTimeSeriesTable.Padding = new System.Windows.Forms.Padding(11, 0, 0, 0);
            this._panelTimeSeriesTable.Size = new System.Drawing.Size(560, 189);
            this._panelTimeSeriesTable.TabIndex = 0;
            // 
            // bcTimeSeriesDataGridView
            // 
            this.bcTimeSeriesDataGridView.AutoGenerateColumns = false;
            this.bcTimeSeriesDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.bcTimeSeriesDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.bcTimeSeriesDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.bcTimeSeriesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.bcTimeSeriesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TimeColumn,
            this.PressureColumn,
            this.TemperatureColumn,
            this.GasFractionColumn,
            this.TotalWaterFractionColumn,
            this.WaterFractionColumn,
            this.InhibitorFractionColumn,
            this.TotalInhibitorFractionColumn});
            this.bcTimeSeriesDataGridView.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.BcDataViewItemBindingSource, "UsePressureBoundary", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.bcTimeSeriesDataGridView.DataSource = this.itemsBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.bcTimeSeriesDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.bcTimeSeriesDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bcTimeSeriesDataGridView.Location = new System.Drawing.Point(11, 0);
            this.bcTimeSeriesDataGridView.Margin = new System.Windows.Forms.Padding(2);
            this.bcTimeSeriesDataGridView.Name = "bcTimeSeriesDataGridView";
            this.bcTimeSeriesDataGridView.Size = new System.Drawing.Size(549, 189);
            this.bcTimeSeriesDataGridView.TabIndex = 1;
            this.bcTimeSeriesDataGridView.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.bcTimeSeriesDataGridView_CellContextMenuStripNeeded);
            this.bcTimeSeriesDataGridView.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.bcTimeSeriesDataGridView_CellMouseDown);
            this.bcTimeSeriesDataGridView.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.bcTimeSeriesDataGridView_CellToolTipTextNeeded);
            this.bcTimeSeriesDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bcTimeSeriesDataGridView_MouseDown);
            // 
            // TimeColumn
            // 
            this.TimeColumn.DataPropertyName = "Time";
            this.TimeColumn.HeaderText = "Time";
            this.TimeColumn.Name = "TimeColumn";
            this.TimeColumn.Width = 90;
            // 
            // PressureColumn
            // 
            this.PressureColumn.DataPropertyName = "Pressure";
            this.PressureColumn.HeaderText = "Pressure";
            this.PressureColumn.Name = "PressureColumn";
            this.PressureColumn.Width = 90;
            // 
            // TemperatureColumn
            // 
            this.TemperatureColumn.DataPropertyName = "Temperature";
            this.TemperatureColumn.HeaderText = "Temperature";
            this.TemperatureColumn.Name = "TemperatureColumn";
            this.TemperatureColumn.Width = 90;
            // 
            // GasFractionColumn
            // 
            this.GasFractionColumn.DataPropertyName = "GasFraction";
            this.GasFractionColumn.HeaderText = "Gas fraction";
            this.GasFractionColumn.Name = "GasFractionColumn";
            this.GasFractionColumn.Width = 90;
            // 
            // TotalWaterFractionColumn
            // 
            this.TotalWaterFractionColumn.DataPropertyName = "TotalWaterFraction";
            this.TotalWaterFractionColumn.HeaderText = "Total water fraction";
            this.TotalWaterFractionColumn.Name = "TotalWaterFractionColumn";
            this.TotalWaterFractionColumn.Width = 90;
            // 
            // WaterFractionColumn
            // 
            this.WaterFractionColumn.DataPropertyName = "WaterFraction";
            this.WaterFractionColumn.HeaderText = "Water fraction";
            this.WaterFractionColumn.Name = "WaterFractionColumn";
            this.WaterFractionColumn.Width = 90;
            // 
            // InhibitorFractionColumn
            // 
            this.InhibitorFractionColumn.DataPropertyName = "InhibitorFraction";
            this.InhibitorFractionColumn.HeaderText = "Inhibitor fraction";
            this.InhibitorFractionColumn.Name = "InhibitorFractionColumn";
            this.InhibitorFractionColumn.Width = 90;
            // 
            // TotalInhibitorFractionColumn
            // 
            this.TotalInhibitorFractionColumn.DataPropertyName = "TotalInhibitorFraction";
            this.TotalInhibitorFractionColumn.HeaderText = "Total inhibitor fraction";
            this.TotalInhibitorFractionColumn.Name = "TotalInhibitorFractionColumn";
            this.TotalInhibitorFractionColumn.Width = 90;
            // 
            // itemsBindingSource
            // 
            this.itemsBindingSource.DataMember = "Items";
            this.itemsBindingSource.DataSource = this.BcDataViewItemBindingSource;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertRowAboveToolStripMenuItem,
            this.deleteRowsToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(198, 48);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // insertRowAboveToolStripMenuItem
            // 
            this.insertRowAboveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("insertRowAboveToolStripMenuItem.Image")));
            this.insertRowAboveToolStripMenuItem.Name = "insertRowAboveToolStripMenuItem";
            this.insertRowAboveToolStripMenuItem.ShortcutKeyDisplayString = "Ins";
            this.insertRowAboveToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.insertRowAboveToolStripMenuItem.Text = "Insert Row Above";
            this.insertRowAboveToolStripMenuItem.Click += new System.EventHandler(this.insertRowAboveToolStripMenuItem_Click);
            // 
            // deleteRowsToolStripMenuItem
            // 
            this.deleteRowsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("deleteRowsToolStripMenuItem.Image")));
            this.deleteRowsToolStripMenuItem.Name = "deleteRowsToolStripMenuItem";
            this.deleteRowsToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Del";
            this.deleteRowsToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.deleteRowsToolStripMenuItem.Text = "Delete Row(s)";
            this.deleteRowsToolStripMenuItem.Click += new System.EventHandler(this.deleteRowsToolStripMenuItem_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            this.errorProvider1.DataSource = this.BcDataViewItemBindingSource;
            // 
            // BCUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(500, 320);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "BCUserControl";
            this.Size = new System.Drawing.Size(564, 384);
            this.tableLayoutPanel1.ResumeLayout(false);
            this._panelNodeType.ResumeLayout(false);
            this._groupBoxNodeType.ResumeLayout(false);
            this._groupBoxNodeType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BcDataViewItemBindingSource)).EndInit();
            this._panelFluid.ResumeLayout(false);
            this._groupBoxFluid.ResumeLayout(false);
            this._groupBoxFluid.PerformLayout();
            this._panelBoundaryFluidWithoutDrilling.ResumeLayout(false);
            this._panelBoundaryFluidWithoutDrilling.PerformLayout();
            this._panelBoundaryFluidWithDrilling.ResumeLayout(false);
            this._panelBoundaryFluidWithDrilling.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drillingFluidTagsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fluidTagsBindingSource)).EndInit();
            this._panelWaterFraction.ResumeLayout(false);
            this._panelWaterFraction.PerformLayout();
            this._panelTimeSeriesTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bcTimeSeriesDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel _panelTimeSeriesTable;
        private System.Windows.Forms.Panel _panelWaterFraction;
        private System.Windows.Forms.RadioButton radioButtonTotalWaterfr;
        private System.Windows.Forms.RadioButton radioButtonWaterFraction;
        private System.Windows.Forms.BindingSource BcDataViewItemBindingSource;
        private System.Windows.Forms.BindingSource itemsBindingSource;
        private System.Windows.Forms.ComboBox comboBoxProductionFluid;
        private System.Windows.Forms.Label _labelProductionFluidBranch;
        private System.Windows.Forms.ComboBox _comboBoxDrillingFluid;
        private System.Windows.Forms.Label _labelBoundaryFluid;
        private System.Windows.Forms.BindingSource drillingFluidTagsBindingSource;
        private System.Windows.Forms.BindingSource fluidTagsBindingSource;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem insertRowAboveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteRowsToolStripMenuItem;
        private System.Windows.Forms.DataGridView bcTimeSeriesDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn TimeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn PressureColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn TemperatureColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GasFractionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn TotalWaterFractionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn WaterFractionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn InhibitorFractionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn TotalInhibitorFractionColumn;
        private System.Windows.Forms.Panel _panelNodeType;
        private System.Windows.Forms.Panel _panelFluid;
        private System.Windows.Forms.RadioButton radioButtonUsePressureBoundary;
        private System.Windows.Forms.RadioButton radioButtonCoonectionPoint;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.RadioButton radioButtonNoBoundary;
        private System.Windows.Forms.RadioButton radioButtonUseClosedBoundary;
        private System.Windows.Forms.GroupBox _groupBoxNodeType;
        private System.Windows.Forms.GroupBox _groupBoxFluid;
        private System.Windows.Forms.Panel _panelBoundaryFluidWithDrilling;
        private System.Windows.Forms.RadioButton _radioButtonDrillingFluid;
        private System.Windows.Forms.RadioButton _radioButtonProductionFluid;
        private System.Windows.Forms.Panel _panelBoundaryFluidWithoutDrilling;
        private System.Windows.Forms.Label _labelBoundaryFluidWithoutDrilling;
    }
}
