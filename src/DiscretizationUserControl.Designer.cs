namespace O4W
{
    partial class DiscretizationUserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label labelWellId;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiscretizationUserControl));
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._dataViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.discretizationParamsDataGridView = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.minPipeLengthDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxSectionLengthDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.minNumberOfSectionsDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.itemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.infoLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonWarnings = new System.Windows.Forms.Button();
            this.buttonPreview = new System.Windows.Forms.Button();
            this.buttonGenerate = new System.Windows.Forms.Button();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this._wellIdTextBox = new System.Windows.Forms.TextBox();
            this._splitContainerPlot = new System.Windows.Forms.SplitContainer();
            this._wellSchematic = new DmlWellSchematic.DmlWellSchematicControl();
            this._equipmentPlotChart = new O4W.Plot.EquipmentPlotChart();
            this.discretizationParamsMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertRowAboveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteRowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            labelWellId = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataViewBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.discretizationParamsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._splitContainerPlot)).BeginInit();
            this._splitContainerPlot.Panel1.SuspendLayout();
            this._splitContainerPlot.Panel2.SuspendLayout();
            this._splitContainerPlot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._wellSchematic)).BeginInit();
            this.discretizationParamsMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelWellId
            // 
            labelWellId.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelWellId.AutoSize = true;
            labelWellId.Location = new System.Drawing.Point(3, 6);
            labelWellId.Name = "labelWellId";
            labelWellId.Size = new System.Drawing.Size(84, 13);
            labelWellId.TabIndex = 16;
            labelWellId.Text = "OLGA model ID:";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            this._errorProvider.DataSource = this._dataViewBindingSource;
            // 
            // _dataViewBindingSource
            // 
            this._dataViewBindingSource.DataSource = typeof(O4W.DataViewLayer.DiscretizationDataView);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._splitContainerPlot);
            this.splitContainer1.Size = new System.Drawing.Size(1017, 465);
            this.splitContainer1.SplitterDistance = 460;
            this.splitContainer1.TabIndex = 4;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.discretizationParamsDataGridView, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.infoLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(460, 465);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // discretizationParamsDataGridView
            // 
            this.discretizationParamsDataGridView.AllowUserToAddRows = false;
            this.discretizationParamsDataGridView.AutoGenerateColumns = false;
            this.discretizationParamsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.discretizationParamsDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.discretizationParamsDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.discretizationParamsDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.discretizationParamsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.discretizationParamsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.discretizationParamsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.minPipeLengthDataGridViewTextBoxColumn,
            this.maxSectionLengthDataGridViewTextBoxColumn,
            this.minNumberOfSectionsDataGridViewTextBoxColumn});
            this.discretizationParamsDataGridView.DataSource = this.itemsBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.discretizationParamsDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.discretizationParamsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.discretizationParamsDataGridView.Location = new System.Drawing.Point(3, 3);
            this.discretizationParamsDataGridView.Name = "discretizationParamsDataGridView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.discretizationParamsDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.discretizationParamsDataGridView.Size = new System.Drawing.Size(454, 333);
            this.discretizationParamsDataGridView.TabIndex = 0;
            this.discretizationParamsDataGridView.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.OnDataGridView_CellMouseDown);
            this.discretizationParamsDataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.discretizationParamsDataGridView_CellPainting);
            this.discretizationParamsDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.discretizationParamsDataGridView_KeyDown);
            this.discretizationParamsDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnDataGridView_MouseDown);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.DataPropertyName = "BottomDepth";
            this.Column1.HeaderText = "Bottom Depth";
            this.Column1.Name = "Column1";
            this.Column1.ToolTipText = "The measured depth to which the discretization parameters apply";
            // 
            // minPipeLengthDataGridViewTextBoxColumn
            // 
            this.minPipeLengthDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.minPipeLengthDataGridViewTextBoxColumn.DataPropertyName = "MinPipeLength";
            this.minPipeLengthDataGridViewTextBoxColumn.HeaderText = "Minimum pipe length";
            this.minPipeLengthDataGridViewTextBoxColumn.Name = "minPipeLengthDataGridViewTextBoxColumn";
            // 
            // maxSectionLengthDataGridViewTextBoxColumn
            // 
            this.maxSectionLengthDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.maxSectionLengthDataGridViewTextBoxColumn.DataPropertyName = "MaxSectionLength";
            this.maxSectionLengthDataGridViewTextBoxColumn.HeaderText = "Maximum section length";
            this.maxSectionLengthDataGridViewTextBoxColumn.Name = "maxSectionLengthDataGridViewTextBoxColumn";
            // 
            // minNumberOfSectionsDataGridViewTextBoxColumn
            // 
            this.minNumberOfSectionsDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.minNumberOfSectionsDataGridViewTextBoxColumn.DataPropertyName = "MinNumberOfSections";
            this.minNumberOfSectionsDataGridViewTextBoxColumn.HeaderText = "Minimum sections per pipe";
            this.minNumberOfSectionsDataGridViewTextBoxColumn.Name = "minNumberOfSectionsDataGridViewTextBoxColumn";
            this.minNumberOfSectionsDataGridViewTextBoxColumn.ToolTipText = "Minimum number of sections per pipe";
            // 
            // itemsBindingSource
            // 
            this.itemsBindingSource.DataMember = "Items";
            this.itemsBindingSource.DataSource = this._dataViewBindingSource;
            // 
            // infoLabel
            // 
            this.infoLabel.AutoSize = true;
            this.infoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoLabel.ForeColor = System.Drawing.Color.Red;
            this.infoLabel.Location = new System.Drawing.Point(3, 339);
            this.infoLabel.MaximumSize = new System.Drawing.Size(300, 0);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(300, 26);
            this.infoLabel.TabIndex = 5;
            this.infoLabel.Text = "Input has changed. Click Preview to update plot of discretized profile.";
            this.infoLabel.Visible = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.buttonWarnings, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.buttonPreview, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.buttonGenerate, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 368);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(454, 94);
            this.tableLayoutPanel2.TabIndex = 17;
            // 
            // buttonWarnings
            // 
            this.buttonWarnings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonWarnings.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this._dataViewBindingSource, "EquipmentHasMoved", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.buttonWarnings.Image = global::O4W.Properties.Resources.StatusWarning_20x;
            this.buttonWarnings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonWarnings.Location = new System.Drawing.Point(311, 3);
            this.buttonWarnings.Name = "buttonWarnings";
            this.buttonWarnings.Size = new System.Drawing.Size(140, 26);
            this.buttonWarnings.TabIndex = 1;
            this.buttonWarnings.Text = "Moved objects...";
            this.toolTip1.SetToolTip(this.buttonWarnings, "Moved equipment and/or reservoir.");
            this.buttonWarnings.UseVisualStyleBackColor = true;
            this.buttonWarnings.Click += new System.EventHandler(this.buttonWarnings_Click);
            // 
            // buttonPreview
            // 
            this.buttonPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPreview.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this._dataViewBindingSource, "IsDirty", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.buttonPreview.Location = new System.Drawing.Point(311, 35);
            this.buttonPreview.Name = "buttonPreview";
            this.buttonPreview.Size = new System.Drawing.Size(140, 26);
            this.buttonPreview.TabIndex = 2;
            this.buttonPreview.Text = "Preview";
            this.buttonPreview.UseVisualStyleBackColor = true;
            this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonGenerate.Location = new System.Drawing.Point(311, 67);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(140, 26);
            this.buttonGenerate.TabIndex = 3;
            this.buttonGenerate.Text = "Generate OLGA model";
            this.buttonGenerate.UseVisualStyleBackColor = true;
            this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(labelWellId, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this._wellIdTextBox, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 67);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(162, 26);
            this.tableLayoutPanel3.TabIndex = 17;
            // 
            // _wellIdTextBox
            // 
            this._wellIdTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._wellIdTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._dataViewBindingSource, "WellId", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._wellIdTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._wellIdTextBox.Location = new System.Drawing.Point(93, 3);
            this._wellIdTextBox.Name = "_wellIdTextBox";
            this._wellIdTextBox.Size = new System.Drawing.Size(66, 20);
            this._wellIdTextBox.TabIndex = 4;
            // 
            // _splitContainerPlot
            // 
            this._splitContainerPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainerPlot.IsSplitterFixed = true;
            this._splitContainerPlot.Location = new System.Drawing.Point(0, 0);
            this._splitContainerPlot.Name = "_splitContainerPlot";
            // 
            // _splitContainerPlot.Panel1
            // 
            this._splitContainerPlot.Panel1.Controls.Add(this._wellSchematic);
            // 
            // _splitContainerPlot.Panel2
            // 
            this._splitContainerPlot.Panel2.Controls.Add(this._equipmentPlotChart);
            this._splitContainerPlot.Size = new System.Drawing.Size(553, 465);
            this._splitContainerPlot.SplitterDistance = 266;
            this._splitContainerPlot.TabIndex = 3;
            // 
            // _wellSchematic
            // 
            this._wellSchematic.AddPropertiesToContextMenu = true;
            this._wellSchematic.BackColor = System.Drawing.Color.White;
            this._wellSchematic.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wellSchematic.DrillingFluidColorPalette = new System.Drawing.Color[] {
        System.Drawing.Color.Yellow,
        System.Drawing.Color.Green,
        System.Drawing.Color.Blue};
            this._wellSchematic.FormationWidth = 0F;
            this._wellSchematic.FormatString = "g6";
            this._wellSchematic.Location = new System.Drawing.Point(0, 0);
            this._wellSchematic.Name = "_wellSchematic";
            this._wellSchematic.Product = WellSchematic.WellSchematicControl.ProductType.Olga;
            this._wellSchematic.Project = null;
            this._wellSchematic.SelectedFillColor = System.Drawing.Color.LightSkyBlue;
            this._wellSchematic.SelectedOutlineColor = System.Drawing.Color.LightSkyBlue;
            this._wellSchematic.Size = new System.Drawing.Size(266, 465);
            this._wellSchematic.TabIndex = 1;
            this._wellSchematic.TotalDepthType = Dml.WellboreGeometry.TotalDepthTypeEnum.HoleDepth;
            this._wellSchematic.UseInitialBitDepth = false;
            // 
            // _equipmentPlotChart
            // 
            this._equipmentPlotChart.Aspect.View3D = false;
            this._equipmentPlotChart.Axes.Bottom.Grid.Centered = true;
            this._equipmentPlotChart.Axes.Bottom.MaximumOffset = 2;
            this._equipmentPlotChart.Axes.Bottom.MinimumOffset = 2;
            this._equipmentPlotChart.Axes.Bottom.Title.Caption = "Horizontal Distance";
            this._equipmentPlotChart.Axes.Bottom.Title.Lines = new string[] {
        "Horizontal Distance"};
            this._equipmentPlotChart.Axes.Depth.LabelsAsSeriesTitles = true;
            this._equipmentPlotChart.Axes.DepthTop.LabelsAsSeriesTitles = true;
            this._equipmentPlotChart.Axes.DrawBehind = false;
            this._equipmentPlotChart.Axes.Left.Inverted = true;
            this._equipmentPlotChart.Axes.Left.MaximumOffset = 2;
            this._equipmentPlotChart.Axes.Left.MinimumOffset = 2;
            this._equipmentPlotChart.Axes.Left.Title.Caption = "TVD";
            this._equipmentPlotChart.Axes.Left.Title.Lines = new string[] {
        "TVD"};
            this._equipmentPlotChart.Axes.Right.MaximumOffset = 2;
            this._equipmentPlotChart.Axes.Right.MinimumOffset = 2;
            this._equipmentPlotChart.Axes.Right.Visible = false;
            this._equipmentPlotChart.Axes.Top.MaximumOffset = 2;
            this._equipmentPlotChart.Axes.Top.MinimumOffset = 2;
            this._equipmentPlotChart.Axes.Top.Title.Caption = "Horizontal Distance";
            this._equipmentPlotChart.Axes.Top.Title.Lines = new string[] {
        "Horizontal Distance"};
            this._equipmentPlotChart.Axes.Top.Visible = false;
            this._equipmentPlotChart.BackColor = System.Drawing.Color.White;
            this._equipmentPlotChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this._equipmentPlotChart.Header.Lines = new string[] {
        ""};
            this._equipmentPlotChart.Header.Visible = false;
            this._equipmentPlotChart.Location = new System.Drawing.Point(0, 0);
            this._equipmentPlotChart.Name = "_equipmentPlotChart";
            this._equipmentPlotChart.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
            this._equipmentPlotChart.Panel.Brush.Color = System.Drawing.Color.White;
            this._equipmentPlotChart.Size = new System.Drawing.Size(283, 465);
            this._equipmentPlotChart.TabIndex = 0;
            // 
            // discretizationParamsMenuStrip
            // 
            this.discretizationParamsMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertRowAboveToolStripMenuItem,
            this.deleteRowsToolStripMenuItem});
            this.discretizationParamsMenuStrip.Name = "formationMenuStrip";
            this.discretizationParamsMenuStrip.Size = new System.Drawing.Size(198, 48);
            this.discretizationParamsMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.OnMenuStrip_Opening);
            // 
            // insertRowAboveToolStripMenuItem
            // 
            this.insertRowAboveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("insertRowAboveToolStripMenuItem.Image")));
            this.insertRowAboveToolStripMenuItem.Name = "insertRowAboveToolStripMenuItem";
            this.insertRowAboveToolStripMenuItem.ShortcutKeyDisplayString = "Ins";
            this.insertRowAboveToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.insertRowAboveToolStripMenuItem.Text = "Insert Row Above";
            this.insertRowAboveToolStripMenuItem.Click += new System.EventHandler(this.insertFormationRowAboveToolStripMenuItem_Click);
            // 
            // deleteRowsToolStripMenuItem
            // 
            this.deleteRowsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("deleteRowsToolStripMenuItem.Image")));
            this.deleteRowsToolStripMenuItem.Name = "deleteRowsToolStripMenuItem";
            this.deleteRowsToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Del";
            this.deleteRowsToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.deleteRowsToolStripMenuItem.Text = "Delete Row(s)";
            this.deleteRowsToolStripMenuItem.Click += new System.EventHandler(this.deleteFormationRowsToolStripMenuItem_Click);
            // 
            // DiscretizationUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "DiscretizationUserControl";
            this.Size = new System.Drawing.Size(1017, 465);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataViewBindingSource)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.discretizationParamsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this._splitContainerPlot.Panel1.ResumeLayout(false);
            this._splitContainerPlot.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitContainerPlot)).EndInit();
            this._splitContainerPlot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._wellSchematic)).EndInit();
            this.discretizationParamsMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.BindingSource _dataViewBindingSource;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer _splitContainerPlot;
        private DmlWellSchematic.DmlWellSchematicControl _wellSchematic;
        private O4W.Plot.EquipmentPlotChart _equipmentPlotChart;
        private System.Windows.Forms.Button buttonPreview;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.DataGridView discretizationParamsDataGridView;
        private System.Windows.Forms.BindingSource itemsBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn minPipeLengthDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxSectionLengthDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn minNumberOfSectionsDataGridViewTextBoxColumn;
        private System.Windows.Forms.ContextMenuStrip discretizationParamsMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem insertRowAboveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteRowsToolStripMenuItem;
        private System.Windows.Forms.TextBox _wellIdTextBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button buttonGenerate;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button buttonWarnings;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
