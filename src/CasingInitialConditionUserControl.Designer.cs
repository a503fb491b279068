namespace O4W
{
    partial class CasingInitialConditionUserControl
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanelCasing = new System.Windows.Forms.TableLayoutPanel();
            this.labelCasing = new System.Windows.Forms.Label();
            this._initCondCasingDataGridView = new System.Windows.Forms.DataGridView();
            this.fluidNameItemsCasingBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._parentDataViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.initialConditionCasingDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._dataViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.InitialConditionscontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertRowAboveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteRowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interpolateMdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interpolateTvdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Md_casing = new O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn();
            this.Tvd_casing = new O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn();
            this.Temperature_casing = new O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn();
            this.Pressure_casing = new O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn();
            this.Voidfraction_casing = new O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn();
            this.Watercut_casing = new O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn();
            this.Massflow_casing = new O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn();
            this.Drillingfluid_casing = new O4W.DataGridViewExtensions.DataGridViewComboBoxInitialConditionColumn();
            this.tableLayoutPanelCasing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._initCondCasingDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fluidNameItemsCasingBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._parentDataViewBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.initialConditionCasingDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataViewBindingSource)).BeginInit();
            this.InitialConditionscontextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelCasing
            // 
            this.tableLayoutPanelCasing.ColumnCount = 1;
            this.tableLayoutPanelCasing.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCasing.Controls.Add(this.labelCasing, 0, 0);
            this.tableLayoutPanelCasing.Controls.Add(this._initCondCasingDataGridView, 0, 1);
            this.tableLayoutPanelCasing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelCasing.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelCasing.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.tableLayoutPanelCasing.Name = "tableLayoutPanelCasing";
            this.tableLayoutPanelCasing.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.tableLayoutPanelCasing.RowCount = 2;
            this.tableLayoutPanelCasing.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelCasing.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCasing.Size = new System.Drawing.Size(600, 250);
            this.tableLayoutPanelCasing.TabIndex = 4;
            // 
            // labelCasing
            // 
            this.labelCasing.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.labelCasing.AutoSize = true;
            this.labelCasing.Location = new System.Drawing.Point(13, 0);
            this.labelCasing.Name = "labelCasing";
            this.labelCasing.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelCasing.Size = new System.Drawing.Size(123, 16);
            this.labelCasing.TabIndex = 0;
            this.labelCasing.Text = "Casing/Liner/Open Hole";
            // 
            // _initCondCasingDataGridView
            // 
            this._initCondCasingDataGridView.AllowUserToAddRows = false;
            this._initCondCasingDataGridView.AutoGenerateColumns = false;
            this._initCondCasingDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this._initCondCasingDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._initCondCasingDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._initCondCasingDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._initCondCasingDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Md_casing,
            this.Tvd_casing,
            this.Temperature_casing,
            this.Pressure_casing,
            this.Voidfraction_casing,
            this.Watercut_casing,
            this.Massflow_casing,
            this.Drillingfluid_casing});
            this._initCondCasingDataGridView.DataSource = this.initialConditionCasingDataBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._initCondCasingDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this._initCondCasingDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._initCondCasingDataGridView.Location = new System.Drawing.Point(13, 23);
            this._initCondCasingDataGridView.Name = "_initCondCasingDataGridView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._initCondCasingDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this._initCondCasingDataGridView.RowTemplate.Height = 24;
            this._initCondCasingDataGridView.Size = new System.Drawing.Size(584, 224);
            this._initCondCasingDataGridView.TabIndex = 1;
            this._initCondCasingDataGridView.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.GridContextMenuStripNeeded);
            this._initCondCasingDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.InitCondDataGridView_CellFormatting);
            this._initCondCasingDataGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.initCondCasingDataGridView_EditingControlShowing);
            this._initCondCasingDataGridView.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.DataGridView_CellToolTipTextNeeded);
            // 
            // fluidNameItemsCasingBindingSource
            // 
            this.fluidNameItemsCasingBindingSource.DataMember = "FluidLabelItems";
            this.fluidNameItemsCasingBindingSource.DataSource = this._parentDataViewBindingSource;
            // 
            // _parentDataViewBindingSource
            // 
            this._parentDataViewBindingSource.DataSource = typeof(O4W.DataViewLayer.InitialConditionDataView);
            // 
            // initialConditionCasingDataBindingSource
            // 
            this.initialConditionCasingDataBindingSource.AllowNew = true;
            this.initialConditionCasingDataBindingSource.DataMember = "InitialConditionCasingItems";
            this.initialConditionCasingDataBindingSource.DataSource = this._dataViewBindingSource;
            // 
            // _dataViewBindingSource
            // 
            this._dataViewBindingSource.DataSource = typeof(O4W.DataViewLayer.InitialConditionCasingDataView);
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
            // Md_casing
            // 
            this.Md_casing.CanInterpolate = true;
            this.Md_casing.CanSetEqual = true;
            this.Md_casing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Md_casing.DataPropertyName = "Md";
            this.Md_casing.HeaderText = "MD";
            this.Md_casing.Name = "Md_casing";
            this.Md_casing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // Tvd_casing
            // 
            this.Tvd_casing.CanInterpolate = true;
            this.Tvd_casing.CanSetEqual = true;
            this.Tvd_casing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Tvd_casing.DataPropertyName = "Tvd";
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.Tvd_casing.DefaultCellStyle = dataGridViewCellStyle4;
            this.Tvd_casing.HeaderText = "TVD";
            this.Tvd_casing.Name = "Tvd_casing";
            this.Tvd_casing.ReadOnly = true;
            this.Tvd_casing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // Temperature_casing
            // 
            this.Temperature_casing.CanInterpolate = true;
            this.Temperature_casing.CanSetEqual = true;
            this.Temperature_casing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Temperature_casing.DataPropertyName = "Temperature";
            this.Temperature_casing.HeaderText = "Temperature";
            this.Temperature_casing.Name = "Temperature_casing";
            this.Temperature_casing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // Pressure_casing
            // 
            this.Pressure_casing.CanInterpolate = true;
            this.Pressure_casing.CanSetEqual = true;
            this.Pressure_casing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Pressure_casing.DataPropertyName = "Pressure";
            this.Pressure_casing.HeaderText = "Pressure";
            this.Pressure_casing.Name = "Pressure_casing";
            this.Pressure_casing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // Voidfraction_casing
            // 
            this.Voidfraction_casing.CanInterpolate = true;
            this.Voidfraction_casing.CanSetEqual = true;
            this.Voidfraction_casing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Voidfraction_casing.DataPropertyName = "Voidfraction";
            this.Voidfraction_casing.HeaderText = "Void fraction";
            this.Voidfraction_casing.Name = "Voidfraction_casing";
            this.Voidfraction_casing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.Voidfraction_casing.Visible = false;
            // 
            // Watercut_casing
            // 
            this.Watercut_casing.CanInterpolate = true;
            this.Watercut_casing.CanSetEqual = true;
            this.Watercut_casing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Watercut_casing.DataPropertyName = "Watercut";
            this.Watercut_casing.HeaderText = "Watercut";
            this.Watercut_casing.Name = "Watercut_casing";
            this.Watercut_casing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.Watercut_casing.Visible = false;
            // 
            // Massflow_casing
            // 
            this.Massflow_casing.CanInterpolate = true;
            this.Massflow_casing.CanSetEqual = true;
            this.Massflow_casing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Massflow_casing.DataPropertyName = "Massflow";
            this.Massflow_casing.HeaderText = "Massflow";
            this.Massflow_casing.Name = "Massflow_casing";
            this.Massflow_casing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.Massflow_casing.Visible = false;
            // 
            // Drillingfluid_casing
            // 
            this.Drillingfluid_casing.CanInterpolate = true;
            this.Drillingfluid_casing.CanSetEqual = true;
            this.Drillingfluid_casing.ColumnVisibility = O4W.DataGridViewExtensions.ColumnVisibility.Never;
            this.Drillingfluid_casing.DataPropertyName = "Drillingfluid";
            this.Drillingfluid_casing.DataSource = this.fluidNameItemsCasingBindingSource;
            this.Drillingfluid_casing.DisplayMember = "Label";
            this.Drillingfluid_casing.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.Drillingfluid_casing.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Drillingfluid_casing.HeaderText = "Drilling fluid";
            this.Drillingfluid_casing.Name = "Drillingfluid_casing";
            this.Drillingfluid_casing.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Drillingfluid_casing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // CasingInitialConditionUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelCasing);
            this.Name = "CasingInitialConditionUserControl";
            this.Size = new System.Drawing.Size(600, 250);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.OnUserControlLayout);
            this.tableLayoutPanelCasing.ResumeLayout(false);
            this.tableLayoutPanelCasing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._initCondCasingDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fluidNameItemsCasingBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._parentDataViewBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.initialConditionCasingDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataViewBindingSource)).EndInit();
            this.InitialConditionscontextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelCasing;
        private System.Windows.Forms.DataGridView _initCondCasingDataGridView;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCasing;
        private System.Windows.Forms.ContextMenuStrip InitialConditionscontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem insertRowAboveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteRowsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem interpolateMdToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem interpolateTvdToolStripMenuItem;
        private System.Windows.Forms.BindingSource fluidNameItemsCasingBindingSource;
        private System.Windows.Forms.BindingSource initialConditionCasingDataBindingSource;
        private System.Windows.Forms.BindingSource _dataViewBindingSource;
        private System.Windows.Forms.BindingSource _parentDataViewBindingSource;
        private O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn Md_casing;
        private O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn Tvd_casing;
        private O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn Temperature_casing;
        private O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn Pressure_casing;
        private O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn Voidfraction_casing;
        private O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn Watercut_casing;
        private O4W.DataGridViewExtensions.DataGridViewTextBoxInitialConditionColumn Massflow_casing;
        private O4W.DataGridViewExtensions.DataGridViewComboBoxInitialConditionColumn Drillingfluid_casing;
    }
}
