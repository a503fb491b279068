namespace O4W
{
    partial class TubingInitialConditionUserControl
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanelTubing = new System.Windows.Forms.TableLayoutPanel();
            this._labelTubing = new System.Windows.Forms.Label();
            this._dataViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._initCondTubingDataGridView = new System.Windows.Forms.DataGridView();
            this.fluidNameItemsTubingBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._parentDataViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.initialConditionTubingDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.InitialConditionscontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertRowAboveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteRowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interpolateMdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interpolateTvdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Md_tubing = new O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn();
            this.Tvd_tubing = new O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn();
            this.Temperature_tubing = new O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn();
            this.Pressure_tubing = new O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn();
            this.Voidfraction_tubing = new O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn();
            this.Watercut_tubing = new O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn();
            this.Massflow_tubing = new O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn();
            this.Drillingfluid_tubing = new O4W.DataGridViewExtensions.DataGridViewComboBoxInitialConditionColumn();
            this.tableLayoutPanelTubing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dataViewBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._initCondTubingDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fluidNameItemsTubingBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._parentDataViewBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.initialConditionTubingDataBindingSource)).BeginInit();
            this.InitialConditionscontextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelTubing
            // 
            this.tableLayoutPanelTubing.ColumnCount = 1;
            this.tableLayoutPanelTubing.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelTubing.Controls.Add(this._labelTubing, 0, 0);
            this.tableLayoutPanelTubing.Controls.Add(this._initCondTubingDataGridView, 0, 1);
            this.tableLayoutPanelTubing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelTubing.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelTubing.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.tableLayoutPanelTubing.Name = "tableLayoutPanelTubing";
            this.tableLayoutPanelTubing.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.tableLayoutPanelTubing.RowCount = 2;
            this.tableLayoutPanelTubing.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelTubing.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelTubing.Size = new System.Drawing.Size(600, 250);
            this.tableLayoutPanelTubing.TabIndex = 3;
            // 
            // _labelTubing
            // 
            this._labelTubing.AutoSize = true;
            this._labelTubing.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._dataViewBindingSource, "TubingLabel", true));
            this._labelTubing.Location = new System.Drawing.Point(13, 0);
            this._labelTubing.Name = "_labelTubing";
            this._labelTubing.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this._labelTubing.Size = new System.Drawing.Size(40, 16);
            this._labelTubing.TabIndex = 0;
            this._labelTubing.Text = "Tubing";
            // 
            // _dataViewBindingSource
            // 
            this._dataViewBindingSource.DataSource = typeof(O4W.DataViewLayer.InitialConditionTubingDataView);
            // 
            // _initCondTubingDataGridView
            // 
            this._initCondTubingDataGridView.AllowUserToAddRows = false;
            this._initCondTubingDataGridView.AllowUserToOrderColumns = true;
            this._initCondTubingDataGridView.AutoGenerateColumns = false;
            this._initCondTubingDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this._initCondTubingDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._initCondTubingDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._initCondTubingDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._initCondTubingDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Md_tubing,
            this.Tvd_tubing,
            this.Temperature_tubing,
            this.Pressure_tubing,
            this.Voidfraction_tubing,
            this.Watercut_tubing,
            this.Massflow_tubing,
            this.Drillingfluid_tubing});
            this._initCondTubingDataGridView.DataSource = this.initialConditionTubingDataBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._initCondTubingDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this._initCondTubingDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._initCondTubingDataGridView.Location = new System.Drawing.Point(13, 23);
            this._initCondTubingDataGridView.Name = "_initCondTubingDataGridView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._initCondTubingDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this._initCondTubingDataGridView.RowTemplate.Height = 24;
            this._initCondTubingDataGridView.Size = new System.Drawing.Size(584, 224);
            this._initCondTubingDataGridView.TabIndex = 0;
            this._initCondTubingDataGridView.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.GridContextMenuStripNeeded);
            this._initCondTubingDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.InitCondDataGridView_CellFormatting);
            this._initCondTubingDataGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.InitCondTubingDataGridView_EditingControlShowing);
            this._initCondTubingDataGridView.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.DataGridView_CellToolTipTextNeeded);
            // 
            // fluidNameItemsTubingBindingSource
            // 
            this.fluidNameItemsTubingBindingSource.DataMember = "FluidLabelItems";
            this.fluidNameItemsTubingBindingSource.DataSource = this._parentDataViewBindingSource;
            // 
            // _parentDataViewBindingSource
            // 
            this._parentDataViewBindingSource.DataSource = typeof(O4W.DataViewLayer.InitialConditionDataView);
            // 
            // initialConditionTubingDataBindingSource
            // 
            this.initialConditionTubingDataBindingSource.AllowNew = true;
            this.initialConditionTubingDataBindingSource.DataMember = "InitialConditionTubingItems";
            this.initialConditionTubingDataBindingSource.DataSource = this._dataViewBindingSource;
            // 
            // InitialConditionscontextMenuStrip
            // 
            this.InitialConditionscontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertRowAboveToolStripMenuItem,
            this.deleteRowsToolStripMenuItem,
            this.interpolateMdToolStripMenuItem,
            this.interpolateTvdToolStripMenuItem});
            this.InitialConditionscontextMenuStrip.Name = "InitialConditionscontextMenuStrip";
            this.InitialConditionscontextMenuStrip.Size = new System.Drawing.Size(198, 92);
            // 
            // insertRowAboveToolStripMenuItem
            // 
            this.insertRowAboveToolStripMenuItem.Name = "insertRowAboveToolStripMenuItem";
            this.insertRowAboveToolStripMenuItem.ShortcutKeyDisplayString = "Ins";
            this.insertRowAboveToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.insertRowAboveToolStripMenuItem.Text = "Insert Row Above";
            this.insertRowAboveToolStripMenuItem.Click += new System.EventHandler(this.InsertRowAboveToolStripMenuItem_Click);
            // 
            // deleteRowsToolStripMenuItem
            // 
            this.deleteRowsToolStripMenuItem.Name = "deleteRowsToolStripMenuItem";
            this.deleteRowsToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Del";
            this.deleteRowsToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.deleteRowsToolStripMenuItem.Text = "Delete Row(s)";
            this.deleteRowsToolStripMenuItem.Click += new System.EventHandler(this.DeleteRowsToolStripMenuItem_Click);
            // 
            // interpolateMdToolStripMenuItem
            // 
            this.interpolateMdToolStripMenuItem.Name = "interpolateMdToolStripMenuItem";
            this.interpolateMdToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.interpolateMdToolStripMenuItem.Text = "Interpolate (MD)";
            this.interpolateMdToolStripMenuItem.Click += new System.EventHandler(this.InterpolateMdToolStripMenuItem_Click);
            // 
            // interpolateTvdToolStripMenuItem
            // 
            this.interpolateTvdToolStripMenuItem.Name = "interpolateTvdToolStripMenuItem";
            this.interpolateTvdToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.interpolateTvdToolStripMenuItem.Text = "Interpolate (TVD)";
            this.interpolateTvdToolStripMenuItem.Click += new System.EventHandler(this.InterpolateTvdToolStripMenuItem_Click);
            // 
            // Md_tubing
            // 
            this.Md_tubing.CanInterpolate = true;
            this.Md_tubing.CanSetEqual = true;
            this.Md_tubing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Md_tubing.DataPropertyName = "Md";
            this.Md_tubing.HeaderText = "MD";
            this.Md_tubing.Name = "Md_tubing";
            this.Md_tubing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // Tvd_tubing
            // 
            this.Tvd_tubing.CanInterpolate = true;
            this.Tvd_tubing.CanSetEqual = true;
            this.Tvd_tubing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Tvd_tubing.DataPropertyName = "Tvd";
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.Tvd_tubing.DefaultCellStyle = dataGridViewCellStyle4;
            this.Tvd_tubing.HeaderText = "TVD";
            this.Tvd_tubing.Name = "Tvd_tubing";
            this.Tvd_tubing.ReadOnly = true;
            this.Tvd_tubing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // Temperature_tubing
            // 
            this.Temperature_tubing.CanInterpolate = true;
            this.Temperature_tubing.CanSetEqual = true;
            this.Temperature_tubing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Temperature_tubing.DataPropertyName = "Temperature";
            this.Temperature_tubing.HeaderText = "Temperature";
            this.Temperature_tubing.Name = "Temperature_tubing";
            this.Temperature_tubing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // Pressure_tubing
            // 
            this.Pressure_tubing.CanInterpolate = true;
            this.Pressure_tubing.CanSetEqual = true;
            this.Pressure_tubing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Pressure_tubing.DataPropertyName = "Pressure";
            this.Pressure_tubing.HeaderText = "Pressure";
            this.Pressure_tubing.Name = "Pressure_tubing";
            this.Pressure_tubing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // Voidfraction_tubing
            // 
            this.Voidfraction_tubing.CanInterpolate = true;
            this.Voidfraction_tubing.CanSetEqual = true;
            this.Voidfraction_tubing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Voidfraction_tubing.DataPropertyName = "Voidfraction";
            this.Voidfraction_tubing.HeaderText = "Void fraction";
            this.Voidfraction_tubing.Name = "Voidfraction_tubing";
            this.Voidfraction_tubing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.Voidfraction_tubing.Visible = false;
            // 
            // Watercut_tubing
            // 
            this.Watercut_tubing.CanInterpolate = true;
            this.Watercut_tubing.CanSetEqual = true;
            this.Watercut_tubing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Watercut_tubing.DataPropertyName = "Watercut";
            this.Watercut_tubing.HeaderText = "Watercut";
            this.Watercut_tubing.Name = "Watercut_tubing";
            this.Watercut_tubing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.Watercut_tubing.Visible = false;
            // 
            // Massflow_tubing
            // 
            this.Massflow_tubing.CanInterpolate = true;
            this.Massflow_tubing.CanSetEqual = true;
            this.Massflow_tubing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Massflow_tubing.DataPropertyName = "Massflow";
            this.Massflow_tubing.HeaderText = "Massflow";
            this.Massflow_tubing.Name = "Massflow_tubing";
            this.Massflow_tubing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.Massflow_tubing.Visible = false;
            // 
            // Drillingfluid_tubing
            // 
            this.Drillingfluid_tubing.CanInterpolate = true;
            this.Drillingfluid_tubing.CanSetEqual = true;
            this.Drillingfluid_tubing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Drillingfluid_tubing.DataPropertyName = "Drillingfluid";
            this.Drillingfluid_tubing.DataSource = this.fluidNameItemsTubingBindingSource;
            this.Drillingfluid_tubing.DisplayMember = "Label";
            this.Drillingfluid_tubing.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.Drillingfluid_tubing.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Drillingfluid_tubing.HeaderText = "Drilling fluid";
            this.Drillingfluid_tubing.Name = "Drillingfluid_tubing";
            this.Drillingfluid_tubing.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Drillingfluid_tubing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // TubingInitialConditionUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelTubing);
            this.Name = "TubingInitialConditionUserControl";
            this.Size = new System.Drawing.Size(600, 250);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.OnUserControlLayout);
            this.tableLayoutPanelTubing.ResumeLayout(false);
            this.tableLayoutPanelTubing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dataViewBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._initCondTubingDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fluidNameItemsTubingBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._parentDataViewBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.initialConditionTubingDataBindingSource)).EndInit();
            this.InitialConditionscontextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelTubing;
        private System.Windows.Forms.Label _labelTubing;
        private System.Windows.Forms.DataGridView _initCondTubingDataGridView;
        private System.Windows.Forms.ContextMenuStrip InitialConditionscontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem insertRowAboveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteRowsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem interpolateMdToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem interpolateTvdToolStripMenuItem;
        private System.Windows.Forms.BindingSource fluidNameItemsTubingBindingSource;
        private System.Windows.Forms.BindingSource initialConditionTubingDataBindingSource;
        private System.Windows.Forms.BindingSource _dataViewBindingSource;
        private System.Windows.Forms.BindingSource _parentDataViewBindingSource;
        private O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn Md_tubing;
        private O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn Tvd_tubing;
        private O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn Temperature_tubing;
        private O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn Pressure_tubing;
        private O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn Voidfraction_tubing;
        private O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn Watercut_tubing;
        private O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn Massflow_tubing;
        private O4W.DataGridViewExtensions.DataGridViewComboBoxInitialConditionColumn Drillingfluid_tubing;
    }
}
