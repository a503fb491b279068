// Stand-in for SPTToolBox.TextAndButtonColumn (+ cell, editing control, event args) of the toolbox library (see README): a grid column with an editable text part and a "..." button.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SPTToolBox
{
    /// <summary>
    /// CellContentClick arguments raised by the button part of a TextAndButton cell (ButtonClicked = true).
    /// </summary>
    public class TextAndButtonEventArgs : DataGridViewCellEventArgs
    {
        public TextAndButtonEventArgs(int columnIndex, int rowIndex, bool buttonClicked)
            : base(columnIndex, rowIndex)
        {
            ButtonClicked = buttonClicked;
        }

        public bool ButtonClicked { get; private set; }
    }

    public class TextAndButtonColumn : DataGridViewColumn
    {
        public TextAndButtonColumn()
            : base(new TextAndButtonCell())
        {
            EnableEdit = true;
        }

        /// <summary>False makes the text part read-only; the button still works.</summary>
        public bool EnableEdit { get; set; }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                if (value != null && !(value is TextAndButtonCell))
                {
                    throw new InvalidCastException("The cell template must be a TextAndButtonCell.");
                }
                base.CellTemplate = value;
            }
        }

        public override object Clone()
        {
            var column = (TextAndButtonColumn)base.Clone();
            column.EnableEdit = EnableEdit;
            return column;
        }

        /// <summary>Raises the grid's CellContentClick with ButtonClicked = true (OnCellContentClick is protected).</summary>
        internal static void RaiseButtonClick(DataGridView grid, int columnIndex, int rowIndex)
        {
            if (grid == null || columnIndex < 0 || rowIndex < 0)
            {
                return;
            }
            MethodInfo method = typeof(DataGridView).GetMethod(
                "OnCellContentClick",
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public,
                null,
                new[] { typeof(DataGridViewCellEventArgs) },
                null);
            method.Invoke(grid, new object[] { new TextAndButtonEventArgs(columnIndex, rowIndex, true) });
        }
    }

    /// <summary>
    /// Shows the formatted value and a "..." button. Derived from DataGridViewCell (not the text box
    /// cell, whose editor setup would replace this cell's editing control on Mono).
    /// </summary>
    public class TextAndButtonCell : DataGridViewCell
    {
        internal const int ButtonWidth = 20;

        public override Type EditType
        {
            get { return typeof(TextAndButtonEditingControl); }
        }

        public override Type FormattedValueType
        {
            get { return typeof(string); }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var control = DataGridView.EditingControl as TextAndButtonEditingControl;
            if (control == null)
            {
                return;
            }
            var column = OwningColumn as TextAndButtonColumn;
            control.Initialize(initialFormattedValue as string, column != null && !column.EnableEdit);
        }

        internal static Rectangle ButtonBounds(Rectangle cellBounds)
        {
            int width = Math.Min(ButtonWidth, cellBounds.Width / 2);
            return new Rectangle(cellBounds.Right - width - 1, cellBounds.Top + 1, width, Math.Max(0, cellBounds.Height - 3));
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if ((paintParts & DataGridViewPaintParts.Border) != 0)
            {
                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            }
            var borders = BorderWidths(advancedBorderStyle);
            var inner = new Rectangle(cellBounds.X + borders.X, cellBounds.Y + borders.Y,
                cellBounds.Width - borders.X - borders.Width, cellBounds.Height - borders.Y - borders.Height);
            bool selected = (cellState & DataGridViewElementStates.Selected) != 0;
            if (selected && (paintParts & DataGridViewPaintParts.SelectionBackground) != 0)
            {
                using (var brush = new SolidBrush(cellStyle.SelectionBackColor))
                {
                    graphics.FillRectangle(brush, inner);
                }
            }
            else if ((paintParts & DataGridViewPaintParts.Background) != 0)
            {
                using (var brush = new SolidBrush(cellStyle.BackColor))
                {
                    graphics.FillRectangle(brush, inner);
                }
            }

            var button = ButtonBounds(inner);
            if ((paintParts & DataGridViewPaintParts.ContentForeground) != 0)
            {
                var padding = cellStyle.Padding;
                var textBounds = new Rectangle(inner.X + padding.Left + 2, inner.Y + padding.Top,
                    Math.Max(0, inner.Width - padding.Horizontal - button.Width - 4), Math.Max(0, inner.Height - padding.Vertical));
                var text = formattedValue as string;
                if (!string.IsNullOrEmpty(text))
                {
                    TextRenderer.DrawText(graphics, text, cellStyle.Font ?? Control.DefaultFont, textBounds,
                        selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
                }
                if (button.Width > 4 && button.Height > 4)
                {
                    ControlPaint.DrawButton(graphics, button, ButtonState.Normal);
                    TextRenderer.DrawText(graphics, "...", cellStyle.Font ?? Control.DefaultFont, button, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }
            if ((paintParts & DataGridViewPaintParts.ErrorIcon) != 0 && DataGridView != null && DataGridView.ShowCellErrors
                && !string.IsNullOrEmpty(errorText))
            {
                PaintErrorIcon(graphics, clipBounds, inner, errorText);
            }
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (DataGridView == null || e.Button != MouseButtons.Left || e.RowIndex < 0)
            {
                return;
            }
            // e.Location is relative to the cell.
            var size = new Size(OwningColumn.Width, DataGridView.Rows[e.RowIndex].Height);
            if (ButtonBounds(new Rectangle(Point.Empty, size)).Contains(e.Location))
            {
                TextAndButtonColumn.RaiseButtonClick(DataGridView, e.ColumnIndex, e.RowIndex);
            }
        }
    }

    /// <summary>
    /// The editor of a TextAndButton cell: a text box and a "..." button whose click reaches the
    /// grid's CellContentClick as TextAndButtonEventArgs with ButtonClicked = true.
    /// </summary>
    public class TextAndButtonEditingControl : UserControl, IDataGridViewEditingControl
    {
        public TextBox theTextBox;
        private readonly Button _button;
        private bool _valueChanged;
        private bool _initializing;

        public TextAndButtonEditingControl()
        {
            theTextBox = new TextBox { BorderStyle = BorderStyle.None, Dock = DockStyle.Fill };
            _button = new Button { Text = "...", Dock = DockStyle.Right, Width = TextAndButtonCell.ButtonWidth, TabStop = false };
            _button.FlatStyle = FlatStyle.System;
            Controls.Add(theTextBox);
            Controls.Add(_button);
            theTextBox.TextChanged += OnTextChanged;
            _button.Click += OnButtonClick;
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue
        {
            get { return theTextBox.Text; }
            set
            {
                // A value given by the grid is not a user change.
                bool initializing = _initializing;
                _initializing = true;
                theTextBox.Text = value as string ?? string.Empty;
                _initializing = initializing;
            }
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged
        {
            get { return _valueChanged; }
            set { _valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursors.Default; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            theTextBox.Font = dataGridViewCellStyle.Font;
            theTextBox.ForeColor = dataGridViewCellStyle.ForeColor;
            theTextBox.BackColor = dataGridViewCellStyle.BackColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                    return theTextBox.SelectionStart > 0 || theTextBox.SelectionLength > 0;
                case Keys.Right:
                    return theTextBox.SelectionStart < theTextBox.TextLength || theTextBox.SelectionLength > 0;
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return theTextBox.Text;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
            {
                theTextBox.SelectAll();
            }
            else
            {
                theTextBox.SelectionStart = theTextBox.TextLength;
            }
        }

        internal void Initialize(string text, bool readOnly)
        {
            _initializing = true;
            theTextBox.ReadOnly = readOnly;
            theTextBox.Text = text ?? string.Empty;
            _initializing = false;
            _valueChanged = false;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            theTextBox.Focus();
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            if (_initializing || theTextBox.ReadOnly)
            {
                return;
            }
            _valueChanged = true;
            if (EditingControlDataGridView != null)
            {
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
            }
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            var grid = EditingControlDataGridView;
            if (grid != null && grid.CurrentCell != null)
            {
                TextAndButtonColumn.RaiseButtonClick(grid, grid.CurrentCell.ColumnIndex, EditingControlRowIndex);
            }
        }
    }
}
