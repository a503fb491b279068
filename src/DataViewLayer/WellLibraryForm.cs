/*
 * A modal picker over a WellLibraryDataView: a read-only, single-row-select grid bound to the
 * view's Items shows each well's name, field, author and description. Double-clicking a data row
 * or pressing OK runs Accept, which writes the current row's item to the view's SelectedWellItem
 * and then closes with DialogResult.OK. Cancel or Escape closes without touching the selection. OK
 * is enabled only while a row is current.
 */
using System.Drawing;
using System.Windows.Forms;

namespace O4W.DataViewLayer
{
    /// <summary>Lists the wells of the well library; OK sets the data view's SelectedWellItem to the chosen row.</summary>
    public class WellLibraryForm : Form
    {
        private readonly WellLibraryDataView _dataView;
        private readonly DataGridView _grid = new DataGridView();
        private readonly Button _okButton = new Button();

        public WellLibraryForm(WellLibraryDataView dataView)
        {
            _dataView = dataView;

            Text = "Well library - " + dataView.Location;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(640, 360);

            _grid.Dock = DockStyle.Fill;
            _grid.ReadOnly = true;
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.MultiSelect = false;
            _grid.RowHeadersVisible = false;
            _grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Only the columns added below show, so FileName is never displayed.
            _grid.AutoGenerateColumns = false;
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // The first argument becomes the column's DataPropertyName and must match a property
            // of WellLibraryDataViewItem exactly, or the column stays empty.
            AddColumn("WellName", "Well");
            AddColumn("FieldName", "Field");
            AddColumn("CreatorName", "Author");
            AddColumn("Description", "Description");
            _grid.DataSource = dataView.Items;
            // Keeps OK in step with the current row; an empty library never has one.
            _grid.SelectionChanged += (s, e) => _okButton.Enabled = CurrentItem != null;
            _grid.CellDoubleClick += (s, e) =>
            {
                // A double-click on the header row gives RowIndex -1 and must not accept.
                if (e.RowIndex >= 0)
                {
                    Accept();
                }
            };

            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            _okButton.Text = "OK";
            // OK starts enabled only when the library has at least one well; SelectionChanged
            // keeps it current after that.
            _okButton.Enabled = dataView.Items.Count > 0;
            _okButton.Click += (s, e) => Accept();
            var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            buttonPanel.Controls.Add(cancelButton);
            buttonPanel.Controls.Add(_okButton);
            Controls.Add(_grid);
            Controls.Add(buttonPanel);
            // Escape presses Cancel, whose DialogResult closes the modal form.
            CancelButton = cancelButton;
        }

        private WellLibraryDataViewItem CurrentItem
        {
            // DataBoundItem maps the grid row back to its item; the result is null when no row is
            // current.
            get { return _grid.CurrentRow == null ? null : _grid.CurrentRow.DataBoundItem as WellLibraryDataViewItem; }
        }

        private void AddColumn(string propertyName, string header)
        {
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = propertyName, HeaderText = header, Name = propertyName });
        }

        private void Accept()
        {
            var item = CurrentItem;
            if (item == null)
            {
                return;
            }
            _dataView.SelectedWellItem = item;
            // The selection is written before DialogResult closes the form, so the caller sees it
            // once ShowDialog returns.
            DialogResult = DialogResult.OK;
        }
    }
}
