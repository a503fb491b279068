namespace O4W
{
    partial class Repository
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource tubularComponentTypeBindingSource;
        private System.Windows.Forms.DataGridView repositoryView;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn innerDiameterDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn outerDiameterDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lengthDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn effectiveDiameterDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn weightPerLengthDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn emodulusDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn yieldStrengthDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn yieldStressDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn thermophysicalDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn namespaceDataGridViewTextBoxColumn;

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
            this.tubularComponentTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.repositoryView = new System.Windows.Forms.DataGridView();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.innerDiameterDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.outerDiameterDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lengthDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.effectiveDiameterDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.weightPerLengthDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.emodulusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yieldStrengthDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yieldStressDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.thermophysicalDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.namespaceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.tubularComponentTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryView)).BeginInit();
            this.SuspendLayout();
            // 
            // tubularComponentTypeBindingSource
            // 
            this.tubularComponentTypeBindingSource.DataSource = typeof(Dml.TubularComponentType);
            // 
            // repositoryView
            // 
            this.repositoryView.AutoGenerateColumns = false;
            this.repositoryView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.repositoryView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.descriptionDataGridViewTextBoxColumn,
            this.innerDiameterDataGridViewTextBoxColumn,
            this.outerDiameterDataGridViewTextBoxColumn,
            this.lengthDataGridViewTextBoxColumn,
            this.effectiveDiameterDataGridViewTextBoxColumn,
            this.weightPerLengthDataGridViewTextBoxColumn,
            this.emodulusDataGridViewTextBoxColumn,
            this.yieldStrengthDataGridViewTextBoxColumn,
            this.yieldStressDataGridViewTextBoxColumn,
            this.thermophysicalDataGridViewTextBoxColumn,
            this.namespaceDataGridViewTextBoxColumn});
            this.repositoryView.DataSource = this.tubularComponentTypeBindingSource;
            this.repositoryView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.repositoryView.Location = new System.Drawing.Point(0, 0);
            this.repositoryView.Name = "repositoryView";
            this.repositoryView.ReadOnly = true;
            this.repositoryView.Size = new System.Drawing.Size(490, 238);
            this.repositoryView.TabIndex = 0;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // descriptionDataGridViewTextBoxColumn
            // 
            this.descriptionDataGridViewTextBoxColumn.DataPropertyName = "Description";
            this.descriptionDataGridViewTextBoxColumn.HeaderText = "Description";
            this.descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
            // 
            // innerDiameterDataGridViewTextBoxColumn
            // 
            this.innerDiameterDataGridViewTextBoxColumn.DataPropertyName = "InnerDiameter";
            this.innerDiameterDataGridViewTextBoxColumn.HeaderText = "InnerDiameter";
            this.innerDiameterDataGridViewTextBoxColumn.Name = "innerDiameterDataGridViewTextBoxColumn";
            // 
            // outerDiameterDataGridViewTextBoxColumn
            // 
            this.outerDiameterDataGridViewTextBoxColumn.DataPropertyName = "OuterDiameter";
            this.outerDiameterDataGridViewTextBoxColumn.HeaderText = "OuterDiameter";
            this.outerDiameterDataGridViewTextBoxColumn.Name = "outerDiameterDataGridViewTextBoxColumn";
            // 
            // lengthDataGridViewTextBoxColumn
            // 
            this.lengthDataGridViewTextBoxColumn.DataPropertyName = "Length";
            this.lengthDataGridViewTextBoxColumn.HeaderText = "Length";
            this.lengthDataGridViewTextBoxColumn.Name = "lengthDataGridViewTextBoxColumn";
            // 
            // effectiveDiameterDataGridViewTextBoxColumn
            // 
            this.effectiveDiameterDataGridViewTextBoxColumn.DataPropertyName = "EffectiveDiameter";
            this.effectiveDiameterDataGridViewTextBoxColumn.HeaderText = "EffectiveDiameter";
            this.effectiveDiameterDataGridViewTextBoxColumn.Name = "effectiveDiameterDataGridViewTextBoxColumn";
            // 
            // weightPerLengthDataGridViewTextBoxColumn
            // 
            this.weightPerLengthDataGridViewTextBoxColumn.DataPropertyName = "WeightPerLength";
            this.weightPerLengthDataGridViewTextBoxColumn.HeaderText = "WeightPerLength";
            this.weightPerLengthDataGridViewTextBoxColumn.Name = "weightPerLengthDataGridViewTextBoxColumn";
            // 
            // emodulusDataGridViewTextBoxColumn
            // 
            this.emodulusDataGridViewTextBoxColumn.DataPropertyName = "Emodulus";
            this.emodulusDataGridViewTextBoxColumn.HeaderText = "Emodulus";
            this.emodulusDataGridViewTextBoxColumn.Name = "emodulusDataGridViewTextBoxColumn";
            // 
            // yieldStrengthDataGridViewTextBoxColumn
            // 
            this.yieldStrengthDataGridViewTextBoxColumn.DataPropertyName = "YieldStrength";
            this.yieldStrengthDataGridViewTextBoxColumn.HeaderText = "YieldStrength";
            this.yieldStrengthDataGridViewTextBoxColumn.Name = "yieldStrengthDataGridViewTextBoxColumn";
            // 
            // yieldStressDataGridViewTextBoxColumn
            // 
            this.yieldStressDataGridViewTextBoxColumn.DataPropertyName = "YieldStress";
            this.yieldStressDataGridViewTextBoxColumn.HeaderText = "YieldStress";
            this.yieldStressDataGridViewTextBoxColumn.Name = "yieldStressDataGridViewTextBoxColumn";
            // 
            // thermophysicalDataGridViewTextBoxColumn
            // 
            this.thermophysicalDataGridViewTextBoxColumn.DataPropertyName = "Thermophysical";
            this.thermophysicalDataGridViewTextBoxColumn.HeaderText = "Thermophysical";
            this.thermophysicalDataGridViewTextBoxColumn.Name = "thermophysicalDataGridViewTextBoxColumn";
            // 
            // namespaceDataGridViewTextBoxColumn
            // 
            this.namespaceDataGridViewTextBoxColumn.DataPropertyName = "Namespace";
            this.namespaceDataGridViewTextBoxColumn.HeaderText = "Namespace";
            this.namespaceDataGridViewTextBoxColumn.Name = "namespaceDataGridViewTextBoxColumn";
            this.namespaceDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // Repository
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.repositoryView);
            this.Name = "Repository";
            this.Size = new System.Drawing.Size(490, 238);
            ((System.ComponentModel.ISupportInitialize)(this.tubularComponentTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
