// Stand-in for the repository picker of FilterControlLibrary (see README): lists the repository's tubular components of one kind, filtered by text.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dml;

namespace FilterControlLibrary
{
    /// <summary>Dialog that picks one tubular component from the repository; OK returns it from GetSelectedString.</summary>
    public class StringFilterForm : Form
    {
        public enum StringTypes
        {
            TubularJointedString,
            Casing
        }

        private readonly Repository _repository;
        private readonly StringTypes _type;
        private readonly TextBox _filterTextBox;
        private readonly DataGridView _grid;
        private readonly Button _okButton;

        public StringFilterForm(Repository repository, StringTypes type)
        {
            _repository = repository;
            _type = type;

            Text = type == StringTypes.Casing ? "Select casing" : "Select tubing";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(560, 360);

            var filterLabel = new Label { Text = "Filter:", AutoSize = true, Location = new Point(10, 13) };
            _filterTextBox = new TextBox
            {
                Location = new Point(60, 10),
                Width = 490,
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
            };
            _filterTextBox.TextChanged += (s, e) => FillGrid();

            _grid = new DataGridView
            {
                Location = new Point(10, 40),
                Size = new Size(540, 275),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                MultiSelect = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            _grid.Columns.Add("Name", "Name");
            _grid.Columns.Add("Description", "Description");
            _grid.Columns.Add("InnerDiameter", "Inner diameter [m]");
            _grid.Columns.Add("OuterDiameter", "Outer diameter [m]");
            _grid.SelectionChanged += (s, e) =>
            {
                if (_okButton != null)
                {
                    _okButton.Enabled = SelectedComponent != null;
                }
            };
            _grid.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && SelectedComponent != null)
                {
                    DialogResult = DialogResult.OK;
                }
            };

            _okButton = new Button
            {
                Text = "OK",
                DialogResult = DialogResult.OK,
                Location = new Point(394, 325),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right
            };
            var cancelButton = new Button
            {
                Text = "Cancel",
                DialogResult = DialogResult.Cancel,
                Location = new Point(475, 325),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right
            };
            AcceptButton = _okButton;
            CancelButton = cancelButton;

            Controls.AddRange(new Control[] { filterLabel, _filterTextBox, _grid, _okButton, cancelButton });
            FillGrid();
        }

        public Icon FormIcon
        {
            set
            {
                Icon = value;
                ShowIcon = value != null;
            }
        }

        /// <summary>The chosen TubularComponentType after OK; null when cancelled or nothing is chosen.</summary>
        public object GetSelectedString()
        {
            return DialogResult == DialogResult.OK ? SelectedComponent : null;
        }

        private TubularComponentType SelectedComponent
        {
            get { return _grid.SelectedRows.Count > 0 ? _grid.SelectedRows[0].Tag as TubularComponentType : null; }
        }

        private void FillGrid()
        {
            var filter = _filterTextBox.Text.Trim();
            var components = _repository == null
                ? Enumerable.Empty<TubularComponentType>()
                : _repository.TubularComponents.Where(c => (c is TubularJointedComponent) == (_type == StringTypes.TubularJointedString));
            _grid.Rows.Clear();
            foreach (var component in components.Where(c => Matches(c, filter)))
            {
                var index = _grid.Rows.Add(component.Name, component.Description,
                    component.InnerDiameter.ToString("g4"), component.OuterDiameter.ToString("g4"));
                _grid.Rows[index].Tag = component;
            }
            _okButton.Enabled = SelectedComponent != null;
        }

        private static bool Matches(TubularComponentType component, string filter)
        {
            return filter.Length == 0
                || (component.Name ?? string.Empty).IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0
                || (component.Description ?? string.Empty).IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
