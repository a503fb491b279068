/*
 * Hosts the plot view for a case: a tab control of SplitterPanel chart pages, a time slider with
 * time and depth unit pickers, and a tree of output variables that can be dragged onto charts.
 * Page 0 holds four fixed profile charts built from _staticChartDefinitions, page 1 is the custom
 * page made in the designer, and pages from index 2 on are custom pages the user adds. On
 * Manager.ProjectChanged the case's plot data object is cached in _plot. Load and
 * SimulationFinished refill the variables, time values and units, and Load also rebuilds saved
 * pages and restores the units and time index. Manager.SerializeEvent writes units, time index and
 * one layout per page back to the case in tab order, the same indexing that Load and the register
 * handlers read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using JalbeVio;
using SptToolBox = SPTToolBox;
using SplitterPanel = JalbeVio.SplitterPanel;

namespace O4W.Plot
{
    /// <summary>
    /// Keeps three kinds of tab page: index 0 with fixed charts, index 1 from the designer, and
    /// index 2 and up added at run time. The menu, delete, rename and serialize code all rely on
    /// this order.
    /// </summary>
    public class PlotUserControl : UserControl, IO4WControl
    {
        /// <summary>
        /// Unit that the Manager's profile time values are taken to be in; UpdateTimeTracking
        /// converts from it when another unit is selected.
        /// </summary>
        private const string DefaultTimeUnit = "s";
        private const string DefaultSiDepthUnit = "m";
        private const string DefaultOilfieldTDepthUnit = "ft";

        /// <summary>
        /// Static, so every PlotUserControl instance shares one counter. Each page created at run
        /// time takes its next value into its control names, which keeps those names distinct.
        /// </summary>
        private static int _tabPageCnt;

        /// <summary>
        /// Set by treeView1_ItemDrag and checked by treeView1_DragEnter, so a drop on the tree is
        /// accepted only for a drag that started there.
        /// </summary>
        private DragSource _dragSource = DragSource.None;
        /// <summary>
        /// Case plot data cached by OnProjectChanged. Load and the register handlers read saved
        /// units, time index and layouts from it, and each one checks it for null first.
        /// </summary>
        private Dml.O4WDataPlot _plot;
        /// <summary>
        /// Four fixed chart definitions, in the order GetDefaultLayoutString reads them by index.
        /// </summary>
        private List<StaticChartDefinition> _staticChartDefinitions;
        private IContainer components;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private TabControl tabControl1;
        private TabPage tabPageDefault;
        private TabPage tabPageCustom;
        private TreeView treeView1;
        private SplitterPanel splitterPanelDefault;
        private SplitterPanel splitterPanelCustom;
        private ContextMenuStrip popupMenuTab;
        private ToolStripMenuItem addNewPageToolStripMenuItem;
        private ToolStripMenuItem deletePageToolStripMenuItem;
        private SplitContainer splitContainer3;
        private RichTextBox varDescriptionTextBox;
        private TrackBar timeTrackBar;
        private GroupBox timeSettingsGroupBox;
        private TextBox timeValueTextBox;
        private GroupBox depthGroupBox;
        private ComboBox depthUnitComboBox;
        private ComboBox timeUnitComboBox;
        private BindingSource timeUnitBindingSource;
        private BindingSource depthUnitBindingSource;
        private ToolStripMenuItem renamePageToolStripMenuItem;

        public PlotUserControl(Manager manager)
        {
            // -1 means no time step is selected yet. UpdateTimeTracking clamps it to the slider's
            // minimum once time values exist.
            TimeValueIdx = -1;
            OrigTimeUnit = DefaultTimeUnit;
            OrigDeptUnit = DefaultSiDepthUnit;
            CurrentTimeUnit = DefaultTimeUnit;
            CurrentDeptUnit = DefaultSiDepthUnit;
            DepthUnits = null;
            TimeUnits = null;

            // Built before InitializeComponent, which subscribes
            // splitterPanelDefault_RegisterPlotDefinitions. That handler skips its layout and
            // charts when this list is null, so it has to exist before the panel can call back.
            InitializeStaticChartSettings();
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            splitContainer1.BackColor = SharedResources.O4WBackColor;
            varDescriptionTextBox.BackColor = SharedResources.O4WBackColor;
            SetupToolTips();

            Manager = manager;
            // ProjectChanged fills _plot, which Load needs later. SerializeEvent is where this
            // control writes its state back into the case.
            Manager.ProjectChanged += OnProjectChanged;
            Manager.SerializeEvent += OnSerialize;

            tabControl1.SelectedIndex = 0;
            // Page 0 starts selected, and it shows no variable tree, so the right pane starts
            // hidden; tabControl1_Selected toggles it later.
            splitContainer1.Panel2Collapsed = true;
            treeView1.ExpandAll();

            timeUnitComboBox.DisplayMember = "Unit";
            // An empty ValueMember makes SelectedValue the TimeUnit item itself, while the text
            // shown comes from its Unit property.
            timeUnitComboBox.ValueMember = "";
            timeUnitComboBox.DataSource = timeUnitBindingSource;

            ProfileTimeValues = new List<double>();
            // The list is still empty here, so this takes the disabled branch: the slider and text
            // box are turned off and the text is cleared.
            UpdateTimeTracking(-1);

            depthUnitComboBox.DisplayMember = "Unit";
            depthUnitComboBox.ValueMember = "";
            depthUnitComboBox.DataSource = depthUnitBindingSource;
            // Stays disabled until FillDepthUnits finds more than one depth unit.
            depthUnitComboBox.Enabled = false;

            Manager.SetHelpPage(this, "How_to_use/OutputAndReporting/Output_and_Reporting.htm");
        }

        private void SetupToolTips()
        {
            SptToolBox.TooltipUtility.SetToolTip(timeTrackBar, "Time slider");
        }

        /// <summary>
        /// Local copy of Manager.ProfileTimeValues. An index into it is the slider value, so the
        /// slider range is 0 to Count - 1.
        /// </summary>
        public List<double> ProfileTimeValues { get; set; }

        public List<TimeUnit> TimeUnits { get; set; }

        public List<DepthUnit> DepthUnits { get; set; }

        public string CurrentDeptUnit { get; set; }

        public string CurrentTimeUnit { get; set; }

        //Units set when created. Not all possible units at that time
        public string OrigDeptUnit { get; set; }
        public string OrigTimeUnit { get; set; }

        public Manager Manager { get; private set; }

        /// <summary>
        /// Index into ProfileTimeValues. Only UpdateTimeTracking sets it after construction, and it
        /// clamps the value to the slider range when values exist.
        /// </summary>
        public int TimeValueIdx { get; private set; }

        #region IO4WControl implementations

        /// <summary>
        /// No undo history is kept, so this and CanRedo always report false and Undo and Redo do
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

        #endregion

        private void PlotUserControl_Load(object sender, EventArgs e)
        {
            // Runs first so the time values, unit lists and variable tree exist before saved state
            // is applied to them below.
            UpdatePlotData();

            // Saved state is applied only when a project has already been loaded through
            // OnProjectChanged.
            if (Manager != null && _plot != null)
            {
                CurrentDeptUnit = _plot.Units.Depth;
                CurrentTimeUnit = _plot.Units.Time;
                TimeValueIdx = _plot.TimevalueIdx;

                // Fallback in case of null or empty value
                if (string.IsNullOrEmpty(CurrentTimeUnit))
                    CurrentTimeUnit = DefaultTimeUnit;
                // Each unit falls back to its own default. A saved depth unit that is missing
                // becomes "m", even for an oil-field unit set.
                if (string.IsNullOrEmpty(CurrentDeptUnit))
                    CurrentDeptUnit = DefaultSiDepthUnit;

                //Reload saved plots
                for (int i = 2; i < _plot.PlotLayouts.Count; i++) //First 2 static plot sheets
                    CreateNewCustomTabPageWithSplitter(i, _plot.PlotLayouts[i].Title, _plot.PlotLayouts[i].Layout, true);
                // Gives the designer custom page its saved layout now, as the pages above get theirs.
                splitterPanelDefaultCustom_RegisterPlotDefinitions(splitterPanelCustom);

                // Clamps the saved index to the current time values and redraws every chart,
                // including the pages just rebuilt.
                UpdateTimeTracking(TimeValueIdx);

                // FindString matches by prefix and returns -1 when nothing matches, which leaves
                // the combo with no selection.
                var idx = timeUnitComboBox.FindString(CurrentTimeUnit);
                timeUnitComboBox.SelectedIndex = idx;

                idx = depthUnitComboBox.FindString(CurrentDeptUnit);
                depthUnitComboBox.SelectedIndex = idx;
            }
            SptToolBox.EnterKeySupport.EnableEnterKeySupport(this);
        }

        private void OnProjectChanged(object sender, EventArgs e)
        {
            // Takes the plot data from the new case. It is read again on the next Load or register
            // callback, and this handler does not change pages that already exist.
            var manager = sender as Manager;
            if (manager != null)
            {
                _plot = manager.Case.ApplicationData.O4WData.Plot;
            }
        }

        private void OnSerialize(object sender, EventArgs e)
        {
            var manager = sender as Manager;
            // Until the page is shown its saved pages are not rebuilt, so the case keeps them as read.
            if (manager != null && Created && manager.Case.ApplicationData.O4WData != null &&
                manager.Case.ApplicationData.O4WData.Plot != null &&
                manager.Case.ApplicationData.O4WData.Plot.Units != null &&
                manager.Case.ApplicationData.O4WData.Plot.PlotLayouts != null)
            {
                // Units and time index are written first, then the layouts are rebuilt in full
                // from the tabs.
                manager.Case.ApplicationData.O4WData.Plot.Units.Depth = CurrentDeptUnit;
                manager.Case.ApplicationData.O4WData.Plot.Units.Time = CurrentTimeUnit;
                manager.Case.ApplicationData.O4WData.Plot.Units.OriginalDepth = OrigDeptUnit;
                manager.Case.ApplicationData.O4WData.Plot.Units.OriginalTime = OrigTimeUnit;
                manager.Case.ApplicationData.O4WData.Plot.TimevalueIdx = TimeValueIdx;

                // Cleared and re-added in tab order, so entry 0 is the default page, entry 1 the
                // designer custom page and entries 2 and up the added pages. This matches how Load
                // and the register handlers index PlotLayouts.
                manager.Case.ApplicationData.O4WData.Plot.PlotLayouts.Clear();
                foreach (TabPage tabPage in tabControl1.Controls)
                {
                    foreach (var ctrl in tabPage.Controls)
                    {
                        var splitter = ctrl as SplitterPanel;
                        if (splitter != null)
                        {
                            var layout = new Dml.PageLayout {Title = tabPage.Text, Layout = splitter.GetPlotLayout()};
                            manager.Case.ApplicationData.O4WData.Plot.PlotLayouts.Add(layout);
                        }
                    }
                }
            }
        }

        private void popupMenuTab_Opening(object sender, CancelEventArgs e)
        {
            addNewPageToolStripMenuItem.Enabled = true;
            deletePageToolStripMenuItem.Enabled = true;
            renamePageToolStripMenuItem.Enabled = true;

            // Page 0 allows no menu action. Page 1 allows only adding a page after it. Added pages
            // allow add, delete and rename.
            if (tabControl1.SelectedIndex >= 0 && tabControl1.SelectedIndex <= 1)
            {
                deletePageToolStripMenuItem.Enabled = false;
                renamePageToolStripMenuItem.Enabled = false;
                if (tabControl1.SelectedIndex == 0)
                {
                    addNewPageToolStripMenuItem.Enabled = false;
                }
            }
        }

        private void addNewPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The guard mirrors the menu rule, so a page can never be added before page 1.
            if (tabControl1.SelectedTab != null && tabControl1.SelectedIndex >= 1)
            {
                CreateNewCustomTabPageWithSplitter(tabControl1.SelectedIndex, "Custom Plots", null, false);
            }
        }

        /// <summary>
        /// When i_bSerialized is true, the page is rebuilt from a saved title and layout without
        /// prompting and is not selected. When it is false, a new empty page is made, named by the
        /// user in a dialog, and selected. In both cases the page is inserted just after index
        /// i_insertIdx.
        /// </summary>
        private void CreateNewCustomTabPageWithSplitter(int i_insertIdx, string i_defaultTitle, string i_layout, bool i_bSerialized)
        {
            if (tabControl1.TabPages.Count > 0)
            {
                TabPage refPage = tabControl1.TabPages[1]; //use 1 since the default plots should not be changed
                if (!i_bSerialized)
                    refPage = tabControl1.TabPages[i_insertIdx]; //use supplied index for serialized sheets

                if (refPage != null)
                {
                    var splitterPanel = new SplitterPanel
                    {
                        AllowDrop = true,
                        LoadSaveAllMenu = true,
                        LoadSaveMenu = true,
                        Location = new Point(3, 0),
                        Name = $"splitterPanelCustom_{_tabPageCnt}",
                        Size = new Size(555, 312)
                    };

                    // Overrides the initial size with the reference page's client size, so the new
                    // panel fills a page of the same size.
                    splitterPanel.Size = new Size(refPage.ClientSize.Width, refPage.ClientSize.Height);
                    splitterPanel.TabIndex = 0;
                    splitterPanel.UseParentCaption = false;
                    splitterPanel.LoadSaveAllMenu = false;
                    splitterPanel.PlotManager = Manager;
                    splitterPanel.SplitterWidth = 2;
                    splitterPanel.StaticLayout = false;
                    splitterPanel.AllowDrop = true;
                    splitterPanel.LoadChartDef = true;
                    splitterPanel.LoadChartDefAsText = true;
                    splitterPanel.SaveChartDef = true;
                    splitterPanel.SaveChartDefAsText = true;

                    // A saved layout is split into lines and handed over as InitialLayout. New
                    // pages and empty saved layouts start with no layout.
                    if (i_bSerialized && !splitterPanel.IsPlotLayoutEmpty(i_layout))
                    {
                        string[] delimiter = { "\n" };
                        splitterPanel.InitialLayout = ConvertStringToArray(i_layout, delimiter);
                    }

                    // Gives the new panel the single "CustomPlot" prototype through
                    // RegisterCustomPlotDefinitions when the panel asks for its definitions.
                    splitterPanel.RegisterPlotDefinitions += splitterPanelCustom_RegisterPlotDefinitions;

                    var tabPageCustom = new TabPage
                    {
                        Controls = { splitterPanel },
                        Location = new Point(4, 22),
                        Name = $"tabPageCustom_{_tabPageCnt}",
                        Padding = new Padding(3),
                        Size = new Size(refPage.ClientSize.Width, refPage.ClientSize.Height)
                    };

                    if (!i_bSerialized)
                    {
                        // If it's a new tab page, add popup for naming it.
                        // If it's a deserialize wakeup, use the name tha is in the case
                        ChartTitleEditDlg dlg = new ChartTitleEditDlg { DialogTitle = "Page Name", ChartTitle = i_defaultTitle };
                        dlg.ShowDialog();
                        tabPageCustom.Text = dlg.ChartTitle;
                    }
                    else {
                        tabPageCustom.Text = i_defaultTitle;
                    }
                    tabPageCustom.UseVisualStyleBackColor = true;

                    // Insert lands right after the reference index. Example: on load with 2 pages,
                    // saved index 2 gives 3 < 2 false, so Add puts it at index 2; index 3 is then
                    // appended at 3, which keeps the saved order. Choosing page 1 of 4 inserts at
                    // 2.
                    int insertIdx = i_insertIdx;
                    int cnt = tabControl1.TabPages.Count;
                    if (insertIdx + 1 < cnt)
                        tabControl1.TabPages.Insert(insertIdx + 1, tabPageCustom);
                    else
                        tabControl1.TabPages.Add(tabPageCustom);

                    if (!i_bSerialized)
                        tabControl1.SelectedIndex = insertIdx + 1;

                    // On first load the panel is told to update so its charts draw with the
                    // current time index and units.
                    splitterPanel.Load += splitterPanel_Load;
                    tabControl1.Refresh();

                    // Incremented only after a page is built, so no two pages from this counter
                    // share a name.
                    _tabPageCnt++;
                }
            }
        }

        private void deletePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TabPage selectedTab = tabControl1.SelectedTab;
            int selectedIdx = tabControl1.SelectedIndex;
            // Only added pages (index 2 and up) can be removed. Index - 1 is then at least 1, so
            // the selection never falls onto the fixed page.
            if (selectedTab != null && selectedIdx > 1)
            {
                // Plots are removed from the panel before its page leaves the tab control.
                foreach (var ctrl in selectedTab.Controls)
                {
                    var splitterPanel = ctrl as SplitterPanel;
                    if (splitterPanel != null)
                        splitterPanel.RemoveAllPlots();
                }
                tabControl1.TabPages.Remove(selectedTab);
                tabControl1.SelectedIndex = selectedIdx - 1;
            }
        }

        private void renamePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TabPage selectedTab = tabControl1.SelectedTab;
            // This repeats the menu rule, so the fixed page and the designer page keep their
            // designer titles.
            if (selectedTab != null && tabControl1.SelectedIndex > 1) //Rename not allowed on default sheets
            {
                ChartTitleEditDlg dlg = new ChartTitleEditDlg {DialogTitle = "Page Name", ChartTitle = selectedTab.Text};
                dlg.ShowDialog();
                selectedTab.Text = dlg.ChartTitle;
            }
        }

        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // The fixed charts take no dragged variables, so the variable tree pane is hidden for
            // page 0.
            if (e.TabPageIndex == 0)
            {
                splitContainer1.Panel2Collapsed = true;
                return;
            }

            splitContainer1.Panel2Collapsed = false;

            // The tree is rebuilt on every switch to a chart page, so it shows the Manager's
            // current output variables.
            UpdatePlotVarSelectionList();

            TabPage selectedTab = e.TabPage;
            if (selectedTab != null)
            {
                foreach (var ctrl in selectedTab.Controls)
                {
                    var splitterPanel = ctrl as SplitterPanel;
                    if (splitterPanel != null)
                        splitterPanel.NotifyAll(SplitterPanel.Aspect.UPDATE);
                }
            }
        }

        private void splitContainer2_Panel2_Resize(object sender, EventArgs e)
        {
            // The tab control is sized by hand to fill the lower panel.
            tabControl1.Size = new Size(splitContainer2.Panel2.ClientSize.Width, splitContainer2.Panel2.ClientSize.Height);

            // Need to update container both when they are needed and afterwards. This since invisible charts
            // would draw themselves in other containers otherwise
            TabPage selectedTab = this.tabControl1.SelectedTab ?? this.tabPageDefault;
            // Every page's panel gets the selected page's client size, not only the visible one.
            // Pages share one tab control, so their client areas have the same size.
            foreach (var tabPage in tabControl1.Controls)
            {
                foreach (var ctrl in ((TabPage)tabPage).Controls)
                {
                    var splitterPanel = ctrl as SplitterPanel;
                    if (splitterPanel != null)
                        splitterPanel.Size = new Size(selectedTab.ClientSize.Width, selectedTab.ClientSize.Height);
                }
            }
        }

        /// <summary>
        /// Static because it only uses the sender. It serves both splitterPanelDefault and each
        /// page added at run time.
        /// </summary>
        private static void splitterPanel_Load(object sender, EventArgs e)
        {
            var splitterPanel = sender as SplitterPanel;
            if (splitterPanel != null)
            {
                splitterPanel.NotifyAll(SplitterPanel.Aspect.UPDATE);
            }
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            varDescriptionTextBox.Text = "";
            // Only leaf nodes that are not headers describe a variable. Header nodes carry the
            // string "Header" as their Tag, and variable nodes carry a VarTag.
            if (node.GetNodeCount(true) == 0 && node.Tag.ToString() != "Header")
            {
                var variable = node.Tag as SplitterPanel.VarTag;
                if (variable != null)
                {
                    string varUnit = variable.VarUnit;
                    // An empty unit is shown as "No unit" so the Unit line is never blank.
                    if (varUnit.Length == 0)
                        varUnit = "No unit";
                    varDescriptionTextBox.Text = string.Format("Name:\t{0}\nUnit:\t{1}\nPosition:\t{2}\n\n{3}",
                        variable.Name, varUnit, variable.GetPosDescription(false), variable.Description);
                }
            }
        }

        private void treeView1_DragEnter(object sender, DragEventArgs e)
        {
            var value = e.Data.GetData(typeof(SplitterPanel.VariableDragTag));
            var tag = value as SplitterPanel.VariableDragTag;
            e.Effect = DragDropEffects.None;

            // A move is allowed only for a VariableDragTag whose drag this tree started and whose
            // source allows Move. Every other drag gets no effect.
            if (null != tag && _dragSource == DragSource.VariableTreeView &&
                (e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
            {
                e.Effect = DragDropEffects.Move;
            }
        }
 
        private void treeView1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                var node = (TreeNode)e.Item;
                if (node.GetNodeCount(true) == 0 && node.Tag.ToString() != "Header")
                {
                    var variable = node.Tag as SplitterPanel.VarTag;
                    if (variable != null)
                    {
                        _dragSource = DragSource.VariableTreeView;

                        // FullPath joins node texts with a backslash, so typeStr[0] is the root
                        // node text that chooses the plot kind. Example: a path starting "Profile
                        // Plot Variables" with variable "PT" gives a Profile chart whose X is the
                        // current depth unit titled "MD" and whose Y is PT's own unit.
                        string[] sep = { "\\" };
                        string[] typeStr = node.FullPath.Split(sep, StringSplitOptions.RemoveEmptyEntries);

                        string xUnit = string.Empty, zUnit = string.Empty, xTitle = string.Empty, yUnit = string.Empty, yTitle = string.Empty;
                        SplitterPanel.PlotType plotType = SplitterPanel.PlotType.Undefined;

                        if (typeStr[0].Equals("Trend Plot Variables"))
                        {
                            plotType = SplitterPanel.PlotType.Trend;
                            xUnit = CurrentTimeUnit;
                            yUnit = variable.VarUnit;
                            xTitle = "Time";
                            yTitle = variable.Name;
                        }
                        else if (typeStr[0].Equals("Profile Plot Variables"))
                        {
                            // The Geometry variable is plotted against horizontal distance, so
                            // both axes use the depth unit.
                            if (variable.Name.Equals("Geometry"))
                            {
                                plotType = SplitterPanel.PlotType.Geometry;

                                xUnit = yUnit = CurrentDeptUnit;
                                xTitle = "Horizontal distance";
                                yTitle = variable.Name;
                            }
                            else
                            {
                                plotType = SplitterPanel.PlotType.Profile;

                                xUnit = CurrentDeptUnit;
                                yUnit = variable.VarUnit;
                                xTitle = "MD";
                                yTitle = variable.Name;
                            }
                            // Profile charts vary with time, so the time unit goes on Z. Trend
                            // charts have time on X and leave Z empty.
                            zUnit = CurrentTimeUnit;
                        }

                        // Any other root leaves PlotType Undefined and the units and titles empty.
                        // The chart title starts empty as well.
                        var chartTag = new SplitterPanel.ChartTag
                        {
                            PlotType = plotType,
                            PlotTitle = "",
                            XTitle = xTitle,
                            XUnit = xUnit,
                            YTitle = yTitle,
                            YUnit = yUnit,
                            ZUnit = zUnit
                        };
                        var varDragTag = new SplitterPanel.VariableDragTag(chartTag, variable);
                        // The VarTag and the axis setup travel together as one drag payload,
                        // offered only as a Move.
                        DoDragDrop(varDragTag, DragDropEffects.Move);
                    }
                }
            }
        }

        private void PlotUserControl_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // On a drop or a cancel, each page's AddChartForm is hidden, so no panel keeps it open
            // once the drag ends.
            if (e.Action == DragAction.Drop || e.Action == DragAction.Cancel)
            {
                for (int i = 0; i < tabControl1.TabPages.Count; i++)
                {
                    TabPage tabPage = tabControl1.TabPages[i];
                    foreach (var ctrl in tabPage.Controls)
                    {
                        var splitterPanel = ctrl as SplitterPanel;
                        if (splitterPanel != null)
                            splitterPanel.AddChartForm.Hide(); //To be sure splitter panel is reset after drag/drop
                    }
                }
            }
        }

        private void timeTrackBar_ValueChanged(object sender, EventArgs e)
        {
            UpdateTimeTracking(timeTrackBar.Value);
        }

        private void depthUnitComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Redraws only when the unit really changes. FillDepthUnits detaches this handler
            // while it refills the list, so refilling does not redraw.
            if (!CurrentDeptUnit.Equals(depthUnitComboBox.Text))
            {
                CurrentDeptUnit = depthUnitComboBox.Text;
                UpdateAllCharts();
            }
        }

        private void timeUnitComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!CurrentTimeUnit.Equals(timeUnitComboBox.Text))
            {
                CurrentTimeUnit = timeUnitComboBox.Text;
                // The time index stays the same. Calling this method again converts the shown time
                // into the new unit and updates every chart.
                UpdateTimeTracking(TimeValueIdx);
            }
        }

        /// <summary>
        /// Builds the four profile charts of page 0, each with the fixed units passed to its
        /// ChartTag and with one or more variables per chart. Their IDStr values must match the
        /// "Plot" lines of GetDefaultLayoutString, and that method needs at least four entries
        /// here.
        /// </summary>
        private void InitializeStaticChartSettings()
        {
            _staticChartDefinitions = new List<StaticChartDefinition>();

            // PT
            List<SplitterPanel.VarTag> ptTags = new List<SplitterPanel.VarTag>();
            SplitterPanel.VarTag ptTag = new SplitterPanel.VarTag { Name = "PT" }; ptTags.Add(ptTag);
            StaticChartDefinition ptDef =
                new StaticChartDefinition("DefaultPTPlot", new SplitterPanel.ChartTag(
                    SplitterPanel.PlotType.Profile, "Pressure", "m", "bar", "s", "MD", "PT"), ptTags);
            _staticChartDefinitions.Add(ptDef);

            // TM
            List<SplitterPanel.VarTag> tmTags = new List<SplitterPanel.VarTag>();
            SplitterPanel.VarTag tmTag = new SplitterPanel.VarTag { Name = "TM" }; tmTags.Add(tmTag);
            StaticChartDefinition tmDef =
                new StaticChartDefinition("DefaultTMPlot", new SplitterPanel.ChartTag(
                    SplitterPanel.PlotType.Profile, "Fluid Temperature", "m", "C", "s", "MD", "TM"), tmTags);
            _staticChartDefinitions.Add(tmDef);

            // HOL HOLWT
            List<SplitterPanel.VarTag> holTags = new List<SplitterPanel.VarTag>();
            SplitterPanel.VarTag holTag = new SplitterPanel.VarTag { Name = "HOL" }; holTags.Add(holTag);
            SplitterPanel.VarTag holwtTag = new SplitterPanel.VarTag { Name = "HOLWT" }; holTags.Add(holwtTag);
            StaticChartDefinition holDef =
                new StaticChartDefinition("DefaultHOL_HOLWTPlot", new SplitterPanel.ChartTag(
                    SplitterPanel.PlotType.Profile, "Volume fraction liquid", "m", "", "s", "MD", "HOL HOLWT"), holTags);
            _staticChartDefinitions.Add(holDef);

            // QT QLT QLWT
            List<SplitterPanel.VarTag> qtTags = new List<SplitterPanel.VarTag>();
            SplitterPanel.VarTag qtTag = new SplitterPanel.VarTag { Name = "QT" }; qtTags.Add(qtTag);
            SplitterPanel.VarTag qltTag = new SplitterPanel.VarTag { Name = "QLT" }; qtTags.Add(qltTag);
            SplitterPanel.VarTag qlwtTag = new SplitterPanel.VarTag { Name = "QLWT" }; qtTags.Add(qlwtTag);
            StaticChartDefinition qtDef =
                new StaticChartDefinition("DefaultQT_QLT_QLWTPlot", new SplitterPanel.ChartTag(
                    SplitterPanel.PlotType.Profile, "Total volume flow rate", "m", "m3/s", "s", "MD", "QT QLT QLWT"), qtTags);
            _staticChartDefinitions.Add(qtDef);
        }

        /// <summary>
        /// Called when a simulation run ends. Refetches variables, time values and units, so new
        /// results reach the slider and the charts.
        /// </summary>
        public void SimulationFinished()
        {
            UpdatePlotData();
        }

        private void UpdatePlotData()
        {
            // Comes first because UpdateTimeTracking at the end converts from OrigTimeUnit.
            // FillTimeValues sets the slider range before that clamp runs.
            UpdateOriginalUnits();
            UpdatePlotVarSelectionList();
            FillTimeValues();
            FillTimeUnits();
            FillDepthUnits();
            SplitterPanel panel = splitterPanelDefault;
            // Only the fixed page is refreshed here. Every page then gets an update through
            // UpdateTimeTracking.
            panel.NotifyAll(SplitterPanel.Aspect.REFRESH);
            UpdateTimeTracking(TimeValueIdx);
        }

        private void UpdateOriginalUnits()
        {
            OrigTimeUnit = DefaultTimeUnit;
            OrigDeptUnit = DefaultSiDepthUnit;
            // Time always starts in seconds. Depth starts in feet for the "OilField" unit set and
            // in metres for any other set.
            if (Manager != null && Manager.ClientUnits.DefaultUnitSet == "OilField")
            {
                OrigDeptUnit = DefaultOilfieldTDepthUnit;
            }
        }

        private void UpdatePlotVarSelectionList()
        {
            if (Manager != null)
            {
                treeView1.BeginUpdate();
                // The whole tree is rebuilt each time. The first root added becomes Nodes[0] and
                // the second Nodes[1], which AddVariableTreeNode uses to find the trend and
                // profile roots.
                treeView1.Nodes.Clear();

                var treeNodeHeaderMap = new Dictionary<string, TreeNode>();
                if (Manager.TrendPlotOutputVariables != null)
                {
                    // Populate "Trend Plot Variables"
                    var trendHeader = new TreeNode("Trend Plot Variables") {Tag = "Header"};
                    treeView1.Nodes.Add(trendHeader);

                    foreach (var trendVar in Manager.TrendPlotOutputVariables)
                    {
                        var tag = new SplitterPanel.VarTag(trendVar);
                        string unit = tag.VarUnit;

                        // Trend nodes show their unit in square brackets and profile nodes in
                        // parentheses.
                        var varNode = new TreeNode($"{tag.Name} [{unit}]") { Tag = tag, ToolTipText = tag.Description };
                        AddVariableTreeNode(true, varNode, treeNodeHeaderMap);
                    }
                }

                // Cleared so that branch and position headers from the trend root are not reused
                // under the profile root.
                treeNodeHeaderMap.Clear();
                if (Manager.ProfilePlotOutputVariables != null)
                {
                    // Populate "Profile Plot Variables"
                    var profileHeader = new TreeNode("Profile Plot Variables") { Tag = "Header" };
                    treeView1.Nodes.Add(profileHeader);

                    foreach (var profileVar in Manager.ProfilePlotOutputVariables)
                    {
                        var tag = new SplitterPanel.VarTag(profileVar);
                        // Do not add annulus profile variables.
                        if (!tag.Branch.Contains("_AnnulusDef"))
                        {
                            string name = tag.Name;
                            string unit = tag.VarUnit;

                            var varNode = new TreeNode($"{name} ({unit})") { Tag = tag, ToolTipText = tag.Description };
                            AddVariableTreeNode(false, varNode, treeNodeHeaderMap);
                        }
                    }

                }

                treeView1.EndUpdate();
                treeView1.ExpandAll();
                treeView1.ShowNodeToolTips = true;
            }
        }

// Used when variables are available using their name, branch, location etc.
        private void AddVariableTreeNode(bool bTrend, TreeNode node, Dictionary<string, TreeNode> treeNodeHeaderMap)
        {
            if (node != null)
            {
                var varTag = node.Tag as SplitterPanel.VarTag;
                if (varTag != null)
                {
                    string posDesc = varTag.GetPosDescription(false);

                    if (!treeNodeHeaderMap.TryGetValue(posDesc, out TreeNode posHeader))
                    {
                        // Section and boundary variables get two levels: a branch header under the
                        // root, then a local position header under that branch.
                        if (varTag.IsSection() || varTag.IsBoundary())
                        {
                            string sectionLocalPosDesc = varTag.GetLocalPosDescription(false);
                            string branch = varTag.Branch;

                            if (!treeNodeHeaderMap.TryGetValue(branch, out TreeNode pipeHeader))
                            {
                                pipeHeader = new TreeNode(branch) {Tag = "Header"};
                                TreeNode profileNode = treeView1.Nodes[bTrend ? 0 : 1];
                                profileNode.Nodes.Add(pipeHeader);
                                treeNodeHeaderMap.Add(branch, pipeHeader);
                            }

                            posHeader = new TreeNode(sectionLocalPosDesc) {Tag = "Header"};
                            pipeHeader.Nodes.Add(posHeader);
                            treeNodeHeaderMap.Add(posDesc, posHeader);
                        }
                        else
                        {
                            // Check if it's a global variable, insert it first in header
                            bool isGlobal = varTag.IsGlobal();

                            string localPosDesc = varTag.GetLocalPosDescription(false);
                            posHeader = new TreeNode(localPosDesc) { Tag = "Header"};
                            // Global variables get their header at the top of Nodes[0], whatever
                            // the value of bTrend is.
                            if (isGlobal)
                            {
                                TreeNode profileNode = treeView1.Nodes[0];
                                profileNode.Nodes.Insert(0, posHeader);
                            }
                            else
                            {
                                int headerIdx = bTrend ? 0 : 1; //treeView1.Nodes index for Trend or Profile
                                treeView1.Nodes[headerIdx].Nodes.Add(posHeader);
                            }
                            treeNodeHeaderMap.Add(posDesc, posHeader);
                        }
                    }

                    // Insert variable before last header in node list
                    if (!node.Tag.Equals("Header") && posHeader.Nodes.Count > 0)
                    {
                        int nodeIdx = posHeader.Nodes.Count - 1;
                        for (; nodeIdx >= 0; nodeIdx--)
                        {
                            if (!posHeader.Nodes[nodeIdx].Tag.Equals("Header"))
                                break;
                        }
                        posHeader.Nodes.Insert(nodeIdx + 1, node);
                    }
                    else
                    {
                        posHeader.Nodes.Add(node);
                    }
                }
            }
        }

        private void FillTimeValues()
        {
            if (Manager != null)
            {
                if (ProfileTimeValues != null)
                    ProfileTimeValues.Clear();
                else
                    ProfileTimeValues = new List<double>();

                // A single time value cannot be slid through, so fewer than two leave the list
                // empty, and UpdateTimeTracking then disables the slider. Example: 5 values give
                // range 0 to 4 with a tick every 4 steps, so ticks show at the two ends only.
                if (Manager.ProfileTimeValues != null && Manager.ProfileTimeValues.Count() > 1)
                {
                    ProfileTimeValues.AddRange(Manager.ProfileTimeValues);
                    timeTrackBar.SetRange(0, (ProfileTimeValues.Count - 1));
                    timeTrackBar.TickFrequency = (ProfileTimeValues.Count - 1);
                }
            }
        }

        private void FillTimeUnits()
        {
            if (Manager != null)
            {
                // Detached while the list is refilled and reselected, so those changes do not run
                // the handler. It is attached again at the end on every path through the method.
                timeUnitComboBox.SelectedIndexChanged -= timeUnitComboBox_SelectedIndexChanged;
                if (timeUnitBindingSource != null)
                {
                    timeUnitBindingSource.Clear();
                    timeUnitComboBox.Enabled = false;
                }

                var timeUnit = Manager.TimeUnits;
                // The combo is enabled only when there is a real choice of more than one unit.
                // UpdateTimeTracking still enables it whenever time values exist.
                if (timeUnit != null && timeUnit.Count() > 1)
                {
                    foreach (string unit in timeUnit)
                    {
                        if (timeUnitBindingSource != null)
                            timeUnitBindingSource.Add(new TimeUnit(unit));
                    }

                    var idx = timeUnitComboBox.FindString(CurrentTimeUnit);
                    timeUnitComboBox.SelectedIndex = idx;
                    timeUnitComboBox.Enabled = true;
                }
                timeUnitComboBox.SelectedIndexChanged += timeUnitComboBox_SelectedIndexChanged;
            }
        }

        private void FillDepthUnits()
        {
            if (Manager != null)
            {
                // Same refill pattern as FillTimeUnits: detach the handler, clear, disable, then
                // refill and reselect only when there is more than one unit.
                depthUnitComboBox.SelectedIndexChanged -= depthUnitComboBox_SelectedIndexChanged;
                if (depthUnitBindingSource != null)
                {
                    depthUnitBindingSource.Clear();
                    depthUnitComboBox.Enabled = false;
                }

                var depthUnit = Manager.DepthUnits;
                if (depthUnit != null && depthUnit.Count() > 1)
                {
                    foreach (string unit in depthUnit)
                    {
                        if (depthUnitBindingSource != null)
                            depthUnitBindingSource.Add(new DepthUnit(unit));
                    }

                    var idx = depthUnitComboBox.FindString(CurrentDeptUnit);
                    depthUnitComboBox.SelectedIndex = idx;
                    depthUnitComboBox.Enabled = true;
                }
                depthUnitComboBox.SelectedIndexChanged += depthUnitComboBox_SelectedIndexChanged;
            }
        }

        private void UpdateTimeTracking(int i_idx)
        {
            TimeValueIdx = i_idx;
            // A negative index passes this check and is clamped to 0 below. Example: with 5
            // values, -1 becomes 0. An index of 5 or more, or an empty list, takes the disabled
            // branch and leaves TimeValueIdx as passed.
            if (ProfileTimeValues != null && ProfileTimeValues.Count > 0 && i_idx < ProfileTimeValues.Count)
            {
                timeTrackBar.Enabled = true;
                if (TimeValueIdx > timeTrackBar.Maximum)
                {
                    TimeValueIdx = timeTrackBar.Maximum;
                }
                else if (TimeValueIdx < timeTrackBar.Minimum)
                {
                    TimeValueIdx = timeTrackBar.Minimum;
                }
                // Setting Value raises ValueChanged when it differs from the current value, and
                // that calls this method again with the same index.
                timeTrackBar.Value = TimeValueIdx;

                timeUnitComboBox.Enabled = true;
                timeValueTextBox.Enabled = true;

                // Profile times are held in OrigTimeUnit and converted only for display. "g6"
                // keeps six significant digits, so 12345.678 shows as "12345.7".
                double val = ProfileTimeValues[TimeValueIdx];
                if (!OrigTimeUnit.Equals(CurrentTimeUnit))
                    val = Manager.UnitConverter.Convert("TIME", OrigTimeUnit, CurrentTimeUnit, val);

                timeValueTextBox.Text = val.ToString("g6");
            }
            else
            {
                timeTrackBar.Enabled = false;
                timeUnitComboBox.Enabled = false;
                timeValueTextBox.Enabled = false;
                timeTrackBar.Value = 0;
                timeValueTextBox.Text = "";
            }
            // Runs on both branches, so every page redraws for the new time index or unit.
            UpdateAllCharts();
        }

        private void UpdateAllCharts()
        {
            foreach (TabPage tabPage in this.tabControl1.Controls)
            {
                foreach (var ctrl in tabPage.Controls)
                {
                    var splitterPanel = ctrl as SplitterPanel;
                    if (splitterPanel != null)
                        splitterPanel.NotifyAll(SplitterPanel.Aspect.UPDATE);
                }
            }
        }

        private void splitterPanelDefault_RegisterPlotDefinitions(SplitterPanel splitterPanel)
        {
            // The fixed page keeps its layout and offers no chart-definition load or save.
            splitterPanel.StaticLayout = true;
            splitterPanel.PlotManager = Manager;
            splitterPanel.LoadChartDef = false;
            splitterPanel.SaveChartDef = false;
            splitterPanel.LoadChartDefAsText = false;
            splitterPanel.SaveChartDefAsText = false;

            if (_staticChartDefinitions != null)
            {
                string[] delimiter = { "\n" };
                // Starts from the built-in layout. A non-empty saved layout in PlotLayouts[0]
                // replaces it.
                splitterPanel.InitialLayout = ConvertStringToArray(GetDefaultLayoutString(), delimiter);

                if (Manager != null && _plot != null && _plot.PlotLayouts != null && _plot.PlotLayouts.Count >= 1 && 
                    _plot.PlotLayouts[0].Layout != "" && !splitterPanel.IsPlotLayoutEmpty(_plot.PlotLayouts[0].Layout))
                {
                    splitterPanel.InitialLayout = ConvertStringToArray(_plot.PlotLayouts[0].Layout, delimiter);
                }

                splitterPanel.SplitterWidth = 2;
                // Registers each fixed chart under its IDStr, the same name its "Plot" line in the
                // layout refers to.
                foreach (var plotDefinition in _staticChartDefinitions)
                {
                    SplitterPanel.PlotCreator creator = new SplitterPanel.PlotCreator(splitterPanel, plotDefinition.ChartTag.PlotTitle, 
                        plotDefinition.ChartTag, plotDefinition.VarTags);
                    splitterPanel.RegisterPlotDefinition(creator, plotDefinition.ChartTag.PlotTitle, plotDefinition.IDStr);
                }
            }
        }

        /// <summary>
        /// With the four definitions this returns "Ver 0.5\nVer 0.5\nPlot DefaultPTPlot\nPlot
        /// DefaultTMPlot\nVer 0.5\nPlot DefaultHOL_HOLWTPlot\nPlot DefaultQT_QLT_QLWTPlot\n". It
        /// returns "Empty\n" when the list is null.
        /// </summary>
        public string GetDefaultLayoutString()
        {
            string layout = "Empty\n";
            if (_staticChartDefinitions != null)
            {
                int definitionCnt = 0;
                layout = "Ver 0.5\n";
                layout += "Ver 0.5\n";
                layout += "Plot " + _staticChartDefinitions[definitionCnt++].IDStr + "\n";
                layout += "Plot " + _staticChartDefinitions[definitionCnt++].IDStr + "\n";
                layout += "Ver 0.5\n";
                layout += "Plot " + _staticChartDefinitions[definitionCnt++].IDStr + "\n";
                layout += "Plot " + _staticChartDefinitions[definitionCnt++].IDStr + "\n";
            }
            return layout;
        }

        /// <summary>
        /// Handler for pages added at run time. Their saved layout was already set in
        /// CreateNewCustomTabPageWithSplitter, so only the prototype is registered here.
        /// </summary>
        private void splitterPanelCustom_RegisterPlotDefinitions(SplitterPanel splitterPanel)
        {
            RegisterCustomPlotDefinitions(splitterPanel);
        }

        /// <summary>
        /// Handler for the designer page at index 1. It sets the editable flags, takes a non-empty
        /// saved layout from PlotLayouts[1], then registers the custom prototype.
        /// </summary>
        private void splitterPanelDefaultCustom_RegisterPlotDefinitions(SplitterPanel splitterPanel)
        {
            splitterPanel.SplitterWidth = 2;
            splitterPanel.StaticLayout = false;
            splitterPanel.AllowDrop = true;
            splitterPanel.LoadChartDef = true;
            splitterPanel.LoadChartDefAsText = true;
            splitterPanel.SaveChartDef = true;
            splitterPanel.SaveChartDefAsText = true;
            splitterPanel.PlotManager = Manager;
             
            if (Manager != null)
            {
                string[] delimiter = { "\n" };
                if (_plot != null && _plot.PlotLayouts != null && _plot.PlotLayouts.Count >= 2 && 
                    _plot.PlotLayouts[1].Layout != "" && !splitterPanel.IsPlotLayoutEmpty(_plot.PlotLayouts[1].Layout))
                {
                    splitterPanel.InitialLayout = ConvertStringToArray(_plot.PlotLayouts[1].Layout, delimiter);
                }
            }
            RegisterCustomPlotDefinitions(splitterPanel);
        }

        /// <summary>
        /// Each custom panel offers one blank prototype with an empty ChartTag and no variables,
        /// registered under "CustomPlot". Real charts are filled in from dragged variables.
        /// </summary>
        public void RegisterCustomPlotDefinitions(SplitterPanel splitterPanel)
        {
            splitterPanel.PlotManager = Manager;

            SplitterPanel.ChartTag descr = new SplitterPanel.ChartTag();

            // Add a prototype
            SplitterPanel.PlotCreator planetPlot = new SplitterPanel.PlotCreator(splitterPanel, "Custom Plot", descr, null);
            splitterPanel.RegisterPlotDefinition(planetPlot, "A custom plot", "CustomPlot");
        }

        /// <summary>
        /// Returns null for a null or empty string. StringSplitOptions.None keeps empty pieces, so
        /// "a\n\nb\n" gives ["a", "", "b", ""].
        /// </summary>
        private static string[] ConvertStringToArray(string i_str, string[] delimiter)
        {
            string[] result = null;
            if (!string.IsNullOrEmpty(i_str))
            {
                result = i_str.Split(delimiter, StringSplitOptions.None);
            }
            return result;
        }

        public void GenerateO4WReportFile()
        {
            if (tabControl1.TabPages.Count > 0)
            {
                // All panels are updated first so the saved images show the current time index and
                // units.
                UpdateAllCharts();

                for (int i = 0; i < tabControl1.TabPages.Count; i++)
                {
                    TabPage tabPage = tabControl1.TabPages[i];
                    foreach (var ctrl in tabPage.Controls)
                    {
                        var splitterPanel = ctrl as SplitterPanel;
                        if (splitterPanel != null)
                        {
                            try
                            {
                                var bitmap = splitterPanel.GetBitmap();
                                // The file name is the case path and display name joined with no
                                // separator, plus a 1-based tab number. Example: the third tab
                                // writes "..._plot3.jpg".
                                string filename = $"{Manager.Callback.OLGACasePath}{Manager.DisplayName}_plot{i + 1}.jpg";
                                bitmap.Save(filename, ImageFormat.Jpeg);
                            }
                            catch (ArgumentException)
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer components container, which holds both BindingSources and
        /// popupMenuTab, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Lays out the controls. The left side has the time and depth settings above the tab
        /// control; the right side has the variable tree above its description box. It also wires
        /// every event handler used above, including both RegisterPlotDefinitions handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PlotUserControl));
            TreeNode treeNode1 = new TreeNode("Node0");
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this.depthGroupBox = new GroupBox();
            this.depthUnitComboBox = new ComboBox();
            this.depthUnitBindingSource = new BindingSource(this.components);
            this.timeSettingsGroupBox = new GroupBox();
            this.timeUnitComboBox = new ComboBox();
            this.timeUnitBindingSource = new BindingSource(this.components);
            this.timeValueTextBox = new TextBox();
            this.timeTrackBar = new TrackBar();
            this.tabControl1 = new TabControl();
            this.popupMenuTab = new ContextMenuStrip(this.components);
            this.addNewPageToolStripMenuItem = new ToolStripMenuItem();
            this.deletePageToolStripMenuItem = new ToolStripMenuItem();
            this.renamePageToolStripMenuItem = new ToolStripMenuItem();
            this.tabPageDefault = new TabPage();
            this.splitterPanelDefault = new SplitterPanel();
            this.tabPageCustom = new TabPage();
            this.splitterPanelCustom = new SplitterPanel();
            this.splitContainer3 = new SplitContainer();
            this.treeView1 = new TreeView();
            this.varDescriptionTextBox = new RichTextBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.depthGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.depthUnitBindingSource)).BeginInit();
            this.timeSettingsGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.timeUnitBindingSource)).BeginInit();
            ((ISupportInitialize)(this.timeTrackBar)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.popupMenuTab.SuspendLayout();
            this.tabPageDefault.SuspendLayout();
            this.tabPageCustom.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.BackColor = Color.Transparent;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.BackColor = SystemColors.Window;
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer1.Size = new Size(695, 413);
            this.splitContainer1.SplitterDistance = 572;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BackColor = Color.Transparent;
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Location = new Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.Panel1.AutoScroll = true;
            this.splitContainer2.Panel1.BackColor = Color.Transparent;
            this.splitContainer2.Panel1.Controls.Add(this.depthGroupBox);
            this.splitContainer2.Panel1.Controls.Add(this.timeSettingsGroupBox);
            this.splitContainer2.Panel2.BackColor = SystemColors.Window;
            this.splitContainer2.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer2.Panel2.Resize += new EventHandler(this.splitContainer2_Panel2_Resize);
            this.splitContainer2.Size = new Size(572, 413);
            this.splitContainer2.SplitterDistance = 66;
            this.splitContainer2.SplitterWidth = 2;
            this.splitContainer2.TabIndex = 0;
            // 
            // depthGroupBox
            // 
            this.depthGroupBox.Controls.Add(this.depthUnitComboBox);
            this.depthGroupBox.Location = new Point(319, 5);
            this.depthGroupBox.Name = "depthGroupBox";
            this.depthGroupBox.Size = new Size(92, 58);
            this.depthGroupBox.TabIndex = 3;
            this.depthGroupBox.TabStop = false;
            this.depthGroupBox.Text = "Depth settings";
            // 
            // depthUnitComboBox
            // 
            this.depthUnitComboBox.DataBindings.Add(new Binding("Text", this.depthUnitBindingSource, "Unit", true));
            this.depthUnitComboBox.DataSource = this.depthUnitBindingSource;
            this.depthUnitComboBox.DisplayMember = "Unit";
            this.depthUnitComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.depthUnitComboBox.Enabled = false;
            this.depthUnitComboBox.FormattingEnabled = true;
            this.depthUnitComboBox.Location = new Point(15, 21);
            this.depthUnitComboBox.Name = "depthUnitComboBox";
            this.depthUnitComboBox.Size = new Size(61, 21);
            this.depthUnitComboBox.TabIndex = 0;
            this.depthUnitComboBox.SelectedIndexChanged += new EventHandler(this.depthUnitComboBox_SelectedIndexChanged);
            // 
            // depthUnitBindingSource
            // 
            this.depthUnitBindingSource.DataSource = typeof(DepthUnit);
            // 
            // timeSettingsGroupBox
            // 
            this.timeSettingsGroupBox.Controls.Add(this.timeUnitComboBox);
            this.timeSettingsGroupBox.Controls.Add(this.timeValueTextBox);
            this.timeSettingsGroupBox.Controls.Add(this.timeTrackBar);
            this.timeSettingsGroupBox.Location = new Point(4, 5);
            this.timeSettingsGroupBox.Name = "timeSettingsGroupBox";
            this.timeSettingsGroupBox.Size = new Size(309, 58);
            this.timeSettingsGroupBox.TabIndex = 2;
            this.timeSettingsGroupBox.TabStop = false;
            this.timeSettingsGroupBox.Text = "Time settings";
            // 
            // timeUnitComboBox
            // 
            this.timeUnitComboBox.DataBindings.Add(new Binding("Text", this.timeUnitBindingSource, "Unit", true));
            this.timeUnitComboBox.DataSource = this.timeUnitBindingSource;
            this.timeUnitComboBox.DisplayMember = "Unit";
            this.timeUnitComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.timeUnitComboBox.Enabled = false;
            this.timeUnitComboBox.FormattingEnabled = true;
            this.timeUnitComboBox.Location = new Point(236, 21);
            this.timeUnitComboBox.Name = "timeUnitComboBox";
            this.timeUnitComboBox.Size = new Size(61, 21);
            this.timeUnitComboBox.TabIndex = 3;
            this.timeUnitComboBox.SelectedIndexChanged += new EventHandler(this.timeUnitComboBox_SelectedIndexChanged);
            // 
            // timeUnitBindingSource
            // 
            this.timeUnitBindingSource.DataSource = typeof(TimeUnit);
            // 
            // timeValueTextBox
            // 
            this.timeValueTextBox.Location = new Point(148, 22);
            this.timeValueTextBox.Name = "timeValueTextBox";
            this.timeValueTextBox.ReadOnly = true;
            this.timeValueTextBox.Size = new Size(82, 20);
            this.timeValueTextBox.TabIndex = 2;
            // 
            // timeTrackBar
            // 
            this.timeTrackBar.AutoSize = false;
            this.timeTrackBar.Location = new Point(5, 21);
            this.timeTrackBar.Margin = new Padding(0);
            this.timeTrackBar.Name = "timeTrackBar";
            this.timeTrackBar.Size = new Size(139, 21);
            this.timeTrackBar.TabIndex = 1;
            this.timeTrackBar.ValueChanged += new EventHandler(this.timeTrackBar_ValueChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.AllowDrop = true;
            this.tabControl1.ContextMenuStrip = this.popupMenuTab;
            this.tabControl1.Controls.Add(this.tabPageDefault);
            this.tabControl1.Controls.Add(this.tabPageCustom);
            this.tabControl1.Location = new Point(0, 1);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(566, 338);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Selected += new TabControlEventHandler(this.tabControl1_Selected);
            // 
            // popupMenuTab
            // 
            this.popupMenuTab.Items.AddRange(new ToolStripItem[] {
                this.addNewPageToolStripMenuItem,
                this.deletePageToolStripMenuItem,
                this.renamePageToolStripMenuItem});
            this.popupMenuTab.Name = "popupMenuTab";
            this.popupMenuTab.Size = new Size(169, 70);
            this.popupMenuTab.Opening += new CancelEventHandler(this.popupMenuTab_Opening);
            // 
            // addNewPageToolStripMenuItem
            // 
            this.addNewPageToolStripMenuItem.Image = ((Image)(resources.GetObject("addNewPageToolStripMenuItem.Image")));
            this.addNewPageToolStripMenuItem.Name = "addNewPageToolStripMenuItem";
            this.addNewPageToolStripMenuItem.Size = new Size(168, 22);
            this.addNewPageToolStripMenuItem.Text = "Add custom page";
            this.addNewPageToolStripMenuItem.Click += new EventHandler(this.addNewPageToolStripMenuItem_Click);
            // 
            // deletePageToolStripMenuItem
            // 
            this.deletePageToolStripMenuItem.Image = ((Image)(resources.GetObject("deletePageToolStripMenuItem.Image")));
            this.deletePageToolStripMenuItem.Name = "deletePageToolStripMenuItem";
            this.deletePageToolStripMenuItem.Size = new Size(168, 22);
            this.deletePageToolStripMenuItem.Text = "Delete page";
            this.deletePageToolStripMenuItem.Click += new EventHandler(this.deletePageToolStripMenuItem_Click);
            // 
            // renamePageToolStripMenuItem
            // 
            this.renamePageToolStripMenuItem.Name = "renamePageToolStripMenuItem";
            this.renamePageToolStripMenuItem.Size = new Size(168, 22);
            this.renamePageToolStripMenuItem.Text = "Rename page...";
            this.renamePageToolStripMenuItem.Click += new EventHandler(this.renamePageToolStripMenuItem_Click);
            // 
            // tabPageDefault
            // 
            this.tabPageDefault.Controls.Add(this.splitterPanelDefault);
            this.tabPageDefault.Location = new Point(4, 22);
            this.tabPageDefault.Name = "tabPageDefault";
            this.tabPageDefault.Padding = new Padding(3);
            this.tabPageDefault.Size = new Size(558, 312);
            this.tabPageDefault.TabIndex = 0;
            this.tabPageDefault.Text = "Default plots";
            this.tabPageDefault.UseVisualStyleBackColor = true;
            this.tabPageDefault.Resize += new EventHandler(this.splitContainer2_Panel2_Resize);
            // 
            // splitterPanelDefault
            // 
            this.splitterPanelDefault.AllowDrop = true;
            this.splitterPanelDefault.AutoSize = true;
            this.splitterPanelDefault.BackColor = Color.White;
            this.splitterPanelDefault.LoadChartDef = false;
            this.splitterPanelDefault.LoadChartDefAsText = false;
            this.splitterPanelDefault.Location = new Point(3, 0);
            this.splitterPanelDefault.Name = "splitterPanelDefault";
            this.splitterPanelDefault.PlotManager = null;
            this.splitterPanelDefault.SaveChartDef = false;
            this.splitterPanelDefault.SaveChartDefAsText = false;
            this.splitterPanelDefault.SaveChartDefWithData = false;
            this.splitterPanelDefault.Size = new Size(559, 312);
            this.splitterPanelDefault.TabIndex = 0;
            this.splitterPanelDefault.UseParentCaption = false;
            this.splitterPanelDefault.Load += new EventHandler(splitterPanel_Load);
            this.splitterPanelDefault.RegisterPlotDefinitions += new SplitterPanel.RegisterPlotDefinitionsHandler(this.splitterPanelDefault_RegisterPlotDefinitions);
            // 
            // tabPageCustom
            // 
            this.tabPageCustom.Controls.Add(this.splitterPanelCustom);
            this.tabPageCustom.Location = new Point(4, 22);
            this.tabPageCustom.Name = "tabPageCustom";
            this.tabPageCustom.Padding = new Padding(3);
            this.tabPageCustom.Size = new Size(558, 312);
            this.tabPageCustom.TabIndex = 1;
            this.tabPageCustom.Text = "Custom plots";
            this.tabPageCustom.UseVisualStyleBackColor = true;
            // 
            // splitterPanelCustom
            // 
            this.splitterPanelCustom.AllowDrop = true;
            this.splitterPanelCustom.BackColor = Color.White;
            this.splitterPanelCustom.LoadSaveMenu = true;
            this.splitterPanelCustom.Location = new Point(3, 0);
            this.splitterPanelCustom.Name = "splitterPanelCustom";
            this.splitterPanelCustom.PlotManager = null;
            this.splitterPanelCustom.SaveChartDefWithData = false;
            this.splitterPanelCustom.Size = new Size(555, 312);
            this.splitterPanelCustom.TabIndex = 0;
            this.splitterPanelCustom.UseParentCaption = false;
            this.splitterPanelCustom.RegisterPlotDefinitions += new SplitterPanel.RegisterPlotDefinitionsHandler(this.splitterPanelDefaultCustom_RegisterPlotDefinitions);
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = DockStyle.Fill;
            this.splitContainer3.BackColor = SystemColors.Control;
            this.splitContainer3.Location = new Point(3, 3);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = Orientation.Horizontal;
            this.splitContainer3.Panel1.BackColor = SystemColors.Window;
            this.splitContainer3.Panel1.Controls.Add(this.treeView1);
            this.splitContainer3.Panel2.BackColor = SystemColors.Window;
            this.splitContainer3.Panel2.Controls.Add(this.varDescriptionTextBox);
            this.splitContainer3.Size = new Size(119, 410);
            this.splitContainer3.SplitterDistance = 286;
            this.splitContainer3.SplitterWidth = 2;
            this.splitContainer3.TabIndex = 1;
            // 
            // treeView1
            // 
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.AllowDrop = true;
            this.treeView1.Location = new Point(0, 0);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "TBD";
            treeNode1.Text = "Node0";
            this.treeView1.Nodes.AddRange(new TreeNode[] {
                treeNode1});
            this.treeView1.Size = new Size(116, 285);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.DragEnter += new DragEventHandler(this.treeView1_DragEnter);
            this.treeView1.ItemDrag += new ItemDragEventHandler(this.treeView1_ItemDrag);
            // 
            // varDescriptionTextBox
            // 
            this.varDescriptionTextBox.Dock = DockStyle.Fill;
            this.varDescriptionTextBox.BackColor = SystemColors.Control;
            this.varDescriptionTextBox.Cursor = Cursors.No;
            this.varDescriptionTextBox.Location = new Point(0, 3);
            this.varDescriptionTextBox.Name = "varDescriptionTextBox";
            this.varDescriptionTextBox.ReadOnly = true;
            this.varDescriptionTextBox.Size = new Size(119, 116);
            this.varDescriptionTextBox.TabIndex = 0;
            this.varDescriptionTextBox.Text = "";
            this.varDescriptionTextBox.WordWrap = false;
            // 
            // PlotUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "PlotUserControl";
            this.Size = new Size(695, 413);
            this.Load += new EventHandler(this.PlotUserControl_Load);
            this.QueryContinueDrag += new QueryContinueDragEventHandler(this.PlotUserControl_QueryContinueDrag);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.depthGroupBox.ResumeLayout(false);
            ((ISupportInitialize)(this.depthUnitBindingSource)).EndInit();
            this.timeSettingsGroupBox.ResumeLayout(false);
            this.timeSettingsGroupBox.PerformLayout();
            ((ISupportInitialize)(this.timeUnitBindingSource)).EndInit();
            ((ISupportInitialize)(this.timeTrackBar)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.popupMenuTab.ResumeLayout(false);
            this.tabPageDefault.ResumeLayout(false);
            this.tabPageDefault.PerformLayout();
            this.tabPageCustom.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Nested type: DepthUnit

        /// <summary>
        /// Item type for depthUnitBindingSource. The combo shows and finds items by its Unit text.
        /// </summary>
        public class DepthUnit
        {
            public DepthUnit(string i_sUnit)
            {
                Unit = i_sUnit;
            }

            public string Unit { get; private set; }
        }

        #endregion

        #region Nested type: StaticChartDefinition

        /// <summary>
        /// Describes one fixed chart: the ID used in the layout string, the chart setup and the
        /// variables plotted on it.
        /// </summary>
        private class StaticChartDefinition
        {
            public readonly SplitterPanel.ChartTag ChartTag;
            public readonly string IDStr;
            public readonly List<SplitterPanel.VarTag> VarTags;

            public StaticChartDefinition(string i_idStr, SplitterPanel.ChartTag i_chartTag,
                List<SplitterPanel.VarTag> i_varTags)
            {
                IDStr = i_idStr;
                ChartTag = i_chartTag;
                VarTags = i_varTags;
            }
        }
        #endregion

        #region Nested type: TimeUnit

        /// <summary>
        /// Item type for timeUnitBindingSource. Its Unit text is the DisplayMember that FindString
        /// matches against.
        /// </summary>
        public class TimeUnit
        {
            private readonly string m_sUnit;

            public TimeUnit(string i_sUnit)
            {
                m_sUnit = i_sUnit;
            }

            public string Unit
            {
                get { return m_sUnit; }
            }
        }

        #endregion

        #region Nested type: DragSource

        /// <summary>
        /// Records where a drag started. Only VariableTreeView is ever assigned, and
        /// treeView1_DragEnter accepts a drop only with that value.
        /// </summary>
        private enum DragSource
        {
            None,
            VariableTreeView
        }

        #endregion
    }
}
