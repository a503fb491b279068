/*
 * Hosts one editor tab per reservoir inflow. When the manager's project changes, it rebuilds a
 * ReservoirDataView from the case geology and loads it, then recreates one page per inflow item;
 * each page holds a ReservoirInflowUserControl that fills it. The strip's new-item button creates
 * an inflow zone item, adds it to the data view and opens a page for it. Removing a page drops its
 * item from the data view and then disposes the page. Undo, redo and their checks go to the editor
 * on the selected page, and the event subscriptions made in the constructor are undone when this
 * control is disposed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Dml;
using O4W.DataViewLayer;
using SPTToolBox;
using Telerik.WinControls.UI;

namespace O4W
{
    public partial class ReserviorUserControl : UserControl, IO4WControl
    {
        private readonly Manager _manager;
        /// <summary>
        /// Set only by OnProjectChanged, which disposes any earlier instance before replacing it;
        /// the page add and remove handlers use it without a null check.
        /// </summary>
        private ReservoirDataView _reservoirDataView;

        /// <summary>
        /// Subscribe must run after InitializeComponent, because it attaches handlers to
        /// _radPageView, which InitializeComponent creates.
        /// </summary>
        public ReserviorUserControl(Manager manager)
        {
            _manager = manager;
            InitializeComponent();

            // Render color 
            _radPageView.PageBackColor = SharedResources.O4WBackColor;

            ((RadPageViewStripElement)_radPageView.GetChildAt(0)).NewItemVisibility = StripViewNewItemVisibility.End;

            // subscribe 
            Subscribe();
        }

        private void Subscribe()
        {
            _manager.ProjectChanged += OnProjectChanged;
            _radPageView.NewPageRequested += RadPageView_NewPageRequested;
            _radPageView.PageRemoving += RadPageView_PageRemoving;
            _radPageView.PageRemoved += RadPageViewOnPageRemoved;
            _radPageView.SelectedPageChanged += RadPageView_SelectedPageChanged;
            // Hooking Disposed lets Unsubscribe detach these handlers, including the one on the
            // manager's ProjectChanged event, when the control goes away.
            Disposed += OnDisposed;
        }

        private void OnDisposed(object sender, EventArgs eventArgs)
        {
            Unsubscribe();
        }

        private void RadPageViewOnPageRemoved(object sender, RadPageViewEventArgs radPageViewEventArgs)
        {
            // The page is disposed only after PageRemoving has already taken its item out of the
            // data view.
            radPageViewEventArgs.Page.Dispose();
        }

        private void Unsubscribe()
        {
            _manager.ProjectChanged -= OnProjectChanged;
            _radPageView.NewPageRequested -= RadPageView_NewPageRequested;
            _radPageView.PageRemoving -= RadPageView_PageRemoving;
            _radPageView.PageRemoved -= RadPageViewOnPageRemoved;
            _radPageView.SelectedPageChanged -= RadPageView_SelectedPageChanged;
            Disposed -= OnDisposed;
        }

        #region Undo redo

        public bool CanUndo()
        {
            var reservoirInflowUserControl = SelectedReservoirInflowUserControl;
            return reservoirInflowUserControl != null && reservoirInflowUserControl.CanUndo();
        }

        public bool CanRedo()
        {
            var reservoirInflowUserControl = SelectedReservoirInflowUserControl;
            return reservoirInflowUserControl != null && reservoirInflowUserControl.CanRedo();
        }

        public void Undo()
        {
            var reservoirInflowUserControl = SelectedReservoirInflowUserControl;
            if (reservoirInflowUserControl != null)
            {
                reservoirInflowUserControl.Undo();
            }
        }

        public void Redo()
        {
            var reservoirInflowUserControl = SelectedReservoirInflowUserControl;
            if (reservoirInflowUserControl != null)
            {
                reservoirInflowUserControl.Redo();
            }
        }

        /// <summary>
        /// Reads the editor as the first child control of the selected page, where
        /// AddReservoirInflowPage puts it. It returns null when no page is selected or the page
        /// holds no editor, so the undo members then return false or do nothing.
        /// </summary>
        private ReservoirInflowUserControl SelectedReservoirInflowUserControl
        {
            get
            {
                var selectedPage = _radPageView.SelectedPage;
                if (selectedPage != null && selectedPage.Controls.Count > 0)
                {
                    return selectedPage.Controls[0] as ReservoirInflowUserControl;
                }
                return null;
            }
        }

        #endregion

        /// <summary>
        /// The new data view must be built and loaded before ResetReservoirInflowPages reads its
        /// ReservoirInflowDataViewItems.
        /// </summary>
        private void OnProjectChanged(object sender, EventArgs e)
        {
            if (_reservoirDataView != null)
            {
                _reservoirDataView.Dispose();
            }
            _reservoirDataView = new ReservoirDataView(_manager.Case.Geology);
            _reservoirDataView.Load(_manager.UnitHandler, _manager.Case);
            ResetReservoirInflowPages();
        }

        private void ResetReservoirInflowPages()
        {
            _radPageView.Pages.Clear();
            foreach (var reservoirInflowDataViewItem in _reservoirDataView.ReservoirInflowDataViewItems)
            {
                AddReservoirInflowPage(reservoirInflowDataViewItem);
            }
        }

        private RadPageViewPage AddReservoirInflowPage(ReservoirInflowDataViewItem reservoirInflowDataViewItem)
        {
            // An unnamed inflow is named from the page count plus one, taken before its own page
            // is added: with two pages present it becomes Reservoir3.
            if (string.IsNullOrEmpty(reservoirInflowDataViewItem.ReservoirInflow.Name))
            {
                reservoirInflowDataViewItem.ReservoirInflow.Name = string.Format("Reservoir{0}", _radPageView.Pages.Count + 1);
            }

            var reservoirInflowUserControl = new ReservoirInflowUserControl(reservoirInflowDataViewItem, _manager) { Dock = DockStyle.Fill };
            var page = new RadPageViewPage { Text = reservoirInflowDataViewItem.Label, ToolTipText = reservoirInflowDataViewItem.Tooltip };
            page.Controls.Add(reservoirInflowUserControl);
            // These bindings keep the tab's text and tooltip following the item's Label and
            // Tooltip after the page is created.
            page.DataBindings.Add(PropertyResolver.GetPropertyName(page, v => v.Text),
                reservoirInflowDataViewItem,
                PropertyResolver.GetPropertyName(reservoirInflowDataViewItem, v => v.Label));
            page.DataBindings.Add(PropertyResolver.GetPropertyName(page, v => v.ToolTipText),
                reservoirInflowDataViewItem,
                PropertyResolver.GetPropertyName(reservoirInflowDataViewItem, v => v.Tooltip));

            _radPageView.Pages.Add(page);
            return page;
        }

        private void RadPageView_NewPageRequested(object sender, EventArgs e)
        {
            // Runs when the strip's new-item button is used; the constructor places that button at
            // the end of the strip.
            var reservoirInflowDataViewItem = new ReservoirInflowDataViewItem(
                new ReservoirInflow(),
                _manager.UnitHandler,
                _manager.Case) { IsInflowZone = true };

            // Add to data view and select
            _reservoirDataView.ReservoirInflowDataViewItems.Add(reservoirInflowDataViewItem);
            // Adding the item to the data view first means the new page's editor and the data view
            // share the same item instance.
            _radPageView.SelectedPage = AddReservoirInflowPage(reservoirInflowDataViewItem);
        }

        private void RadPageView_PageRemoving(object sender, RadPageViewEventArgs e)
        {
            // Finds the item by reference through the removed page's editor. The loop breaks right
            // after Remove so that it does not keep enumerating the collection it has just
            // changed.
            foreach (var reservoirInflowDataViewItem in _reservoirDataView.ReservoirInflowDataViewItems)
            {
                if (GetReservoirInflowDataViewOfPage(e.Page) == reservoirInflowDataViewItem)
                {
                    _reservoirDataView.ReservoirInflowDataViewItems.Remove(reservoirInflowDataViewItem);
                    break;
                }
            }
        }

        private void RadPageView_SelectedPageChanged(object sender, EventArgs e)
        {
            if (_radPageView.SelectedPage == null)
            {
                return;
            }
            // Refreshes the newly selected editor through UpdateAll. The result is not
            // null-checked, so every page must hold an editor as its first control.
            var selectedPage = GetReservoirInflowUserControlOfPage(_radPageView.SelectedPage);
            selectedPage.UpdateAll();
        }

        /// <summary>
        /// Returns null for an empty page; if the first control is of another type, the cast also
        /// gives null.
        /// </summary>
        private static ReservoirInflowUserControl GetReservoirInflowUserControlOfPage(RadPageViewPage page)
        {
            if (page.Controls.Count <= 0) 
                return null;
            return page.Controls[0] as ReservoirInflowUserControl;
        }

        /// <summary>
        /// Returns null when the page has no editor; otherwise it returns the item that editor was
        /// built with.
        /// </summary>
        private static ReservoirInflowDataViewItem GetReservoirInflowDataViewOfPage(RadPageViewPage page)
        {
            var reservoirInflowUserControl = GetReservoirInflowUserControlOfPage(page);
            if (reservoirInflowUserControl == null)
                return null;
            return reservoirInflowUserControl.ReservoirInflowDataViewItem;
        }
    }
}
