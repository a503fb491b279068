/*
 * Hosts the equipment editor: a hosted WPF view on the left, with a well schematic and an
 * equipment plot chart on the right, all fed by one EquipmentDataView. Each ProjectChanged event
 * from the manager unhooks and disposes the old data view, then builds a new one from the
 * manager's case and tag generators. It then points the binding source, hosted view and schematic
 * at the new view, sets depth units, and re-hooks its events. Most of those events redraw the
 * chart. Selection is kept in step both ways between the schematic and the data view, and bindings
 * on ShowSurvey and ShowWellSchematic collapse the plot panels.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using O4W.Plot;
using Steema.TeeChart.Export;
using UnitConversion;
using WellSchematic;
using O4W.DataViewLayer;
using O4W.View;
using ParserWrapper;
using ALDERELToolBox;

namespace O4W
{
    public class EquipmentUserControl : UserControl, IO4WControl
    {
        /// <summary>
        /// Null until the first ProjectChanged event, and replaced on each one after that, so every
        /// handler that reads it works on the current project's view.
        /// </summary>
        private EquipmentDataView _dataView;
        private readonly Manager _manager;

        /// <summary>
        /// Source unit for the schematic depth scale: converting 1.0 from metres to the selected
        /// length unit gives the factor, e.g. about 3.28 when the selected unit is feet.
        /// </summary>
        public const string SiDefaultDepthUnit = "m";

        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer1;
        private System.Windows.Forms.Integration.ElementHost _elementHost;
        private EquipmentView _equipmentView;
        private EquipmentPlotChart _equipmentPlotChart;
        private ContextMenuStrip chartContextMenuStrip;
        private ToolStripMenuItem copyImageToolStripMenuItem;
        private SplitContainer splitContainer2;
        private RadioButton radioButtonSurvey;
        private RadioButton radioButtonWellSchematic;
        /// <summary>
        /// Typed to EquipmentDataView at design time and repointed at the live view on each project
        /// change, so the radio button and split container bindings follow it.
        /// </summary>
        private BindingSource equipmentDataViewBindingSource;
        private Label labelShow;
        private DmlWellSchematic.DmlWellSchematicControl _wellSchematic;
        /// <summary>
        /// Panel1Collapsed is bound to ShowSurvey and Panel2Collapsed to ShowWellSchematic, so the
        /// schematic panel collapses when the survey is shown, and the chart panel collapses when
        /// the schematic is shown.
        /// </summary>
        private SplitContainer _splitContainerPlot;

        #region constructor and initialization

        public EquipmentUserControl(Manager manager)
        {
            _manager = manager;

            // InitializeComponent must run first, because it creates _elementHost, the chart and
            // the schematic that the next lines use.
            InitializeComponent();

            _equipmentView = new EquipmentView();
            _elementHost.Child = _equipmentView;

            // Give the current Tab some special color
            splitContainer1.Panel1.BackColor = SharedResources.O4WBackColor;

            _equipmentPlotChart.Initialize(Steema.TeeChart.Styles.HorizontalAxis.Top);

            // No data view exists until this event fires, so the control shows nothing bound
            // before the first project change.
            manager.ProjectChanged += OnManagerProjectChanged;

            InitializeWellSchematic();

            Manager.SetHelpPage(this, "How_to_use/Equipment/Completion.htm");
        }

        private void InitializeWellSchematic()
        {
            ControlExtensions.WellSchematicInitializer.InitializeWellSchematic(_wellSchematic);
            _wellSchematic.SelectedDmlObjectChanged += OnWellSchematicSelectedDmlObjectChanged;
        }

        private void OnManagerProjectChanged(object sender, EventArgs e)
        {
            if (_manager != null)
            {
                // Remove EquipmentDataViewEvents
                UnhookDataViewEvents();

                if (_dataView != null)
                {
                    // Events are unhooked before disposal so the old view can no longer call into
                    // this control.
                    _dataView.Dispose();
                }

                IVPCTagGenerator tagGeneratorVPC = new VPCTagGeneratorWrapper(_manager.VPCFilePath);
                IESPTagGenerator tagGeneratorESP = new ESPTagGeneratorWrapper(_manager.ESPFilePath, _manager.RuleFilesPath);

                _dataView = new EquipmentDataView(_manager.Case, tagGeneratorVPC, tagGeneratorESP);

                _dataView.Load(_manager.UnitHandler);

                // Both the WinForms binding source and the WPF DataContext are set, because the
                // radio buttons and panels bind through the former and the hosted view through the
                // latter.
                equipmentDataViewBindingSource.DataSource = _dataView;
                _equipmentView.DataContext = _dataView;

                _wellSchematic.Project = _manager.Project;

                // Update unit and scale
                string lengthUnit = _dataView.UnitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken);
                // The scale is the size of one metre in the selected length unit, and it is passed
                // to the schematic together with that unit.
                double scale = Manager.UnitConverter.Convert(O4WConversionToken.LengthUnitToken, SiDefaultDepthUnit, lengthUnit, 1.0);
                _wellSchematic.SetDepthUnit(lengthUnit, scale);

                _equipmentPlotChart.UpdateAxisLabel(_dataView);   

                // Add EquipmentDataViewEvents
                HookDataViewEvents();

                // Forces a survey list reset, which SurveyListChanged handles by rebuilding the
                // survey line, level bands and equipment drawing.
                _dataView.Survey.ResetBindings();
            }
        }

        /// <summary>
        /// Must subscribe exactly the handlers UnhookDataViewEvents removes, or a disposed view
        /// would keep calling into this control.
        /// </summary>
        private void HookDataViewEvents()
        {
            if (_dataView != null)
            {
                _dataView.LevelBandChanged += LevelBandChanged;

                _dataView.EquipmentItems.CollectionChanged += EquipmentItemsCollectionChanged;
                _dataView.EquipmentItems.ItemPropertyChanged += EquipmentItemsItemPropertyChanged;

                _dataView.Survey.ListChanged += SurveyListChanged;

                _dataView.UnitHandler.ClientUnitChanged += OnUnitChanged;

                _dataView.PropertyChanged += OnDataViewPropertyChanged;
            }
        }

        private void UnhookDataViewEvents()
        {
            if (_dataView != null)
            {
                _dataView.LevelBandChanged -= LevelBandChanged;

                _dataView.EquipmentItems.CollectionChanged -= EquipmentItemsCollectionChanged;
                _dataView.EquipmentItems.ItemPropertyChanged -= EquipmentItemsItemPropertyChanged;

                _dataView.Survey.ListChanged -= SurveyListChanged;

                _dataView.UnitHandler.ClientUnitChanged -= OnUnitChanged;

                _dataView.PropertyChanged -= OnDataViewPropertyChanged;
            }
        }
        #endregion constructor and initialization


        #region EvenHandler

        private void LevelBandChanged(object sender, EventArgs e)
        {
            _equipmentPlotChart.UpdateLevelBands(_dataView);
        }

        private void EquipmentItemsItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Redraw all equipments in our collection
            _equipmentPlotChart.DrawAllEquipments(_dataView.EquipmentItems);
        }

        private void EquipmentItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Redraw all equipments in our collection
            _equipmentPlotChart.DrawAllEquipments(_dataView.EquipmentItems);
        }

        /// <summary>
        /// An ItemChanged event updates only the survey point at NewIndex; add, delete or reset
        /// passes null so the whole line is rebuilt. Bands and equipment are redrawn in both cases
        /// because they are placed along the survey.
        /// </summary>
        private void SurveyListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                _equipmentPlotChart.UpdateOriginalSurveyLine(e.NewIndex, _dataView.Survey);
            }
            else
            {
                // Reset all the old vertical points
                _equipmentPlotChart.UpdateOriginalSurveyLine(null, _dataView.Survey);
            }

            _equipmentPlotChart.UpdateLevelBands(_dataView);

            // Redraw all equipments in our collection
            _equipmentPlotChart.DrawAllEquipments(_dataView.EquipmentItems);
        }

        /// <summary>
        /// Equipment drawing depends on the visible axis range, so it is redone after zoom and
        /// undo-zoom.
        /// </summary>
        private void TChart1Zoomed(object sender, EventArgs e)
        {
            // Redraw all equipments in our collection
            _equipmentPlotChart.DrawAllEquipments(_dataView.EquipmentItems);
        }

        private void TChart1UndoneZoom(object sender, EventArgs e)
        {
            // Redraw all equipments in our collection
            _equipmentPlotChart.DrawAllEquipments(_dataView.EquipmentItems);
        }


        /// <summary>
        /// Undo and redo are not supported here: both queries return false and both actions do
        /// nothing.
        /// </summary>
        public bool CanUndo()
        {
            return false;
        }

        public bool CanRedo()
        {
            return false;
        }

        public void Undo()
        {
        }

        public void Redo()
        {
        }
            
        /// <summary>
        /// A length unit change refreshes axes, survey, bands and equipment, and rescales the
        /// schematic depth. A horizontal distance change does the same but leaves the schematic
        /// alone. Other unit changes are ignored.
        /// </summary>
        private void OnUnitChanged(IVarUnitManager sender, VarUnitChangedEventArgs e)
        {
            if (e.strVariableName == O4WConversionToken.LengthUnitToken)
            {
                _equipmentPlotChart.UpdateAxisLabel(_dataView);
                _dataView.Survey.ResetBindings();
                _equipmentPlotChart.UpdateLevelBands(_dataView);
                _equipmentPlotChart.DrawAllEquipments(_dataView.EquipmentItems);

                double scale = Manager.UnitConverter.Convert(O4WConversionToken.LengthUnitToken, SiDefaultDepthUnit, e.strNewUnit, 1.0);
                _wellSchematic.SetDepthUnit(e.strNewUnit, scale);
            }
            else if(e.strVariableName == O4WConversionToken.HorizontalDistanceUnitToken)
            {
                _equipmentPlotChart.UpdateAxisLabel(_dataView);
                _dataView.Survey.ResetBindings();
                _equipmentPlotChart.UpdateLevelBands(_dataView);
                _equipmentPlotChart.DrawAllEquipments(_dataView.EquipmentItems);
            }
        }

        #endregion

        #region Copy image

        private void CopyImageToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (_equipmentPlotChart != null)
            {
                ChartHelper.CopyImage(_equipmentPlotChart);
            }
        }

        #endregion // Copy image


        #region Generation of report of Completion 

        public void GenerateO4WReportFile()
        {
            if (_equipmentPlotChart != null)
            {
                // Path and filename of the image that will be included in the O4W report
                string casePath = _manager.Callback.OLGACasePath;
                string fileName = _manager.DisplayName;
                // The case path and display name are joined without a separator, e.g. "D:\run\"
                // and "W1" give "D:\run\W1_completion." plus the JPEG extension, so the case path
                // must end with a separator.
                string completionImageFile = string.Format(@"{0}{1}_completion.{2}", casePath, fileName, _equipmentPlotChart.Export.Image.JPEG.FileExtension);

                // Exports the chart at 400 by 700 pixels for the report.
                ChartHelper.ExportImage((Steema.TeeChart.TChart) _equipmentPlotChart, completionImageFile, 400, 700);
            }
        }

        #endregion // Generation of report of Completion 

        #region WellSchematic

        private void OnWellSchematicSelectedDmlObjectChanged(object sender, WellSchematic.EventArgs<object> e)
        {
            // A null event argument is ignored, leaving the current selection unchanged.
            if (e != null)
            {
                _dataView.SelectedDmlObject = e.Value;
            }
        }

        private void OnDataViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name is resolved from the lambda rather than a string literal, so a property
            // rename follows automatically.
            if (e.PropertyName == PropertyResolver.GetPropertyName(_dataView, v => v.SelectedDmlObject))
            {
                _wellSchematic.SetSelectedDmlObject(_dataView.SelectedDmlObject);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Only designer-created components are disposed here.
            if (disposing && components != null)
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.labelShow = new System.Windows.Forms.Label();
            this.radioButtonSurvey = new System.Windows.Forms.RadioButton();
            this.radioButtonWellSchematic = new System.Windows.Forms.RadioButton();
            this.equipmentDataViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._splitContainerPlot = new System.Windows.Forms.SplitContainer();
            this._wellSchematic = new DmlWellSchematic.DmlWellSchematicControl();
            this._equipmentPlotChart = new O4W.Plot.EquipmentPlotChart();
            this.chartContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.equipmentDataViewBindingSource)).BeginInit();
            this._splitContainerPlot.Panel1.SuspendLayout();
            this._splitContainerPlot.Panel2.SuspendLayout();
            this._splitContainerPlot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._wellSchematic)).BeginInit();
            this.chartContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._elementHost);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(668, 486);
            this.splitContainer1.SplitterDistance = 400;
            this.splitContainer1.TabIndex = 0;
            // 
            // _elementHost
            // 
            this._elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this._elementHost.Location = new System.Drawing.Point(0, 0);
            this._elementHost.Name = "_elementHost";
            this._elementHost.Size = new System.Drawing.Size(400, 486);
            this._elementHost.TabIndex = 0;
            this._elementHost.Text = "_elementHost";
            this._elementHost.Child = null;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.AutoScroll = true;
            this.splitContainer2.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer2.Panel1.Controls.Add(this.labelShow);
            this.splitContainer2.Panel1.Controls.Add(this.radioButtonSurvey);
            this.splitContainer2.Panel1.Controls.Add(this.radioButtonWellSchematic);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this._splitContainerPlot);
            this.splitContainer2.Size = new System.Drawing.Size(264, 486);
            this.splitContainer2.SplitterDistance = 25;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 1;
            // 
            // labelShow
            // 
            this.labelShow.AutoSize = true;
            this.labelShow.Location = new System.Drawing.Point(6, 6);
            this.labelShow.Name = "labelShow";
            this.labelShow.Size = new System.Drawing.Size(37, 13);
            this.labelShow.TabIndex = 2;
            this.labelShow.Text = "Show:";
            // 
            // radioButtonSurvey
            // 
            this.radioButtonSurvey.AutoSize = true;
            this.radioButtonSurvey.Location = new System.Drawing.Point(150, 4);
            this.radioButtonSurvey.Name = "radioButtonSurvey";
            this.radioButtonSurvey.Size = new System.Drawing.Size(58, 17);
            this.radioButtonSurvey.TabIndex = 1;
            this.radioButtonSurvey.TabStop = true;
            this.radioButtonSurvey.Text = "Survey";
            this.radioButtonSurvey.UseVisualStyleBackColor = true;
            // 
            // radioButtonWellSchematic
            // 
            this.radioButtonWellSchematic.AutoSize = true;
            this.radioButtonWellSchematic.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.equipmentDataViewBindingSource, "ShowWellSchematic", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioButtonWellSchematic.Location = new System.Drawing.Point(47, 4);
            this.radioButtonWellSchematic.Name = "radioButtonWellSchematic";
            this.radioButtonWellSchematic.Size = new System.Drawing.Size(97, 17);
            this.radioButtonWellSchematic.TabIndex = 0;
            this.radioButtonWellSchematic.TabStop = true;
            this.radioButtonWellSchematic.Text = "Well schematic";
            this.radioButtonWellSchematic.UseVisualStyleBackColor = true;
            // 
            // equipmentDataViewBindingSource
            // 
            this.equipmentDataViewBindingSource.DataSource = typeof(O4W.DataViewLayer.EquipmentDataView);
            // 
            // _splitContainerPlot
            // 
            this._splitContainerPlot.DataBindings.Add(new System.Windows.Forms.Binding("Panel1Collapsed", this.equipmentDataViewBindingSource, "ShowSurvey", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._splitContainerPlot.DataBindings.Add(new System.Windows.Forms.Binding("Panel2Collapsed", this.equipmentDataViewBindingSource, "ShowWellSchematic", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._splitContainerPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainerPlot.IsSplitterFixed = true;
            this._splitContainerPlot.Location = new System.Drawing.Point(0, 0);
            this._splitContainerPlot.Name = "_splitContainerPlot";
            this._splitContainerPlot.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainerPlot.Panel1
            // 
            this._splitContainerPlot.Panel1.Controls.Add(this._wellSchematic);
            // 
            // _splitContainerPlot.Panel2
            // 
            this._splitContainerPlot.Panel2.Controls.Add(this._equipmentPlotChart);
            this._splitContainerPlot.Size = new System.Drawing.Size(264, 460);
            this._splitContainerPlot.SplitterDistance = 230;
            this._splitContainerPlot.TabIndex = 2;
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
            this._wellSchematic.Size = new System.Drawing.Size(264, 230);
            this._wellSchematic.TabIndex = 1;
            this._wellSchematic.TotalDepthType = Dml.WellboreGeometry.TotalDepthTypeEnum.MD_RKB;
            this._wellSchematic.UseInitialBitDepth = false;
            // 
            // _equipmentPlotChart
            // 
            this._equipmentPlotChart.Aspect.View3D = false;
            this._equipmentPlotChart.Aspect.ZOffset = 0D;
            this._equipmentPlotChart.Axes.Bottom.Grid.Centered = true;
            this._equipmentPlotChart.Axes.Bottom.MaximumOffset = 2;
            this._equipmentPlotChart.Axes.Bottom.MinimumOffset = 2;
            this._equipmentPlotChart.Axes.Bottom.Title.Caption = "Horizontal Distance";
            this._equipmentPlotChart.Axes.Bottom.Title.Lines = new string[] {
        "Horizontal Distance"};
            this._equipmentPlotChart.Axes.Bottom.Visible = false;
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
            this._equipmentPlotChart.BackColor = System.Drawing.Color.White;
            this._equipmentPlotChart.ContextMenuStrip = this.chartContextMenuStrip;
            this._equipmentPlotChart.Cursor = System.Windows.Forms.Cursors.Default;
            this._equipmentPlotChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this._equipmentPlotChart.Header.Lines = new string[] {
        "Production Equipment"};
            this._equipmentPlotChart.Location = new System.Drawing.Point(0, 0);
            this._equipmentPlotChart.Name = "_equipmentPlotChart";
            this._equipmentPlotChart.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
            this._equipmentPlotChart.Panel.Brush.Color = System.Drawing.Color.White;
            this._equipmentPlotChart.Size = new System.Drawing.Size(264, 226);
            this._equipmentPlotChart.TabIndex = 0;
            this._equipmentPlotChart.UndoneZoom += new System.EventHandler(this.TChart1UndoneZoom);
            this._equipmentPlotChart.Zoomed += new System.EventHandler(this.TChart1Zoomed);
            // 
            // chartContextMenuStrip
            // 
            this.chartContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyImageToolStripMenuItem});
            this.chartContextMenuStrip.Name = "chartContextMenuStrip";
            this.chartContextMenuStrip.Size = new System.Drawing.Size(139, 26);
            // 
            // copyImageToolStripMenuItem
            // 
            this.copyImageToolStripMenuItem.Name = "copyImageToolStripMenuItem";
            this.copyImageToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.copyImageToolStripMenuItem.Text = "Copy image";
            this.copyImageToolStripMenuItem.Click += new System.EventHandler(this.CopyImageToolStripMenuItemClick);
            // 
            // EquipmentUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "EquipmentUserControl";
            this.Size = new System.Drawing.Size(668, 486);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.equipmentDataViewBindingSource)).EndInit();
            this._splitContainerPlot.Panel1.ResumeLayout(false);
            this._splitContainerPlot.Panel2.ResumeLayout(false);
            this._splitContainerPlot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._wellSchematic)).EndInit();
            this.chartContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
