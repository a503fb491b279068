namespace O4W
{
    partial class SimulationUserControl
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
            this.label9 = new System.Windows.Forms.Label();
            this.m_profileVarsTextBox = new System.Windows.Forms.TextBox();
            this.buttonProfileVars = new System.Windows.Forms.Button();
            this.buttonTrendVars = new System.Windows.Forms.Button();
            this.m_trendVarsTextBox = new System.Windows.Forms.TextBox();
            this.labelTrend = new System.Windows.Forms.Label();
            this.plotVarsGroupBox = new System.Windows.Forms.GroupBox();
            this.buttonOutputVars = new System.Windows.Forms.Button();
            this.m_outputVarsTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.m_bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.plotVarsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(18, 34);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(36, 13);
            this.label9.TabIndex = 11;
            this.label9.Text = "Profile";
            // 
            // m_profileVarsTextBox
            // 
            this.m_profileVarsTextBox.Location = new System.Drawing.Point(93, 31);
            this.m_profileVarsTextBox.Name = "m_profileVarsTextBox";
            this.m_profileVarsTextBox.Size = new System.Drawing.Size(374, 20);
            this.m_profileVarsTextBox.TabIndex = 0;
            this.m_profileVarsTextBox.Tag = "ProfileVars";
            // 
            // buttonProfileVars
            // 
            this.buttonProfileVars.Location = new System.Drawing.Point(473, 31);
            this.buttonProfileVars.Name = "buttonProfileVars";
            this.buttonProfileVars.Size = new System.Drawing.Size(25, 20);
            this.buttonProfileVars.TabIndex = 1;
            this.buttonProfileVars.Text = "...";
            this.buttonProfileVars.UseVisualStyleBackColor = true;
            this.buttonProfileVars.Click += new System.EventHandler(this.OnProfileVarsButtonClick);
            // 
            // buttonTrendVars
            // 
            this.buttonTrendVars.Location = new System.Drawing.Point(473, 83);
            this.buttonTrendVars.Name = "buttonTrendVars";
            this.buttonTrendVars.Size = new System.Drawing.Size(25, 20);
            this.buttonTrendVars.TabIndex = 5;
            this.buttonTrendVars.Text = "...";
            this.buttonTrendVars.UseVisualStyleBackColor = true;
            this.buttonTrendVars.Click += new System.EventHandler(this.OnTrendVarsButtonClick);
            // 
            // m_trendVarsTextBox
            // 
            this.m_trendVarsTextBox.Location = new System.Drawing.Point(93, 83);
            this.m_trendVarsTextBox.Name = "m_trendVarsTextBox";
            this.m_trendVarsTextBox.Size = new System.Drawing.Size(374, 20);
            this.m_trendVarsTextBox.TabIndex = 4;
            this.m_trendVarsTextBox.Tag = "TrendVars";
            // 
            // labelTrend
            // 
            this.labelTrend.AutoSize = true;
            this.labelTrend.Location = new System.Drawing.Point(18, 86);
            this.labelTrend.Name = "labelTrend";
            this.labelTrend.Size = new System.Drawing.Size(64, 13);
            this.labelTrend.TabIndex = 14;
            this.labelTrend.Text = "Global trend";
            // 
            // plotVarsGroupBox
            // 
            this.plotVarsGroupBox.Controls.Add(this.buttonOutputVars);
            this.plotVarsGroupBox.Controls.Add(this.m_outputVarsTextBox);
            this.plotVarsGroupBox.Controls.Add(this.label7);
            this.plotVarsGroupBox.Controls.Add(this.buttonTrendVars);
            this.plotVarsGroupBox.Controls.Add(this.m_trendVarsTextBox);
            this.plotVarsGroupBox.Controls.Add(this.labelTrend);
            this.plotVarsGroupBox.Controls.Add(this.buttonProfileVars);
            this.plotVarsGroupBox.Controls.Add(this.m_profileVarsTextBox);
            this.plotVarsGroupBox.Controls.Add(this.label9);
            this.plotVarsGroupBox.Location = new System.Drawing.Point(15, 17);
            this.plotVarsGroupBox.Name = "plotVarsGroupBox";
            this.plotVarsGroupBox.Size = new System.Drawing.Size(512, 132);
            this.plotVarsGroupBox.TabIndex = 2;
            this.plotVarsGroupBox.TabStop = false;
            this.plotVarsGroupBox.Text = "Plot variables";
            // 
            // buttonOutputVars
            // 
            this.buttonOutputVars.Location = new System.Drawing.Point(473, 57);
            this.buttonOutputVars.Name = "buttonOutputVars";
            this.buttonOutputVars.Size = new System.Drawing.Size(25, 20);
            this.buttonOutputVars.TabIndex = 3;
            this.buttonOutputVars.Text = "...";
            this.buttonOutputVars.UseVisualStyleBackColor = true;
            this.buttonOutputVars.Click += new System.EventHandler(this.OnOutputVarsButtonClick);
            // 
            // m_outputVarsTextBox
            // 
            this.m_outputVarsTextBox.Location = new System.Drawing.Point(93, 57);
            this.m_outputVarsTextBox.Name = "m_outputVarsTextBox";
            this.m_outputVarsTextBox.Size = new System.Drawing.Size(374, 20);
            this.m_outputVarsTextBox.TabIndex = 2;
            this.m_outputVarsTextBox.Tag = "OutputVars";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(18, 60);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "Output";
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            this.m_errorProvider.DataSource = this.m_bindingSource;
            this.m_errorProvider.RightToLeft = true;
            // 
            // SimulationUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.plotVarsGroupBox);
            this.Name = "SimulationUserControl";
            this.Size = new System.Drawing.Size(547, 316);
            this.Load += new System.EventHandler(this.SimulationUserControl_Load);
            this.plotVarsGroupBox.ResumeLayout(false);
            this.plotVarsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.BindingSource m_bindingSource;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox m_profileVarsTextBox;
        private System.Windows.Forms.Button buttonProfileVars;
        private System.Windows.Forms.Button buttonTrendVars;
        private System.Windows.Forms.TextBox m_trendVarsTextBox;
        private System.Windows.Forms.Label labelTrend;
        private System.Windows.Forms.GroupBox plotVarsGroupBox;
        private System.Windows.Forms.Button buttonOutputVars;
        private System.Windows.Forms.TextBox m_outputVarsTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ErrorProvider m_errorProvider;
 

    }
}
