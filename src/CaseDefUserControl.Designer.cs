using System.ComponentModel;

namespace O4W
{
    partial class CaseDefUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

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
        /// Required method for Designer support 
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label authorLabel;
            System.Windows.Forms.Label informationLabel;
            System.Windows.Forms.Label _wellLabel;
            System.Windows.Forms.Label _fieldLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaseDefUserControl));
            this.authorTextBox = new System.Windows.Forms.TextBox();
            this.informationTextBox = new System.Windows.Forms.TextBox();
            this._wellTextBox = new System.Windows.Forms.TextBox();
            this._fieldTextBox = new System.Windows.Forms.TextBox();
            this.annulusCheckBox = new System.Windows.Forms.CheckBox();
            this._dataViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.steadyStateCheckBox = new System.Windows.Forms.CheckBox();
            this._groupBoxWellInfo = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButtonEtOH = new System.Windows.Forms.RadioButton();
            this.radioButtonMeOH = new System.Windows.Forms.RadioButton();
            this.radioButtonMeg = new System.Windows.Forms.RadioButton();
            this.inhibitorCheckBox = new System.Windows.Forms.CheckBox();
            this.drillingfluidCheckbox = new System.Windows.Forms.CheckBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.importExportCaseDefGroupBox = new System.Windows.Forms.GroupBox();
            this.wellExportbutton = new System.Windows.Forms.Button();
            this.wellImportButton = new System.Windows.Forms.Button();
            this.libraryAddWellButton = new System.Windows.Forms.Button();
            this.libraryImportButton = new System.Windows.Forms.Button();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.importWellToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportWellToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxLibrary = new System.Windows.Forms.GroupBox();
            this.textBoxWellLibraryLocation = new System.Windows.Forms.TextBox();
            this.buttonWellLibraryLocationBrowser = new System.Windows.Forms.Button();
            authorLabel = new System.Windows.Forms.Label();
            informationLabel = new System.Windows.Forms.Label();
            _wellLabel = new System.Windows.Forms.Label();
            _fieldLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._dataViewBindingSource)).BeginInit();
            this._groupBoxWellInfo.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.importExportCaseDefGroupBox.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.groupBoxLibrary.SuspendLayout();
            this.SuspendLayout();
            // 
            // authorLabel
            // 
            authorLabel.AutoSize = true;
            authorLabel.Location = new System.Drawing.Point(8, 125);
            authorLabel.Name = "authorLabel1";
            authorLabel.Size = new System.Drawing.Size(41, 13);
            authorLabel.TabIndex = 8;
            authorLabel.Text = "Author:";
            // 
            // informationLabel
            // 
            informationLabel.AutoSize = true;
            informationLabel.Location = new System.Drawing.Point(8, 73);
            informationLabel.Name = "informationLabel";
            informationLabel.Size = new System.Drawing.Size(62, 13);
            informationLabel.TabIndex = 10;
            informationLabel.Text = "Information:";
            // 
            // _wellLabel
            // 
            _wellLabel.AutoSize = true;
            _wellLabel.Location = new System.Drawing.Point(8, 21);
            _wellLabel.Name = "_wellLabel";
            _wellLabel.Size = new System.Drawing.Size(31, 13);
            _wellLabel.TabIndex = 11;
            _wellLabel.Text = "Well:";
            // 
            // _fieldLabel
            // 
            _fieldLabel.AutoSize = true;
            _fieldLabel.Location = new System.Drawing.Point(8, 47);
            _fieldLabel.Name = "_fieldLabel";
            _fieldLabel.Size = new System.Drawing.Size(32, 13);
            _fieldLabel.TabIndex = 12;
            _fieldLabel.Text = "Field:";
            // 
            // authorTextBox
            // 
            this.authorTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.authorTextBox.Location = new System.Drawing.Point(104, 122);
            this.authorTextBox.Name = "authorTextBox";
            this.authorTextBox.Size = new System.Drawing.Size(213, 20);
            this.authorTextBox.TabIndex = 3;
            // 
            // informationTextBox
            // 
            this.informationTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.informationTextBox.Location = new System.Drawing.Point(104, 70);
            this.informationTextBox.Multiline = true;
            this.informationTextBox.Name = "informationTextBox";
            this.informationTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.informationTextBox.Size = new System.Drawing.Size(213, 46);
            this.informationTextBox.TabIndex = 2;
            this.informationTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.informationTextBox_KeyDown);
            // 
            // _wellTextBox
            // 
            this._wellTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._wellTextBox.Location = new System.Drawing.Point(104, 18);
            this._wellTextBox.Name = "_wellTextBox";
            this._wellTextBox.Size = new System.Drawing.Size(213, 20);
            this._wellTextBox.TabIndex = 0;
            // 
            // _fieldTextBox
            // 
            this._fieldTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._fieldTextBox.Location = new System.Drawing.Point(104, 44);
            this._fieldTextBox.Name = "_fieldTextBox";
            this._fieldTextBox.Size = new System.Drawing.Size(213, 20);
            this._fieldTextBox.TabIndex = 1;
            // 
            // annulusCheckBox
            // 
            this.annulusCheckBox.AutoSize = true;
            this.annulusCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._dataViewBindingSource, "FlowInAnnulusReadOnly", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.annulusCheckBox.Location = new System.Drawing.Point(23, 22);
            this.annulusCheckBox.Name = "annulusCheckBox";
            this.annulusCheckBox.Size = new System.Drawing.Size(217, 17);
            this.annulusCheckBox.TabIndex = 1;
            this.annulusCheckBox.Text = "Flow in annulus (Well module is required)";
            this.annulusCheckBox.UseVisualStyleBackColor = true;
            this.annulusCheckBox.CheckedChanged += new System.EventHandler(this.annulusCheckBox_CheckedChanged);
            // 
            // _dataViewBindingSource
            // 
            this._dataViewBindingSource.DataSource = typeof(O4W.DataViewLayer.CaseDefDataView);
            // 
            // steadyStateCheckBox
            // 
            this.steadyStateCheckBox.AutoSize = true;
            this.steadyStateCheckBox.Checked = true;
            this.steadyStateCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.steadyStateCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._dataViewBindingSource, "UseSteadyState", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.steadyStateCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this._dataViewBindingSource, "NotFlowInAnnulus", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.steadyStateCheckBox.Location = new System.Drawing.Point(23, 45);
            this.steadyStateCheckBox.Name = "steadyStateCheckBox";
            this.steadyStateCheckBox.Size = new System.Drawing.Size(159, 17);
            this.steadyStateCheckBox.TabIndex = 2;
            this.steadyStateCheckBox.Text = "Use steady state calculation";
            this.steadyStateCheckBox.UseVisualStyleBackColor = true;
            // 
            // _groupBoxWellInfo
            // 
            this._groupBoxWellInfo.Controls.Add(_fieldLabel);
            this._groupBoxWellInfo.Controls.Add(this._fieldTextBox);
            this._groupBoxWellInfo.Controls.Add(_wellLabel);
            this._groupBoxWellInfo.Controls.Add(this._wellTextBox);
            this._groupBoxWellInfo.Controls.Add(informationLabel);
            this._groupBoxWellInfo.Controls.Add(this.informationTextBox);
            this._groupBoxWellInfo.Controls.Add(authorLabel);
            this._groupBoxWellInfo.Controls.Add(this.authorTextBox);
            this._groupBoxWellInfo.Location = new System.Drawing.Point(3, 9);
            this._groupBoxWellInfo.Name = "_groupBoxWellInfo";
            this._groupBoxWellInfo.Size = new System.Drawing.Size(329, 152);
            this._groupBoxWellInfo.TabIndex = 0;
            this._groupBoxWellInfo.TabStop = false;
            this._groupBoxWellInfo.Text = "Well information";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButtonEtOH);
            this.groupBox2.Controls.Add(this.radioButtonMeOH);
            this.groupBox2.Controls.Add(this.radioButtonMeg);
            this.groupBox2.Controls.Add(this.inhibitorCheckBox);
            this.groupBox2.Controls.Add(this.drillingfluidCheckbox);
            this.groupBox2.Controls.Add(this.steadyStateCheckBox);
            this.groupBox2.Controls.Add(this.annulusCheckBox);
            this.groupBox2.Location = new System.Drawing.Point(354, 9);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(253, 140);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Options";
            // 
            // radioButtonEtOH
            // 
            this.radioButtonEtOH.AutoSize = true;
            this.radioButtonEtOH.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._dataViewBindingSource, "EtOH", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButtonEtOH.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this._dataViewBindingSource, "UseInhibitor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButtonEtOH.Location = new System.Drawing.Point(150, 114);
            this.radioButtonEtOH.Name = "radioButtonEtOH";
            this.radioButtonEtOH.Size = new System.Drawing.Size(51, 17);
            this.radioButtonEtOH.TabIndex = 8;
            this.radioButtonEtOH.TabStop = true;
            this.radioButtonEtOH.Text = "EtOH";
            this.radioButtonEtOH.UseVisualStyleBackColor = true;
            // 
            // radioButtonMeOH
            // 
            this.radioButtonMeOH.AutoSize = true;
            this.radioButtonMeOH.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._dataViewBindingSource, "MeOH", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButtonMeOH.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this._dataViewBindingSource, "UseInhibitor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButtonMeOH.Location = new System.Drawing.Point(88, 114);
            this.radioButtonMeOH.Name = "radioButtonMeOH";
            this.radioButtonMeOH.Size = new System.Drawing.Size(56, 17);
            this.radioButtonMeOH.TabIndex = 7;
            this.radioButtonMeOH.TabStop = true;
            this.radioButtonMeOH.Text = "MeOH";
            this.radioButtonMeOH.UseVisualStyleBackColor = true;
            // 
            // radioButtonMeg
            // 
            this.radioButtonMeg.AutoSize = true;
            this.radioButtonMeg.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._dataViewBindingSource, "Meg", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButtonMeg.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this._dataViewBindingSource, "UseInhibitor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButtonMeg.Location = new System.Drawing.Point(36, 114);
            this.radioButtonMeg.Name = "radioButtonMeg";
            this.radioButtonMeg.Size = new System.Drawing.Size(46, 17);
            this.radioButtonMeg.TabIndex = 6;
            this.radioButtonMeg.TabStop = true;
            this.radioButtonMeg.Text = "Meg";
            this.radioButtonMeg.UseVisualStyleBackColor = true;
            // 
            // inhibitorCheckBox
            // 
            this.inhibitorCheckBox.AutoSize = true;
            this.inhibitorCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._dataViewBindingSource, "UseInhibitor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.inhibitorCheckBox.Location = new System.Drawing.Point(23, 91);
            this.inhibitorCheckBox.Name = "inhibitorCheckBox";
            this.inhibitorCheckBox.Size = new System.Drawing.Size(84, 17);
            this.inhibitorCheckBox.TabIndex = 5;
            this.inhibitorCheckBox.Text = "Use inhibitor";
            this.inhibitorCheckBox.UseVisualStyleBackColor = true;
            // 
            // drillingfluidCheckbox
            // 
            this.drillingfluidCheckbox.AutoSize = true;
            this.drillingfluidCheckbox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._dataViewBindingSource, "UseDrillingFluidOneWayBinding", true));
            this.drillingfluidCheckbox.Location = new System.Drawing.Point(23, 68);
            this.drillingfluidCheckbox.Name = "drillingfluidCheckbox";
            this.drillingfluidCheckbox.Size = new System.Drawing.Size(217, 17);
            this.drillingfluidCheckbox.TabIndex = 3;
            this.drillingfluidCheckbox.Text = "Use drilling fluid (Well module is required)";
            this.drillingfluidCheckbox.UseVisualStyleBackColor = true;
            this.drillingfluidCheckbox.CheckedChanged += new System.EventHandler(this.drillingfluidCheckbox_CheckedChanged);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            this._errorProvider.DataSource = this._dataViewBindingSource;
            // 
            // importExportCaseDefGroupBox
            // 
            this.importExportCaseDefGroupBox.Controls.Add(this.wellExportbutton);
            this.importExportCaseDefGroupBox.Controls.Add(this.wellImportButton);
            this.importExportCaseDefGroupBox.Location = new System.Drawing.Point(355, 251);
            this.importExportCaseDefGroupBox.Name = "importExportCaseDefGroupBox";
            this.importExportCaseDefGroupBox.Size = new System.Drawing.Size(253, 84);
            this.importExportCaseDefGroupBox.TabIndex = 6;
            this.importExportCaseDefGroupBox.TabStop = false;
            this.importExportCaseDefGroupBox.Text = "Drillbench and Wellflo";
            // 
            // wellExportbutton
            // 
            this.wellExportbutton.Image = ((System.Drawing.Image)(resources.GetObject("wellExportbutton.Image")));
            this.wellExportbutton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.wellExportbutton.Location = new System.Drawing.Point(20, 51);
            this.wellExportbutton.Margin = new System.Windows.Forms.Padding(2);
            this.wellExportbutton.Name = "wellExportbutton";
            this.wellExportbutton.Size = new System.Drawing.Size(145, 23);
            this.wellExportbutton.TabIndex = 1;
            this.wellExportbutton.Text = "Export to file...";
            this.wellExportbutton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.wellExportbutton.UseVisualStyleBackColor = true;
            this.wellExportbutton.Click += new System.EventHandler(this.wellExport_Click);
            // 
            // wellImportButton
            // 
            this.wellImportButton.Image = ((System.Drawing.Image)(resources.GetObject("wellImportButton.Image")));
            this.wellImportButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.wellImportButton.Location = new System.Drawing.Point(20, 24);
            this.wellImportButton.Name = "wellImportButton";
            this.wellImportButton.Size = new System.Drawing.Size(145, 23);
            this.wellImportButton.TabIndex = 0;
            this.wellImportButton.Text = "Import from file...";
            this.wellImportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.wellImportButton.UseVisualStyleBackColor = true;
            this.wellImportButton.Click += new System.EventHandler(this.wellImport_Click);
            // 
            // libraryAddWellButton
            // 
            this.libraryAddWellButton.Image = ((System.Drawing.Image)(resources.GetObject("libraryAddWellButton.Image")));
            this.libraryAddWellButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.libraryAddWellButton.Location = new System.Drawing.Point(21, 18);
            this.libraryAddWellButton.Margin = new System.Windows.Forms.Padding(2);
            this.libraryAddWellButton.Name = "libraryAddWellButton";
            this.libraryAddWellButton.Size = new System.Drawing.Size(145, 23);
            this.libraryAddWellButton.TabIndex = 3;
            this.libraryAddWellButton.Text = "Add well to library...";
            this.libraryAddWellButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.libraryAddWellButton.UseVisualStyleBackColor = true;
            this.libraryAddWellButton.Click += new System.EventHandler(this.libraryAddButton_Click);
            // 
            // libraryImportButton
            // 
            this.libraryImportButton.Image = ((System.Drawing.Image)(resources.GetObject("libraryImportButton.Image")));
            this.libraryImportButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.libraryImportButton.Location = new System.Drawing.Point(21, 46);
            this.libraryImportButton.Name = "libraryImportButton";
            this.libraryImportButton.Size = new System.Drawing.Size(145, 23);
            this.libraryImportButton.TabIndex = 2;
            this.libraryImportButton.Text = "Import well from library...";
            this.libraryImportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.libraryImportButton.UseVisualStyleBackColor = true;
            this.libraryImportButton.Click += new System.EventHandler(this.libraryImportButton_Click);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importWellToolStripMenuItem,
            this.exportWellToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(147, 48);
            // 
            // importWellToolStripMenuItem
            // 
            this.importWellToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("importWellToolStripMenuItem.Image")));
            this.importWellToolStripMenuItem.Name = "importWellToolStripMenuItem";
            this.importWellToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.importWellToolStripMenuItem.Text = "&Import well ...";
            this.importWellToolStripMenuItem.ToolTipText = "Import a well case from file";
            this.importWellToolStripMenuItem.Click += new System.EventHandler(this.wellImport_Click);
            // 
            // exportWellToolStripMenuItem
            // 
            this.exportWellToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("exportWellToolStripMenuItem.Image")));
            this.exportWellToolStripMenuItem.Name = "exportWellToolStripMenuItem";
            this.exportWellToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.exportWellToolStripMenuItem.Text = "&Export well ...";
            this.exportWellToolStripMenuItem.ToolTipText = "Export the well case to file";
            this.exportWellToolStripMenuItem.Click += new System.EventHandler(this.wellExport_Click);
            // 
            // groupBoxLibrary
            // 
            this.groupBoxLibrary.Controls.Add(this.libraryAddWellButton);
            this.groupBoxLibrary.Controls.Add(this.libraryImportButton);
            this.groupBoxLibrary.Location = new System.Drawing.Point(354, 160);
            this.groupBoxLibrary.Name = "groupBoxLibrary";
            this.groupBoxLibrary.Size = new System.Drawing.Size(254, 78);
            this.groupBoxLibrary.TabIndex = 8;
            this.groupBoxLibrary.TabStop = false;
            this.groupBoxLibrary.Text = "Well library";
            // 
            // textBoxWellLibraryLocation
            // 
            this.textBoxWellLibraryLocation.Location = new System.Drawing.Point(354, 341);
            this.textBoxWellLibraryLocation.Name = "textBoxWellLibraryLocation";
            this.textBoxWellLibraryLocation.Size = new System.Drawing.Size(214, 20);
            this.textBoxWellLibraryLocation.TabIndex = 15;
            // 
            // buttonWellLibraryLocationBrowser
            // 
            this.buttonWellLibraryLocationBrowser.Location = new System.Drawing.Point(574, 341);
            this.buttonWellLibraryLocationBrowser.Name = "buttonWellLibraryLocationBrowser";
            this.buttonWellLibraryLocationBrowser.Size = new System.Drawing.Size(33, 23);
            this.buttonWellLibraryLocationBrowser.TabIndex = 16;
            this.buttonWellLibraryLocationBrowser.Text = "...";
            this.buttonWellLibraryLocationBrowser.UseVisualStyleBackColor = true;
            this.buttonWellLibraryLocationBrowser.Click += new System.EventHandler(this.buttonWellLibraryLocationBrowser_Click);
            // 
            // CaseDefUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ContextMenuStrip = this.contextMenuStrip;
            this.Controls.Add(this._groupBoxWellInfo);
            this.Controls.Add(this.buttonWellLibraryLocationBrowser);
            this.Controls.Add(this.textBoxWellLibraryLocation);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBoxLibrary);
            this.Controls.Add(this.importExportCaseDefGroupBox);
            this.Name = "CaseDefUserControl";
            this.Size = new System.Drawing.Size(615, 484);
            ((System.ComponentModel.ISupportInitialize)(this._dataViewBindingSource)).EndInit();
            this._groupBoxWellInfo.ResumeLayout(false);
            this._groupBoxWellInfo.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.importExportCaseDefGroupBox.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.groupBoxLibrary.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox authorTextBox;
        private System.Windows.Forms.TextBox informationTextBox;
        private System.Windows.Forms.TextBox _wellTextBox;
        private System.Windows.Forms.TextBox _fieldTextBox;
        private System.Windows.Forms.CheckBox annulusCheckBox;
        private System.Windows.Forms.CheckBox steadyStateCheckBox;
        private System.Windows.Forms.GroupBox _groupBoxWellInfo;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox drillingfluidCheckbox;
        private System.Windows.Forms.BindingSource _dataViewBindingSource;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.CheckBox inhibitorCheckBox;
        private System.Windows.Forms.RadioButton radioButtonEtOH;
        private System.Windows.Forms.RadioButton radioButtonMeOH;
        private System.Windows.Forms.RadioButton radioButtonMeg;
        private System.Windows.Forms.GroupBox importExportCaseDefGroupBox;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem importWellToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportWellToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBoxLibrary;
        private System.Windows.Forms.TextBox textBoxWellLibraryLocation;
        private System.Windows.Forms.Button wellImportButton;
        private System.Windows.Forms.Button wellExportbutton;
        private System.Windows.Forms.Button libraryAddWellButton;
        private System.Windows.Forms.Button libraryImportButton;
        private System.Windows.Forms.Button buttonWellLibraryLocationBrowser;
    }
}
