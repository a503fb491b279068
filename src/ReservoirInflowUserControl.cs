/*
 * Builds a fields panel through AddField calls, each of which registers one property name in three
 * dictionaries (editor, label and unit label) that UpdateAll walks. It also builds a grid bound
 * through a BindingSource to the item's Items. Check boxes and combo boxes call Write on change,
 * and text boxes call it through Commit on Validating or Enter. Write sets the item's property by
 * name through TypeDescriptor. The item's PropertyChanged calls UpdateAll, which reads every value
 * back, shows or hides fields and columns by IsUsed, and refreshes units and tooltips. The
 * _updating flag keeps UpdateAll's own editor changes from being written back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Dml;
using O4W.DataGridViewExtensions;
using O4W.DataViewLayer;
using O4W.Properties;
using Telerik.WinControls.UI;

namespace O4W
{
    /// <summary>
    /// Editor of one reservoir inflow: labelled fields for its position, IPR model and options, and a
    /// grid of its time series. Fields and columns the chosen model does not use are hidden. Every
    /// edit goes through the item, so it can be undone.
    /// </summary>
    public class ReservoirInflowUserControl : UserControl, IO4WControl
    {
        /// <summary>
        /// Names of the item's IPR constant properties; each becomes a numeric text field labelled
        /// from the resources when an entry exists.
        /// </summary>
        private static readonly string[] IprConstants =
        {
            "IprReservoirThickness", "IprDrainageWidthPerpendicular", "IprDrainageWidthParallel", "IprEccentricity",
            "IprPerforationInterval", "IprOilFormationVolumeFactor", "IprGasCompressibilityFactor"
        };

        private readonly TableLayoutPanel _fieldsPanel;
        private readonly DataGridView _grid;
        private readonly ToolTip _toolTip = new ToolTip();
        /// <summary>
        /// Every key must be a property name of ReservoirInflowDataViewItem, because UpdateAll and
        /// Write look the property up by that name.
        /// </summary>
        private readonly Dictionary<string, Control> _editors = new Dictionary<string, Control>();
        private readonly Dictionary<string, Label> _labels = new Dictionary<string, Label>();
        private readonly Dictionary<string, Label> _unitLabels = new Dictionary<string, Label>();
        /// <summary>
        /// True while UpdateAll copies values into the editors. Write and OnItemPropertyChanged
        /// check it, so those changes are neither written back nor refreshed again.
        /// </summary>
        private bool _updating;

        public ReservoirInflowUserControl(ReservoirInflowDataViewItem reservoirInflowDataViewItem, Manager manager)
        {
            ReservoirInflowDataViewItem = reservoirInflowDataViewItem;
            BackColor = SharedResources.O4WBackColor;

            // Three columns hold the label, the editor and the unit label; AddField appends one
            // row per field.
            _fieldsPanel = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 3, Padding = new Padding(6) };
            AddTextField("Name", "Name", false);
            AddField("IsInflowZone", "Inflow zone", new CheckBox { AutoSize = true });
            AddTextField("TopDepth", "Top depth", true);
            AddTextField("BottomDepth", "Bottom depth", true);
            AddComboField("IprModel", "IPR model", typeof(ReservoirInflowModelTypeDef));
            AddComboField("InputOption", "Input option", typeof(ReservoirInflowInputOptionTypeDef));
            AddComboField("Phase", "Phase", typeof(PhaseTypeDef));
            foreach (var name in IprConstants)
            {
                // When no resource text exists, the property name itself is the label.
                AddTextField(name, ResourceText(name) ?? name, true);
            }

            _grid = new DataGridView { Dock = DockStyle.Fill };
            ControlHandler.SetCommonProperties(_grid);
            // Rows come from the buttons below: the grid's own new-row line fails under Mono.
            _grid.AllowUserToAddRows = false;
            // One text column per time-section field, bound by name and shown with six significant
            // digits.
            foreach (var field in ReservoirInflowTimeSectionDataViewItem.Fields)
            {
                var column = new DataGridViewTextBoxColumn
                {
                    Name = field.Name,
                    DataPropertyName = field.Name,
                    HeaderText = ResourceText(field.Name) ?? field.Name,
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                    Width = 170
                };
                column.DefaultCellStyle.Format = "g6";
                _grid.Columns.Add(column);
            }
            // Cell input that fails to convert raises no exception.
            _grid.DataError += (s, e) => e.ThrowException = false;
            var rows = new BindingSource { DataSource = ReservoirInflowDataViewItem.Items };
            _grid.DataSource = rows;

            var addButton = new Button { Text = "Add row", AutoSize = true };
            addButton.Click += (s, e) =>
            {
                // EndEdit commits the new row at once, so it is a finished edit of Items rather
                // than a pending one.
                rows.AddNew();
                rows.EndEdit();
            };
            var deleteButton = new Button { Text = "Delete rows", AutoSize = true };
            deleteButton.Click += (s, e) => DeleteSelectedRows();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(3, 0, 0, 0) };
            buttons.Controls.Add(addButton);
            buttons.Controls.Add(deleteButton);

            // Docking goes from the last added control: the fields on top, the buttons below them
            // and the grid in what is left.
            Controls.Add(_grid);
            Controls.Add(buttons);
            Controls.Add(_fieldsPanel);

            ReservoirInflowDataViewItem.PropertyChanged += OnItemPropertyChanged;
            // Fills the editors once every control exists and the handler is attached.
            UpdateAll();
        }

        public ReservoirInflowDataViewItem ReservoirInflowDataViewItem { get; private set; }

        public bool CanUndo()
        {
            return ReservoirInflowDataViewItem.CanUndo();
        }

        public bool CanRedo()
        {
            return ReservoirInflowDataViewItem.CanRedo();
        }

        public void Undo()
        {
            ReservoirInflowDataViewItem.Undo();
            // Refreshes explicitly after the item's undo, so the editors show the restored values.
            UpdateAll();
        }

        public void Redo()
        {
            ReservoirInflowDataViewItem.Redo();
            UpdateAll();
        }

        /// <summary>Shows the item's values, units and the fields and columns its model uses.</summary>
        public void UpdateAll()
        {
            var item = ReservoirInflowDataViewItem;
            _updating = true;
            try
            {
                foreach (var pair in _editors)
                {
                    // The value is read by property name, the same way Write sets it.
                    var value = TypeDescriptor.GetProperties(item)[pair.Key].GetValue(item);
                    var checkBox = pair.Value as CheckBox;
                    var comboBox = pair.Value as ComboBox;
                    if (checkBox != null)
                    {
                        // The casts assume each property's type: bool behind a check box, and
                        // double or string behind a text box. A combo box's items are the enum
                        // values, so the boxed value selects its match.
                        checkBox.Checked = (bool)value;
                    }
                    else if (comboBox != null)
                    {
                        comboBox.SelectedItem = value;
                    }
                    else
                    {
                        // Numbers show with six significant digits in the current culture, the
                        // same culture Commit parses with; for example, 0.000123456789 shows as
                        // 0.000123457.
                        pair.Value.Text = value is double ? ((double)value).ToString("g6", CultureInfo.CurrentCulture) : (string)value;
                    }
                    // Hidden fields keep their values; only their visibility follows IsUsed.
                    var used = item.IsUsed(pair.Key);
                    pair.Value.Visible = used;
                    _labels[pair.Key].Visible = used;
                    _unitLabels[pair.Key].Visible = used;
                    _unitLabels[pair.Key].Text = UnitOf(pair.Key);
                    SetToolTip(pair.Key, _labels[pair.Key], pair.Value);
                }
                // For an inflow zone the field is the top of an interval; otherwise it holds a
                // single depth.
                _labels["TopDepth"].Text = item.IsInflowZone ? "Top depth" : "Depth";

                foreach (DataGridViewColumn column in _grid.Columns)
                {
                    column.Visible = item.IsUsed(column.DataPropertyName);
                    // Columns follow the same IsUsed rule as the fields, and each header shows the
                    // current unit.
                    column.UpdateColumnHeaderWithUnit(UnitOf(column.DataPropertyName));
                    column.ToolTipText = Tip(column.DataPropertyName);
                }
            }
            finally
            {
                _updating = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Without this, the item's event would keep a reference to the disposed control
                // and call UpdateAll on it.
                ReservoirInflowDataViewItem.PropertyChanged -= OnItemPropertyChanged;
                _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Deletes the rows that hold selected cells, as one undo step.</summary>
        private void DeleteSelectedRows()
        {
            // Groups the deletion so removing several rows undoes in one step; finally closes the
            // group even if the deletion throws.
            ReservoirInflowDataViewItem.Items.BeginUndoGroup();
            try
            {
                ControlHandler.DeleteRow(_grid);
            }
            finally
            {
                ReservoirInflowDataViewItem.Items.EndUndoGroup();
            }
        }

        private static string ResourceText(string field)
        {
            // The key is the prefix plus the field name, for example
            // "Tooltip_ReservoirInflow_IprModel". The result is null when no such resource exists,
            // which callers treat as no text.
            return Resources.ResourceManager.GetString("Tooltip_ReservoirInflow_" + field);
        }

        private string UnitOf(string field)
        {
            // A field with no unit token gets an empty unit, so Tip adds no brackets.
            var token = ReservoirInflowDataViewItem.ResolveUnitToken(field);
            return string.IsNullOrEmpty(token) ? string.Empty : ReservoirInflowDataViewItem.UnitHandler.GetSelectedUnit(token);
        }

        /// <summary>The field's resource text and unit, e.g. "Production Index [Sm3/s-Pa]".</summary>
        private string Tip(string field)
        {
            var text = ResourceText(field);
            if (text == null)
            {
                return null;
            }
            var unit = UnitOf(field);
            return unit.Length == 0 ? text : text + " [" + unit + "]";
        }

        private void SetToolTip(string field, params Control[] controls)
        {
            var tip = Tip(field);
            foreach (var control in controls)
            {
                _toolTip.SetToolTip(control, tip);
            }
        }

        private void AddField(string property, string text, Control editor)
        {
            // RowCount++ returns the old count, so the first field goes into row 0 and each call
            // appends a row.
            var row = _fieldsPanel.RowCount++;
            var label = new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left };
            var unit = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
            _fieldsPanel.Controls.Add(label, 0, row);
            _fieldsPanel.Controls.Add(editor, 1, row);
            _fieldsPanel.Controls.Add(unit, 2, row);
            _labels[property] = label;
            _unitLabels[property] = unit;
            _editors[property] = editor;
            // Tag carries the property name, so Commit can find the property from the text box
            // alone.
            editor.Tag = property;

            var checkBox = editor as CheckBox;
            if (checkBox != null)
            {
                // Check boxes write on every toggle, while text boxes wait for Commit.
                checkBox.CheckedChanged += (s, e) => Write(property, checkBox.Checked);
            }
        }

        private void AddTextField(string property, string text, bool isNumber)
        {
            var textBox = new TextBox { Width = 160 };
            AddField(property, text, textBox);
            // Validating fires when focus leaves, so leaving a box commits it. Enter commits
            // without leaving, and SuppressKeyPress keeps the key from reaching the text box.
            textBox.Validating += (s, e) => Commit(textBox, isNumber);
            textBox.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    Commit(textBox, isNumber);
                    e.SuppressKeyPress = true;
                }
            };
        }

        private void AddComboField(string property, string text, Type enumType)
        {
            var comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
            // The items are the boxed enum values themselves, so SelectedItem can be written
            // straight to the property.
            comboBox.Items.AddRange(Enum.GetValues(enumType).Cast<object>().ToArray());
            AddField(property, text, comboBox);
            // Changes made by UpdateAll are ignored by Write.
            comboBox.SelectedIndexChanged += (s, e) => Write(property, comboBox.SelectedItem);
        }

        /// <summary>Writes the text of a field; text that is not a number shows the old value again.</summary>
        private void Commit(TextBox textBox, bool isNumber)
        {
            var property = (string)textBox.Tag;
            if (!isNumber)
            {
                // Fields that are not numbers, such as Name, are written as typed, even when
                // empty.
                Write(property, textBox.Text);
                return;
            }
            double value;
            if (double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                Write(property, value);
            }
            else
            {
                // An invalid number is not written: UpdateAll puts the item's current value back,
                // so typing "abc" into Top depth restores the last depth.
                UpdateAll();
            }
        }

        private void Write(string property, object value)
        {
            // A null value, such as a combo box with no selection, is never written.
            if (_updating || value == null)
            {
                return;
            }
            // Writes by name so one method serves every field; the value's type must match the
            // property: bool, double, string or the enum.
            TypeDescriptor.GetProperties(ReservoirInflowDataViewItem)[property].SetValue(ReservoirInflowDataViewItem, value);
        }

        /// <summary>
        /// The model or options decide which fields and columns show, so any change refreshes all.
        /// The page holding this editor shows the zone's label and tooltip; they are set here too,
        /// since under Mono its bindings do not follow PropertyChanged.
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Parent is a page only when this editor sits in a RadPageViewPage; otherwise no label
            // or tooltip is set.
            var page = Parent as RadPageViewPage;
            if (page != null)
            {
                page.Text = ReservoirInflowDataViewItem.Label;
                page.ToolTipText = ReservoirInflowDataViewItem.Tooltip;
            }
            // A change raised while UpdateAll runs does not start a second refresh.
            if (!_updating)
            {
                UpdateAll();
            }
        }
    }
}
