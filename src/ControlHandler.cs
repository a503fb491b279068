using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using O4W.Properties;

namespace O4W
{
    /// <summary>
    /// Creates the editor pages, lays them out as tabs of the plug-in's UI, switches between them
    /// and gives the host's clipboard commands to the focused grid or text box of the shown page.
    /// </summary>
    internal class ControlHandler : IDisposable
    {
        private readonly Dictionary<string, TabPage> _pagesByHostType = new Dictionary<string, TabPage>();

        /// <summary>
        /// Every page is built here, before the manager's first project exists; pages take their
        /// data from the ProjectChanged event.
        /// </summary>
        public ControlHandler(Manager manager)
        {
            Manager = manager;
            TabControlContainer = new TabControlContainer();
            AddPage(new CaseDefUserControl(this), "Case definition", Resources.Case_info, "OPTIONS", "FILES", "FEED");
            AddPage(new SurveyUserControl(Manager), "Survey", Resources.Profile_survey, "FLOWPATH", "BRANCH", "GEOMETRY", "PIPE", "POSITION");
            AddPage(new TubingUserControl(Manager), "Tubing", Resources.Tubing, "ANNULUS", "WALL");
            AddPage(new ReserviorUserControl(Manager), "Reservoir", Resources.reservoir, "RESERVOIRCONTACT", "PI", "BLACKOIL", "MULTICOMPONENT", "BACKPRESSURE", "VOGELHORIZONTAL", "DEGASHORIZONTAL", "INJECTIONDP");
            AddPage(new InitialConditionsUserControl(Manager), "Initial conditions", Resources.Initial_conditions, "INITIALCONDITIONS", "DRILLINGFLUID");
            AddPage(new HeatTransferUserControl(Manager), "Heat transfer", Resources.Heat_transfer, "HEATTRANSFER");
            AddPage(new BCContainerUserControl(this), "Boundary conditions", Resources.Boundary_conditions, "NODE");
            AddPage(new DiscretizationUserControl(Manager), "Discretization", Resources.OLGA_parameters);
            AddPage(new SimulationUserControl(this), "Simulation", Resources.simulation, "OUTPUTDATA", "PROFILEDATA", "RESTART");
            var plot = new O4W.Plot.PlotUserControl(Manager);
            AddPage(plot, "Output & reporting", Resources.Output_reporting);
            TabControlContainer.PlotControl = plot;
            AddPage(new Repository(this), "Material library", null, "MATERIAL");
            TabControlContainer.TabControl.SelectedIndexChanged += OnSelectedIndexChanged;
            FollowDataViews(TabControlContainer);
        }

        private readonly HashSet<object> _followed = new HashSet<object>();

        /// <summary>
        /// Mono's BindingSource does not pass its data view's PropertyChanged on to the controls bound
        /// through it, so the bindings of every binding source on the pages (also on controls added
        /// later; each control and source is hooked once) are read again when the view it holds raises PropertyChanged. Mono also disables and
        /// enables the host's form around a modal dialog, which Enabled bindings would write back to
        /// the view; they only show the view's value, as on Windows.
        /// </summary>
        private void FollowDataViews(Control control)
        {
            foreach (Binding binding in control.DataBindings)
            {
                if (binding.PropertyName == "Enabled")
                    binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                FollowDataView(binding.DataSource as BindingSource);
            }
            foreach (Control child in control.Controls)
                FollowDataViews(child);
            if (_followed.Add(control))
                control.ControlAdded += (sender, e) => FollowDataViews(e.Control);
        }

        private void FollowDataView(BindingSource bindingSource)
        {
            if (bindingSource == null || !_followed.Add(bindingSource))
                return;
            INotifyPropertyChanged dataView = null;
            PropertyChangedEventHandler readBindings = (sender, e) =>
            {
                foreach (Binding binding in bindingSource.CurrencyManager.Bindings)
                    binding.ReadValue();
            };
            EventHandler follow = (sender, e) =>
            {
                if (dataView != null)
                    dataView.PropertyChanged -= readBindings;
                dataView = bindingSource.DataSource as INotifyPropertyChanged;
                if (dataView != null)
                    dataView.PropertyChanged += readBindings;
            };
            bindingSource.DataSourceChanged += follow;
            follow(bindingSource, EventArgs.Empty);
        }

        public Manager Manager { get; private set; }

        public TabControlContainer TabControlContainer { get; private set; }

        public event EventHandler SelectedControlChanged;

        /// <summary>
        /// The editor page now shown.
        /// </summary>
        public Control SelectedControl
        {
            get
            {
                var tabPage = TabControlContainer.TabControl.SelectedTab;
                return tabPage != null && tabPage.Controls.Count > 0 ? tabPage.Controls[0] : null;
            }
        }

        /// <summary>
        /// Adds a page as a tab. The host types are the keyword or network component types whose
        /// objects the page edits, so that Navigate can show it.
        /// </summary>
        private TabPage AddPage(Control page, string title, Icon icon, params string[] hostTypes)
        {
            var tabPage = TabControlContainer.AddPage(page, title, icon);
            foreach (var hostType in hostTypes)
                _pagesByHostType[hostType.ToUpperInvariant()] = tabPage;
            return tabPage;
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedControlChanged != null)
                SelectedControlChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the page that edits objects of the given host type; unknown types are ignored.
        /// </summary>
        public void Navigate(string type)
        {
            TabPage tabPage;
            if (type != null && _pagesByHostType.TryGetValue(type.Trim().ToUpperInvariant(), out tabPage))
                TabControlContainer.TabControl.SelectedTab = tabPage;
        }

        /// <summary>
        /// Mono does not implement ContainerControl.Validate: the focused control gets the Validating
        /// event that commits its pending edit (bindings and handlers) as Validate does on Windows.
        /// </summary>
        public static void ForceControlValidate(ContainerControl control)
        {
            var focused = ActiveLeaf(control);
            if (focused != null)
                typeof(Control).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(focused, new object[] { new CancelEventArgs() });
        }

        private static Control ActiveLeaf(Control control)
        {
            var container = control as ContainerControl;
            while (container != null && container.ActiveControl != null)
            {
                control = container.ActiveControl;
                container = control as ContainerControl;
            }
            return control;
        }

        private Control FocusedControl
        {
            get
            {
                Control control = ActiveLeaf(SelectedControl);
                var grid = control as DataGridView ?? (control != null ? control.Parent as DataGridView : null);
                return grid != null && grid.EditingControl == null ? grid : control;
            }
        }

        public bool CanCopy()
        {
            var focused = FocusedControl;
            var textBox = focused as TextBoxBase;
            if (textBox != null)
                return textBox.SelectionLength > 0;
            var grid = focused as DataGridView;
            return grid != null && grid.SelectedCells.Count > 0;
        }

        public void Copy()
        {
            var focused = FocusedControl;
            var textBox = focused as TextBoxBase;
            if (textBox != null)
                textBox.Copy();
            var grid = focused as DataGridView;
            if (grid != null && grid.SelectedCells.Count > 0)
                Clipboard.SetDataObject(grid.GetClipboardContent());
        }

        public bool CanCut()
        {
            var textBox = FocusedControl as TextBoxBase;
            return textBox != null && !textBox.ReadOnly && textBox.SelectionLength > 0;
        }

        public void Cut()
        {
            var textBox = FocusedControl as TextBoxBase;
            if (textBox != null)
                textBox.Cut();
        }

        public bool CanPaste()
        {
            var focused = FocusedControl;
            var textBox = focused as TextBoxBase;
            if (textBox != null)
                return !textBox.ReadOnly && Clipboard.ContainsText();
            var grid = focused as DataGridView;
            return grid != null && !grid.ReadOnly && grid.CurrentCell != null && Clipboard.ContainsText();
        }

        /// <summary>
        /// Text boxes paste as usual; a grid takes tab-separated rows from its current cell on,
        /// skipping read-only cells.
        /// </summary>
        public void Paste()
        {
            var focused = FocusedControl;
            var textBox = focused as TextBoxBase;
            if (textBox != null)
            {
                textBox.Paste();
                return;
            }
            var grid = focused as DataGridView;
            if (grid == null || grid.CurrentCell == null)
                return;
            var lines = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            var row = grid.CurrentCell.RowIndex;
            foreach (var line in lines)
            {
                if (row >= grid.RowCount || grid.Rows[row].IsNewRow)
                    break;
                var column = grid.CurrentCell.ColumnIndex;
                foreach (var value in line.Split('\t'))
                {
                    if (column >= grid.ColumnCount)
                        break;
                    var cell = grid.Rows[row].Cells[column++];
                    if (!cell.ReadOnly && cell.Visible)
                        cell.Value = cell.ParseFormattedValue(value, cell.InheritedStyle, null, null);
                }
                row++;
            }
            grid.Refresh();
        }

        public void Dispose()
        {
            TabControlContainer.Dispose();
        }

        /// <summary>
        /// The look and behaviour shared by every grid of the plug-in.
        /// </summary>
        public static void SetCommonProperties(DataGridView grid)
        {
            DataGridViewExtensions.DataGridViewCellContextMenuHelper.ShowCellContextMenuUnderMono(grid);
            grid.AutoGenerateColumns = false;
            // No new-row line: Mono's grid adds an item as soon as the line is entered and fails
            // when it is committed; rows are added with InsertRow.
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.BackgroundColor = SystemColors.Window;
            grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            grid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            grid.RowHeadersWidth = 30;
        }

        private static IList BoundList(DataGridView grid)
        {
            var bindingSource = grid.DataSource as BindingSource;
            return bindingSource != null ? bindingSource.List : grid.DataSource as IList;
        }

        private static IEnumerable<int> SelectedRowIndices(DataGridView grid)
        {
            return grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex)
                .Where(i => i >= 0 && !grid.Rows[i].IsNewRow).Distinct();
        }

        public static bool IsInsertEnabled(DataGridView grid)
        {
            var list = BoundList(grid);
            // An empty grid has no current cell; its first row is added at the end.
            return grid.Enabled && !grid.ReadOnly && list != null && !list.IsFixedSize && (grid.CurrentCell != null || list.Count == 0);
        }

        public static bool IsDeleteEnabled(DataGridView grid)
        {
            var list = BoundList(grid);
            return grid.Enabled && !grid.ReadOnly && list != null && !list.IsFixedSize && SelectedRowIndices(grid).Any();
        }

        /// <summary>
        /// Inserts a new item of the bound list above the current row.
        /// </summary>
        public static void InsertRow(DataGridView grid)
        {
            var list = BoundList(grid);
            if (list == null)
                return;
            var index = grid.CurrentCell != null ? Math.Min(grid.CurrentCell.RowIndex, list.Count) : list.Count;
            AddRow(grid, list, index, grid.CurrentCell != null ? grid.CurrentCell.ColumnIndex : 0);
        }

        private static void AddRow(DataGridView grid, IList list, int index, int column)
        {
            // No current cell and no new-row placeholder while the list changes, so row events
            // see a consistent grid.
            grid.CurrentCell = null;
            var allowUserToAddRows = grid.AllowUserToAddRows;
            grid.AllowUserToAddRows = false;
            var bindingSource = grid.DataSource as BindingSource;
            object item;
            if (bindingSource != null)
            {
                item = bindingSource.AddNew();
                bindingSource.EndEdit();
            }
            else
            {
                item = ((IBindingList)list).AddNew();
            }
            var at = list.IndexOf(item);
            if (at >= 0 && at != index)
            {
                list.RemoveAt(at);
                list.Insert(index, item);
                // Mono's grid keeps its row objects in place while the item moves: rows are made
                // again, so per-row settings (read-only cells, colours) follow the items.
                if (bindingSource != null)
                    bindingSource.ResetBindings(false);
            }
            grid.AllowUserToAddRows = allowUserToAddRows;
            if (index < grid.RowCount)
                grid.CurrentCell = grid.Rows[index].Cells[column];
        }

        /// <summary>
        /// Deletes the rows that hold selected cells.
        /// </summary>
        public static void DeleteRow(DataGridView grid)
        {
            var list = BoundList(grid);
            if (list == null)
                return;
            grid.EndEdit();
            var indices = SelectedRowIndices(grid).OrderByDescending(i => i).ToList();
            grid.CurrentCell = null;
            var allowUserToAddRows = grid.AllowUserToAddRows;
            grid.AllowUserToAddRows = false;
            foreach (var index in indices)
            {
                if (index < list.Count)
                    list.RemoveAt(index);
            }
            grid.AllowUserToAddRows = allowUserToAddRows;
        }
    }
}
