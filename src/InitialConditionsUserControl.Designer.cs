using DmlWellSchematic;
using O4W.Plot;
using System.Windows.Forms;

namespace O4W
{
    partial class InitialConditionsUserControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InitialConditionsUserControl));
            this._splitContainerMain = new System.Windows.Forms.SplitContainer();
            this._dataViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._splitContainerLabelAndTables = new System.Windows.Forms.SplitContainer();
            this._labelUseSteadyState = new System.Windows.Forms.Label();
            this._splitContainerDrillingFluidAndTables = new System.Windows.Forms.SplitContainer();
            this.checkBoxUseDrillingFluid = new System.Windows.Forms.CheckBox();
            this._splitContainerCasingAndTubings = new System.Windows.Forms.SplitContainer();
            this._casingInitialConditionUserControl = new O4W.CasingInitialConditionUserControl();
            this._splitContainerTubings = new System.Windows.Forms.SplitContainer();
            this._firstTubingInitialConditionUserControl = new O4W.TubingInitialConditionUserControl();
            this._dualTubingInitialConditionUserControl = new O4W.TubingInitialConditionUserControl();
            this._splitContainerPlot = new System.Windows.Forms.SplitContainer();
            this._radioButtonChart = new System.Windows.Forms.RadioButton();
            this._radioButtonWellSchematic = new System.Windows.Forms.RadioButton();
            this._labelShow = new System.Windows.Forms.Label();
            this._splitContainerChart = new System.Windows.Forms.SplitContainer();
            this._wellSchematic = new DmlWellSchematic.DmlWellSchematicControl();
            this._initialConditionsPlotChart = new O4W.Plot.InitialConditionsPlotChart();
            this._initCondChartContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._copyImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._splitContainerMain.Panel1.SuspendLayout();
            this._splitContainerMain.Panel2.SuspendLayout();
            this._splitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dataViewBindingSource)).BeginInit();
            this._splitContainerLabelAndTables.Panel1.SuspendLayout();
            this._splitContainerLabelAndTables.Panel2.SuspendLayout();
            this._splitContainerLabelAndTables.SuspendLayout();
            this._splitContainerDrillingFluidAndTables.Panel1.SuspendLayout();
            this._splitContainerDrillingFluidAndTables.Panel2.SuspendLayout();
            this._splitContainerDrillingFluidAndTables.SuspendLayout();
            this._splitContainerCasingAndTubings.Panel1.SuspendLayout();
            this._splitContainerCasingAndTubings.Panel2.SuspendLayout();
            this._splitContainerCasingAndTubings.SuspendLayout();
            this._splitContainerTubings.Panel1.SuspendLayout();
            this._splitContainerTubings.Panel2.SuspendLayout();
            this._splitContainerTubings.SuspendLayout();
            this._splitContainerPlot.Panel1.SuspendLayout();
            this._splitContainerPlot.Panel2.SuspendLayout();
            this._splitContainerPlot.SuspendLayout();
            this._splitContainerChart.Panel1.SuspendLayout();
            this._splitContainerChart.Panel2.SuspendLayout();
            this._splitContainerChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._wellSchematic)).BeginInit();
            this._initCondChartContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _splitContainerMain
            // 
            this._splitContainerMain.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this._splitContainerMain.DataBindings.Add(new System.Windows.Forms.Binding("Panel2Collapsed", this._dataViewBindingSource, "UseSteadyState", true));
            this._splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainerMain.Location = new System.Drawing.Point(0, 0);
            this._splitContainerMain.Name = "_splitContainerMain";
            // 
            // _splitContainerMain.Panel1
            // 
            this._splitContainerMain.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this._splitContainerMain.Panel1.Controls.Add(this._splitContainerLabelAndTables);
            this._splitContainerMain.Panel1.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            // 
            // _splitContainerMain.Panel2
            // 
            this._splitContainerMain.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this._splitContainerMain.Panel2.Controls.Add(this._splitContainerPlot);
            this._splitContainerMain.Panel2.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this._splitContainerMain.Size = new System.Drawing.Size(800, 415);
            this._splitContainerMain.SplitterDistance = 525;
            this._splitContainerMain.TabIndex = 0;
            // 
            // _dataViewBindingSource
            // 
            this._dataViewBindingSource.DataSource = typeof(O4W.DataViewLayer.InitialConditionDataView);
            // 
            // _splitContainerLabelAndTables
            // 
            this._splitContainerLabelAndTables.BackColor = System.Drawing.Color.Transparent;
            this._splitContainerLabelAndTables.DataBindings.Add(new System.Windows.Forms.Binding("Panel1Collapsed", this._dataViewBindingSource, "UseInitialConditions", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._splitContainerLabelAndTables.DataBindings.Add(new System.Windows.Forms.Binding("Panel2Collapsed", this._dataViewBindingSource, "UseSteadyState", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._splitContainerLabelAndTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainerLabelAndTables.IsSplitterFixed = true;
            this._splitContainerLabelAndTables.Location = new System.Drawing.Point(0, 0);
            this._splitContainerLabelAndTables.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this._splitContainerLabelAndTables.Name = "_splitContainerLabelAndTables";
            this._splitContainerLabelAndTables.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainerLabelAndTables.Panel1
            // 
            this._splitContainerLabelAndTables.Panel1.BackColor = System.Drawing.Color.Transparent;
            this._splitContainerLabelAndTables.Panel1.Controls.Add(this._labelUseSteadyState);
            this._splitContainerLabelAndTables.Panel1.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            // 
            // _splitContainerLabelAndTables.Panel2
            // 
            this._splitContainerLabelAndTables.Panel2.BackColor = System.Drawing.Color.Transparent;
            this._splitContainerLabelAndTables.Panel2.Controls.Add(this._splitContainerDrillingFluidAndTables);
            this._splitContainerLabelAndTables.Size = new System.Drawing.Size(525, 415);
            this._splitContainerLabelAndTables.SplitterDistance = 25;
            this._splitContainerLabelAndTables.TabIndex = 1;
            // 
            // _labelUseSteadyState
            // 
            this._labelUseSteadyState.AutoSize = true;
            this._labelUseSteadyState.Location = new System.Drawing.Point(13, 4);
            this._labelUseSteadyState.Name = "_labelUseSteadyState";
            this._labelUseSteadyState.Size = new System.Drawing.Size(297, 13);
            this._labelUseSteadyState.TabIndex = 0;
            this._labelUseSteadyState.Text = "Using steady state calculation. No initial conditions is needed.";
            // 
            // _splitContainerDrillingFluidAndTables
            // 
            this._splitContainerDrillingFluidAndTables.DataBindings.Add(new System.Windows.Forms.Binding("Panel1Collapsed", this._dataViewBindingSource, "DrillingFluidDisabled", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._splitContainerDrillingFluidAndTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainerDrillingFluidAndTables.IsSplitterFixed = true;
            this._splitContainerDrillingFluidAndTables.Location = new System.Drawing.Point(0, 0);
            this._splitContainerDrillingFluidAndTables.Name = "_splitContainerDrillingFluidAndTables";
            this._splitContainerDrillingFluidAndTables.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainerDrillingFluidAndTables.Panel1
            // 
            this._splitContainerDrillingFluidAndTables.Panel1.Controls.Add(this.checkBoxUseDrillingFluid);
            // 
            // _splitContainerDrillingFluidAndTables.Panel2
            // 
            this._splitContainerDrillingFluidAndTables.Panel2.Controls.Add(this._splitContainerCasingAndTubings);
            this._splitContainerDrillingFluidAndTables.Size = new System.Drawing.Size(525, 386);
            this._splitContainerDrillingFluidAndTables.SplitterDistance = 25;
            this._splitContainerDrillingFluidAndTables.TabIndex = 5;
            // 
            // checkBoxUseDrillingFluid
            // 
            this.checkBoxUseDrillingFluid.AutoSize = true;
            this.checkBoxUseDrillingFluid.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._dataViewBindingSource, "UseDrillingFluid", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxUseDrillingFluid.Location = new System.Drawing.Point(16, 4);
            this.checkBoxUseDrillingFluid.Name = "checkBoxUseDrillingFluid";
            this.checkBoxUseDrillingFluid.Size = new System.Drawing.Size(99, 17);
            this.checkBoxUseDrillingFluid.TabIndex = 0;
            this.checkBoxUseDrillingFluid.Text = "Use drilling fluid";
            this.checkBoxUseDrillingFluid.UseVisualStyleBackColor = true;
            // 
            // _splitContainerCasingAndTubings
            // 
            this._splitContainerCasingAndTubings.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this._splitContainerCasingAndTubings.DataBindings.Add(new System.Windows.Forms.Binding("Panel1Collapsed", this._dataViewBindingSource, "HideCasingInitialConditions", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._splitContainerCasingAndTubings.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainerCasingAndTubings.Location = new System.Drawing.Point(0, 0);
            this._splitContainerCasingAndTubings.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this._splitContainerCasingAndTubings.Name = "_splitContainerCasingAndTubings";
            this._splitContainerCasingAndTubings.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainerCasingAndTubings.Panel1
            // 
            this._splitContainerCasingAndTubings.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this._splitContainerCasingAndTubings.Panel1.Controls.Add(this._casingInitialConditionUserControl);
            // 
            // _splitContainerCasingAndTubings.Panel2
            // 
            this._splitContainerCasingAndTubings.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this._splitContainerCasingAndTubings.Panel2.Controls.Add(this._splitContainerTubings);
            this._splitContainerCasingAndTubings.Size = new System.Drawing.Size(525, 357);
            this._splitContainerCasingAndTubings.SplitterDistance = 110;
            this._splitContainerCasingAndTubings.TabIndex = 5;
            // 
            // _casingInitialConditionUserControl
            // 
            this._casingInitialConditionUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._casingInitialConditionUserControl.Location = new System.Drawing.Point(0, 0);
            this._casingInitialConditionUserControl.Name = "_casingInitialConditionUserControl";
            this._casingInitialConditionUserControl.Size = new System.Drawing.Size(525, 110);
            this._casingInitialConditionUserControl.TabIndex = 0;
            // 
            // _splitContainerTubings
            // 
            this._splitContainerTubings.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this._splitContainerTubings.DataBindings.Add(new System.Windows.Forms.Binding("Panel2Collapsed", this._dataViewBindingSource, "IsDualTubingDisabled", true));
            this._splitContainerTubings.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainerTubings.Location = new System.Drawing.Point(0, 0);
            this._splitContainerTubings.Name = "_splitContainerTubings";
            this._splitContainerTubings.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainerTubings.Panel1
            // 
            this._splitContainerTubings.Panel1.Controls.Add(this._firstTubingInitialConditionUserControl);
            // 
            // _splitContainerTubings.Panel2
            // 
            this._splitContainerTubings.Panel2.Controls.Add(this._dualTubingInitialConditionUserControl);
            this._splitContainerTubings.Size = new System.Drawing.Size(525, 243);
            this._splitContainerTubings.SplitterDistance = 120;
            this._splitContainerTubings.TabIndex = 0;
            // 
            // _firstTubingInitialConditionUserControl
            // 
            this._firstTubingInitialConditionUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._firstTubingInitialConditionUserControl.Location = new System.Drawing.Point(0, 0);
            this._firstTubingInitialConditionUserControl.Name = "_firstTubingInitialConditionUserControl";
            this._firstTubingInitialConditionUserControl.Size = new System.Drawing.Size(525, 120);
            this._firstTubingInitialConditionUserControl.TabIndex = 0;
            // 
            // _dualTubingInitialConditionUserControl
            // 
            this._dualTubingInitialConditionUserControl.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this._dataViewBindingSource, "IsDualTubingEnabled", true));
            this._dualTubingInitialConditionUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dualTubingInitialConditionUserControl.Location = new System.Drawing.Point(0, 0);
            this._dualTubingInitialConditionUserControl.Name = "_dualTubingInitialConditionUserControl";
            this._dualTubingInitialConditionUserControl.Size = new System.Drawing.Size(525, 119);
            this._dualTubingInitialConditionUserControl.TabIndex = 0;
            // 
            // _splitContainerPlot
            // 
            this._splitContainerPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainerPlot.IsSplitterFixed = true;
            this._splitContainerPlot.Location = new System.Drawing.Point(0, 0);
            this._splitContainerPlot.Name = "_splitContainerPlot";
            this._splitContainerPlot.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainerPlot.Panel1
            // 
            this._splitContainerPlot.Panel1.AutoScroll = true;
            this._splitContainerPlot.Panel1.BackColor = System.Drawing.Color.White;
            this._splitContainerPlot.Panel1.Controls.Add(this._radioButtonChart);
            this._splitContainerPlot.Panel1.Controls.Add(this._radioButtonWellSchematic);
            this._splitContainerPlot.Panel1.Controls.Add(this._labelShow);
            // 
            // _splitContainerPlot.Panel2
            // 
            this._splitContainerPlot.Panel2.Controls.Add(this._splitContainerChart);
            this._splitContainerPlot.Size = new System.Drawing.Size(271, 415);
            this._splitContainerPlot.SplitterDistance = 25;
            this._splitContainerPlot.SplitterWidth = 1;
            this._splitContainerPlot.TabIndex = 1;
            // 
            // _radioButtonChart
            // 
            this._radioButtonChart.AutoSize = true;
            this._radioButtonChart.Checked = true;
            this._radioButtonChart.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._dataViewBindingSource, "ShowChart", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._radioButtonChart.Location = new System.Drawing.Point(154, 4);
            this._radioButtonChart.Name = "_radioButtonChart";
            this._radioButtonChart.Size = new System.Drawing.Size(50, 17);
            this._radioButtonChart.TabIndex = 2;
            this._radioButtonChart.TabStop = true;
            this._radioButtonChart.Text = "Chart";
            this._radioButtonChart.UseVisualStyleBackColor = true;
            // 
            // _radioButtonWellSchematic
            // 
            this._radioButtonWellSchematic.AutoSize = true;
            this._radioButtonWellSchematic.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._dataViewBindingSource, "ShowWellSchematic", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._radioButtonWellSchematic.Location = new System.Drawing.Point(49, 4);
            this._radioButtonWellSchematic.Name = "_radioButtonWellSchematic";
            this._radioButtonWellSchematic.Size = new System.Drawing.Size(97, 17);
            this._radioButtonWellSchematic.TabIndex = 1;
            this._radioButtonWellSchematic.Text = "Well schematic";
            this._radioButtonWellSchematic.UseVisualStyleBackColor = true;
            // 
            // _labelShow
            // 
            this._labelShow.AutoSize = true;
            this._labelShow.Location = new System.Drawing.Point(6, 6);
            this._labelShow.Name = "_labelShow";
            this._labelShow.Size = new System.Drawing.Size(37, 13);
            this._labelShow.TabIndex = 0;
            this._labelShow.Text = "Show:";
            // 
            // _splitContainerChart
            // 
            this._splitContainerChart.DataBindings.Add(new System.Windows.Forms.Binding("Panel1Collapsed", this._dataViewBindingSource, "ShowChart", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._splitContainerChart.DataBindings.Add(new System.Windows.Forms.Binding("Panel2Collapsed", this._dataViewBindingSource, "ShowWellSchematic", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._splitContainerChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainerChart.IsSplitterFixed = true;
            this._splitContainerChart.Location = new System.Drawing.Point(0, 0);
            this._splitContainerChart.Name = "_splitContainerChart";
            this._splitContainerChart.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainerChart.Panel1
            // 
            this._splitContainerChart.Panel1.BackColor = System.Drawing.Color.White;
            this._splitContainerChart.Panel1.Controls.Add(this._wellSchematic);
            // 
            // _splitContainerChart.Panel2
            // 
            this._splitContainerChart.Panel2.Controls.Add(this._initialConditionsPlotChart);
            this._splitContainerChart.Size = new System.Drawing.Size(271, 389);
            this._splitContainerChart.SplitterDistance = 160;
            this._splitContainerChart.SplitterWidth = 1;
            this._splitContainerChart.TabIndex = 1;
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
            this._wellSchematic.Margin = new System.Windows.Forms.Padding(0);
            this._wellSchematic.Name = "_wellSchematic";
            this._wellSchematic.Product = WellSchematic.WellSchematicControl.ProductType.GenericApp;
            this._wellSchematic.Project = null;
            this._wellSchematic.SelectedFillColor = System.Drawing.Color.LightSkyBlue;
            this._wellSchematic.SelectedOutlineColor = System.Drawing.Color.LightSkyBlue;
            this._wellSchematic.Size = new System.Drawing.Size(271, 160);
            this._wellSchematic.TabIndex = 0;
            this._wellSchematic.Text = "dmlWellSchematicControl1";
            this._wellSchematic.TotalDepthType = Dml.WellboreGeometry.TotalDepthTypeEnum.DrillBit;
            this._wellSchematic.UseInitialBitDepth = false;
            // 
            // _initialConditionsPlotChart
            // 
            this._initialConditionsPlotChart.Aspect.View3D = false;
            this._initialConditionsPlotChart.Aspect.ZOffset = 0D;
            this._initialConditionsPlotChart.Axes.Bottom.MaximumOffset = 5;
            this._initialConditionsPlotChart.Axes.Bottom.MinimumOffset = 5;
            this._initialConditionsPlotChart.Axes.Bottom.Title.Caption = "Ambient Temperature";
            this._initialConditionsPlotChart.Axes.Bottom.Title.Font.Brush.Color = System.Drawing.Color.Red;
            this._initialConditionsPlotChart.Axes.Bottom.Title.Lines = new string[] {
        "Ambient Temperature"};
            this._initialConditionsPlotChart.Axes.Bottom.Title.Visible = false;
            this._initialConditionsPlotChart.Axes.Left.Inverted = true;
            this._initialConditionsPlotChart.Axes.Left.MaximumOffset = 5;
            this._initialConditionsPlotChart.Axes.Left.MinimumOffset = 5;
            this._initialConditionsPlotChart.Axes.Left.Title.Caption = "TVD";
            this._initialConditionsPlotChart.Axes.Left.Title.Lines = new string[] {
        "TVD"};
            this._initialConditionsPlotChart.Axes.Right.MaximumOffset = 5;
            this._initialConditionsPlotChart.Axes.Right.MinimumOffset = 5;
            this._initialConditionsPlotChart.Axes.Right.Visible = false;
            this._initialConditionsPlotChart.Axes.Top.MaximumOffset = 5;
            this._initialConditionsPlotChart.Axes.Top.MinimumOffset = 5;
            this._initialConditionsPlotChart.Axes.Top.Title.Caption = "Horizontal Distance";
            this._initialConditionsPlotChart.Axes.Top.Title.Lines = new string[] {
        "Horizontal Distance"};
            this._initialConditionsPlotChart.BackColor = System.Drawing.Color.White;
            this._initialConditionsPlotChart.ContextMenuStrip = this._initCondChartContextMenuStrip;
            this._initialConditionsPlotChart.Cursor = System.Windows.Forms.Cursors.Default;
            this._initialConditionsPlotChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this._initialConditionsPlotChart.Header.Lines = new string[] {
        "Inital Conditions"};
            this._initialConditionsPlotChart.Legend.CheckBoxes = true;
            this._initialConditionsPlotChart.Legend.MaxNumRows = 12;
            this._initialConditionsPlotChart.Legend.Shadow.Visible = false;
            this._initialConditionsPlotChart.Legend.Visible = false;
            this._initialConditionsPlotChart.Location = new System.Drawing.Point(0, 0);
            this._initialConditionsPlotChart.Name = "_initialConditionsPlotChart";
            this._initialConditionsPlotChart.Padding = new System.Windows.Forms.Padding(5, 5, 10, 5);
            this._initialConditionsPlotChart.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
            this._initialConditionsPlotChart.Panel.Brush.Color = System.Drawing.Color.White;
            this._initialConditionsPlotChart.Panel.MarginBottom = 12D;
            this._initialConditionsPlotChart.Size = new System.Drawing.Size(271, 228);
            this._initialConditionsPlotChart.TabIndex = 2;
            this._initialConditionsPlotChart.Walls.Left.Brush.Solid = false;
            // 
            // _initCondChartContextMenuStrip
            // 
            this._initCondChartContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._copyImageToolStripMenuItem});
            this._initCondChartContextMenuStrip.Name = "initCondChartContextMenuStrip";
            this._initCondChartContextMenuStrip.Size = new System.Drawing.Size(139, 26);
            // 
            // _copyImageToolStripMenuItem
            // 
            this._copyImageToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_copyImageToolStripMenuItem.Image")));
            this._copyImageToolStripMenuItem.Name = "_copyImageToolStripMenuItem";
            this._copyImageToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this._copyImageToolStripMenuItem.Text = "Copy image";
            this._copyImageToolStripMenuItem.Click += new System.EventHandler(this.CopyImageToolStripMenuItem_Click);
            // 
            // InitialConditionsUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._splitContainerMain);
            this.Name = "InitialConditionsUserControl";
            this.Size = new System.Drawing.Size(800, 415);
            this._splitContainerMain.Panel1.ResumeLayout(false);
            this._splitContainerMain.Panel2.ResumeLayout(false);
            this._splitContainerMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dataViewBindingSource)).EndInit();
            this._splitContainerLabelAndTables.Panel1.ResumeLayout(false);
            this._splitContainerLabelAndTables.Panel1.PerformLayout();
            this._splitContainerLabelAndTables.Panel2.ResumeLayout(false);
            this._splitContainerLabelAndTables.ResumeLayout(false);
            this._splitContainerDrillingFluidAndTables.Panel1.ResumeLayout(false);
            this._splitContainerDrillingFluidAndTables.Panel1.PerformLayout();
            this._splitContainerDrillingFluidAndTables.Panel2.ResumeLayout(false);
            this._splitContainerDrillingFluidAndTables.ResumeLayout(false);
            this._splitContainerCasingAndTubings.Panel1.ResumeLayout(false);
            this._splitContainerCasingAndTubings.Panel2.ResumeLayout(false);
            this._splitContainerCasingAndTubings.ResumeLayout(false);
            this._splitContainerTubings.Panel1.ResumeLayout(false);
            this._splitContainerTubings.Panel2.ResumeLayout(false);
            this._splitContainerTubings.ResumeLayout(false);
            this._splitContainerPlot.Panel1.ResumeLayout(false);
            this._splitContainerPlot.Panel1.PerformLayout();
            this._splitContainerPlot.Panel2.ResumeLayout(false);
            this._splitContainerPlot.ResumeLayout(false);
            this._splitContainerChart.Panel1.ResumeLayout(false);
            this._splitContainerChart.Panel2.ResumeLayout(false);
            this._splitContainerChart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._wellSchematic)).EndInit();
            this._initCondChartContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer _splitContainerMain;
        private System.Windows.Forms.ContextMenuStrip _initCondChartContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _copyImageToolStripMenuItem;
        private System.Windows.Forms.SplitContainer _splitContainerLabelAndTables;
        private System.Windows.Forms.Label _labelUseSteadyState;
        private System.Windows.Forms.BindingSource _dataViewBindingSource;
        private System.Windows.Forms.SplitContainer _splitContainerPlot;
        private System.Windows.Forms.SplitContainer _splitContainerChart;
        private System.Windows.Forms.RadioButton _radioButtonChart;
        private System.Windows.Forms.RadioButton _radioButtonWellSchematic;
        private System.Windows.Forms.Label _labelShow;
        private DmlWellSchematicControl _wellSchematic;
        private InitialConditionsPlotChart _initialConditionsPlotChart;
        private SplitContainer _splitContainerDrillingFluidAndTables;
        private SplitContainer _splitContainerCasingAndTubings;
        private CasingInitialConditionUserControl _casingInitialConditionUserControl;
        private SplitContainer _splitContainerTubings;
        private TubingInitialConditionUserControl _firstTubingInitialConditionUserControl;
        private TubingInitialConditionUserControl _dualTubingInitialConditionUserControl;
        private CheckBox checkBoxUseDrillingFluid;
    }
}
