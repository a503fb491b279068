namespace O4W
{
    partial class ReserviorUserControl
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
            this._radPageView = new Telerik.WinControls.UI.RadPageView();
            ((System.ComponentModel.ISupportInitialize)(this._radPageView)).BeginInit();
            this.SuspendLayout();
            // 
            // _radPageView
            // 
            this._radPageView.AutoScroll = true;
            this._radPageView.AutoSize = true;
            this._radPageView.BackColor = System.Drawing.SystemColors.Control;
            this._radPageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._radPageView.Location = new System.Drawing.Point(0, 0);
            this._radPageView.Name = "_radPageView";
            this._radPageView.PageBackColor = System.Drawing.Color.White;
            this._radPageView.Size = new System.Drawing.Size(808, 733);
            this._radPageView.TabIndex = 0;
            this._radPageView.Text = "_radPageView";
            // 
            // ReserviorUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(808, 656);
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(240)))), ((int)(((byte)(249)))));
            this.Controls.Add(this._radPageView);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ReserviorUserControl";
            this.Size = new System.Drawing.Size(808, 733);
            ((System.ComponentModel.ISupportInitialize)(this._radPageView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Telerik.WinControls.UI.RadPageView _radPageView;

    }
}
