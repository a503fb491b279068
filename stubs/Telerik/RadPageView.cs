// Stand-in for the page view of Telerik.WinControls.UI (see README): a tab strip (one tab per page, close "x", trailing "+") over the selected page.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A page view built from a content panel, which holds every page but shows only the selected
    /// one, and a wrapping strip of buttons rebuilt from scratch after each change to the pages,
    /// the selection, a page's text or tooltip, or the "+" setting. The page collection keeps the
    /// order and calls back into the view on add, remove and clear. Adding the first page selects
    /// it; removing the selected page selects the page now at its old index, or the last page. Tab,
    /// "x" and "+" clicks are queued with BeginInvoke, so the handler runs only after the clicked
    /// button's Click has returned, since each rebuild disposes every strip button.
    /// </summary>
    public enum StripViewNewItemVisibility
    {
        Hidden,
        End
    }

    public class RadPageViewEventArgs : EventArgs
    {
        public RadPageViewEventArgs(RadPageViewPage page)
        {
            Page = page;
        }

        public RadPageViewPage Page { get; }
    }

    /// <summary>The strip of tabs at the top of a RadPageView.</summary>
    public class RadPageViewStripElement
    {
        private readonly RadPageView _view;
        private StripViewNewItemVisibility _newItemVisibility;

        internal RadPageViewStripElement(RadPageView view)
        {
            _view = view;
        }

        public StripViewNewItemVisibility NewItemVisibility
        {
            get => _newItemVisibility;
            set
            {
                _newItemVisibility = value;
                _view.RebuildStrip();
            }
        }
    }

    public class RadPageViewPage : Panel
    {
        private string _toolTipText = string.Empty;

        public RadPageViewPage()
        {
            Dock = DockStyle.Fill;
        }

        public event EventHandler ToolTipTextChanged;

        public string ToolTipText
        {
            get => _toolTipText;
            set
            {
                _toolTipText = value ?? string.Empty;
                ToolTipTextChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class RadPageViewPageCollection
    {
        private readonly RadPageView _view;
        private readonly List<RadPageViewPage> _pages = new List<RadPageViewPage>();

        internal RadPageViewPageCollection(RadPageView view)
        {
            _view = view;
        }

        public int Count => _pages.Count;
        public RadPageViewPage this[int index] => _pages[index];

        internal int IndexOf(RadPageViewPage page) => _pages.IndexOf(page);

        public void Add(RadPageViewPage page)
        {
            _pages.Add(page);
            _view.PageAdded(page);
        }

        public void Remove(RadPageViewPage page)
        {
            int index = _pages.IndexOf(page);
            if (index >= 0)
            {
                _pages.RemoveAt(index);
                _view.PageGone(page, index);
            }
        }

        /// <summary>Removes every page without the remove events; the selection ends empty.</summary>
        public void Clear()
        {
            var pages = _pages.ToArray();
            _pages.Clear();
            _view.PagesCleared(pages);
        }
    }

    public class RadPageView : Panel, ISupportInitialize
    {
        private readonly FlowLayoutPanel _strip = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
        private readonly Panel _content = new Panel { Dock = DockStyle.Fill };
        private readonly ToolTip _toolTip = new ToolTip();
        private readonly RadPageViewStripElement _stripElement;
        private RadPageViewPage _selectedPage;

        public RadPageView()
        {
            _stripElement = new RadPageViewStripElement(this);
            Pages = new RadPageViewPageCollection(this);
            Controls.Add(_content);
            Controls.Add(_strip);
        }

        public event EventHandler NewPageRequested;
        public event EventHandler<RadPageViewEventArgs> PageRemoving;
        public event EventHandler<RadPageViewEventArgs> PageRemoved;
        public event EventHandler SelectedPageChanged;

        public RadPageViewPageCollection Pages { get; }

        public Color PageBackColor
        {
            get => _content.BackColor;
            set => _content.BackColor = value;
        }

        public RadPageViewPage SelectedPage
        {
            get => _selectedPage;
            set
            {
                if (value == _selectedPage || (value != null && Pages.IndexOf(value) < 0))
                {
                    return;
                }
                _selectedPage = value;
                foreach (Control page in _content.Controls)
                {
                    page.Visible = page == value;
                }
                value?.BringToFront();
                RebuildStrip();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Child 0 is the strip element.</summary>
        public object GetChildAt(int index)
        {
            return index == 0 ? _stripElement : null;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void PageAdded(RadPageViewPage page)
        {
            page.Visible = false;
            page.TextChanged += OnPageLooksChanged;
            page.ToolTipTextChanged += OnPageLooksChanged;
            _content.Controls.Add(page);
            if (_selectedPage == null)
            {
                SelectedPage = page;
            }
            else
            {
                RebuildStrip();
            }
        }

        internal void PageGone(RadPageViewPage page, int index)
        {
            page.TextChanged -= OnPageLooksChanged;
            page.ToolTipTextChanged -= OnPageLooksChanged;
            _content.Controls.Remove(page);
            if (page == _selectedPage)
            {
                _selectedPage = null;
                SelectedPage = Pages.Count == 0 ? null : Pages[Math.Min(index, Pages.Count - 1)];
                if (_selectedPage == null)
                {
                    SelectedPageChanged?.Invoke(this, EventArgs.Empty);
                }
            }
            RebuildStrip();
        }

        internal void PagesCleared(RadPageViewPage[] pages)
        {
            foreach (RadPageViewPage page in pages)
            {
                page.TextChanged -= OnPageLooksChanged;
                page.ToolTipTextChanged -= OnPageLooksChanged;
                _content.Controls.Remove(page);
            }
            if (_selectedPage != null)
            {
                _selectedPage = null;
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
            RebuildStrip();
        }

        private void OnPageLooksChanged(object sender, EventArgs e)
        {
            RebuildStrip();
        }

        /// <summary>Closing a tab: PageRemoving, remove, PageRemoved.</summary>
        private void ClosePage(RadPageViewPage page)
        {
            if (Pages.IndexOf(page) < 0)
            {
                return;
            }
            var args = new RadPageViewEventArgs(page);
            PageRemoving?.Invoke(this, args);
            Pages.Remove(page);
            PageRemoved?.Invoke(this, args);
        }

        internal void RebuildStrip()
        {
            _strip.SuspendLayout();
            foreach (Control item in _strip.Controls)
            {
                _toolTip.SetToolTip(item, null);
            }
            while (_strip.Controls.Count > 0)
            {
                _strip.Controls[0].Dispose();
            }
            for (int i = 0; i < Pages.Count; i++)
            {
                RadPageViewPage page = Pages[i];
                var tab = new Button
                {
                    Text = page.Text,
                    AutoSize = true,
                    FlatStyle = FlatStyle.Flat,
                    BackColor = page == _selectedPage ? PageBackColor : SystemColors.Control,
                    Margin = new Padding(2, 2, 0, 0)
                };
                tab.Click += (s, e) => BeginInvoke((Action)(() => SelectedPage = page));
                _toolTip.SetToolTip(tab, page.ToolTipText);
                var close = new Button { Text = "x", Width = 20, Height = tab.PreferredSize.Height, FlatStyle = FlatStyle.Flat, Margin = new Padding(0, 2, 4, 0) };
                close.Click += (s, e) => BeginInvoke((Action)(() => ClosePage(page)));
                _strip.Controls.Add(tab);
                _strip.Controls.Add(close);
            }
            if (_stripElement.NewItemVisibility == StripViewNewItemVisibility.End)
            {
                var add = new Button { Text = "+", Width = 24, FlatStyle = FlatStyle.Flat, Margin = new Padding(2, 2, 0, 0) };
                add.Click += (s, e) => BeginInvoke((Action)(() => NewPageRequested?.Invoke(this, EventArgs.Empty)));
                _strip.Controls.Add(add);
            }
            _strip.ResumeLayout();
        }
    }
}
