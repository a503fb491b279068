/*
 * Lays out plots in a tree of nested SplitContainer panes inside one user control, and lets the
 * user add, remove, flip, maximize and normalize panes from a context menu. The tree is held
 * twice: as Node objects linked through first and second, and as the flat panelList_ with the root
 * at index 0; layout code walks the links, while lookups scan the list. Plot kinds are registered
 * by id string into controlRepositoryList_, stringToIntMap_ maps each id to its index, and each
 * leaf's tag stores that index. GetPlotLayout writes the layout as whitespace-separated words in
 * pre-order (Hor or Ver with a fraction, or Plot with an id and an optional chart definition), and
 * SetPlotLayout rebuilds the tree from that text. Dragged variables become TaggedFastLine series
 * on TeeChart charts. A PlotObserver attached to each chart fills and reloads those series from
 * the manager whenever Notify or NotifyAll sends it an aspect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dml;
using O4W.Plot;
using Steema.TeeChart;
using Steema.TeeChart.Export;
using Steema.TeeChart.Styles;

namespace JalbeVio
{
    public class SplitterPanel : UserControl
    {
        #region Constants and enums
        /// <summary>
        /// Id string that GetDefaultPlotId looks up in stringToIntMap_; the Add command and drops
        /// onto an empty panel both create plots from the definition registered under it.
        /// </summary>
        public const string DefaultCustomPlotIdStr = "CustomPlot";
        public const string DefaultCustomPlotTitle = "Custom Plot";
        /// <summary>
        /// Appended to a plot id when a chart definition is read from layout text outside a static
        /// layout, so the loaded definition gets its own registry slot; SerializeChartDefToText
        /// strips it again when writing.
        /// </summary>
        public const string SerializedPosfix = "_serialized";
        public const string SiDefaultDepthUnit = "m";
        public const string SiDefaultTimeUnit = "s";

        /// <summary>
        /// Tokens that open and close the optional chart definition after a Plot id. NextWord
        /// splits on whitespace, so each must stand as a separate word in the text.
        /// </summary>
        private const string ChartDefStart = "(ChartDef";
        private const string ChartDefEnd = "ChartDef)";
        /// <summary>
        /// Markers inside a chart definition: each one starts a new record, and
        /// SerializeChartDefFromText turns the records into newline-separated ChartTag and VarTag
        /// strings.
        /// </summary>
        private const string ChartDefChartTag = "Chart_Tag";
        private const string ChartDefVarTag = "Var_Tag";
        /// <summary>
        /// Keyword that starts a leaf line in layout text; it is also the caption of the Plot
        /// submenu.
        /// </summary>
        private const string PlotDef = "Plot";
        /// <summary>
        /// Keywords for inner nodes: Hor is written for a horizontal SplitContainer (panes stacked
        /// top and bottom) and Ver for a vertical one (panes side by side); the fraction follows as
        /// the next word.
        /// </summary>
        private const string PlotDefHor = "Hor";
        private const string PlotDefVer = "Ver";
        /// <summary>
        /// Reading this word makes SetPlotLayout stop at once; this word plus a newline is also the
        /// whole text for an empty layout, as GetPlotLayout and IsPlotLayoutEmpty use it.
        /// </summary>
        public const string PlotDefEmpty = "Empty";

        /// <summary>
        /// Stored in ChartTag. PlotObserver loads data and titles axes only for Trend, Profile and
        /// Geometry; Undefined marks a chart whose type is not yet set, and a default ChartTag
        /// carries it.
        /// </summary>
        public enum PlotType
        {
            Undefined,
            Trend,
            Profile,
            Geometry,
            Custom,
        }
        /// <summary>
        /// Side where a new pane appears: Left and Right give a vertical splitter, Top and Bottom a
        /// horizontal one. The names must match AddChartForm.AddDir, because directions are
        /// converted by name with Enum.Parse.
        /// </summary>
        private enum Alignment
        {
            Left,
            Right,
            Top,
            Bottom
        }
        #endregion

        #region Local data
        /// <summary>
        /// When false, SplitterPanel_Load tries to remove the load and save items from popupMenu.
        /// </summary>
        private bool loadSaveMenu_ = false;
        private bool loadSaveAllMenu_ = false;
        /// <summary>
        /// Selects popupMenuStaticLayout, which has no add, remove, load or save entries, and keeps
        /// chart creators from wiring drag, drop, title click and mouse handlers. It is read each
        /// time a pane or menu is set up, so a new value only affects panes and menus set up
        /// afterwards.
        /// </summary>
        private bool staticLayout_ = false;

        /// <summary>
        /// Set on each SplitContainer when AddSplit creates it, and subtracted from the container
        /// length before a fraction is applied.
        /// </summary>
        private int splitterWidth_ = 5; //Splitter width in pixels
        /// <summary>
        /// UpdateMinimalConstraints adds these leaf minimums up the tree, so the minimum size of an
        /// inner node grows with the number of panes nested in it.
        /// </summary>
        private int splitterMin_ = 30; //Minimum width and height of child panel in pixels
        /// <summary>
        /// When true, SetPlot sends REFRESH to every registered observer after it places a new
        /// plot, not only to the new one.
        /// </summary>
        private bool refreshOnSetPlot_ = true;
        private bool useParentCaption_ = true;

        private Color splitterColor_ = Color.White;
        private Color panelColor_ = Color.White;

        /// <summary>
        /// Layout lines that SplitterPanel_Load and Reset to initial join with newlines and pass to
        /// SetPlotLayout; until the control is created, GetPlotLayout returns them in place of a
        /// serialized tree.
        /// </summary>
        private string[] initialLayout_ = null;

        /// <summary>
        /// SerializeChartDefFromText reads a chart definition after a Plot id only when both load
        /// flags are true.
        /// </summary>
        private bool loadChartDef_ = true;
        private bool loadChartDefAsText_ = true;
        /// <summary>
        /// SerializeChartDefToText writes a chart definition block only when both save flags are
        /// true.
        /// </summary>
        private bool saveChartDef_ = true;
        private bool saveChartDefAsText_ = true;
        private bool saveChartDefWithData_ = false;

        /// <summary>
        /// One node of the split tree. A leaf has no splitter and may host one component in its
        /// panel; an inner node owns a SplitContainer whose Panel1 and Panel2 serve as the panels
        /// of first and second.
        /// </summary>
        private class Node
        {
            public Node first = null;
            public Node second = null;

            public System.Windows.Forms.Panel panel = null;
            public System.Windows.Forms.SplitContainer splitter = null;
            public System.Windows.Forms.Control component = null;

            /// <summary>
            /// Share of the splitter length, after subtracting the splitter width, that goes to
            /// first; CheckFraction keeps it strictly between 0 and 1.
            /// </summary>
            public double fraction = 0.5;
            /// <summary>
            /// Index into controlRepositoryList_ of the definition shown in this leaf, or -1 when
            /// the leaf is empty.
            /// </summary>
            public int tag = -1;

            public bool IsLeaf()
            {
                // A node counts as a leaf exactly when it has no splitter, whether or not it hosts
                // a component.
                return this.splitter == null;
            }

            public bool IsVSplit()
            {
                // A vertical orientation places the panes side by side, so the split divides the
                // width.
                return splitter != null && splitter.Orientation == Orientation.Vertical;
            }

            public bool IsHSplit()
            {
                // A horizontal orientation stacks the panes, so the split divides the height.
                return splitter != null && splitter.Orientation == Orientation.Horizontal;
            }
        };

        /// <summary>
        /// Every node of the tree with the root first. AddSplit appends children in pairs, so list
        /// order is not tree order; FindNode, FindParent and FindIndex search it linearly by
        /// reference.
        /// </summary>
        List<Node> panelList_;

        /// <summary>
        /// A registered plot kind: the creator that builds its control, its menu text and the id
        /// string under which stringToIntMap_ records its index.
        /// </summary>
        private class Definition
        {
            public Creator creator = null;
            public string menuText = "";
            public string idString = "";

            public Definition() : this(null, null, null) { }

            public Definition(Creator c, string t, string s)
            {
                creator = c;
                menuText = t;
                idString = s;
            }
        };

        /// <summary>
        /// Screen point at the centre of the control last right-clicked; the Add dialog is centred
        /// on it.
        /// </summary>
        private System.Drawing.Point addPlotPos_ = new Point(0, 0);

        /// <summary>
        /// Registered definitions, indexed by Node.tag. RegisterPlotDefinition replaces entries in
        /// place or appends them and nothing here removes them, so stored tags keep pointing at the
        /// same slot.
        /// </summary>
        List<Definition> controlRepositoryList_;

        // Registered observers
        List<Observer> observerList_;

        // Aspect name to integer mapping
        Dictionary<string, int> stringToIntMap_;

        // Selected child panel
        int selectedNode_;

        // Last control = source control of the last popup menu event
        Control lastControl_;

        // Variable: additional menu items numbers
        int addMenuItems_ = 0;

        /// <summary>
        /// Only the length is read here: a non-empty array keeps Reset to initial enabled when the
        /// menu opens.
        /// </summary>
        private string[] OmitChartDef = { "TUnitChart.TrackerLayout" };
        #endregion

        #region Properties
        [Category("Behavior")]
        [DefaultValue(5)]
        public int SplitterWidth //splitter width in pixels
        {
            get { return splitterWidth_; }
            set { splitterWidth_ = value; }
        }

        [Category("Behavior")]
        [DefaultValue(30)]
        public int SplitterMin // minimum width and height of child panel in pixels
        {
            get { return splitterMin_; }
            set { splitterMin_ = value; }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        public bool LoadSaveMenu // Load save menu
        {
            get { return loadSaveMenu_; }
            set { loadSaveMenu_ = value; }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        public bool LoadSaveAllMenu // Load save all menu
        {
            get { return loadSaveAllMenu_; }
            set { loadSaveAllMenu_ = value; }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        public bool StaticLayout // Can the plots be dragged?
        {
            get { return staticLayout_; }
            set { staticLayout_ = value; }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        public bool RefreshOnSetPlot // Refresh plots when calling SetPlot
        {
            get { return refreshOnSetPlot_; }
            set { refreshOnSetPlot_ = value; }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        public bool UseParentCaption // Get the title from the parent tab when saving/loading
        {
            get { return useParentCaption_; }
            set { useParentCaption_ = value; }
        }

        /// <summary>
        /// Each element is one line of layout text in the format of GetPlotLayout; it is applied
        /// when the control loads.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(null)]
        public string[] InitialLayout
        {
            get { return initialLayout_; }
            set { initialLayout_ = value; }
        }

        [Category("Behavior")]
        [DefaultValue(typeof(Color), "White")]
        public Color SplitterColor
        {
            get { return splitterColor_; }
            set { splitterColor_ = value; }
        }

        [Category("Behavior")]
        [DefaultValue(typeof(Color), "White")]
        public Color PanelColor
        {
            get { return panelColor_; }
            set { panelColor_ = value; }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        public bool LoadChartDef
        {
            get { return loadChartDef_; }
            set { loadChartDef_ = value; }
        }
        
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool LoadChartDefAsText
        {
            get { return loadChartDefAsText_; }
            set { loadChartDefAsText_ = value; }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        public bool SaveChartDef
        {
            get { return saveChartDef_; }
            set { saveChartDef_ = value; }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        public bool SaveChartDefAsText
        {
            get { return saveChartDefAsText_; }
            set { saveChartDefAsText_ = value; }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        public bool SaveChartDefWithData
        {
            get { return saveChartDefWithData_; }
            set { saveChartDefWithData_ = value; }
        }
        #endregion

        #region Events

        /// <summary>
        /// One modeless direction dialog reused across drags. control_DragEnter shows it over a
        /// chart that refuses the variable, and drag leave and drop hide it.
        /// </summary>
        private AddChartForm _addChartDlg = new AddChartForm();

        #region Constructor
        /// <summary>
        /// Constructor of the Splitter Panel
        /// </summary>
        public SplitterPanel()
        {
            // Must run first: it creates popupMenu and popupMenuStaticLayout, which are assigned
            // below.
            InitializeComponent();

            // The collections must exist before the root is added, because every search assumes
            // panelList_[0] is the root.
            panelList_ = new List<Node>();
            controlRepositoryList_ = new List<Definition>();
            observerList_ = new List<Observer>();
            stringToIntMap_ = new Dictionary<string, int>();

            // The root is a plain Panel that fills this control; the first split puts a
            // SplitContainer inside this panel, and the panel stays as the outer frame.
            Node first = new Node();
            first.panel = new System.Windows.Forms.Panel();
            first.panel.Text = "";
            first.panel.Dock = DockStyle.Fill;
            first.panel.Parent = this;
            first.panel.BackColor = PanelColor;
            first.panel.Parent = this;
            panelList_.Add(first);

            // -1 means no pane is selected.
            selectedNode_ = -1;

            // Properties set by a caller or designer are assigned after the constructor returns,
            // so this test sees the field initializer; SplitterPanel_Load chooses the control's
            // menu again.
            if (staticLayout_)
            {
                first.panel.ContextMenuStrip = this.popupMenuStaticLayout;
                this.ContextMenuStrip = popupMenuStaticLayout;
            }

            else
            {
                first.panel.ContextMenuStrip = this.popupMenu;
                this.ContextMenuStrip = popupMenu;
            }
        }
        #endregion Constructor

        //////////////////////////// Register plot definitions event /////////////////////////////////////
        /////////////////////////////////////// START ////////////////////////////////////////////////////
        #region Register plot definitions event handling code
        [Category("Behavior"), Description("Register plot definitions.")]
        public event RegisterPlotDefinitionsHandler RegisterPlotDefinitions;

        public delegate void RegisterPlotDefinitionsHandler(SplitterPanel splitterPanel);

        /// <summary>
        /// Raised first in SplitterPanel_Load, so handlers can call RegisterPlotDefinition before
        /// the initial layout resolves plot ids.
        /// </summary>
        protected virtual void OnRegisterPlotDefinitions()
        {
            if (RegisterPlotDefinitions != null)
                RegisterPlotDefinitions(this);
        }
        #endregion
        /////////////////////////////////////// END //////////////////////////////////////////////////////
        //////////////////////////// Register plot definitions event /////////////////////////////////////


        //////////////////////////// Initialize event /////////////////////////////////////
        /////////////////////////////////////// START ////////////////////////////////////////////////////
        #region Initialize event handling code
        [Category("Behavior"), Description("Custom initialize SplitterPanel.")]
        public event InitializeHandler Initialize;

        public delegate void InitializeHandler(SplitterPanel splitterPanel);

        /// <summary>
        /// Raised on Load right after registration, before the menu is trimmed and the initial
        /// layout is applied.
        /// </summary>
        protected virtual void OnInitialize()
        {
            if (Initialize != null)
                Initialize(this);
        }
        #endregion
        /////////////////////////////////////// END //////////////////////////////////////////////////////
        //////////////////////////// Initialize event /////////////////////////////////////

        //////////////////////////// SaveAll event /////////////////////////////////////
        /////////////////////////////////////// START ////////////////////////////////////////////////////
        #region SaveAll event handling code
        [Category("Behavior"), Description("Save all SplitterPanel.")]
        public event SaveAllHandler SaveAll;

        public delegate void SaveAllHandler(SplitterPanel splitterPanel);

        /// <summary>
        /// Raised by the save-all menu item; saving is left entirely to the subscribers.
        /// </summary>
        protected virtual void OnSaveAll()
        {
            if (SaveAll != null)
                SaveAll(this);
        }
        #endregion
        /////////////////////////////////////// END //////////////////////////////////////////////////////
        //////////////////////////// SaveAll event /////////////////////////////////////


        //////////////////////////// LoadAll event /////////////////////////////////////
        /////////////////////////////////////// START ////////////////////////////////////////////////////
        #region LoadAll event handling code
        [Category("Behavior"), Description("Load all SplitterPanel.")]
        public event LoadAllHandler LoadAll;

        public delegate void LoadAllHandler(SplitterPanel splitterPanel);

        /// <summary>
        /// Raised by the load-all menu item; loading is left entirely to the subscribers.
        /// </summary>
        protected virtual void OnLoadAll()
        {
            if (LoadAll != null)
                LoadAll(this);
        }
        #endregion
        /////////////////////////////////////// END //////////////////////////////////////////////////////
        //////////////////////////// LoadAll event /////////////////////////////////////
        #endregion

        #region Local methods

        #region Layout
        /// <summary>
        /// Resize layout
        /// </summary>
        private void ResizeLayout()
        {
            // With no nodes there is nothing to size.
            if (panelList_.Count < 1)
                return;

            // Minimum sizes are refreshed bottom-up first, because ResizePanels clamps every
            // splitter position against them.
            Node root = panelList_[0];
            UpdateMinimalConstraints(root);
            root.panel.Width = this.ClientSize.Width;
            root.panel.Height = this.ClientSize.Height;
            // Splitters are then placed top-down, so each child is sized inside a parent whose
            // splitter is already set.
            ResizePanels(root);
        }

        /// <summary>
        /// Resize panels in node
        /// </summary>
        /// <param name="node">Node</param>
        private void ResizePanels(Node node)
        {
            // Leaves have no splitter to place, so the recursion stops there.
            if (node == null || node.IsLeaf())
                return;

            if (node.IsHSplit())
            {
                int height = node.splitter.Height - splitterWidth_;
                // Example: a splitter 305 pixels tall with width 5 leaves 300; fraction 0.5 gives
                // 150, which is then capped at 300 minus the second pane's minimum height and
                // raised to at least the first pane's minimum height.
                height = (int)Math.Min(height * node.fraction,
                                       height - node.second.panel.MinimumSize.Height);
                height = Math.Max(height, node.first.panel.MinimumSize.Height);

                if (node.splitter != null)
                    node.splitter.SplitterDistance = height;
            }
            else
            {
                // The same clamping along the width for a vertical splitter: the first pane gets
                // the fraction of the free width, but both panes keep their minimum widths.
                int width = (node.splitter.Width - splitterWidth_);
                width = (int)Math.Min(width * node.fraction,
                                      width - node.second.panel.MinimumSize.Width);
                width = Math.Max(width, node.first.panel.MinimumSize.Width);

                if (node.splitter != null)
                    node.splitter.SplitterDistance = width;
            }

            // Children are placed after this splitter has moved, because their container sizes
            // depend on this distance.
            ResizePanels(node.first);
            ResizePanels(node.second);
        }

        /// <summary>
        /// Update minimum constraints
        /// </summary>
        /// <param name="node">Node</param>
        private void UpdateMinimalConstraints(Node node)
        {
            // A null child contributes nothing; this only happens for an incomplete node.
            if (node == null)
                return;

            if (node.IsLeaf())
            {
                // Every leaf must keep splitterMin_ in both directions.
                node.panel.MinimumSize = new Size(splitterMin_, splitterMin_);
                return;
            }

            // Children first, so their minimums are known when this node adds them up.
            UpdateMinimalConstraints(node.first);
            UpdateMinimalConstraints(node.second);

            int height1 = node.first.panel.MinimumSize.Height,
                height2 = node.second.panel.MinimumSize.Height;
            int width1 = node.first.panel.MinimumSize.Width,
                width2 = node.second.panel.MinimumSize.Width;

            if (node.IsHSplit()) // horizontal splitter means vertical repartition of panels (= height)
            {
                node.splitter.Panel1MinSize = height1;
                node.splitter.Panel2MinSize = height2;
                // Example with splitterMin_ 30 and width 5: two stacked leaves need height 30+30+5
                // = 65 and width max(30,30) = 30; putting that beside another leaf then needs
                // width 30+30+5 = 65 and height max(65,30) = 65.
                node.panel.MinimumSize = new Size(Math.Max(width1, width2), height1 + height2 + splitterWidth_);
            }
            else
            {
                // Side-by-side panes add their widths plus the splitter and take the larger of the
                // two heights.
                node.splitter.Panel1MinSize = width1;
                node.splitter.Panel2MinSize = width2;
                node.panel.MinimumSize = new Size(width1 + width2 + splitterWidth_, Math.Max(height1, height2));
            }
        }

        /// <summary>
        /// Update parent
        /// </summary>
        private void UpdateParent()
        {
            // Rebinds panels and reparents splitters and components from the root down, after
            // flip, add or remove has changed the first and second links.
            if (this.panelList_.Count > 0)
                SetParent(panelList_[0]);
        }
        #endregion

        #region Popup menu
        /// <summary>
        /// Update popup menu
        /// </summary>
        private void UpdatePopupMenu()
        {
            // Only empty leaves, or leaves whose component has no menu of its own, get the panel
            // menu. Inner nodes and components with their own menu get none, so the component's
            // menu is the one shown, and the panel items are merged into it when it opens.
            for (int i = panelList_.Count - 1; i >= 0; i--)
            {
                Node node = panelList_[i];
                if (node.IsLeaf() && (node.component == null || node.component.ContextMenuStrip == null))
                {
                    if (staticLayout_)
                        node.panel.ContextMenuStrip = popupMenuStaticLayout;
                    else
                        node.panel.ContextMenuStrip = popupMenu;
                }
                else
                    node.panel.ContextMenuStrip = null;
            }
        }
        #endregion

        #region Paint lock routine
        /// <summary>
        /// Resume layout all
        /// </summary>
        private void AllResumeLayout()
        {
            // Resumes every component, panel and splitter in the same reverse list order used by
            // AllSuspendLayout, then this control without forcing a layout pass; each call must
            // follow a matching AllSuspendLayout.
            for (int i = panelList_.Count - 1; i >= 0; i--)
            {
                Node node = panelList_[i];
                if (node.component != null)
                    node.component.ResumeLayout(true);
                if (node.panel != null)
                    node.panel.ResumeLayout(true);
                if (node.splitter != null)
                    node.splitter.ResumeLayout(true);
            }
            this.ResumeLayout(false);
        }
        #endregion Paint lock routine

        #region Node routines
        /// <summary>
        /// Set parent
        /// </summary>
        /// <param name="node">Node</param>
        private void SetParent(Node node)
        {
            // Walks the tree top-down: children of an inner node take the two panels of its
            // splitter, then each splitter or component is reparented into its own node's panel.
            if (node == null)
                return;

            FindIndex(node);
            if (node.splitter != null)
            {
                // Children take Panel1 and Panel2 by position, so after first and second are
                // swapped the two subtrees trade panels.
                node.first.panel = node.splitter.Panel1;
                node.second.panel = node.splitter.Panel2;
            }
            // The subtrees are rebound before this node's own splitter and component are
            // reparented.
            SetParent(node.first);
            SetParent(node.second);
            if (node.splitter != null)
                node.splitter.Parent = node.panel;
            if (node.component != null)
                node.component.Parent = node.panel;
        }

        /// <summary>
        /// Suspend layout all
        /// </summary>
        private void AllSuspendLayout()
        {
            // Suspends layout on each component, panel and splitter in the list and then on this
            // control, so a batch of structural changes is laid out once when AllResumeLayout
            // follows.
            for (int i = panelList_.Count - 1; i >= 0; i--)
            {
                Node node = panelList_[i];
                if (node.component != null)
                    node.component.SuspendLayout();
                if (node.panel != null)
                    node.panel.SuspendLayout();
                if (node.splitter != null)
                    node.splitter.SuspendLayout();
            }
            this.SuspendLayout();
        }

        /// <summary>
        /// Add split
        /// </summary>
        /// <param name="node">Node</param>
        /// <param name="fraction">Fraction</param>
        /// <param name="alignment">Alignment</param>
        private void AddSplit(Node node, double fraction, Alignment alignment)
        {
            // Turns a leaf into an inner node: a new SplitContainer fills the node's panel, two
            // new child nodes take its panels, and the existing component and tag move to the
            // child away from alignment. The child on the alignment side is left empty for AddPlot
            // to fill.
            if (node == null)
                return;

            // Clamped so SplitterDistance is never set to 0 or to the full length.
            fraction = CheckFraction(fraction);
            node.fraction = fraction;
            node.first = new Node();
            node.second = new Node();
            node.splitter = new SplitContainer();
            node.first.panel = node.splitter.Panel1;
            node.second.panel = node.splitter.Panel2;

            // Layout stays suspended while the splitter is built and while parents and sizes
            // change below; AllResumeLayout at the end releases it.
            AllSuspendLayout();

            // initialize splitter
            node.splitter.SplitterWidth = splitterWidth_;
            // The splitter is placed in the node's panel and sized to it, so the distance computed
            // below is based on the panel's current size.
            node.splitter.Parent = node.panel;
            node.splitter.Dock = DockStyle.Fill;
            node.splitter.Size = node.panel.Size;


            // initialize first panel
            node.first.panel.Text = "";

            if (staticLayout_)
                node.first.panel.ContextMenuStrip = popupMenuStaticLayout;

            else
                node.first.panel.ContextMenuStrip = popupMenu;

            node.first.panel.BackColor = panelColor_;

            // Each pane of the new splitter starts with splitterMin_ as its minimum;
            // UpdateMinimalConstraints raises these later for nested splits.
            node.splitter.Panel1MinSize = splitterMin_;

            // initialize second panel
            node.second.panel.Text = "";
            // Both panels' ContextMenuStrip settings are reassigned by UpdatePopupMenu before this
            // method returns.
            node.second.panel.ContextMenu = this.ContextMenu;
            node.second.panel.BackColor = panelColor_;

            node.splitter.Panel2MinSize = splitterMin_;

            // set orientation and splitter position
            switch (alignment)
            {
                // The distance uses the panel width for Left and Right and the height for Top and
                // Bottom. Example: a panel 405 pixels wide with width 5 and fraction 0.5 gives
                // (405 - 5) * 0.5 = 200.
                case Alignment.Left:
                case Alignment.Right:
                    node.splitter.SplitterDistance = (int)(((double)node.panel.Width - splitterWidth_) * fraction);
                    node.splitter.Orientation = Orientation.Vertical;
                    break;
                case Alignment.Top:
                case Alignment.Bottom:
                    node.splitter.SplitterDistance = (int)(((double)node.panel.Height - splitterWidth_) * fraction);
                    node.splitter.Orientation = Orientation.Horizontal;
                    break;
            }

            // listen the splitter moved event to set correctly the fraction attribute
            node.splitter.SplitterMoved += new SplitterEventHandler(this.SplitterOnMoved);

            // add the new panels
            Control component = node.component;
            // The node is becoming inner and must not keep a component; its old content is handed
            // to one child below.
            node.component = null;

            Node held = node;
            // Adding on the Left or Top keeps the old content in second, so the new empty pane is
            // first; Right or Bottom keeps it in first and leaves second empty.
            switch (alignment)
            {
                case Alignment.Left:
                case Alignment.Top:
                    held = node.second;
                    break;
                case Alignment.Right:
                case Alignment.Bottom:
                    held = node.first;
                    break;
            }

            held.component = component;
            // The tag moves with the component so the leaf still serializes as the same plot; the
            // new empty pane keeps tag -1 until SetPlot.
            held.tag = node.tag;
            if (held.component != null)
                held.component.Parent = held.panel;

            // The children go after every existing node; only lookups use the list, so its order
            // does not affect layout.
            panelList_.Add(node.first);
            panelList_.Add(node.second);

            // Order matters: panels are rebound, then menus are assigned, then sizes are computed,
            // and only then is layout resumed.
            UpdateParent();
            UpdatePopupMenu();
            ResizeLayout();
            AllResumeLayout();
        }
        #endregion Paint lock routines

        #region Plot routines
        /// <summary>
        /// Set plot
        /// </summary>
        /// <param name="node">Node</param>
        /// <param name="tag">Tag Id</param>
        private void SetPlot(Node node, int tag)
        {
            // Replaces a leaf's content with a new control built from the definition at index tag.
            // A negative tag, an index past the list, a null definition or a creator that returns
            // null leaves the leaf empty with the panel menu.
            if (node == null)
                return;

            // detach the previous component
            if (node.component != null)
            {
                // The old control is unparented and every observer whose HasObject matches it is
                // removed, so later notifications no longer reach it.
                node.component.Parent = null;
                Detach(node.component);
                node.component = null;
            }

            // remove registered observer
            node.tag = tag;
            // A negative tag empties the leaf; the method returns before any refresh is sent.
            if (tag < 0)
            {
                if (staticLayout_)
                    node.panel.ContextMenuStrip = popupMenuStaticLayout;

                else
                    node.panel.ContextMenuStrip = popupMenu;

                return;
            }

            // create new component and attach the observer
            if (tag < controlRepositoryList_.Count && controlRepositoryList_[tag] != null)
            {
                Observer observer = null;
                // Create(out observer) lets a creator return an observer bound to the new control;
                // adding it to observerList_ lets Notify and NotifyAll reach it.
                node.component = controlRepositoryList_[tag].creator.Create(out observer);
                if (observer != null)
                    Attach(observer);
            }

            // add the new component
            if (node.component == null)   //  No registered definition found
            {
                if (staticLayout_)
                    node.panel.ContextMenuStrip = popupMenuStaticLayout;

                else
                    node.panel.ContextMenuStrip = popupMenu;
            }
            else
            {
                node.component.Parent = node.panel;
                // A component with its own menu gets the panel items merged into it when that menu
                // opens, so the panel itself takes no menu.
                if (node.component.ContextMenuStrip == null)
                {
                    if (staticLayout_)
                        node.panel.ContextMenuStrip = popupMenuStaticLayout;
                    else
                        node.panel.ContextMenuStrip = popupMenu;
                }

                else
                    node.panel.ContextMenuStrip = null;
            }

            // update the observers
            if (refreshOnSetPlot_)
                NotifyAll(Aspect.REFRESH);
        }

        /// <summary>
        /// Add plot
        /// </summary>
        /// <param name="node">Node</param>
        /// <param name="fraction">Fraction</param>
        /// <param name="alignment">Alignment</param>
        /// <param name="tag">Tag id</param>
        private Node AddPlot(Node node, double fraction, Alignment alignment, int tag)
        {
            // Splits the node toward alignment and fills the new empty pane with the plot for tag,
            // returning that pane; a null node returns null.
            if (node == null)
                return null;

            AddSplit(node, fraction, alignment);

            // Mirrors the choice made in AddSplit: Left or Top left first empty, Right or Bottom
            // left second empty, and that pane receives the plot.
            Node held = node;
            switch (alignment)
            {
                case Alignment.Left:
                case Alignment.Top:
                    held = node.first;
                    break;
                case Alignment.Right:
                case Alignment.Bottom:
                    held = node.second;
                    break;
            }

            SetPlot(held, tag);

            return held;
        }
        #endregion

        /// <summary>
        /// Private method to find parent of a specific node.
        /// </summary>
        /// <param name="child"></param>Child node that also serves as the key
        /// <returns></returns>
        private Node FindParent(Node child)
        {
            // Linear scan comparing references; the root has no parent and yields null, which
            // callers use to recognise the root.
            if (panelList_.Count < 1 || child == null)
                return null;

            for (int i = 0; i < panelList_.Count; i++)
            {
                Node parent = panelList_[i];
                if (parent.first == child || parent.second == child)
                    return parent;
            }
            return null;
        }

        /// <summary>
        /// Private method finds node based on event-sending control and control within node.
        /// </summary>
        /// <param name="sender"></param>Source control of the event
        /// <returns></returns>
        private Node FindNode(object sender)
        {
            // Maps an event sender to its node: menu items resolve through lastControl_, and
            // controls are matched against each node's component, panel or splitter.
            if (panelList_.Count == 0)
                return null;

            Control control = null;
            // Clicks on a menu item carry the item as sender, so the control captured in
            // contextMenuStrip_Opening is used instead.
            if (sender is ToolStripDropDownItem)
                control = lastControl_;
            else if (sender is SplitContainer)
                control = sender as SplitContainer;
            else if (sender is Control)
                control = sender as Control;

            // Return root if the control is this control itself.
            if (this == control)
                return panelList_[0];

            // The first match wins. A control nested inside a component, or a sender of any other
            // kind, yields null.
            for (int i = 0; i < panelList_.Count; i++)
            {
                if (panelList_[i].component == control || panelList_[i].panel == control || panelList_[i].splitter == control)
                    return panelList_[i];
            }
            return null;
        }

        /// <summary>
        /// Public method removes all plots.
        /// </summary>
        public void RemoveAllPlots()
        {
            // Empties the observer list, then collapses the tree to the root: the root's component
            // is unparented and, if the root was split, its splitter is removed with every nested
            // pane.
            observerList_.Clear();
            if (panelList_.Count < 1)
                return;

            Node root = panelList_[0];
            if (root.component != null)
            {
                root.component.Parent = null;
                root.component = null;
                root.tag = -1;
            }

            // A single-node tree is now empty, and there is no splitter to drop.
            if (panelList_.Count < 2)
                return;

            // Unparenting the root splitter takes every nested panel and component out of the root
            // panel in one step.
            root.splitter.Parent = null;

            root.first = null;
            root.second = null;
            root.splitter = null;

            // The list is rebuilt with the root alone so index 0 still holds it.
            panelList_.Clear();
            panelList_.Add(root);
            root.panel.Text = "";
            ResizeLayout();
        }

        /// <summary>
        /// Check whether plots exists.
        /// </summary>
        /// <returns></returns>
        private bool NonEmptyTree()
        {
            // True once the root is split or hosts a component; a lone empty root counts as an
            // empty tree.
            return panelList_.Count > 1 || (panelList_.Count == 1 && panelList_[0].component != null);
        }

        /// <summary>
        /// Check whether the selected node has leaf or children.
        /// </summary>
        /// <param name="sender"></param>Event source control
        /// <returns></returns>
        private bool EmptyLeaf(object sender)
        {
            // Returns true for any leaf, with or without a component, and also when the sender
            // resolves to no node.
            Node node = FindNode(sender);
            if (node == null)
                return true;
            return node.IsLeaf();
        }

        /// <summary>
        /// Check if the multipanel has leaf at all.
        /// </summary>
        /// <returns></returns>
        private bool TreeHasLeafs()
        {
            // True only once the root has been split; the layout commands flip, maximize and
            // normalize are enabled by it.
            return panelList_.Count > 1;
        }

        /// <summary>
        /// On moved event set Fraction member.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SplitterOnMoved(object sender, SplitterEventArgs e)
        {
            // Stores a user drag as a fraction so later resizes keep the proportion. Example:
            // distance 120 in a horizontal splitter 305 pixels tall with width 5 gives 120 / 300 =
            // 0.4.
            Node node = FindNode(sender);
            if (node != null)
            {
                if (node.IsHSplit())
                    node.fraction = CheckFraction((double)node.splitter.SplitterDistance / (double)(node.splitter.Height - splitterWidth_));
                else
                    node.fraction = CheckFraction((double)node.splitter.SplitterDistance / (double)(node.splitter.Width - splitterWidth_));
            }
        }

        /// <summary>
        /// Return a string containing the whole information for the current layout.
        /// Meant mainly to be saved to file.
        /// </summary>
        /// <returns></returns>
        public string GetPlotLayout()
        {
            // Empty plus newline is what IsPlotLayoutEmpty recognizes; it is returned for a tree
            // with no content.
            string str = PlotDefEmpty + "\n";

            // A panel never shown has not applied its initial layout yet; that layout is its content.
            if (!Created && initialLayout_ != null)
                return string.Join("\n", initialLayout_);

            if (panelList_.Count < 1)
                return str;

            // A lone root with no component is written as the Empty line rather than as a Plot
            // line with PlotNotDefined.
            if (panelList_.Count == 1 && panelList_[0].component == null)
                return str;

            return GetPlotLayout(panelList_[0]);
        }

        /// <summary>
        /// Return a string containing the whole information from node down.
        /// </summary>
        /// <param name="node"></param>Root of plot layout structure
        /// <returns></returns>
        private string GetPlotLayout(Node node)
        {
            // Pre-order walk: an inner node writes its keyword and fraction on one line, then the
            // whole first subtree, then the second; SetPlotLayout depends on this order. Example:
            // a vertical split at 0.5 with two plots gives 'Ver 0.5' followed by two Plot lines.
            if (node == null)
                return "";

            string str = "";
            if (node.IsLeaf())     // Got PLOT_xxx or EMPTY
            {
                str += SerializeChartDefToText(node);

                return str;
            }

            // If node is not leaf, add HOR/VER and fraction information
            str += node.IsHSplit() ? PlotDefHor : PlotDefVer;
            // The fraction is formatted with the current culture, matching the CurrentInfo parse
            // in SetPlotLayout; it contains no whitespace, so it always reads back as one word.
            str += " " + node.fraction + "\n";

            // get all child nodes
            str += GetPlotLayout(node.first) + GetPlotLayout(node.second);

            return str;
        }

        /// <summary>
        /// Restore plot layout of current splitter from the passed string.
        /// </summary>
        /// <param name="str"></param>
        public void SetPlotLayout(string str)
        {
            // Clears all plots, then reads the words in pre-order with an explicit stack: Hor or
            // Ver splits the current node, descends into first and pushes second, while a leaf
            // word fills the current node and pops the next pending second child. Reading stops at
            // Empty, when the stack is empty after a leaf, or at the end of the text.
            RemoveAllPlots();

            Stack<Node> stack = new Stack<Node>();
            // After RemoveAllPlots the list holds only the root, so building starts there.
            Node node = panelList_[0];
            string word = "";

            // convert the input string to a stream
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.StreamWriter writer = new System.IO.StreamWriter(stream);
            writer.Write(str);
            writer.Flush();
            stream.Position = 0;
            System.IO.StreamReader reader = new System.IO.StreamReader(stream);

            while (node != null && NextWord(reader, out word))
            {
                // Reading stops when Empty appears; whatever was built before it stays in place.
                if (word == PlotDefEmpty)  // empty pattern found => finish.
                {
                    reader.ReadLine();
                    return;
                }

                if (word == PlotDefHor || word == PlotDefVer)
                {
                    // add split and load fraction ratio info.
                    string sRatio = "";
                    // A missing or unparsable fraction falls back to 0.5 and is then clamped; for
                    // example 'Hor 1' becomes 0.9999.
                    NextWord(reader, out sRatio);
                    Double fraction = 0.5;
                    if (!Double.TryParse(sRatio, System.Globalization.NumberStyles.Float,
                      System.Globalization.NumberFormatInfo.CurrentInfo, out fraction))
                        fraction = 0.5;

                    fraction = CheckFraction(fraction);

                    // Hor maps to Top for a horizontal splitter and Ver to Left for a vertical
                    // one; the node being split is still empty here, so no content moves.
                    if (word == PlotDefHor)
                        AddSplit(node, fraction, Alignment.Top);
                    else
                        AddSplit(node, fraction, Alignment.Left);

                    // second child has an inactive leaf
                    stack.Push(node.second);
                    // Descend into first now; the pushed second child resumes after first's
                    // subtree is complete, which reproduces the order written by GetPlotLayout.
                    node = node.first;
                }
                else
                {
                    // state section - InactiveLeaf or VarTag.
                    string chartName = "";
                    // The word after the keyword is the plot id; the keyword itself is not
                    // compared, so any word other than Hor, Ver or Empty starts a leaf.
                    NextWord(reader, out chartName);
                    // A chart definition after the id is registered here, and outside a static
                    // layout chartName gains the serialized postfix, so the leaf resolves to the
                    // loaded definition.
                    SerializeChartDefFromText(reader, ref chartName); // Possibly chartName is overwritten
                    int id = -1;
                    // An id with no registered definition leaves the leaf empty.
                    if (!stringToIntMap_.TryGetValue(chartName, out id))
                        id = -1; // Not found => set leaf as inactive

                    SetPlot(node, id);
                 
                    // stack top is the node to look into next
                    if (stack.Count > 0)
                        node = stack.Pop();
                    else
                    {
                        // An empty stack after a leaf means the tree is complete; the rest of that
                        // line is consumed and reading ends.
                        node = null;
                        reader.ReadLine();
                        return;
                    }
                }
            }
        }

        #region String parser routines

        /// <summary>
        /// Check the inserted fraction
        /// </summary>
        /// <param name="fraction">input fraction</param>
        /// <returns></returns>
        private double CheckFraction(double fraction)
        {
            // Example: 1.5 becomes 0.9999 and -0.2 becomes 0.0001; values strictly between 0 and 1
            // pass unchanged.
            if (fraction >= 1.0)
                fraction = 0.9999; //needed at least in winxp theme
            if (fraction <= 0.0)
                fraction = 0.0001; //needed at least in winxp theme
            return fraction;
        }
        /// <summary>
        /// Set the fractions of children panels based on the parent panel's fraction.
        /// </summary>
        /// <param name="node"></param>Parent panel node
        /// <param name="fraction"></param>Parent panel's fraction
        private void SetFractions(Node node, double fraction)
        {
            // Gives the same clamped fraction to this node and every inner node below it; leaves
            // have no fraction to set.
            if (node == null || node.IsLeaf())
                return;
            fraction = CheckFraction(fraction);
            node.fraction = fraction;
            SetFractions(node.first, fraction);
            SetFractions(node.second, fraction);
        }

        /// <summary>
        /// Read next words.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool NextWord(System.IO.StreamReader s, out string word)
        {
            //Trim whitespaces
            word = "";

            // Skips leading whitespace with Peek, then reads characters up to the next whitespace
            // or the end of the stream, leaving the ending whitespace unread. Returns false with
            // an empty word when only whitespace remains.
            int c = s.Peek();
            while (c != -1 && Char.IsWhiteSpace(Convert.ToChar(c)))
            {
                s.Read();
                c = s.Peek();
            }
            if (c == -1)
                return false;

            StringBuilder wordBuilder = new StringBuilder();
            while (c != -1 && !Char.IsWhiteSpace(Convert.ToChar(c)))
            {
                wordBuilder.Append(Convert.ToChar(c));
                s.Read();
                c = s.Peek();
            }

            word = wordBuilder.ToString();
            return (word.Length > 0);
        }
        #endregion

        #region Public plot-related methods
        /// <summary>
        /// Register plot definition event method.
        /// </summary>
        /// <param name="creator"></param>
        /// <param name="text"></param>
        /// <param name="idStr"></param>
        public void RegisterPlotDefinition(Creator creator, string text, string idStr)
        {
            // Registering an id that already exists replaces its definition at the same index, so
            // node tags pointing at it stay valid; a new id is appended and mapped to its index,
            // so the third distinct id gets index 2.
            int id = 0;
            if (stringToIntMap_.TryGetValue(idStr, out id))
                controlRepositoryList_[id] = new Definition(creator, text, idStr);
            else
            {
                stringToIntMap_[idStr] = controlRepositoryList_.Count;
                controlRepositoryList_.Add(new Definition(creator, text, idStr));
            }
        }
        #endregion Public plot-related methods

        #region ContextMenu related methods

        /// <summary>
        /// Create and register plot definitions for context menu.
        /// </summary>
        private void AddPlotDefinitions()
        {
        }

        /// <summary>
        /// Create context submenu and specify event callback.
        /// </summary>
        /// <param name="menu">ToolStripMenu</param>
        /// <param name="caption">Text of the new item</param>
        /// <param name="tag">Binding Id</param>
        /// <param name="callback">Event callback</param>
        private void AddSubmenu(ToolStripMenuItem menu, string caption, int tag, EventHandler callback)
        {
            // A caption of '-' with no callback becomes a separator; every other combination
            // becomes a clickable item carrying tag. New entries are visible only while the parent
            // menu is enabled.
            if (callback != null || caption != "-")
            {
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = caption;
                item.Tag = tag;
                item.Click += callback;
                item.Visible = menu.Enabled;
                menu.DropDownItems.Add(item);
            }
            else
            {
                ToolStripSeparator separator = new ToolStripSeparator();
                separator.Visible = menu.Enabled;
                menu.DropDownItems.Add(separator);
            }
        }
        #endregion

        #region Observer-related methods.
        /// <summary>
        /// Interface to attach observer.
        /// </summary>
        /// <param name="o"></param>
        private void Attach(Observer o)
        {
            // No duplicate check, so an observer attached twice receives each notification twice.
            observerList_.Add(o);
        }

        /// <summary>
        /// Interface to detach observer.
        /// </summary>
        /// <param name="observer"></param>
        private void Detach(Observer observer)
        {
            observerList_.Remove(observer);
        }

        /// <summary>
        /// Interface to detach observer, based on component this time.
        /// </summary>
        /// <param name="component"></param>
        private void Detach(Control component)
        {
            // Iterates backwards because matching observers are removed during the loop.
            for (int i = observerList_.Count - 1; i >= 0; i--)
                if (observerList_[i].HasObject(component))
                    Detach(observerList_[i]);
        }

        /// <summary>
        /// Notify a certain observer.
        /// </summary>
        /// <param name="aspect"></param>
        /// <param name="component"></param>
        public void Notify(Aspect aspect, Control component)
        {
            // Sends the aspect only to observers whose HasObject accepts component; PlotObserver
            // compares by reference with its own chart.
            for (int i = 0; i < observerList_.Count; i++)
                if (observerList_[i].HasObject(component))
                    observerList_[i].UpdateState(aspect);
        }

        /// <summary>
        /// Notify all observer.
        /// </summary>
        /// <param name="aspect"></param>
        public void NotifyAll(Aspect aspect)
        {
            // Sends the aspect to every registered observer in attach order.
            for (int i = 0; i < observerList_.Count; i++)
                observerList_[i].UpdateState(aspect);
        }
        #endregion

        #region Node Manipulation routines
        /// <summary>
        /// Find index of the input node.
        /// </summary>
        /// <param name="node"></param>Input node to look for
        /// <returns></returns>
        private int FindIndex(Node node)
        {
            // Reference search; returns -1 for a null node, an empty list or a node not in the
            // list.
            if (panelList_.Count < 1 || node == null)
                return -1;

            for (int i = 0; i < panelList_.Count; ++i)
                if (panelList_[i] == node)
                    return i;

            return -1;
        }
        #endregion
        #endregion Local private methods

        #region Event handling
        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Removes the clicked pane. The root alone is only emptied; otherwise the pane and its
            // parent split disappear and the sibling takes the parent's place under the
            // grandparent, or becomes the root.
            Node currNode = FindNode(sender);
            if (currNode == null)
                return;

            // current node is root, remove the current registered component
            Node parent = FindParent(currNode);
            // No parent means the pane is the root; it keeps its panel and only loses its content.
            if (parent == null)
            {
                // detach the registered component
                if (currNode.component != null)
                {
                    currNode.component.Parent = null;
                    Detach(currNode.component);
                    currNode.component = null;
                }

                // clear information
                currNode.component = null;
                currNode.tag = -1;
                if (staticLayout_)
                    currNode.panel.ContextMenuStrip = popupMenuStaticLayout;

                else
                    currNode.panel.ContextMenuStrip = popupMenu;

                UpdateParent();
                UpdatePopupMenu();
                return;
            }

            // find the sibling of current node
            Node sibling = (parent.first == currNode) ? parent.second : parent.first;

            // find the grand parent
            Node grandParent = FindParent(parent);
            // The sibling replaces the parent in the grandparent's links; UpdateParent later binds
            // it to the grandparent's splitter panel.
            if (grandParent != null)
            {
                // attach sibling panel directly to grand parent
                if (grandParent.first == parent)
                    grandParent.first = sibling;
                else if (grandParent.second == parent)
                    grandParent.second = sibling;
            }

            // The root's outer panel is saved: if the parent being removed is the root, the
            // sibling moves to index 0 and takes over this panel below.
            System.Windows.Forms.Panel panel1 = panelList_[0].panel;
            sibling.panel.Text = parent.panel.Text;

            // deinitialize the current node
            Detach(currNode.component);
            if (currNode.component != null)
                currNode.component.Parent = null;
            currNode.component = null;
            currNode.panel = null;


            // remove parent
            if (parent.splitter != null)
                parent.splitter.Parent = null;
            // Dropping the parent's splitter removes the sibling's old panel from view; the
            // sibling gets a new panel from UpdateParent or from the saved root panel.
            parent.splitter = null;

            // Removing the parent shifts later indices, so currNode's index is looked up only
            // afterwards; a selection on either removed node is cleared.
            int index = FindIndex(parent);
            if (index == selectedNode_)
                selectedNode_ = -1;
            panelList_.RemoveAt(index);

            index = FindIndex(currNode);
            if (index == selectedNode_)
                selectedNode_ = -1;
            panelList_.RemoveAt(index);

            if (grandParent == null) // restore panel1 to panelList[0]
                panelList_[0].panel = panel1;

            UpdateParent();
            UpdatePopupMenu();
            ResizeLayout();
        }

        private void SplitterPanel_Load(object sender, EventArgs e)
        {
            // Definitions are registered before the initial layout is applied, because
            // SetPlotLayout resolves plot ids through stringToIntMap_.
            OnRegisterPlotDefinitions();
            OnInitialize();

            if (staticLayout_)
                this.ContextMenuStrip = popupMenuStaticLayout;
            else
            {
                this.ContextMenuStrip = popupMenu;
                AddPlotDefinitions();

                if (staticLayout_ || !loadSaveMenu_)
                {
                    popupMenu.Items.Remove(this.loadToolStripMenuItem);
                    popupMenu.Items.Remove(this.saveToFileToolStripMenuItem);
                }

                // Walks backwards and removes the second of any two adjacent separators, then
                // trims separators from both ends, so removed items leave no doubled or dangling
                // separators.
                for (int index = popupMenu.Items.Count - 2; index >= 0; index--)
                {
                    if (popupMenu.Items[index] is ToolStripSeparator && popupMenu.Items[index + 1] is ToolStripSeparator)
                        popupMenu.Items.RemoveAt(index + 1);
                }
                while (popupMenu.Items.Count > 0 && (popupMenu.Items[0] is ToolStripSeparator))
                {
                    popupMenu.Items.RemoveAt(0);
                }
                while (popupMenu.Items.Count > 0 && (popupMenu.Items[popupMenu.Items.Count - 1] is ToolStripSeparator))
                {
                    popupMenu.Items.RemoveAt(popupMenu.Items.Count - 1);
                }
            }

            // Each line gets a trailing newline, and the result is applied as the starting layout.
            if (initialLayout_ != null && initialLayout_.Length > 0)
            {
                string l = "";
                for (int i = 0; i < initialLayout_.Length; i++)
                {
                    l += initialLayout_[i] + "\n";
                }
                SetPlotLayout(l);
            }
        }

        /// <summary>
        /// Popup menu opening event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs for popupMenu, popupMenuStaticLayout and the components' own menus hooked by
            // StandardCreator: it enables items by tree state and records the right-clicked
            // control in lastControl_ for FindNode.
            if (!staticLayout_)
            {
                // Items that act on a plot need some content in the tree; copy all, flip, maximize
                // and normalize need at least one split.
                bool enableNode = NonEmptyTree();
                addToolStripMenuItem.Enabled = true;
                removeToolStripMenuItem.Enabled = enableNode;
                removeAllToolStripMenuItem.Enabled = enableNode;
                saveToFileToolStripMenuItem.Enabled = enableNode;
                copyImageToolStripMenuItem.Enabled = enableNode;
                maxMinToolStripMenuItem.Enabled = enableNode;
                seriesToolStripMenuItem.Enabled = enableNode;
                if (enableNode)
                    seriesToolStripMenuItem.HideDropDown(); //make sure items are recreated correctly
                copyAllImagesToolStripMenuItem.Enabled = TreeHasLeafs();
                layoutToolStripMenuItem.Enabled = true;
                flipToolStripMenuItem.Enabled = TreeHasLeafs();
                maximizeToolStripMenuItem.Enabled = TreeHasLeafs();
                normalizeToolStripMenuItem.Enabled = TreeHasLeafs();
                resetToInitialToolStripMenuItem.Enabled = OmitChartDef.Length > 0;
                // Cleared before a possible merge below; popupMenu_Closing moves items back only
                // when this count is positive.
                addMenuItems_ = 0;

                if (sender is ContextMenuStrip)
                {
                    ContextMenuStrip s = sender as ContextMenuStrip;
                    // SourceControl is the control that was right-clicked; later menu item
                    // handlers find their pane through it.
                    lastControl_ = s.SourceControl;

                    ContextMenuStrip cMenu = popupMenu;

                    Node node = FindNode(lastControl_);
                    if (node != null && node.component != null && node.component.ContextMenuStrip != null)
                    {
                        ContextMenuStrip sSource = node.component.ContextMenuStrip;
                        if (addMenuItems_ < 1)
                        {
                            if (sSource != null && sSource.Items != null && sSource.Items.Count > 0)
                            {
                                // When the opening menu belongs to the clicked component, all
                                // popupMenu items move to the top of it. Insert always takes item
                                // 0 because a ToolStripItem added to another strip leaves its old
                                // one; the count is kept so closing can move them back.
                                addMenuItems_ = cMenu.Items.Count;
                                for (int i = 0; i < addMenuItems_; ++i)
                                    sSource.Items.Insert(i, cMenu.Items[0]);
                            }
                        }
                    }
                }
            }
            else
            {
                // The static menu has no add, remove, load or save entries; only the copy and
                // layout commands are enabled here.
                bool enableNode = NonEmptyTree();
                copyImageToolStripMenuItem.Enabled = enableNode;
                maxMinToolStripMenuItem.Enabled = enableNode;
                copyAllImagesStaticToolStripMenuItem.Enabled = TreeHasLeafs();
                layoutStaticToolStripMenuItem.Enabled = true;
                flipStaticToolStripMenuItem.Enabled = TreeHasLeafs();
                maximizeStaticToolStripMenuItem.Enabled = TreeHasLeafs();
                normalizeStaticToolStripMenuItem.Enabled = TreeHasLeafs();
                resetToDefaultStaticToolStripMenuItem.Enabled = true;

                if (sender is ContextMenuStrip)
                {
                    ContextMenuStrip s = sender as ContextMenuStrip;
                    lastControl_ = s.SourceControl;
                }
            }
        }

        private void popupMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Moves the merged items back from the component's menu to the top of popupMenu in
            // their original order, so popupMenu is complete for the next opening.
            if (!staticLayout_)
            {
                if (sender is ContextMenuStrip)
                {
                    ContextMenuStrip cMenu = popupMenu;

                    Node node = FindNode(lastControl_);
                    if (node != null && node.component != null && node.component.ContextMenuStrip != null && addMenuItems_ > 0)
                    {
                        ContextMenuStrip sSource = FindNode(lastControl_).component.ContextMenuStrip;
                        // Taking index 0 each time returns the items in the order they were
                        // inserted.
                        for (int i = 0; i < addMenuItems_; ++i)
                            cMenu.Items.Insert(i, sSource.Items[0]);
                        addMenuItems_ = 0;
                    }
                }
            }
        }

        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Adds a plot from the default custom definition: directly into the pane when the tree
            // is empty, otherwise beside the pane in the direction chosen in the AddChartForm
            // dialog.
            Node node = FindNode(sender);
            if (node == null)
                return;
            int id = -1;
            // Without a default definition, even after asking the plotter to register one, nothing
            // is added.
            if (!GetDefaultPlotId(out id))
                return;

            if (NonEmptyTree())
            {
                AddChartForm addDlg = new AddChartForm();
                Size addDlgSize = addDlg.Size;
                // The dialog is centred on the point recorded at the last right-click; for example
                // point (500, 400) and a 200 by 100 dialog give location (400, 350).
                Point delta = new Point(addPlotPos_.X - addDlgSize.Width / 2, addPlotPos_.Y - addDlgSize.Height / 2);
                addDlg.Location = delta;
                addDlg.ShowDialog();

                // None means the dialog closed without a direction being chosen.
                if(addDlg.AddDirection != AddChartForm.AddDir.None)
                {
                    // Direction names map one-to-one onto Alignment names.
                    Alignment align = (Alignment)Enum.Parse(typeof(Alignment), addDlg.AddDirection.ToString());
                    AddPlot(node, 0.5, align, id);
                }
            }
            else
            {
                // if the component was the root panel, setPlot instead of addPlot
                SetPlot(node, id);
            }
        }

        private void removeAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveAllPlots();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Empties the pane but keeps its place in the layout.
            Node node = FindNode(sender);
            if (node == null)
                return;
            SetPlot(node, -1);
        }

        private void deleteAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Every node in the list is passed, inner ones included; they hold no component, so
            // only their tag and panel menu change.
            for (int i = 0; i < panelList_.Count; ++i)
                SetPlot(panelList_[i], -1);
        }

        private void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CLEAR goes to the current observers before the new layout replaces them; UPDATE
            // afterwards lets the new observers fill their series.
            if (DialogResult.OK == openFileDialog.ShowDialog())
            {
                NotifyAll(SplitterPanel.Aspect.CLEAR);

                string value = "";
                // The file is opened for read with no sharing and read whole before it is parsed.
                using (FileStream stream = new System.IO.FileStream(openFileDialog.FileName, System.IO.FileMode.Open,
                  System.IO.FileAccess.Read, System.IO.FileShare.None))
                {
                    using (StreamReader reader = new System.IO.StreamReader(stream))
                    {
                        value = reader.ReadToEnd();
                    }
                }

                SetPlotLayout(value);
                NotifyAll(Aspect.UPDATE);
            }
        }

        private void saveToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == saveFileDialog.ShowDialog())
            {
                // The layout text is built before the file is opened; FileMode.Create overwrites
                // an existing file.
                string value = GetPlotLayout();

                using (FileStream stream = new System.IO.FileStream(saveFileDialog.FileName, System.IO.FileMode.Create,
                  System.IO.FileAccess.Write, System.IO.FileShare.None))
                {
                    using (StreamWriter writer = new System.IO.StreamWriter(stream))
                    {
                        writer.Write(value);
                    }
                }
            }
        }
      
        private void loadAllFromFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnLoadAll();
        }

        private void saveAllFromFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnSaveAll();
        }

        private void resetToInitialToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without an initial layout the Empty text is applied, which leaves the panel with no
            // plots.
            string l = PlotDefEmpty + "\n";
            if (initialLayout_ != null && initialLayout_.Length > 0)
            {
                l = "";
                for (int i = 0; i < initialLayout_.Length; i++)
                {
                    l += initialLayout_[i] + "\n";
                }
            }

            SetPlotLayout(l);
        }

        private void seriesToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Handlers attached on an earlier opening are removed first, so repeated openings do
            // not stack click handlers on the two items.
            removeSeriesToolStripMenuItem.Click -= new EventHandler(removeAllSeriesToolStripMenuItem_Click);
            copySeriesDataToolStripMenuItem.Click -= new EventHandler(copyDataToolStripMenuItem_Click);
            removeSeriesToolStripMenuItem.Enabled = false;
            removeSeriesToolStripMenuItem.HideDropDown();
            removeAllSeriesToolStripMenuItem.Enabled = false;
            copySeriesDataToolStripMenuItem.Enabled = false;
            copySeriesDataToolStripMenuItem.HideDropDown();

            Node node = FindNode(sender);
            if (node == null)
                return;

            if (node.IsLeaf() && node.component != null)
            {
                Steema.TeeChart.TChart chart = node.component as Steema.TeeChart.TChart;
                if (chart != null)
                {
                    removeSeriesToolStripMenuItem.DropDownItems.Clear();
                    copySeriesDataToolStripMenuItem.DropDownItems.Clear();

                    int curSeriesCount = chart.Series.Count;
                    // No series disables everything; exactly one makes Remove and Copy data act on
                    // the chart directly with no submenu; more than one lists each series in both
                    // submenus.
                    switch (curSeriesCount)
                    {
                        case 0: //no series, disable
                            removeSeriesToolStripMenuItem.Enabled = false;
                            removeSeriesToolStripMenuItem.HideDropDown();
                            removeAllSeriesToolStripMenuItem.Enabled = false;
                            copySeriesDataToolStripMenuItem.Enabled = false;
                            copySeriesDataToolStripMenuItem.HideDropDown();
                            break;
                        case 1: //only 1 series, enable but hide submenu
                            removeSeriesToolStripMenuItem.Enabled = true;
                            removeSeriesToolStripMenuItem.HideDropDown();
                            // With a single series, Remove uses the same handler as Remove all and
                            // clears the chart through its observer.
                            removeSeriesToolStripMenuItem.Click += new EventHandler(removeAllSeriesToolStripMenuItem_Click);
                            removeAllSeriesToolStripMenuItem.Enabled = false;
                            copySeriesDataToolStripMenuItem.Enabled = true;
                            copySeriesDataToolStripMenuItem.HideDropDown();
                            copySeriesDataToolStripMenuItem.Click += new EventHandler(copyDataToolStripMenuItem_Click);
                            break;
                        default: //more than 1 series, enable and show submenu
                            removeSeriesToolStripMenuItem.Enabled = true;
                            removeAllSeriesToolStripMenuItem.Enabled = true;
                            removeSeriesToolStripMenuItem.ShowDropDown();
                            copySeriesDataToolStripMenuItem.Enabled = true;
                            copySeriesDataToolStripMenuItem.ShowDropDown();

                            for (int i = 0; i < chart.Series.Count; ++i)
                            {
                                // Only TaggedFastLine series with a VarTag get entries; each entry
                                // carries the series index, which the click handlers use to pick
                                // the series.
                                TaggedFastLine ser = chart.Series[i] as TaggedFastLine;
                                if (ser != null)
                                {
                                    VarTag tag = ser.VarTag;
                                    if (tag != null)
                                    {
                                        ToolStripMenuItem item = new ToolStripMenuItem();
                                        item.Text = string.Format("{0} [{1}] {2}", tag.Name, tag.VarUnit, tag.Branch);
                                        item.Tag = i;
                                        item.Click += new EventHandler(RemoveSeries_Click);
                                        removeSeriesToolStripMenuItem.DropDownItems.Add(item);
                                        item.Visible = true;

                                        ToolStripMenuItem item2 = new ToolStripMenuItem();
                                        item2.Text = item.Text;
                                        item2.Tag = item.Tag;
                                        item2.Click += new EventHandler(CopySeriesData_Click);
                                        copySeriesDataToolStripMenuItem.DropDownItems.Add(item2);
                                        item2.Visible = true;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }

        private void RemoveSeries_Click(object sender, EventArgs e)
        {
            // The sender is a submenu item, so FindNode resolves the pane through lastControl_.
            Node node = FindNode(sender);
            if (node == null)
                return;

            if (node.IsLeaf() && node.component != null)
            {
                // Give new value to plot, remove old, disable buttons etc.
                Steema.TeeChart.TChart chart = node.component as Steema.TeeChart.TChart;
                if (chart == null)
                    return;
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                if (item == null)
                    return;
                int selectedIndex = -1;
                // The series index comes from the item's Tag; a Tag that does not parse as an
                // integer aborts.
                if (item.Tag != null)
                {
                    if (!int.TryParse(item.Tag.ToString(), System.Globalization.NumberStyles.Integer,
                      System.Globalization.NumberFormatInfo.CurrentInfo, out selectedIndex))
                    {
                        selectedIndex = -1;
                        return;
                    }
                }

                if (selectedIndex < chart.Series.Count)
                {
                    chart.Series.RemoveAt(selectedIndex);

                    // Update title and other info when only one series left
                    if (chart.Series.Count == 1)
                    {
                        // With one series left, its name, unit and branch title the value axis, on
                        // the bottom axis for profile and geometry charts and on the left
                        // otherwise, and its legend entry is hidden.
                        TaggedFastLine ser = chart.Series[0] as TaggedFastLine;
                        if (ser != null)
                        {
                            if (chart.Tag is ChartTag)
                            {
                                string unit = string.Format("{0} [{1}] {2}", ser.VarTag.Name,
                                  ser.VarTag.VarUnit, ser.VarTag.Branch);

                                if ((chart.Tag as ChartTag).PlotType == PlotType.Profile || (chart.Tag as ChartTag).PlotType == PlotType.Geometry)
                                    chart.Axes.Bottom.Title.Text = unit;
                                else
                                    chart.Axes.Left.Title.Text = unit;
                            }
                            ser.ShowInLegend = false;
                        }
                    }

                    chart.Refresh();

                    // RESET makes the chart's observer treat the remaining series count as already
                    // loaded, so the removal is not read as a change in series.
                    Notify(SplitterPanel.Aspect.RESET, chart);
                }
            }
        }

        private void CopySeriesData_Click(object sender, EventArgs e)
        {
            Node node = FindNode(sender);
            if (node == null)
                return;

            if (node.IsLeaf() && node.component != null)
            {
                Steema.TeeChart.TChart chart = node.component as Steema.TeeChart.TChart;
                if (chart == null)
                    return;
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                if (item == null)
                    return;
                int selectedIndex = -1;
                if (item.Tag != null)
                {
                    if (!int.TryParse(item.Tag.ToString(), System.Globalization.NumberStyles.Integer,
                      System.Globalization.NumberFormatInfo.CurrentInfo, out selectedIndex))
                    {
                        selectedIndex = -1;
                        return;
                    }
                }

                if (selectedIndex < chart.Series.Count)
                {
                    // The export is pointed at the chosen series for this copy and set back to
                    // null afterwards.
                    chart.Export.Data.Text.Series = chart.Series[selectedIndex];
                    chart.Export.Data.Text.IncludeHeader = true;
                    chart.Export.Data.Text.IncludeSeriesTitle = true;
                    chart.Export.Data.Text.CopyToClipboard();
                    chart.Export.Data.Text.Series = null;
                }
            }
        }

        private void removeAllSeriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The chart's observer does the removal on CLEAR, which also replaces its tag with a
            // default one and hides the axes.
            Node node = FindNode(sender);
            if (node == null)
                return;

            if (node.IsLeaf() && node.component != null)
            {
                Steema.TeeChart.TChart chart = node.component as Steema.TeeChart.TChart;
                if (chart != null)
                    Notify(SplitterPanel.Aspect.CLEAR, chart);
            }
        }

        private void copyToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
          ToolStripMenuItem copyDataTmp = null;
          ToolStripMenuItem copyImageTmp = null;
          // Picks the item pair of the active menu, disables both, and re-enables them only for a
          // chart that has at least one series.
          if (!staticLayout_)
          {
            copyDataTmp = copyDataToolStripMenuItem;
            copyImageTmp = copyImageToolStripMenuItem;
          }
          else
          {
            copyDataTmp = copyDataStaticToolStripMenuItem;
            copyImageTmp = copyImageStaticToolStripMenuItem;
          }
          copyDataTmp.Enabled = false;
          copyImageTmp.Enabled = false;

          Node node = FindNode(sender);
          if (node == null)
            return;

          if (node.IsLeaf() && node.component != null)
          {
            Steema.TeeChart.TChart chart = node.component as Steema.TeeChart.TChart;
            if (chart != null)
            {
              if (chart.Series.Count > 0)
              {
                copyDataTmp.Enabled = true;
                copyImageTmp.Enabled = true;
              }
            }
          }
        }

        private void flipToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // find the parent
            Node parent = FindParent(FindNode(sender));
            // The root, or a sender that resolves to no node, has no parent split to flip.
            if (parent == null)
                return;

            // flip siblings
            Node sibling = parent.first;
            // Swapping the children and taking 1 minus the fraction keeps each pane's size: with
            // 0.3, the pane that moves to second keeps its 0.7 share.
            parent.first = parent.second;
            parent.second = sibling;
            parent.fraction = 1 - parent.fraction; // flip parent's fraction too

            // UpdateParent moves the swapped subtrees into the opposite splitter panels.
            UpdateParent();
            UpdatePopupMenu();
            ResizeLayout();
        }

        private void normalizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Normalize all nodes in panelList, not just the selected node
            SetFractions(panelList_[0], 0.5);
            ResizeLayout();
        }

        private void maximizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Find node and parent node
            Node node = FindNode(sender);
            // Collapses every split toward its second pane, then walks from the clicked pane to
            // the root and pushes the split toward first wherever the path runs through first; the
            // clicked pane ends up with nearly all the space, limited by minimum sizes.
            Node parent = FindParent(node);

            AllSuspendLayout();
            // Every fraction goes to 0.0001 first, giving the second pane of each split almost all
            // of its space.
            for (int i = 0; i < panelList_.Count; i++)
                panelList_[i].fraction = CheckFraction(0);

            while (parent != null)
            {
                // Now try to maximize among the first panel
                if (node == parent.first)
                    parent.fraction = CheckFraction(1);
                // Climbs one level per pass until the root, whose parent is null.
                node = parent;
                parent = FindParent(parent);
            }
            ResizeLayout();
            AllResumeLayout();
        }

        private void copyImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Node node = FindNode(sender);
            if (node == null || node.component == null)
                return;

            Steema.TeeChart.TChart chart = node.component as Steema.TeeChart.TChart;
            if (chart != null)
            {
                // The bitmap matches the chart's size; the buffer style is switched off while
                // DrawToBitmap runs and restored afterwards.
                Image image = new Bitmap(chart.Width, chart.Height);
                Steema.TeeChart.Drawing.BufferStyle buffer = chart.Graphics3D.BufferStyle;
                chart.Graphics3D.BufferStyle = Steema.TeeChart.Drawing.BufferStyle.None;
                chart.DrawToBitmap((Bitmap)image, new Rectangle(0, 0, chart.Width, chart.Height));
                chart.Graphics3D.BufferStyle = buffer;
                Clipboard.SetDataObject(image);
            }
        }

        private void copyAllImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Clipboard.SetDataObject(GetBitmap());
            }
            catch (ArgumentException) { } //probably if you minimize and hit 'copy all images'
        }

        public Bitmap GetBitmap()
        {
            // Renders the whole control into one bitmap of its size. Every PlotObserver's chart
            // has double buffering off during the draw and switched on afterwards, whatever it was
            // before.
            Bitmap image = new Bitmap(this.Width, this.Height);
            foreach (Observer o in observerList_)
            {
                PlotObserver p = o as PlotObserver;
                if (p != null)
                {
                    p.EnableDoubleBuffering(false);
                }
            }

            this.DrawToBitmap(image, new Rectangle(0, 0, this.Width, this.Height));

            foreach (Observer o in observerList_)
            {
                PlotObserver p = o as PlotObserver;
                if (p != null)
                {
                    p.EnableDoubleBuffering(true);
                }
            }

            return image;
        }

        private void copyDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Node node = FindNode(sender);
            if (node == null || node.component == null)
                return;

            Steema.TeeChart.TChart chart = node.component as Steema.TeeChart.TChart;
            if (chart != null)
            {
                // A null series makes the text export include every series of the chart.
                chart.Export.Data.Text.Series = null;
                chart.Export.Data.Text.IncludeHeader = true;
                chart.Export.Data.Text.IncludeSeriesTitle = true;
                chart.Export.Data.Text.CopyToClipboard();
            }
        }

        private void maxMinToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Node node = FindNode(sender);
            if (node == null || node.component == null)
                return;
            Steema.TeeChart.TChart chart = node.component as Steema.TeeChart.TChart;
            if (chart != null)
            {
                // The dialog works on the chart directly and is shown modally.
                ChartMinMaxSettings minMaxDlg = new ChartMinMaxSettings(chart);
                minMaxDlg.ShowDialog();
            }
        }
        #endregion
        #region Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip popupMenuOld;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem layoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem flipToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorDelete;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ContextMenuStrip popupMenu;
        private System.Windows.Forms.ToolStripMenuItem plotToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem seriesToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip popupMenuStaticLayout;
        private System.Windows.Forms.ToolStripMenuItem removeSeriesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeAllSeriesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem normalizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem maxMinToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem maxMinStaticToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem maximizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem resetToInitialToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem layoutStaticToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem maximizeStaticToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem normalizeStaticToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem flipStaticToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem resetToDefaultStaticToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyAllImagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyStaticToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyImageStaticToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyAllImagesStaticToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyDataStaticToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem copySeriesDataToolStripMenuItem;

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

        /// <summary>
        /// Builds popupMenu with its Plot and Series submenus and popupMenuStaticLayout with its
        /// layout and copy items, and wires the menu, load, drag and mouse handlers; both menus
        /// share the opening and closing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitterPanel));
            this.popupMenuOld = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorAdd = new System.Windows.Forms.ToolStripSeparator();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorDelete = new System.Windows.Forms.ToolStripSeparator();
            this.layoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maximizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.normalizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flipToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.resetToInitialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.popupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.plotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maxMinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyAllImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.seriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeSeriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAllSeriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.copySeriesDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.popupMenuStaticLayout = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.layoutStaticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maximizeStaticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.normalizeStaticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flipStaticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.resetToDefaultStaticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maxMinStaticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.copyStaticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyImageStaticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyAllImagesStaticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyDataStaticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.popupMenu.SuspendLayout();
            this.popupMenuStaticLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // popupMenuOld
            // 
            this.popupMenuOld.Name = "contextMenuStrip1";
            this.popupMenuOld.Size = new System.Drawing.Size(61, 4);
            this.popupMenuOld.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            this.popupMenuOld.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.popupMenu_Closing);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addToolStripMenuItem.Image")));
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // toolStripSeparatorAdd
            // 
            this.toolStripSeparatorAdd.Name = "toolStripSeparatorAdd";
            this.toolStripSeparatorAdd.Size = new System.Drawing.Size(178, 6);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("removeToolStripMenuItem.Image")));
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // removeAllToolStripMenuItem
            // 
            this.removeAllToolStripMenuItem.Name = "removeAllToolStripMenuItem";
            this.removeAllToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.removeAllToolStripMenuItem.Text = "Remove all";
            this.removeAllToolStripMenuItem.Click += new System.EventHandler(this.removeAllToolStripMenuItem_Click);
            // 
            // toolStripSeparatorDelete
            // 
            this.toolStripSeparatorDelete.Name = "toolStripSeparatorDelete";
            this.toolStripSeparatorDelete.Size = new System.Drawing.Size(178, 6);
            // 
            // layoutToolStripMenuItem
            // 
            this.layoutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.maximizeToolStripMenuItem,
            this.normalizeToolStripMenuItem,
            this.flipToolStripMenuItem,
            this.toolStripSeparator5,
            this.resetToInitialToolStripMenuItem});
            this.layoutToolStripMenuItem.Name = "layoutToolStripMenuItem";
            this.layoutToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.layoutToolStripMenuItem.Text = "Layout";
            // 
            // maximizeToolStripMenuItem
            // 
            this.maximizeToolStripMenuItem.Name = "maximizeToolStripMenuItem";
            this.maximizeToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.maximizeToolStripMenuItem.Text = "Maximize";
            this.maximizeToolStripMenuItem.Click += new System.EventHandler(this.maximizeToolStripMenuItem_Click);
            // 
            // normalizeToolStripMenuItem
            // 
            this.normalizeToolStripMenuItem.Name = "normalizeToolStripMenuItem";
            this.normalizeToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.normalizeToolStripMenuItem.Text = "Normalize";
            this.normalizeToolStripMenuItem.Click += new System.EventHandler(this.normalizeToolStripMenuItem_Click);
            // 
            // flipToolStripMenuItem
            // 
            this.flipToolStripMenuItem.Name = "flipToolStripMenuItem";
            this.flipToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.flipToolStripMenuItem.Text = "Flip";
            this.flipToolStripMenuItem.Click += new System.EventHandler(this.flipToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(150, 6);
            // 
            // resetToInitialToolStripMenuItem
            // 
            this.resetToInitialToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("resetToInitialToolStripMenuItem.Image")));
            this.resetToInitialToolStripMenuItem.Name = "resetToInitialToolStripMenuItem";
            this.resetToInitialToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.resetToInitialToolStripMenuItem.Text = "Reset to initial";
            this.resetToInitialToolStripMenuItem.Click += new System.EventHandler(this.resetToInitialToolStripMenuItem_Click);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("loadToolStripMenuItem.Image")));
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.loadToolStripMenuItem.Text = "Load from file ...";
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // saveToFileToolStripMenuItem
            // 
            this.saveToFileToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToFileToolStripMenuItem.Image")));
            this.saveToFileToolStripMenuItem.Name = "saveToFileToolStripMenuItem";
            this.saveToFileToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.saveToFileToolStripMenuItem.Text = "Save to file ...";
            this.saveToFileToolStripMenuItem.Click += new System.EventHandler(this.saveToFileToolStripMenuItem_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            // 
            // popupMenu
            // 
            this.popupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.plotToolStripMenuItem,
            this.seriesToolStripMenuItem});
            this.popupMenu.Name = "contextMenuStripNew";
            this.popupMenu.Size = new System.Drawing.Size(115, 48);
            this.popupMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            this.popupMenu.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.popupMenu_Closing);
            // 
            // plotToolStripMenuItem
            // 
            this.plotToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.toolStripSeparatorAdd,
            this.removeToolStripMenuItem,
            this.removeAllToolStripMenuItem,
            this.toolStripSeparatorDelete,
            this.layoutToolStripMenuItem,
            this.maxMinToolStripMenuItem,
            this.toolStripSeparator3,
            this.loadToolStripMenuItem,
            this.saveToFileToolStripMenuItem,
            this.toolStripSeparator1,
            this.copyToolStripMenuItem});
            this.plotToolStripMenuItem.Name = "plotToolStripMenuItem";
            this.plotToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.plotToolStripMenuItem.Text = PlotDef;
            // 
            // maxMinToolStripMenuItem
            // 
            this.maxMinToolStripMenuItem.Name = "maxMinToolStripMenuItem";
            this.maxMinToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.maxMinToolStripMenuItem.Text = "Max/min settings ...";
            this.maxMinToolStripMenuItem.Click += new System.EventHandler(this.maxMinToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(178, 6);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(178, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyImageToolStripMenuItem,
            this.copyAllImagesToolStripMenuItem,
            this.copyDataToolStripMenuItem});
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.DropDownOpening += new System.EventHandler(this.copyToolStripMenuItem_DropDownOpening);
            // 
            // copyImageToolStripMenuItem
            // 
            this.copyImageToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyImageToolStripMenuItem.Image")));
            this.copyImageToolStripMenuItem.Name = "copyImageToolStripMenuItem";
            this.copyImageToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.copyImageToolStripMenuItem.Text = "Image";
            this.copyImageToolStripMenuItem.Click += new System.EventHandler(this.copyImageToolStripMenuItem_Click);
            // 
            // copyAllImagesToolStripMenuItem
            // 
            this.copyAllImagesToolStripMenuItem.Name = "copyAllImagesToolStripMenuItem";
            this.copyAllImagesToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.copyAllImagesToolStripMenuItem.Text = "All images";
            this.copyAllImagesToolStripMenuItem.Click += new System.EventHandler(this.copyAllImagesToolStripMenuItem_Click);
            // 
            // copyDataToolStripMenuItem
            // 
            this.copyDataToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyDataToolStripMenuItem.Image")));
            this.copyDataToolStripMenuItem.Name = "copyDataToolStripMenuItem";
            this.copyDataToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.copyDataToolStripMenuItem.Text = "Data";
            this.copyDataToolStripMenuItem.Click += new System.EventHandler(this.copyDataToolStripMenuItem_Click);
            // 
            // seriesToolStripMenuItem
            // 
            this.seriesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeSeriesToolStripMenuItem,
            this.removeAllSeriesToolStripMenuItem,
            this.toolStripSeparator4,
            this.copySeriesDataToolStripMenuItem});
            this.seriesToolStripMenuItem.Name = "seriesToolStripMenuItem";
            this.seriesToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.seriesToolStripMenuItem.Text = "Series";
            this.seriesToolStripMenuItem.DropDownOpening += new System.EventHandler(this.seriesToolStripMenuItem_DropDownOpening);
            // 
            // removeSeriesToolStripMenuItem
            // 
            this.removeSeriesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("removeSeriesToolStripMenuItem.Image")));
            this.removeSeriesToolStripMenuItem.Name = "removeSeriesToolStripMenuItem";
            this.removeSeriesToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.removeSeriesToolStripMenuItem.Text = "Remove";
            // 
            // removeAllSeriesToolStripMenuItem
            // 
            this.removeAllSeriesToolStripMenuItem.Name = "removeAllSeriesToolStripMenuItem";
            this.removeAllSeriesToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.removeAllSeriesToolStripMenuItem.Text = "Remove all";
            this.removeAllSeriesToolStripMenuItem.Click += new System.EventHandler(this.removeAllSeriesToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(134, 6);
            // 
            // copySeriesDataToolStripMenuItem
            // 
            this.copySeriesDataToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copySeriesDataToolStripMenuItem.Image")));
            this.copySeriesDataToolStripMenuItem.Name = "copySeriesDataToolStripMenuItem";
            this.copySeriesDataToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.copySeriesDataToolStripMenuItem.Text = "Copy data";
            // 
            // popupMenuStaticLayout
            // 
            this.popupMenuStaticLayout.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.layoutStaticToolStripMenuItem,
            this.maxMinStaticToolStripMenuItem,
            this.toolStripSeparator2,
            this.copyStaticToolStripMenuItem});
            this.popupMenuStaticLayout.Name = "popupMenuStaticLayout";
            this.popupMenuStaticLayout.Size = new System.Drawing.Size(182, 76);
            this.popupMenuStaticLayout.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            this.popupMenuStaticLayout.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.popupMenu_Closing);
            // 
            // layoutStaticToolStripMenuItem
            // 
            this.layoutStaticToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.maximizeStaticToolStripMenuItem,
            this.normalizeStaticToolStripMenuItem,
            this.flipStaticToolStripMenuItem,
            this.toolStripSeparator6,
            this.resetToDefaultStaticToolStripMenuItem});
            this.layoutStaticToolStripMenuItem.Name = "layoutStaticToolStripMenuItem";
            this.layoutStaticToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.layoutStaticToolStripMenuItem.Text = "Layout";
            // 
            // maximizeStaticToolStripMenuItem
            // 
            this.maximizeStaticToolStripMenuItem.Name = "maximizeStaticToolStripMenuItem";
            this.maximizeStaticToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.maximizeStaticToolStripMenuItem.Text = "Maximize";
            this.maximizeStaticToolStripMenuItem.Click += new System.EventHandler(this.maximizeToolStripMenuItem_Click);
            // 
            // normalizeStaticToolStripMenuItem
            // 
            this.normalizeStaticToolStripMenuItem.Name = "normalizeStaticToolStripMenuItem";
            this.normalizeStaticToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.normalizeStaticToolStripMenuItem.Text = "Normalize";
            this.normalizeStaticToolStripMenuItem.Click += new System.EventHandler(this.normalizeToolStripMenuItem_Click);
            // 
            // flipStaticToolStripMenuItem
            // 
            this.flipStaticToolStripMenuItem.Name = "flipStaticToolStripMenuItem";
            this.flipStaticToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.flipStaticToolStripMenuItem.Text = "Flip";
            this.flipStaticToolStripMenuItem.Click += new System.EventHandler(this.flipToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(160, 6);
            // 
            // resetToDefaultStaticToolStripMenuItem
            // 
            this.resetToDefaultStaticToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("resetToDefaultStaticToolStripMenuItem.Image")));
            this.resetToDefaultStaticToolStripMenuItem.Name = "resetToDefaultStaticToolStripMenuItem";
            this.resetToDefaultStaticToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.resetToDefaultStaticToolStripMenuItem.Text = "Reset to default";
            this.resetToDefaultStaticToolStripMenuItem.Click += new System.EventHandler(this.resetToDefaultStaticToolStripMenuItem_Click);
            // 
            // maxMinStaticToolStripMenuItem
            // 
            this.maxMinStaticToolStripMenuItem.Name = "maxMinStaticToolStripMenuItem";
            this.maxMinStaticToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.maxMinStaticToolStripMenuItem.Text = "Max/min settings ...";
            this.maxMinStaticToolStripMenuItem.Click += new System.EventHandler(this.maxMinToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(178, 6);
            // 
            // copyStaticToolStripMenuItem
            // 
            this.copyStaticToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyImageStaticToolStripMenuItem,
            this.copyAllImagesStaticToolStripMenuItem,
            this.copyDataStaticToolStripMenuItem});
            this.copyStaticToolStripMenuItem.Name = "copyStaticToolStripMenuItem";
            this.copyStaticToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.copyStaticToolStripMenuItem.Text = "Copy";
            this.copyStaticToolStripMenuItem.DropDownOpening += new System.EventHandler(this.copyToolStripMenuItem_DropDownOpening);
            // 
            // copyImageStaticToolStripMenuItem
            // 
            this.copyImageStaticToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyImageStaticToolStripMenuItem.Image")));
            this.copyImageStaticToolStripMenuItem.Name = "copyImageStaticToolStripMenuItem";
            this.copyImageStaticToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.copyImageStaticToolStripMenuItem.Text = "Image";
            this.copyImageStaticToolStripMenuItem.Click += new System.EventHandler(this.copyImageToolStripMenuItem_Click);
            // 
            // copyAllImagesStaticToolStripMenuItem
            // 
            this.copyAllImagesStaticToolStripMenuItem.Name = "copyAllImagesStaticToolStripMenuItem";
            this.copyAllImagesStaticToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.copyAllImagesStaticToolStripMenuItem.Text = "All images";
            this.copyAllImagesStaticToolStripMenuItem.Click += new System.EventHandler(this.copyAllImagesToolStripMenuItem_Click);
            // 
            // copyDataStaticToolStripMenuItem
            // 
            this.copyDataStaticToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyDataStaticToolStripMenuItem.Image")));
            this.copyDataStaticToolStripMenuItem.Name = "copyDataStaticToolStripMenuItem";
            this.copyDataStaticToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.copyDataStaticToolStripMenuItem.Text = "Data";
            this.copyDataStaticToolStripMenuItem.Click += new System.EventHandler(this.copyDataToolStripMenuItem_Click);
            // 
            // SplitterPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ContextMenuStrip = this.popupMenu;
            this.Name = "SplitterPanel";
            this.Size = new System.Drawing.Size(323, 300);
            this.Load += new System.EventHandler(this.SplitterPanel_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.splitterPanel_DragDrop);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SplitterPanel_MouseDown);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.splitterPanel_DragEnter);
            this.popupMenu.ResumeLayout(false);
            this.popupMenuStaticLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Designer generated code

        #region Big Calculus Stuff
        public void AddPlotWithData(Control ctrl, AddChartForm.AddDir addDir, IDataObject data)
        {
            // Adds a pane beside ctrl in direction addDir. When the new control is a chart and the
            // data holds a VariableDragTag, an untyped chart takes the dragged tag, and the
            // variable's series is appended if the tags match.
            int id = -1;
            if (!GetDefaultPlotId(out id))
                return;

            Node node = FindNode(ctrl);
            if (node != null && addDir != AddChartForm.AddDir.None)
            {
                Alignment align = (Alignment)Enum.Parse(typeof(Alignment), addDir.ToString());
                Node newNode = AddPlot(node, 0.5, align, id);
                if (newNode != null && newNode.component != null)
                {
                    Steema.TeeChart.TChart chart = newNode.component as Steema.TeeChart.TChart;
                    SplitterPanel.VariableDragTag vData = data.GetData(typeof(SplitterPanel.VariableDragTag)) as SplitterPanel.VariableDragTag;
                    if (chart != null && vData != null)
                    {
                        ChartTag chartTag = chart.Tag as ChartTag;
                        ChartTag defaultTag = new ChartTag();
                        // A chart still carrying a default tag takes the dragged one;
                        // ChartTag.Equals compares only plot type and units, so an empty plot
                        // title is filled from the chart text.
                        if (chartTag == null || chartTag.Equals(defaultTag))
                        {
                            chartTag = vData.ChartTag;
                            if (string.IsNullOrEmpty(chartTag.PlotTitle))
                                chartTag.PlotTitle = chart.Text;
                            chart.Tag = chartTag;
                        }

                        // Series are only added to a chart of the same type and units; UPDATE
                        // makes its observer load data for series past its saved count.
                        if (chartTag.Equals(vData.ChartTag))
                        {
                            SplitterPanel.AddSeries.AddNewSeries(chart, vData.VarTag);
                            Notify(SplitterPanel.Aspect.UPDATE, newNode.component);
                        }
                    }
                }
            }
        }
        public bool IsPlotLayoutEmpty(String layout)
        {
        
          // Only the exact text Empty followed by one newline counts as empty.
          bool isEmptyLayout = false;
          if (layout == SplitterPanel.PlotDefEmpty + "\n")
            isEmptyLayout = true;

          return isEmptyLayout;
        }

        public void control_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts a dragged variable as Move onto an empty leaf, or onto a chart with no tag,
            // a default tag, or an equal tag that lacks the variable. A chart that refuses gets
            // the direction dialog centred over it.
            e.Effect = DragDropEffects.None;

            SplitterPanel.VariableDragTag vData = e.Data.GetData(typeof(SplitterPanel.VariableDragTag)) as SplitterPanel.VariableDragTag;
            // Only acts once the tree has content; while it is empty, splitterPanel_DragEnter
            // handles drags onto the panel itself.
            if (vData != null && NonEmptyTree())
            {
                Node node = FindNode(sender);
                if (node != null && node.IsLeaf())
                {
                    if (node.component != null)
                    {
                        Steema.TeeChart.TChart chart = node.component as Steema.TeeChart.TChart;
                        if (chart != null)
                        {
                            ChartTag chartTag = chart.Tag as ChartTag;
                            if (chartTag == null)
                            {
                                if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                                    e.Effect = DragDropEffects.Move;
                            }
                            else
                            {
                                ChartTag defaultTag = new ChartTag();
                                if (chartTag.Equals(defaultTag))
                                {
                                    if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                                        e.Effect = DragDropEffects.Move;
                                }
                                else if (chartTag.Equals(vData.ChartTag))
                                {
                                    // Duplicates are detected by the variable's Total.
                                    bool seriesAlreadyExists = false;
                                    for (int i = 0; i < chart.Series.Count; ++i)
                                    {
                                        TaggedFastLine ser = chart.Series[i] as TaggedFastLine;
                                        if (ser != null && vData.VarTag.Total.Equals(ser.VarTag.Total))
                                        {
                                            seriesAlreadyExists = true;
                                            break;
                                        }
                                    }
                                    if (!seriesAlreadyExists)
                                    {
                                        if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                                            e.Effect = DragDropEffects.Move;
                                    }
                                }
                            }

                            // The chart is greyed while a drag is over it; drag leave and drop
                            // make it transparent again.
                            chart.BackColor = Color.LightGray;

                            if (e.Effect == DragDropEffects.None)
                            {
                                if (_addChartDlg == null)
                                    _addChartDlg = new AddChartForm();

                                // The dialog is repositioned only when hidden or when the drag
                                // moves to another chart, and the previous chart's grey is
                                // cleared. Example: a 400 by 200 chart centres the dialog on its
                                // local point (200, 100) converted to screen.
                                if (!_addChartDlg.Visible || chart != _addChartDlg.ParentChart)
                                {
                                    Size addDlgSize = _addChartDlg.Size;
                                    Point pt = new Point(chart.Size.Width / 2, chart.Size.Height / 2);
                                    Point newPt = chart.PointToScreen(pt);
                                    Point delta = new Point(newPt.X - addDlgSize.Width / 2, newPt.Y - addDlgSize.Height / 2);
                                    _addChartDlg.Location = delta;

                                    if (chart != _addChartDlg.ParentChart && _addChartDlg.ParentChart != null)
                                        _addChartDlg.ParentChart.BackColor = Color.Transparent;
                                    _addChartDlg.ParentChart = chart;
                                    _addChartDlg.SplitterPanelCtrl = this;
                                    _addChartDlg.Show(this);
                                }
                            }
                        }
                    }
                    else
                    {
                        // An empty leaf accepts any dragged variable.
                        if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                            e.Effect = DragDropEffects.Move;
                    }
                }
            }
        }

        public void control_DragLeave(object sender, System.EventArgs e)
        {
            // The dialog and the grey stay while the pointer is inside the dialog's client area,
            // so the user can move from the chart onto the dialog.
            if (NonEmptyTree())
            {
                Node node = FindNode(sender);
                if (node != null)
                {
                    if (node.IsLeaf() && node.component != null)
                    {
                        Steema.TeeChart.TChart chart = node.component as Steema.TeeChart.TChart;

                        if (_addChartDlg != null)
                        {
                            if (MousePosition.IsEmpty || !_addChartDlg.ClientRectangle.Contains(_addChartDlg.PointToClient(MousePosition)))
                            {
                                if (chart != null)
                                    chart.BackColor = Color.Transparent;
                                _addChartDlg.Hide();
                            }
                        }
                        else
                        {
                            if (chart != null)
                                chart.BackColor = Color.Transparent;
                        }
                    }
                }
            }
        }

        public AddChartForm AddChartForm { get { return _addChartDlg; } }

        /// <summary>
        /// Set by the host; GetDefaultPlotId, PlotCreator and reset to default read it.
        /// </summary>
        private O4W.Manager _manager;
        public O4W.Manager PlotManager { get { return _manager; } set { _manager = value; } }
        private bool GetDefaultPlotId(out int id)
        {
            // Looks up the default custom id; if it is missing, asks the manager's plot control to
            // register custom definitions and tries again. Returns false when that control is not
            // a PlotUserControl or the id is still missing.
            if (!this.stringToIntMap_.TryGetValue(DefaultCustomPlotIdStr, out id))
            {
              PlotUserControl plotter = _manager.PlotControl as PlotUserControl;
              if (plotter != null)
              {
                plotter.RegisterCustomPlotDefinitions(this);
                if (!this.stringToIntMap_.TryGetValue(DefaultCustomPlotIdStr, out id))
                {
                    return false;
                }
              }
              else
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Reads an optional chart definition following a plot id and registers it as a plot definition.
        /// The id string gets the serialized postfix unless the layout is static.
        /// </summary>
        private void SerializeChartDefFromText(System.IO.StreamReader i_stream, ref string r_idStr)
        {
            if (this.loadChartDef_ && this.loadChartDefAsText_)
            {
                string chartDef = "";
                char[] delim = { ' ' };
                string chartDefPart;
                if (NextWord(i_stream, out chartDefPart) && chartDefPart == ChartDefStart)
                {
                    // ChartDef definition itself
                    while (SplitterPanel.NextWord(i_stream, out chartDefPart) && chartDefPart != ChartDefEnd)
                    {
                        // Each marker ends the previous record with a newline. Example: '(ChartDef
                        // Chart_Tag a Var_Tag b ChartDef)' gives the two lines 'a' and 'b'.
                        if (chartDefPart == ChartDefChartTag || chartDefPart == ChartDefVarTag)
                        {
                            chartDef = chartDef.TrimEnd(delim);
                            if (chartDef != "")
                                chartDef += "\n";

                            continue;
                        }
                            
                        // Words are joined again with single spaces, so runs of whitespace inside
                        // a tag string collapse to one space.
                        chartDef += chartDefPart + " ";
                    }
                }

                if (chartDef != "") 
                {
                    chartDef = chartDef.TrimEnd(delim);
                    SplitterPanel.ChartTag chartTag = null;
                    string tooltip = "A loaded custom plot" + this.controlRepositoryList_.Count;
                    List<SplitterPanel.VarTag> chartData = null;
                    string[] delims = { "\n" };
                    string[] parts = chartDef.Split(delims, StringSplitOptions.RemoveEmptyEntries);
                    // The first record is parsed as the ChartTag; the rest become VarTags for the
                    // series the chart is created with.
                    if (parts.Length > 0)
                    {
                        chartTag = new ChartTag(parts[0]);
                        if (parts.Length > 1)
                        {
                            chartData = new List<VarTag>();
                            for (int i = 1; i < parts.Length; ++i)
                            {
                                SplitterPanel.VarTag varTag = new VarTag(parts[i]);
                                chartData.Add(varTag);
                            }
                        }
                    }

                    // In a static layout the plain id is kept, so the loaded definition replaces
                    // the one already registered under it.
                    if(!this.staticLayout_)
                        r_idStr += SerializedPosfix;
                    // Registered only when a chart record was read; PlotCreator uses the tag's
                    // plot title as the chart caption.
                    if(chartTag != null)
                      RegisterPlotDefinition(new PlotCreator(this, chartTag.PlotTitle, chartTag, chartData), tooltip, r_idStr);
                }
            }
        }

        private string SerializeChartDefToText(SplitterPanel.Node i_node)
        {
            // Writes one leaf as 'Plot <id>', and when saving is enabled a chart definition block
            // with the chart's tag and each tagged series' VarTag on separate lines, then a
            // newline.
            string str = "";

            // Used for empty leaves and tags outside the registry; unless a definition is
            // registered under this id, loading leaves such a leaf empty.
            string idString = "PlotNotDefined";
            if (i_node.tag >= 0 && i_node.tag < this.controlRepositoryList_.Count)
                idString = this.controlRepositoryList_[i_node.tag].idString;
            
            if (!this.staticLayout_)
            {
                // Removes the postfix added on load, so 'X_serialized' is saved as 'X' and gains
                // the postfix again when read.
                if (idString.EndsWith(SerializedPosfix) == true)
                {
                    int serializedIdx = idString.LastIndexOf(SerializedPosfix);
                    if (serializedIdx >= 0)
                        idString = idString.Substring(0, serializedIdx); // remove SerializedPosfix from prefix
                }
            }
            str += SplitterPanel.PlotDef + " " + idString;

            // The block is written for every leaf, even one without a chart, as the start token
            // followed directly by the end token.
            if (this.saveChartDef_ && this.saveChartDefAsText_)
            {
                str += " " + ChartDefStart + "\n";
                Steema.TeeChart.TChart chart = i_node.component as Steema.TeeChart.TChart;
                if (chart != null)
                {
                    ChartTag ct = chart.Tag as ChartTag;
                    // The tag's title is set from the chart's current Text before saving, so a
                    // renamed title is kept.
                    if (ct != null)
                        ct.PlotTitle = chart.Text;
                    // ChartTag.ToString joins its seven fields with backslashes, the form the
                    // one-string ChartTag constructor splits.
                    string tag_str = chart.Tag.ToString();
                    str += ChartDefChartTag + " ";
                    str += tag_str + "\n";
                    
                    for (int i = 0; i < chart.Series.Count; ++i)
                    {
                        SplitterPanel.TaggedFastLine ser = chart.Series[i] as SplitterPanel.TaggedFastLine;
                        if (ser != null)
                        {
                            str += ChartDefVarTag + " ";
                            // VarTag.ToString joins nine fields with backslashes, matching
                            // VarTag(string).
                            str += ser.VarTag + "\n";
                        }
                    }

                }
                
                str += ChartDefEnd;
            }
            str += "\n";

            return str;
        }

        private void SplitterPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // Right-clicks on the panel itself record the Add position the same way as
            // right-clicks on charts.
            control_MouseDown(sender, e);
        }

        private void control_ClickTitle(object sender, MouseEventArgs e)
        {
            // Title editing is offered only outside a static layout; the dialog's title is written
            // back however the dialog closes.
            if (!this.StaticLayout)
            {
              Steema.TeeChart.Header header = sender as Steema.TeeChart.Header;
              if (header != null)
              {
                  ChartTitleEditDlg titleDlg = new ChartTitleEditDlg();
                  titleDlg.DialogTitle = "Plot Name";
                  titleDlg.ChartTitle = header.Text;
                  titleDlg.ShowDialog();
                  header.Text = titleDlg.ChartTitle;
              }
            }
        }

        private void control_DragDrop(object sender, DragEventArgs e)
        {
            // A drop onto the panel itself while the tree is empty resolves to the root.
            Node node = FindNode(sender);
            if (node == null)
                return;


            // Current layout is empty, create new chart
            if (!NonEmptyTree())
            {
                // A drop on an empty layout first creates the default chart in that pane, then
                // adds the series below.
                int id = -1;
                if (!GetDefaultPlotId(out id))
                    return;

                SetPlot(node, id);
            }

            if (node.IsLeaf() && node.component != null)
            {
                Steema.TeeChart.TChart chart = node.component as Steema.TeeChart.TChart;
                if (chart != null)
                {
                    chart.BackColor = Color.Transparent;
                    // The drop landed on an existing chart, so the direction dialog is no longer
                    // needed.
                    _addChartDlg.Hide();
                    SplitterPanel.VariableDragTag vData = e.Data.GetData(typeof(SplitterPanel.VariableDragTag)) as SplitterPanel.VariableDragTag;
                    if (vData != null)
                    {
                        ChartTag chartTag = chart.Tag as ChartTag;
                        ChartTag defaultTag = new ChartTag();
                        // Same tag adoption as in AddPlotWithData: an untyped chart takes the
                        // dragged tag, and only a matching chart gets the new series.
                        if (chartTag == null || chartTag.Equals(defaultTag))
                        {
                            chartTag = vData.ChartTag;
                            if (string.IsNullOrEmpty(chartTag.PlotTitle))
                                chartTag.PlotTitle = chart.Text;
                            chart.Tag = chartTag;
                        }

                        if (chartTag.Equals(vData.ChartTag))
                        {
                            SplitterPanel.AddSeries.AddNewSeries(chart, vData.VarTag);
                            Notify(SplitterPanel.Aspect.UPDATE, node.component);
                        }
                    }
                }
            }
        }

        private void control_MouseDown(object sender, MouseEventArgs e)
        {
            // Right-clicks store the control's centre in screen coordinates; for a 400 by 200
            // control, local point (200, 100) is converted by PointToScreen.
            if (e.Button == MouseButtons.Right)
            {
                Control ctrl = sender as Control;
                if (ctrl != null)
                {
                    System.Drawing.Point pt = new Point(ctrl.Size.Width / 2, ctrl.Size.Height / 2);
                    addPlotPos_ = ctrl.PointToScreen(pt);
                }
            }
        }

        private void resetToDefaultStaticToolStripMenuItem_Click(object sender, EventArgs e)
        {
          // Applies the layout string supplied by the manager's plot control; without a manager or
          // such a control nothing happens.
          PlotUserControl plotter = _manager != null ? _manager.PlotControl as PlotUserControl : null;
          if (_manager != null && plotter != null)
          {
            string defaultLayout = plotter.GetDefaultLayoutString();
            SetPlotLayout(defaultLayout);
          }
        }
        
        private void splitterPanel_DragDrop(object sender, DragEventArgs e)
        {
            control_DragDrop(sender, e);
        }

        private void splitterPanel_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts a dragged variable only while the tree is empty; control_DragDrop then
            // creates the default chart in the root.
            SplitterPanel.VariableDragTag vData = e.Data.GetData(typeof(SplitterPanel.VariableDragTag)) as SplitterPanel.VariableDragTag;
            e.Effect = DragDropEffects.None;
            if (vData != null && !NonEmptyTree())
                if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                    e.Effect = DragDropEffects.Move;
        }

        #endregion

        #region Nested class definitions
        /// <summary>
        /// Builds the control for a plot definition; the overload with an observer lets SetPlot
        /// attach one to the new control.
        /// </summary>
        public interface Creator
        {
            Control Create();
            Control Create(out Observer o);
        }

        public class EmptyCreator : Creator
        {
            /// <summary>
            /// Produces no control, so SetPlot leaves the leaf empty.
            /// </summary>
            public virtual Control Create() { return null; }
            public virtual Control Create(out Observer o) { o = null; return Create(); }
        }

        public class StandardCreator<T> : Creator
            where T : Control, new()
        {
            private SplitterPanel splitterPanel_;
            private string menuCaption_;

            public StandardCreator(SplitterPanel splitterPanel, string menuCaption)
            {
                this.splitterPanel_ = splitterPanel;
                this.menuCaption_ = menuCaption;
            }

            /// <summary>
            /// Creates T and captions it. If T has its own menu, this panel's opening and closing
            /// handlers are hooked into it, so the panel items are merged there when it opens.
            /// </summary>
            public virtual Control Create()
            {
                T comp = CreateInstanceOfT();
                comp.Text = menuCaption_;
                if (comp.ContextMenuStrip != null)
                {
                    comp.ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(splitterPanel_.contextMenuStrip_Opening);
                    comp.ContextMenuStrip.Closing += new ToolStripDropDownClosingEventHandler(splitterPanel_.popupMenu_Closing);
                    // The separator is placed first so it divides the merged panel items from the
                    // control's own.
                    if (splitterPanel_.popupMenu.Items.Count > 0)
                        comp.ContextMenuStrip.Items.Insert(0, new ToolStripSeparator());
                }
                comp.Dock = DockStyle.Fill;
                return comp;
            }

            /// <summary>
            /// Override point where the chart creators build their TChart instead of calling the
            /// parameterless constructor.
            /// </summary>
            protected virtual T CreateInstanceOfT()
            {
                return new T();
            }

            /// <summary>
            /// The base creator hands out no observer.
            /// </summary>
            public virtual Control Create(out Observer o)
            {
                o = null;
                return Create();
            }
            public SplitterPanel SplitterPanel { get { return splitterPanel_; } set { splitterPanel_ = value; } }
            public string MenuCaption { get { return menuCaption_; } set { menuCaption_ = value; } }
        }


        public class TChartCreator : StandardCreator<TChart>
        {
            /// <summary>
            /// Shared by every instance of this creator and incremented before use, so the first
            /// chart is named after the trimmed caption plus 0 (' Trend ' gives 'Trend0').
            /// </summary>
            static int chartCnt = -1;

            public TChartCreator(SplitterPanel splitterPanel, string menuCaption)
              : base(splitterPanel, menuCaption)
            {

            }

            public override Control Create()
            {
              // base.Create has already set Text, Dock and the menu hooks; the chart settings
              // follow.
              TChart result = base.Create() as TChart;
              SPTToolBox.TChartSupport.HandleCrashUnhide(result);
              SPTToolBox.TChartSupport.SetCommonProperties(result);

              new Steema.TeeChart.Themes.TeeChartTheme(result.Chart).Apply();
              
              // Drag, drop, title click and right-click handlers are only wired when the layout
              // can be edited.
              if (!this.SplitterPanel.StaticLayout)
              {
                result.AllowDrop = true;
                result.DragDrop +=
                    new System.Windows.Forms.DragEventHandler(this.SplitterPanel.control_DragDrop);
                result.DragEnter +=
                    new System.Windows.Forms.DragEventHandler(this.SplitterPanel.control_DragEnter);
                result.DragLeave +=
                    new System.EventHandler(this.SplitterPanel.control_DragLeave);
                result.ClickTitle += this.SplitterPanel.control_ClickTitle;
                result.MouseDown +=
                    new System.Windows.Forms.MouseEventHandler(this.SplitterPanel.control_MouseDown);

              }



              result.Walls.View3D = false;
              result.Aspect.View3D = false;


              ++chartCnt;
              string chartName = this.MenuCaption;
              chartName = chartName.Trim();
              chartName += chartCnt.ToString();
              result.Name = chartName;
              result.Axes.Bottom.Automatic = true;
              result.Axes.Bottom.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dash;
              result.Axes.Bottom.Grid.ZPosition = 0.0;
              result.Axes.Left.Automatic = true;
              result.Axes.Left.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dash;
              result.Axes.Left.Grid.ZPosition = 0.0;
              result.Axes.Right.Automatic = true;
              result.Axes.Right.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dash;
              result.Axes.Right.Grid.ZPosition = 0.0;
              result.Axes.Top.Automatic = true;
              result.Axes.Top.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dash;
              result.Axes.Top.Grid.ZPosition = 0.0;
              result.BackColor = System.Drawing.Color.Transparent;
              result.Dock = System.Windows.Forms.DockStyle.Fill;
              result.Legend.Shadow.Visible = true;
              result.Legend.Title.Font.Bold = true;
              result.Legend.Title.Pen.Visible = true;
              result.Legend.CheckBoxes = true;
              result.Location = new System.Drawing.Point(0, 0);
              // An alpha of zero makes the panel brush fully transparent.
              result.Panel.Brush.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
              result.Size = new System.Drawing.Size(613, 220);
              result.TabIndex = 0;
              result.Walls.Back.AutoHide = false;
              result.Walls.Bottom.AutoHide = false;
              result.Walls.Left.AutoHide = false;
              result.Walls.Right.AutoHide = false;

              // A default ChartTag marks the chart as untyped, so the first dropped variable
              // decides its type and units.
              result.Tag = new ChartTag();

              return result;
            }

            protected override TChart CreateInstanceOfT()
            {
                return new TChart(this);
            }
        }

        public class AddSeries
        {
          /// <summary>
          /// Creates a tagged line for the variable and appends it empty; the chart's observer
          /// loads its points later.
          /// </summary>
          public static void AddNewSeries(Steema.TeeChart.TChart chart, VarTag varTag)
        {
            TaggedFastLine ser = new TaggedFastLine();
            ser.VarTag = varTag;
            chart.Series.Add(ser);
        }
        }

        /// <summary>
        /// PlotObserver acts on UPDATE, CLEAR, RESET and REFRESH; ATTACH and DETACH fall to its
        /// default case.
        /// </summary>
        public enum Aspect { ATTACH, DETACH, CLEAR, REFRESH, UPDATE, RESET };
        /// <summary>
        /// The base observer ignores every aspect and matches no object.
        /// </summary>
        public class Observer
        {
            public virtual void UpdateState(Aspect aspect) { }
            public virtual bool HasObject(Object o) { return false; }
        }

        /// <summary>
        /// Describes what a chart plots; Equals compares only plot type and the X, Y and Z units,
        /// so two tags with different titles count as equal.
        /// </summary>
        public class ChartTag
        {
          private string _plotTitle;
          public SplitterPanel.PlotType PlotType { get; set; }
          public string PlotTitle { get { return _plotTitle; } set { _plotTitle = value; } }
          public string XUnit { get; set; }
          public string YUnit { get; set; }
          public string ZUnit { get; set; }
          public string XTitle { get; set; }
          public string YTitle { get; set; }

          public ChartTag() :
            this(PlotType.Undefined, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)
        {
        }

          public ChartTag(ChartTag chartTag)
            : this(chartTag.PlotType, chartTag.PlotTitle, chartTag.XUnit, chartTag.YUnit, chartTag.ZUnit, chartTag.XTitle, chartTag.YTitle)
          {
          }

          public ChartTag(SplitterPanel.PlotType plotType, string plotTitle, string xUnit, string yUnit, string zUnit, string xTitle, string yTitle)
          {
            this.PlotType = plotType;
            this._plotTitle = plotTitle;
            this.XUnit = xUnit;
            this.YUnit = yUnit;
            this.ZUnit = zUnit;
            this.XTitle = xTitle;
            this.YTitle = yTitle;

          }

          /// <summary>
          /// Parses the ToString form. Six backslashes give seven parts; any other count leaves
          /// every string field null and PlotType Undefined. The type name is matched ignoring
          /// case.
          /// </summary>
          public ChartTag(string all)
          {
              string[] delim = {"\\"};
              string[] parts = all.Split(delim, StringSplitOptions.None);
              if (parts.Length == 7) {
                  int pos = 0;
              this.PlotType = (SplitterPanel.PlotType)Enum.Parse(typeof(SplitterPanel.PlotType), 
              parts[pos++], true);
              this._plotTitle = parts[pos++];
              this.XUnit = parts[pos++];
              this.YUnit = parts[pos++];
              this.ZUnit = parts[pos++];
              this.XTitle = parts[pos++];
              this.YTitle = parts[pos];
              }
          }

          /// <summary>
          /// Titles are ignored, so a dragged tag matches a chart with the same type and units
          /// whatever the titles.
          /// </summary>
          public override bool Equals(object obj)
          {
            ChartTag ct = obj as ChartTag;
            if (ct == null)
              return false;

            if (ct.PlotType == this.PlotType && ct.XUnit == this.XUnit
                && ct.YUnit == this.YUnit && ct.ZUnit == this.ZUnit)
              return true;

            return false;
          }

          public override int GetHashCode()
          {
            return this.ToString().GetHashCode();
          }

          public override string ToString()
          {
            return this.PlotType + "\\" + this._plotTitle + "\\" + this.XUnit + "\\" + this.YUnit + "\\" + this.ZUnit + "\\" + this.XTitle + "\\" + this.YTitle;
          }
        }
        
        //!\brief class defines plots of pre-defined plot-features (Profile, Trend, Contextual plot...)
        public class PlotCreator : StandardCreator<TChart>
        {
            /// <summary>
            /// A counter separate from TChartCreator's, shared by every PlotCreator and starting at
            /// 0 for the first chart.
            /// </summary>
            private static int _chartCnt = -1;
            /// <summary>
            /// One tag instance becomes the Tag of every chart this creator builds, so a change
            /// made through one such chart shows in the others.
            /// </summary>
            private readonly ChartTag _chartTag = null;
            private readonly O4W.Manager _manager = null;
            private readonly List<SplitterPanel.VarTag> _varTags = null;

            public PlotCreator(SplitterPanel splitterPanel, string menuCaption, ChartTag chartTag, List<SplitterPanel.VarTag> varTags)
              : base(splitterPanel, menuCaption)
            {
                _chartTag = chartTag;
                _varTags = varTags;
                // The manager is captured when the creator is built; later changes to PlotManager
                // do not reach it.
                _manager = splitterPanel.PlotManager;
            }

            public override Control Create()
            {
              TChart result = base.Create() as TChart;
              if (result == null)
                return null;

              SPTToolBox.TChartSupport.HandleCrashUnhide(result);
              SPTToolBox.TChartSupport.SetCommonProperties(result);

              new Steema.TeeChart.Themes.TeeChartTheme(result.Chart).Apply();
              
              if (!this.SplitterPanel.StaticLayout)
              {
                  result.AllowDrop = true;
                  result.DragDrop +=
                      new System.Windows.Forms.DragEventHandler(this.SplitterPanel.control_DragDrop);
                  result.DragEnter +=
                      new System.Windows.Forms.DragEventHandler(this.SplitterPanel.control_DragEnter);
                  result.DragLeave +=
                      new System.EventHandler(this.SplitterPanel.control_DragLeave);
                  result.ClickTitle += this.SplitterPanel.control_ClickTitle;
                  result.MouseDown +=
                      new System.Windows.Forms.MouseEventHandler(this.SplitterPanel.control_MouseDown);
              }

              result.Walls.View3D = false;
              result.Aspect.View3D = false;

              ++_chartCnt;
              string chartName = this.MenuCaption;
              chartName = chartName.Trim();
              chartName += _chartCnt.ToString();
              result.Name = chartName;
              result.Axes.Bottom.Automatic = true;
              result.Axes.Bottom.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dash;
              result.Axes.Bottom.Grid.ZPosition = 0.0;
              result.Axes.Bottom.MaximumOffset = 10;
              result.Axes.Bottom.MinimumOffset = 10;
              result.Axes.Left.Automatic = true;
              result.Axes.Left.MaximumOffset = 10;
              result.Axes.Left.MinimumOffset = 10;
              result.Axes.Left.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dash;
              result.Axes.Left.Grid.ZPosition = 0.0;
              result.Axes.Right.Automatic = true;
              result.Axes.Right.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dash;
              result.Axes.Right.Grid.ZPosition = 0.0;
              result.Axes.Right.MaximumOffset = 10;
              result.Axes.Right.MinimumOffset = 10;
              result.Axes.Top.Automatic = true;
              result.Axes.Top.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dash;
              result.Axes.Top.Grid.ZPosition = 0.0;
              result.Axes.Top.MaximumOffset = 10;
              result.Axes.Top.MinimumOffset = 10;
              result.Dock = System.Windows.Forms.DockStyle.Fill;
              result.Legend.Shadow.Visible = true;
              result.Legend.Title.Font.Bold = true;
              result.Legend.Title.Pen.Visible = true;
              result.Legend.CheckBoxes = true;
              result.Location = new System.Drawing.Point(0, 0);
              result.Panel.Brush.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
              result.Size = new System.Drawing.Size(613, 220);
              result.TabIndex = 0;
              result.Walls.Back.AutoHide = false;
              result.Walls.Bottom.AutoHide = false;
              result.Walls.Left.AutoHide = false;
              result.Walls.Right.AutoHide = false;

              // The tag's title is overwritten with the chart text, which StandardCreator set to
              // the menu caption.
              _chartTag.PlotTitle = result.Text;
              result.Tag = _chartTag;

              List<Color> colors = new List<Color>();
              for (int i = 0; i < Steema.TeeChart.Themes.Theme.TeeChartPalette.Length;++i )
              {
                  System.Drawing.Color cl = Steema.TeeChart.Themes.Theme.TeeChartPalette[i];
                  // Remove yellow and white from the palette.
                  if (cl != Color.Yellow && cl != Color.White)
                      colors.Add(cl);
              }

              // Use same palette for all TChart plots to make series with same color name better color together.
              Steema.TeeChart.Themes.ColorPalettes.ApplyPalette(result.Chart, colors.ToArray());

              // Add series
              if (_varTags != null)
              {
                  // Series for the stored variables start empty; the observer fills them on its
                  // first UPDATE or REFRESH, because its saved count starts at 0.
                  foreach (SplitterPanel.VarTag t in _varTags)
                  {
                      JalbeVio.SplitterPanel.AddSeries.AddNewSeries(result, t);
                  }
              }
              
              return result;
            }

            /// <summary>
            /// Builds the chart through Create, applies the support helpers and theme to it again,
            /// then pairs it with a PlotObserver that uses the creator's manager and this panel's
            /// static flag.
            /// </summary>
            public override Control Create(out Observer o)
            {
                TChart result = Create() as TChart;
                SPTToolBox.TChartSupport.HandleCrashUnhide(result);
                SPTToolBox.TChartSupport.SetCommonProperties(result);
                if (result != null)
                    new Steema.TeeChart.Themes.TeeChartTheme(result.Chart).Apply();

                PlotObserver observer = new PlotObserver(result, _manager, this.SplitterPanel.StaticLayout);
                o = observer;

                return result;
            }

            protected override TChart CreateInstanceOfT()
            {
                return new TChart(this);
            }
        }
        /// <summary>
        /// Keeps one chart's series filled from the manager. Series past _savedSeriesCount are new
        /// and loaded on UPDATE; when the plotter's time index changes, profile and geometry series
        /// are reloaded for the new time; otherwise every series of the chart's type is reloaded.
        /// </summary>
        public class PlotObserver : Observer
        {
            private readonly Steema.TeeChart.TChart _chart;
            private readonly O4W.Manager _manager;
            private readonly bool _isStaticLayout = false;

            /// <summary>
            /// Series below this index are already loaded; Update compares it with the current
            /// count to find new ones.
            /// </summary>
            private int _savedSeriesCount = 0;
            /// <summary>
            /// Index into the plotter's ProfileTimeValues for the time last plotted; -1 until the
            /// first update.
            /// </summary>
            private int _timeValueIndex= -1;

            public PlotObserver(Steema.TeeChart.TChart chart, O4W.Manager manager, bool isStaticLayout)
            {
                this.PlotSupport = new SplitterPanel.PlotSupport();
                _chart = chart;
                _manager = manager;
                _isStaticLayout = isStaticLayout;
                this.PlotSupport.Manager = _manager;
            }

            private SplitterPanel.PlotSupport PlotSupport { get; set; }

            /// <summary>
            /// GetBitmap switches buffering off around DrawToBitmap and back on afterwards.
            /// </summary>
            public void EnableDoubleBuffering(bool buffering)
            {
              if (buffering)
                this._chart.Graphics3D.BufferStyle = Steema.TeeChart.Drawing.BufferStyle.DoubleBuffer;
              else
                this._chart.Graphics3D.BufferStyle = Steema.TeeChart.Drawing.BufferStyle.None;
            }

            /// <summary>
            /// Query whether the observer belongs to the given plot component.
            /// </summary>
            /// <param name="o"></param>
            /// <returns></returns>
            public override bool HasObject(Object o)
            {
                return o == _chart;
            }

            /// <summary>
            /// Update the registered plot according to the aspect.
            /// </summary>
            /// <param name="aspect"></param>
            public override void UpdateState(Aspect aspect)
            {
                switch (aspect)
                {
                    case Aspect.UPDATE:
                        Update();
                        break;
                    case Aspect.CLEAR:
                        Clear();
                        break;
                    case Aspect.RESET:
                        Reset();
                        break;
                    case Aspect.REFRESH:
                        Refresh();
                        break;
                    default:
                        break;
                }
            }

            internal Steema.TeeChart.TChart Chart { get { return _chart; } }
            /// <summary>
            /// Loads data only for series added since the last save point, chosen by plot type. A
            /// series whose load fails loses its VarTag unless the plot is a default plot, and
            /// tagless series are then removed.
            /// </summary>
            private void AddNewSeries()
            {
              bool isDefault = O4W.Plot.PlotObserverHelper.IsDefaultPlot(this);
                ChartTag chartTag = _chart.Tag as ChartTag;

                if (_manager != null && chartTag != null)
                {
                    for (int i = _savedSeriesCount; i < _chart.Series.Count; ++i)
                    {
                        TaggedFastLine ser = _chart.Series[i] as TaggedFastLine;
                        if (ser != null)
                        {
                            if (chartTag.PlotType == PlotType.Trend)
                            {                            
                                if (!PlotTrendData(i))
                              {
                                if(!isDefault)
                                  ser.VarTag = null; 
                              }
                            }
                            else if (chartTag.PlotType == PlotType.Profile)
                            {
                                if (!PlotProfileData(i))
                              {
                                if(!isDefault)
                                  ser.VarTag = null; 
                              }
                            }
                            else if (chartTag.PlotType == PlotType.Geometry)
                            {
                                if (!PlotGeometryData(i))
                              {
                                if(!isDefault)
                                  ser.VarTag = null; 
                              }
                            }
                        }
                    }
                }

                // Cleanup and axis titling run even when nothing loaded, and the save point moves
                // to the count that remains.
                RemoveSeriesWithNullVarTag();
                UpdateAxis();
                this._savedSeriesCount = this._chart.Series.Count;
            }

            /// <summary>
            /// Returns the chart to an untyped empty state, so the next dropped variable may give
            /// it a new tag.
            /// </summary>
            private void Clear()
            {
              this._chart.Series.Clear();
              this._chart.Axes.Visible = false;       
              this._chart.Tag = new SplitterPanel.ChartTag();     
              this._chart.Refresh();

              this._savedSeriesCount = 0;
              this._timeValueIndex = -1;
            }

            private bool PlotAnnulusGeometryData(int seriesIndex, double horizontalOffset)
            {
                bool result = false;
                TaggedFastLine tSer = _chart.Series[seriesIndex] as TaggedFastLine;

                if (tSer != null)
                {
                  PlotUserControl plotter = GetPlotter();
                  if (plotter != null && plotter.ProfileTimeValues != null)
                  {
                    // Without a valid time index the geometry is read at time 0.
                    double timeVal = (this._timeValueIndex >= 0 && this._timeValueIndex < plotter.ProfileTimeValues.Count) ? plotter.ProfileTimeValues[this._timeValueIndex] : 0.0;
                    ChartTag chartTag = this._chart.Tag as ChartTag;
                    if (chartTag != null && tSer.VarTag != null && tSer.VarTag.IsValid())
                    {
                        string varTotal = tSer.VarTag.Total;
                        List<float> xValues = new List<float>();
                        List<float> yValues = new List<float>();
                        result = _manager.GetProfilePlotData(varTotal, timeVal, false, ref xValues, ref yValues);
                        if (result)
                        {
                            float[] xVals = new float[xValues.Count];
                            float[] yVals = new float[yValues.Count];
                            this.UpdatePlotSeriesVarUnit(ref tSer, ref chartTag);

                            for (int i = 0; i < xValues.Count; ++i)
                            {
                                // x is shifted by the horizontal offset and y is made positive;
                                // both are converted as lengths from the original to the current
                                // depth unit. Example: offset 100 and x 5 give 105 before
                                // conversion.
                                xVals[i] = (float)this.PlotSupport.ConvertToUnit("LENGTH", plotter.OrigDeptUnit, plotter.CurrentDeptUnit, xValues[i] + horizontalOffset);
                                yVals[i] = (float)this.PlotSupport.ConvertToUnit("LENGTH", plotter.OrigDeptUnit, plotter.CurrentDeptUnit, (float)Math.Abs(yValues[i]));
                            }
                          // Update branch unit so that it will not be overwritten if it is changed in Settings
                            tSer.VarTag.VarUnit = plotter.CurrentDeptUnit;
                            tSer.Add(xVals, yVals);
                        }
                      }
                    }
                }

                return result;
            }

            private bool PlotAnnulusProfileData(int seriesIndex, double branchInletDepth)
            {
                bool result = false;

                TaggedFastLine tSer = _chart.Series[seriesIndex] as TaggedFastLine;
                if (tSer != null)
                {
                  PlotUserControl plotter = GetPlotter();
                  // Unlike geometry, profiles need a valid time index and load nothing without
                  // one.
                  if (plotter != null && plotter.ProfileTimeValues != null && this._timeValueIndex >= 0 && this._timeValueIndex < plotter.ProfileTimeValues.Count)
                  {
                      ChartTag chartTag = _chart.Tag as ChartTag;
                      if (chartTag != null && tSer.VarTag != null && tSer.VarTag.IsValid())
                      {
                          string varTotal = tSer.VarTag.Total;
                          double timeVal = plotter.ProfileTimeValues[this._timeValueIndex];
                          List<float> depths = new List<float>();
                          List<float> variables = new List<float>();
                          result = _manager.GetProfilePlotData(varTotal, timeVal, true, ref depths, ref variables);
                          if (result)
                          {
                              // Both lists are reversed together, so each depth stays paired with
                              // its value.
                              depths.Reverse();   
                              variables.Reverse();
                              
                              float[] xVals = variables.ToArray(); // power plot parameters are ordered right
                              float[] yVals = new float[depths.Count];   //depth needs to be updated according to GUI variables.

                              // Depths are shifted by the branch inlet depth before conversion;
                              // for example inlet 1200 and depth 50 plot at 1250 in the original
                              // unit.
                              for (int i = 0; i < depths.Count; ++i )
                                  yVals[i] = (float)this.PlotSupport.ConvertToUnit("LENGTH", plotter.OrigDeptUnit, plotter.CurrentDeptUnit, depths[i] + branchInletDepth);

                              this.UpdatePlotSeriesVarUnit(ref tSer, ref chartTag);
                              tSer.Add(xVals, yVals);
                          }
                      }
                  }
                }
                return result;
            }
            
            private bool PlotGeometryData(int seriesIndex)
            {
                bool result = false;
                TaggedFastLine tSer = _chart.Series[seriesIndex] as TaggedFastLine;

                if (tSer != null && tSer.VarTag != null)
                {
                    if (tSer.VarTag.IsValid())
                    {
                      // Without a flowpath location the method returns before the series title is
                      // set.
                      Dml.FlowpathLocation fl = this.PlotSupport.GetFlowpathLocation(tSer.VarTag);
                      if (fl == null)
                        return false;
                      double flHorz = PlotSupport.ConvertToUnit("LENGTH", "m", GetPlotter().OrigDeptUnit, fl.HorizontalDistanceAtTop); // Since inletHoriz is at top, both tubing and annulus have same value here
                      // Bottom-to-top flowpaths are drawn as production geometry, others as
                      // annulus geometry.
                      if (fl.FromBottomToTop)
                        result = PlotProductionGeometryData(seriesIndex, flHorz);
                      else
                        result = PlotAnnulusGeometryData(seriesIndex, flHorz);

                    }

                    // The title is set even when loading failed, from name, unit and position
                    // description.
                    tSer.Title = string.Format("{0} [{1}]", tSer.VarTag.Name, tSer.VarTag.VarUnit);
            
                    string desc = tSer.VarTag.GetPosDescription(true);
                    if(!desc.Equals(string.Empty))
                        tSer.Title += string.Format(" ({0})", desc);
                }                
                return result;
            }

            private bool PlotProductionGeometryData(int seriesIndex, double horizontalOffset)
            {
              bool result = false;
              TaggedFastLine tSer = _chart.Series[seriesIndex] as TaggedFastLine;
              if (tSer != null)
              {
                PlotUserControl plotter = GetPlotter();
                if (plotter != null && plotter.ProfileTimeValues != null)
                {
                  double timeVal = (this._timeValueIndex >= 0 && this._timeValueIndex < plotter.ProfileTimeValues.Count) ? plotter.ProfileTimeValues[this._timeValueIndex] : 0.0;
                    ChartTag chartTag = _chart.Tag as ChartTag;
                    if (chartTag != null && tSer.VarTag != null && tSer.VarTag.IsValid())
                    {
                        string varTotal = tSer.VarTag.Total;
                        List<float> depths = new List<float>();
                        List<float> variables = new List<float>();
                        result = _manager.GetProfilePlotData(varTotal, timeVal, false, ref depths, ref variables);
                        if (result)
                        {
                            List<float> xVals = new List<float>();
                            List<float> yVals = new List<float>();

                            this.UpdatePlotSeriesVarUnit(ref tSer, ref chartTag);
                            // maxDepth is the last depth, so x runs down from maxDepth to zero
                            // before the offset; depths 0, 100 and 400 give 400, 300 and 0.
                            double maxDepth = depths[depths.Count - 1];
                            for (int i = 0; i < depths.Count; ++i)
                            {
                                double depthAtI = maxDepth - depths[i]; //Production profile x axis needs to be reversed from 'top-down-direction'
                                double xVal = this.PlotSupport.ConvertToUnit("LENGTH", plotter.OrigDeptUnit, plotter.CurrentDeptUnit, depthAtI + horizontalOffset);
                                xVals.Add((float)xVal);
                                double yVal = this.PlotSupport.ConvertToUnit("LENGTH", plotter.OrigDeptUnit, plotter.CurrentDeptUnit, (float)Math.Abs(variables[i]));
                                yVals.Add((float)yVal);
                            }
                          // Update branch unit so that it will not be overwritten if it is changed in Settings
                            tSer.VarTag.VarUnit = plotter.CurrentDeptUnit;
                            tSer.Add(xVals.ToArray(), yVals.ToArray());
                        }
                  }
                }
              }

              return result;
            }

            private bool PlotProductionProfileData(int seriesIndex, double branchInletDepth)
            {
                bool result = false;

                TaggedFastLine tSer = _chart.Series[seriesIndex] as TaggedFastLine;
                if (tSer != null)
                {
                  PlotUserControl plotter = GetPlotter();
                  if (plotter != null && plotter.ProfileTimeValues != null && this._timeValueIndex >= 0 && this._timeValueIndex < plotter.ProfileTimeValues.Count)
                  {

                    ChartTag chartTag = _chart.Tag as ChartTag;
                    if (chartTag != null && tSer.VarTag != null && tSer.VarTag.IsValid())
                    {
                        double timeVal = plotter.ProfileTimeValues[this._timeValueIndex];
                        string varTotal = tSer.VarTag.Total;
                        List<float> depths = new List<float>();
                        List<float> variables = new List<float>();
                        result = _manager.GetProfilePlotData(varTotal, timeVal, true, ref depths, ref variables);
                        if (result)
                        {
                            List<float> xVals = new List<float>();
                            List<float> yVals = new List<float>();

                            for (int i = 0; i < depths.Count; ++i)
                            {
                                xVals.Add(variables[i]);

                                // Depth is measured up from the inlet: inlet 1000 and depth 250
                                // give 750. The values themselves go on x unchanged.
                                double depthAtI = branchInletDepth - depths[i];

                                double yVal = this.PlotSupport.ConvertToUnit("LENGTH", plotter.OrigDeptUnit, plotter.CurrentDeptUnit, depthAtI);
                                yVals.Add((float)yVal);
                            }
                              this.UpdatePlotSeriesVarUnit(ref tSer, ref chartTag);
                            tSer.Add(xVals.ToArray(), yVals.ToArray());
                        }
                    }
                  }
                }

                return result;
            }

          private PlotUserControl GetPlotter()
          {
            return _manager.PlotControl as PlotUserControl;
          }
            private bool PlotProfileData(int seriesIndex)
            {
                bool result = false;
                TaggedFastLine tSer = _chart.Series[seriesIndex] as TaggedFastLine;

                if (tSer != null && tSer.VarTag != null)
                {
                    if (tSer.VarTag.IsValid())
                    {
                      Dml.FlowpathLocation fl = this.PlotSupport.GetFlowpathLocation(tSer.VarTag);
                      if (fl == null)
                        return false;
                      // The flowpath inlet depth is converted from metres to the plotter's
                      // original depth unit so it can be added to raw depths before the final
                      // conversion.
                      double branchInletDepth = PlotSupport.ConvertToUnit("LENGTH", "m", GetPlotter().OrigDeptUnit, fl.InletDepth);
                      if (fl.FromBottomToTop)
                        result = PlotProductionProfileData(seriesIndex, branchInletDepth);
                      else
                        result = PlotAnnulusProfileData(seriesIndex, branchInletDepth);

                    }

                    tSer.Title = string.Format("{0} [{1}]", tSer.VarTag.Name, tSer.VarTag.VarUnit);
            
                    string desc = tSer.VarTag.GetPosDescription(true);
                    if(!desc.Equals(string.Empty))
                        tSer.Title += string.Format(" ({0})", desc);
                }                
                return result;
            }

            private bool PlotTrendData(int seriesIndex)
            {
                bool result = false;
                List<float> xVals = new List<float>();
                List<float> yVals = new List<float>();
                TaggedFastLine tSer = _chart.Series[seriesIndex] as TaggedFastLine;

                if (tSer != null && tSer.VarTag != null)
                {
                    if (tSer.VarTag.IsValid())
                    {
                        string varTotal = tSer.VarTag.Total;
                        result = _manager.GetTrendPlotData(varTotal, ref xVals, ref yVals);
                        if (result)
                        {
                            float[] xArr = xVals.ToArray();
                            float[] yArr = yVals.ToArray();
                            SplitterPanel.ChartTag at = _chart.Tag as SplitterPanel.ChartTag;
                            if (at != null)
                            {
                                PlotUserControl plotter = GetPlotter();
                                if (plotter != null)
                                {
                                    // Times are converted in place from the original to the
                                    // current time unit.
                                    PlotSupport.ConvertToUnit("TIME",
                                        plotter.OrigTimeUnit, plotter.CurrentTimeUnit, xArr);
                                }

                                // The first trend output variable with the same Total supplies the
                                // unit, which becomes both the chart's Y unit and the series unit.
                                foreach (string varTag in _manager.TrendPlotOutputVariables)
                                {
                                    SplitterPanel.VarTag t2 = new SplitterPanel.VarTag(varTag);
                                    if (t2.Total.Equals(tSer.VarTag.Total))
                                    {
                                        at.YUnit = t2.VarUnit;
                                        tSer.VarTag.VarUnit = t2.VarUnit;
                                        break;
                                    }
                                }
                            }
                            tSer.Add(xArr, yArr);
                        }
                     }
                    tSer.Title = string.Format("{0} [{1}]", tSer.VarTag.Name, tSer.VarTag.VarUnit);

                    string desc = tSer.VarTag.GetPosDescription(true);
                    if (!desc.Equals(string.Empty))
                        tSer.Title += string.Format(" ({0})", desc);
                }
                
                return result;
            }

            private void Refresh()
            {     
                // Only static layouts rebuild profile charts here; in every case the method ends
                // in Update.
                if (_isStaticLayout && _manager != null && GetPlotter() != null &&_manager.ProfilePlotOutputVariables != null && this._chart != null)
                {
                    ChartTag chartTag = this._chart.Tag as ChartTag;
                    if (chartTag != null && chartTag.PlotType == PlotType.Profile)
                    {
                        SortedDictionary<string, string> varNames = new SortedDictionary<string, string>(); //store local branch variables            
                        for (int i = 0; i < this._chart.Series.Count; ++i)
                        {
                            TaggedFastLine tSeries = this._chart.Series[i] as TaggedFastLine;
                            if (tSeries != null)
                            {
                                // The sorted dictionary keeps each variable name once, so series
                                // are re-created in name order.
                                if (!varNames.ContainsKey(tSeries.VarTag.Name))
                                    varNames.Add(tSeries.VarTag.Name, tSeries.VarTag.Name);
                            }
                        }
                        SortedDictionary<string, string>.KeyCollection currLocalBranchVariableNames = varNames.Keys; //Store 'all' variable names

                        this._chart.Series.Clear();
                        this._chart.Axes.Visible = false;
                        this._chart.Refresh();
                        // With the save point at 0, Update loads every re-created series.
                        this._savedSeriesCount = 0;

                        foreach (string varName in currLocalBranchVariableNames)
                        {
                            bool founded = false;

                            foreach (string s in _manager.ProfilePlotOutputVariables)
                            {
                                SplitterPanel.VarTag t = new VarTag(s);

                                if (t.Name.Equals(varName))
                                {
                                    JalbeVio.SplitterPanel.AddSeries.AddNewSeries(this._chart, t);
                                    chartTag.YUnit = t.VarUnit;
                                    founded = true;
                                }
                            }
                            if (!founded)
                            {
                                VarTag t = new VarTag();
                                t.Name = varName;
                                t.VarUnit = chartTag.YUnit;
                                t.OrigVarUnit = chartTag.YUnit;
                                JalbeVio.SplitterPanel.AddSeries.AddNewSeries(this._chart, t);
                            }
                        }
                    }
                }
                // Every refresh ends in Update, which loads new series or reloads existing ones.
                Update();
            }

            private void RemoveSeriesWithNullVarTag()
            {
                // Matching series are collected first and removed afterwards, so removal does not
                // shift indices during the scan.
                List<Steema.TeeChart.Styles.Series> removeSeries = new List<Steema.TeeChart.Styles.Series>();
                for (int i = 0; i < _chart.Series.Count; ++i)
                {
                    TaggedFastLine line = _chart.Series[i] as TaggedFastLine;
                    if (line != null && line.VarTag == null)
                        removeSeries.Add(line);
                }
                foreach (Steema.TeeChart.Styles.Series s in removeSeries)
                    _chart.Series.Remove(s);
            }

            private void Reset()
            {
                // Marks the current series as loaded and takes the plotter's current time index.
                _savedSeriesCount = _chart.Series.Count;
                if (_manager != null && GetPlotter() != null)
                    _timeValueIndex = GetPlotter().TimeValueIdx;
            }

            private void Update()
            {
                if (_manager != null && GetPlotter() != null)
                {
                    int currentTimeValueIndex = GetPlotter().TimeValueIdx;
                    // New series: record the current time and load only the new series.
                    if (this._savedSeriesCount < this._chart.Series.Count)
                    {
                        _timeValueIndex = currentTimeValueIndex;
                        AddNewSeries();
                    }
                    else if (currentTimeValueIndex != _timeValueIndex)
                    {
                        // Time changed with no new series: reload profile and geometry charts,
                        // whose data depend on the time index.
                        this._timeValueIndex = currentTimeValueIndex;
                        ChartTag tag = _chart.Tag as ChartTag;
                        if (tag != null)
                        {
                            if (tag.PlotType == PlotType.Profile)
                                UpdateProfilePlot();
                            else if (tag.PlotType == PlotType.Geometry)
                                UpdateGeometryPlot();
                        }
                    }

                    else
                    {
                        // Nothing changed: reload by type, trend charts included.
                        this._timeValueIndex = currentTimeValueIndex;
                        ChartTag tag = _chart.Tag as ChartTag;
                        if (tag != null)
                        {
                            if (tag.PlotType == PlotType.Profile)
                                UpdateProfilePlot();
                            else if (tag.PlotType == PlotType.Trend)
                                UpdateTrendPlot();
                            else if (tag.PlotType == PlotType.Geometry)
                                UpdateGeometryPlot();
                        }
                    }
                    // Keeps the save point no larger than the count after failed series were
                    // removed.
                    _savedSeriesCount = Math.Min(_chart.Series.Count, _savedSeriesCount);
                }
            }

            private void UpdateAxis()
            {
                // Profile charts flip the axes, with depth on the inverted left axis and values on
                // the bottom; geometry keeps the left axis inverted without flipping.
                ChartTag tag = this._chart.Tag as ChartTag;
                bool flip = false;
                string xTitle = null;
                PlotUserControl plotter = GetPlotter();

                if (tag != null && plotter != null)
                {
                    if (tag.PlotType == PlotType.Profile)
                    {
                        flip = true;
                        tag.XUnit = plotter.CurrentDeptUnit;
                        this._chart.Axes.Left.Inverted = true;
                    }
                    else if (tag.PlotType == PlotType.Trend)
                    {
                        tag.XUnit = plotter.CurrentTimeUnit;
                    }
                    else if (tag.PlotType == PlotType.Geometry)
                    {
                        tag.XUnit = plotter.CurrentDeptUnit;
                        tag.YUnit = plotter.CurrentDeptUnit;
                        this._chart.Axes.Left.Inverted = true;
                    }

                    string xUnit = tag.XUnit;
                    xTitle = tag.XTitle;
                    // The X title gets the unit in brackets when one is set: XTitle 'Depth' with
                    // unit 'm' gives 'Depth [m]'.
                    if (!xUnit.Equals(string.Empty))
                        xTitle = string.Format("{0} [{1}]", tag.XTitle, xUnit);

                    string yTitle = "";
                    // A single series titles the value axis itself and is hidden from the legend;
                    // with several series the legend moves to the bottom and the value axis shows
                    // the Y unit only.
                    if (this._chart.Series.Count == 1)
                    {
                        TaggedFastLine tag2 = this._chart.Series[0] as TaggedFastLine;
                        if (tag2 != null)
                        {
                            yTitle = string.Format("{0} [{1}]", tag2.VarTag.Name, tag2.VarTag.VarUnit);

                            string desc = tag2.VarTag.GetPosDescription(true);
                            if (!desc.Equals(string.Empty))
                                yTitle += string.Format(" ({0})", desc);

                            tag2.ShowInLegend = false;

                            // The two value lists are named after what they hold: with flip, list
                            // 0 holds the variable and list 1 the depth.
                            if (tag2.ValuesLists.Count >= 2)
                            {
                                if (flip)
                                {
                                    tag2.ValuesLists[0].Name = string.Format("{0} [{1}]", tag2.VarTag.Name, tag2.VarTag.VarUnit);
                                    tag2.ValuesLists[1].Name = xTitle;
                                }
                                else
                                {
                                    tag2.ValuesLists[0].Name = xTitle;
                                    tag2.ValuesLists[1].Name = string.Format("{0} [{1}]", tag2.VarTag.Name, tag2.VarTag.VarUnit);
                                }
                            }
                        }
                    }
                    else
                    {
                        yTitle = tag.YUnit;
                        for (int i = 0; i < this._chart.Series.Count; ++i)
                        {
                            this._chart.Series[i].ShowInLegend = true;
                            if (this._chart.Series[i].ValuesLists.Count >= 2)
                            {
                                TaggedFastLine tag2 = this._chart.Series[i] as TaggedFastLine;
                                if (tag2 != null)
                                {
                                    if (flip)
                                    {
                                        tag2.ValuesLists[0].Name = string.Format("{0} [{1}]", tag2.VarTag.Name, tag2.VarTag.VarUnit);
                                        tag2.ValuesLists[1].Name = xTitle;
                                    }
                                    else
                                    {
                                        tag2.ValuesLists[0].Name = xTitle;
                                        tag2.ValuesLists[1].Name = string.Format("{0} [{1}]", tag2.VarTag.Name, tag2.VarTag.VarUnit);
                                    }
                                }
                            }
                        }
                      this._chart.Legend.Alignment = Steema.TeeChart.LegendAlignments.Bottom;
                    }

                    if (flip)
                    {
                        this._chart.Axes.Bottom.Title.Text = yTitle;
                        this._chart.Axes.Left.Title.Text = xTitle;
                    }
                    else
                    {
                        this._chart.Axes.Bottom.Title.Text = xTitle;
                        this._chart.Axes.Left.Title.Text = yTitle;
                    }

                    this._chart.Axes.Visible = true;
                    // g6 prints at most six significant digits.
                    this._chart.Axes.Bottom.Labels.ValueFormat = "g6";
                    this._chart.Axes.Left.Labels.ValueFormat = "g6";
                }
            }

            private void UpdateGeometryPlot()
            {
               // Clears and reloads each tagged series in place; a failed load drops the series
               // unless the plot is a default plot.
               bool isDefault = O4W.Plot.PlotObserverHelper.IsDefaultPlot(this);

                ChartTag tag = this._chart.Tag as ChartTag;
                if (tag != null && tag.PlotType == PlotType.Geometry)
                {
                    for (int i = 0; i < _chart.Series.Count; ++i)
                    {
                        TaggedFastLine tSeries = _chart.Series[i] as TaggedFastLine;
                        if (tSeries != null)
                        {
                            tSeries.Clear();
                            if (!PlotGeometryData(i))
                              {
                                if(!isDefault)
                                  tSeries.VarTag = null;

                        }
                    }
                }

                    RemoveSeriesWithNullVarTag();
                    UpdateAxis();
                }
            }

            /// <summary>
            /// Finds the profile output variable with the same Total and copies its unit to the
            /// chart's Y unit and to the series; it stops at the first match.
            /// </summary>
            private void UpdatePlotSeriesVarUnit(ref TaggedFastLine ser, ref ChartTag chartTag)
            {
              if (_manager != null)
              {
                foreach (string s in _manager.ProfilePlotOutputVariables)
                {
                  SplitterPanel.VarTag t = new VarTag(s);

                  if(t.Total.Equals(ser.VarTag.Total))
                  {
                    chartTag.YUnit = t.VarUnit;
                    // Update branch unit so that it will not be overwritten if it is changed in Settings
                    ser.VarTag.VarUnit = t.VarUnit;
                    return;
                  }
                }
                }
            }

            private void UpdateProfilePlot()
            {
                // Same reload pattern as geometry, for profile charts at the current time.
                bool isDefault = O4W.Plot.PlotObserverHelper.IsDefaultPlot(this);

                ChartTag tag = this._chart.Tag as ChartTag;
                if (tag != null && tag.PlotType == PlotType.Profile)
                {
                    for (int i = 0; i < _chart.Series.Count; ++i)
                    {
                        TaggedFastLine tSeries = _chart.Series[i] as TaggedFastLine;
                        if (tSeries != null)
                        {
                            tSeries.Clear();
                            if (!PlotProfileData(i))
                            {
                                if(!isDefault)
                                  tSeries.VarTag = null;
                        }
                    }
                }

                    RemoveSeriesWithNullVarTag();
                    UpdateAxis();
                }
            }

            private void UpdateTrendPlot()
            {
               // Same reload pattern for trend charts, which ignore the time index.
               bool isDefault = O4W.Plot.PlotObserverHelper.IsDefaultPlot(this);
                ChartTag tag = this._chart.Tag as ChartTag;
                if (tag != null && tag.PlotType == PlotType.Trend)
                {
                    for (int i = 0; i < _chart.Series.Count; ++i)
                    {
                        TaggedFastLine tSeries = _chart.Series[i] as TaggedFastLine;
                        if (tSeries != null)
                        {
                            tSeries.Clear();
                            if (!PlotTrendData(i))
                            {
                                if(!isDefault)
                                  tSeries.VarTag = null;
                            }
                        }
                    }

                    RemoveSeriesWithNullVarTag();
                    UpdateAxis();
                }
            }
        }
        private class PlotSupport
        {
          /// <summary>
          /// Matches the series branch against the case's flowpath locations ignoring case. If none
          /// matches, builds one from well data by branch suffix: annulus runs top-down from the
          /// minimum casing depth, tubing and wellbore run bottom-up from the tubing bottom or
          /// total depth. Any other name returns null.
          /// </summary>
          public Dml.FlowpathLocation GetFlowpathLocation(SplitterPanel.VarTag varTag)
          {
            Dml.FlowpathLocation fpl = Manager.Case.ApplicationData.O4WData.Plot.FlowpathLocations.FirstOrDefault<Dml.FlowpathLocation>(
              delegate(Dml.FlowpathLocation v) { return v.Name.ToLower() == varTag.Branch.ToLower(); });
            if (fpl == null)
            {
              string flowpath = varTag.Branch.ToLower();
              if (flowpath.EndsWith("_annulus"))
              {
                fpl = new Dml.FlowpathLocation();
                fpl.FromBottomToTop = false;
                fpl.InletDepth = Manager.Case.Well.MinCasingMd;
                fpl.HorizontalDistanceAtTop = Manager.Case.Well.Survey.GetHorizontalDistance(Manager.Case.Well.MinCasingMd);
              }
              else if (flowpath.EndsWith("_tubing"))
              {
                fpl = new Dml.FlowpathLocation();
                fpl.FromBottomToTop = true;
                fpl.InletDepth = Manager.Case.Well.MaxTubingBottomDepth;
                fpl.HorizontalDistanceAtTop = Manager.Case.Well.Survey.GetHorizontalDistance(Manager.Case.Well.MinTubingStartDepth);
              }
              else if (flowpath.EndsWith("_wellbore"))
              {
                fpl = new Dml.FlowpathLocation();
                fpl.FromBottomToTop = true;
                fpl.InletDepth = Manager.Case.Well.TotalDepth;
                fpl.HorizontalDistanceAtTop = Manager.Case.Well.Survey.GetHorizontalDistance(Manager.Case.Well.MaxTubingBottomDepth);
              }

            }

            return fpl;
          }

            public double ConvertToUnit(string quantity, string fromUnit, string toUnit, double value)
            {
                // Returns the value unchanged when the units are equal or there is no manager or
                // converter.
                double result = value;
                if (!fromUnit.Equals(toUnit) && Manager != null && O4W.Manager.UnitConverter != null)
                {
                    result = O4W.Manager.UnitConverter.Convert(quantity, fromUnit, toUnit, value);
                }
                
                return result;
            }

            public void ConvertToUnit(string quantity, string fromUnit, string toUnit, float[] values)
            {
                // Converts the array in place under the same conditions as the scalar overload.
                if (!fromUnit.Equals(toUnit) && Manager != null && O4W.Manager.UnitConverter != null)
                {
                    for (int i = 0; i < values.Length; ++i)
                        values[i] = (float)O4W.Manager.UnitConverter.Convert(quantity, fromUnit, toUnit, values[i]);
                }
            }

            /// <summary>
            /// Write-only from outside; the helpers above read it.
            /// </summary>
            public O4W.Manager Manager { private get; set; } //!\brief Plot Manager
        }

        /// <summary>
        /// FastLine that carries the variable it plots; observers find, reload and remove series by
        /// this tag.
        /// </summary>
        public class TaggedFastLine : Steema.TeeChart.Styles.FastLine
        {
            public TaggedFastLine()
            {
                // Every tagged line is drawn two pixels wide.
                LinePen.Width = 2;
            }

            public SplitterPanel.VarTag VarTag { get; set; }
        }

        /// <summary>
        /// Identifies a plotted variable and its position; Total is the key used to fetch data and
        /// to detect duplicates.
        /// </summary>
        public class VarTag
        {
            private string _name;
            private string _branch;
            private string _pipe;
            private string _section;
            private string _description;
            private string _total;
            private string _varUnit;
            private string _origVarUnit;
            private string _posType;

            public VarTag() :
                this(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)
            {
            }

            public VarTag(VarTag varTag)
                : this(varTag._name, varTag._branch, varTag._pipe, varTag._section, varTag._description, varTag._total, varTag._varUnit, varTag._origVarUnit, varTag._posType)
            {
            }

            public VarTag(string name, string branch, string pipe, string section, string description, string total, string varUnit, string origVarUnit, string posType)
            {
                _name = name;
                _branch = branch;
                _pipe = pipe;
                _section = section;
                _description = description;
                _total = total;
                _varUnit = varUnit;
                _origVarUnit = origVarUnit;
                _posType = posType;
            }

            /// <summary>
            /// Parses the nine backslash-separated fields written by ToString; any other count
            /// leaves every field null.
            /// </summary>
            public VarTag(string all)
            {
                string[] delim = { "\\" };
                string[] parts = all.Split(delim, StringSplitOptions.None);
                if (parts.Length == 9)
                {
                    int pos = 0;
                    this._name = parts[pos++];
                    this._branch = parts[pos++];
                    this._pipe = parts[pos++];
                    this._section = parts[pos++];
                    this._description = parts[pos++];
                    this._total = parts[pos++];
                    this._varUnit = parts[pos++];
                    this._origVarUnit = parts[pos++];
                    this._posType = parts[pos];
                }
            }

            /// <summary>
            /// Equal when Total and unit match; name and position fields are ignored.
            /// </summary>
            public override bool Equals(object obj)
            {
                VarTag tag = obj as VarTag;
                if (tag == null)
                    return false;

                if (tag.Total.Equals(this._total) && tag.VarUnit.Equals(this._varUnit))
                    return true;

                return false;
            }

            public override int GetHashCode()
            {
                return this.ToString().GetHashCode();
            }

            public string GetLocalPosDescription(bool bReturnEmptyIfGlobal)
            {
              // Global variables give empty or 'GLOBAL'; boundary and section positions give pipe
              // and section joined by a dot, so pipe A and section 2 give 'A.2'; any other
              // position gives the branch.
              string str = "";
              if (IsGlobal())
              {
                if (!bReturnEmptyIfGlobal)
                  str = "GLOBAL";
              }
              else if (IsBoundary() || IsSection())
              {
                if (this._pipe.Length > 0 )
                {
                  str = this._pipe;
                  if (this._section.Length > 0)
                    str += "." + this._section;
                }
                else if (this._section.Length > 0)
                  str = this._section;
              }
              else
              {
                str = this._branch;
              }

              return str;
            }

            public string GetPosDescription(bool bReturnEmptyIfGlobal)
            {
              // Branch first, then pipe and section: branch B, pipe A and section 2 give 'B A.2';
              // a global variable gives empty or its position type.
              string str = this._branch;
              if (this.IsGlobal())
              {
                if (!bReturnEmptyIfGlobal)
                  str = this._posType;
              }
              else if(this._pipe.Length > 0)
              {
                str = str + " " + this._pipe;
                if (this._section.Length > 0)
                  str = str + "." + this._section;
              }
              return str;
            }

            public bool IsBoundary()
            {
              return this._posType.Equals("BOUNDARY");
            }

            public bool IsBranch()
            {
              return this._posType.Equals("BRANCH");
            }

            public bool IsGlobal()
            {
              // Global needs both an empty branch and the GLOBAL position type.
              return this._branch.Equals(string.Empty) && this._posType.Equals("GLOBAL");
            }

            public bool IsSection()
            {
              return this._posType.Equals("SECTION");
            }

            public bool IsValid()
            {
              // Valid needs a Total and at least one non-empty position field.
              return !this._total.Equals(string.Empty) &&
                (!this._branch.Equals(string.Empty) ||
                !this._pipe.Equals(string.Empty) ||
                !this._section.Equals(string.Empty) ||
                !this._posType.Equals(string.Empty));
            }

            public override string ToString()
            {
                return this._name + "\\" +
                    this._branch + "\\" +
                    this._pipe + "\\" +
                    this._section + "\\" +
                    this._description + "\\" +
                    this._total + "\\" +
                    this._varUnit + "\\" +
                    this._origVarUnit + "\\" +
                    this._posType;
            }

            public string Branch { get { return _branch; } set { _branch = value; } }
            public string Description { get { return _description; } set { _description = value; } }
            public string Name { get { return _name; } set { _name = value; } }
            public string OrigVarUnit { get { return _origVarUnit; } set { _origVarUnit = value; } }
            public string Pipe { get { return _pipe; } set { _pipe = value; } }
            public string PosType { get { return _posType; } set { _posType = value; } }
            public string Section { get { return _section; } set { _section = value; } }
            public string Total { get { return _total; } set { _total = value; } }
            public string VarUnit { get { return _varUnit; } set { _varUnit = value; } }
        }

        /// <summary>
        /// Drag payload carrying a chart tag and a variable tag; Equals needs both parts equal.
        /// </summary>
        public class VariableDragTag
        {
            public VariableDragTag() :
                this(new ChartTag(), new VarTag())
            {
                
            }

            public VariableDragTag(VariableDragTag variableDragTag)
                : this(variableDragTag.ChartTag, variableDragTag.VarTag)
            {
            }

            public VariableDragTag(ChartTag chartTag, VarTag varTag)
            {
                // Both tags are stored as new copies of the arguments.
                this.ChartTag = new ChartTag(chartTag);
                this.VarTag = new VarTag(varTag);
            }

            /// <summary>
            /// Combines the loose ChartTag equality with VarTag equality on Total and unit.
            /// </summary>
            public override bool Equals(object obj)
            {
                VariableDragTag varDragTag = obj as VariableDragTag;
                if (varDragTag == null)
                    return false;

                if (varDragTag.ChartTag.Equals(this.ChartTag) && varDragTag.VarTag.Equals(this.VarTag))
                    return true;

                return false;
            }

            public override int GetHashCode()
            {
                return this.ToString().GetHashCode();
            }

            public override string ToString()
            {
                return this.ChartTag.ToString() + "\\" + this.VarTag.ToString();
            }

            public ChartTag ChartTag { get; set; }
            public VarTag VarTag { get; set; }

        }
        #endregion
    
    }
}
