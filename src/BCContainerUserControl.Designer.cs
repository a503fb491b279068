namespace O4W
{
    partial class BCContainerUserControl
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
            this.tabControlBC = new System.Windows.Forms.TabControl();
            this.tabPageProdBC = new System.Windows.Forms.TabPage();
            this.tabPageDualProdBC = new System.Windows.Forms.TabPage();
            this.tabPageAnnulusBC = new System.Windows.Forms.TabPage();
            this.tabPageWellBottomBC = new System.Windows.Forms.TabPage();
            this.tabControlBC.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlBC
            // 
            this.tabControlBC.Controls.Add(this.tabPageProdBC);
            this.tabControlBC.Controls.Add(this.tabPageDualProdBC);
            this.tabControlBC.Controls.Add(this.tabPageAnnulusBC);
            this.tabControlBC.Controls.Add(this.tabPageWellBottomBC);
            this.tabControlBC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlBC.Location = new System.Drawing.Point(0, 0);
            this.tabControlBC.Name = "tabControlBC";
            this.tabControlBC.SelectedIndex = 0;
            this.tabControlBC.Size = new System.Drawing.Size(760, 528);
            this.tabControlBC.TabIndex = 0;
            // 
            // tabPageProdBC
            // 
            this.tabPageProdBC.BackColor = System.Drawing.Color.Transparent;
            this.tabPageProdBC.Location = new System.Drawing.Point(4, 22);
            this.tabPageProdBC.Name = "tabPageProdBC";
            this.tabPageProdBC.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageProdBC.Size = new System.Drawing.Size(752, 502);
            this.tabPageProdBC.TabIndex = 0;
            this.tabPageProdBC.Text = "Tubing 1 top boundary conditions";
            this.tabPageProdBC.UseVisualStyleBackColor = true;
            // 
            // tabPageDualProdBC
            // 
            this.tabPageDualProdBC.BackColor = System.Drawing.Color.Transparent;
            this.tabPageDualProdBC.Location = new System.Drawing.Point(4, 22);
            this.tabPageDualProdBC.Name = "tabPageDualProdBC";
            this.tabPageDualProdBC.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDualProdBC.Size = new System.Drawing.Size(752, 502);
            this.tabPageDualProdBC.TabIndex = 1;
            this.tabPageDualProdBC.Text = "Tubing 2 top boundary conditions";
            this.tabPageDualProdBC.UseVisualStyleBackColor = true;
            // 
            // tabPageAnnulusBC
            // 
            this.tabPageAnnulusBC.BackColor = System.Drawing.Color.Transparent;
            this.tabPageAnnulusBC.Location = new System.Drawing.Point(4, 22);
            this.tabPageAnnulusBC.Name = "tabPageAnnulusBC";
            this.tabPageAnnulusBC.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAnnulusBC.Size = new System.Drawing.Size(752, 502);
            this.tabPageAnnulusBC.TabIndex = 2;
            this.tabPageAnnulusBC.Text = "Annulus top boundary conditions";
            this.tabPageAnnulusBC.UseVisualStyleBackColor = true;
            // 
            // tabPageWellBottomBC
            // 
            this.tabPageWellBottomBC.Location = new System.Drawing.Point(4, 22);
            this.tabPageWellBottomBC.Name = "tabPageWellBottomBC";
            this.tabPageWellBottomBC.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageWellBottomBC.Size = new System.Drawing.Size(752, 502);
            this.tabPageWellBottomBC.TabIndex = 3;
            this.tabPageWellBottomBC.Text = "Well bottom boundary conditions";
            this.tabPageWellBottomBC.UseVisualStyleBackColor = true;
            // 
            // BCContainerUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlBC);
            this.Name = "BCContainerUserControl";
            this.Size = new System.Drawing.Size(760, 528);
            this.tabControlBC.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControlBC;
        private System.Windows.Forms.TabPage tabPageProdBC;
        private System.Windows.Forms.TabPage tabPageDualProdBC;
        private System.Windows.Forms.TabPage tabPageAnnulusBC;
        private System.Windows.Forms.TabPage tabPageWellBottomBC;
    }
}
