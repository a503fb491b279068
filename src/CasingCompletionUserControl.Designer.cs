namespace O4W
{
    partial class CasingCompletionUserControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._splitContainerMain = new System.Windows.Forms.SplitContainer();
            this._wellSchematic = new DmlWellSchematic.DmlWellSchematicControl();
            this._elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._casingCompletionView = new O4W.View.CasingCompletionView();
            this._splitContainerMain.Panel1.SuspendLayout();
            this._splitContainerMain.Panel2.SuspendLayout();
            this._splitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._wellSchematic)).BeginInit();
            this.SuspendLayout();
            // 
            // _splitContainerMain
            // 
            this._splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainerMain.Location = new System.Drawing.Point(0, 0);
            this._splitContainerMain.Name = "_splitContainerMain";
            // 
            // _splitContainerMain.Panel1
            // 
            this._splitContainerMain.Panel1.Controls.Add(this._elementHost);
            // 
            // _splitContainerMain.Panel2
            // 
            this._splitContainerMain.Panel2.Controls.Add(this._wellSchematic);
            this._splitContainerMain.Size = new System.Drawing.Size(720, 400);
            this._splitContainerMain.SplitterDistance = 443;
            this._splitContainerMain.TabIndex = 0;
            // 
            // _wellSchematic
            // 
            this._wellSchematic.AddPropertiesToContextMenu = true;
            this._wellSchematic.BackColor = System.Drawing.Color.White;
            this._wellSchematic.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wellSchematic.FormationWidth = 0F;
            this._wellSchematic.FormatString = "g6";
            this._wellSchematic.Location = new System.Drawing.Point(0, 0);
            this._wellSchematic.MinimumSize = new System.Drawing.Size(150, 0);
            this._wellSchematic.Name = "_wellSchematic";
            this._wellSchematic.Product = WellSchematic.WellSchematicControl.ProductType.Olga;
            this._wellSchematic.Project = null;
            this._wellSchematic.Size = new System.Drawing.Size(237, 583);
            this._wellSchematic.TabIndex = 1;
            this._wellSchematic.TotalDepthType = Dml.WellboreGeometry.TotalDepthTypeEnum.Custom;
            this._wellSchematic.UseInitialBitDepth = false;
            // 
            // _elementHost
            // 
            this._elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this._elementHost.Location = new System.Drawing.Point(0, 0);
            this._elementHost.Name = "_elementHost";
            this._elementHost.Size = new System.Drawing.Size(443, 400);
            this._elementHost.TabIndex = 0;
            this._elementHost.Text = "_elementHost";
            this._elementHost.Child = this._casingCompletionView;
            // 
            // CasingCompletionUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._splitContainerMain);
            this.Name = "CasingCompletionUserControl";
            this.Size = new System.Drawing.Size(720, 400);
            this._splitContainerMain.Panel1.ResumeLayout(false);
            this._splitContainerMain.Panel2.ResumeLayout(false);
            this._splitContainerMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._wellSchematic)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer _splitContainerMain;
        private DmlWellSchematic.DmlWellSchematicControl _wellSchematic;
        private System.Windows.Forms.Integration.ElementHost _elementHost;
        private O4W.View.CasingCompletionView _casingCompletionView;
    }
}
