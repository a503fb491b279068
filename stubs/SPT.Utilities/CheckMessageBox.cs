// Stand-in for the host library SPT.Utilities (SPT.Utilities.Dialog, see README): a modal message box with a check box.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SPT.Utilities.Dialog
{
    public static class CheckMessageBox
    {
        private const string DefaultCheckBoxText = "Do not show this message again";

        /// <summary>isChecked receives a bool boxed as object.</summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, out object isChecked)
        {
            bool checkedValue;
            var result = Show(text, caption, DefaultCheckBoxText, buttons, out checkedValue);
            isChecked = checkedValue;
            return result;
        }

        public static DialogResult Show(string text, string caption, string checkBoxText, MessageBoxButtons buttons, out bool isChecked)
        {
            using (var form = new CheckMessageForm(text, caption, checkBoxText, buttons))
            {
                var result = form.ShowDialog();
                isChecked = form.IsChecked;
                return result;
            }
        }

        private class CheckMessageForm : Form
        {
            private readonly CheckBox _checkBox;

            public CheckMessageForm(string text, string caption, string checkBoxText, MessageBoxButtons buttons)
            {
                Text = caption ?? string.Empty;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterParent;
                MinimizeBox = false;
                MaximizeBox = false;
                ShowInTaskbar = false;
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                Padding = new Padding(12);

                var layout = new FlowLayoutPanel
                {
                    FlowDirection = FlowDirection.TopDown,
                    AutoSize = true,
                    AutoSizeMode = AutoSizeMode.GrowAndShrink,
                    Dock = DockStyle.Fill,
                    WrapContents = false
                };
                var label = new Label { Text = text ?? string.Empty, Margin = new Padding(0, 0, 0, 12) };
                // Sized from the wrapped text: under Mono an auto-sized label's preferred size ignores MaximumSize,
                // so the dialog came out one wrapped line too short and cut off the buttons.
                label.Size = TextRenderer.MeasureText(label.Text, label.Font, new Size(420, 0), TextFormatFlags.WordBreak);
                layout.Controls.Add(label);
                _checkBox = new CheckBox { Text = checkBoxText ?? string.Empty, AutoSize = true };
                layout.Controls.Add(_checkBox);

                var buttonPanel = new FlowLayoutPanel
                {
                    FlowDirection = FlowDirection.RightToLeft,
                    AutoSize = true,
                    AutoSizeMode = AutoSizeMode.GrowAndShrink,
                    Anchor = AnchorStyles.Right,
                    Margin = new Padding(0, 12, 0, 0)
                };
                var results = ButtonResults(buttons);
                for (int i = results.Length - 1; i >= 0; i--)
                {
                    var button = new Button { Text = results[i].ToString(), DialogResult = results[i] };
                    buttonPanel.Controls.Add(button);
                    if (i == 0)
                        AcceptButton = button;
                    if (CancelButton == null && (results[i] == DialogResult.Cancel || results[i] == DialogResult.No || results.Length == 1))
                        CancelButton = button;
                }
                layout.Controls.Add(buttonPanel);
                Controls.Add(layout);
            }

            public bool IsChecked
            {
                get { return _checkBox.Checked; }
            }

            private static DialogResult[] ButtonResults(MessageBoxButtons buttons)
            {
                switch (buttons)
                {
                    case MessageBoxButtons.OKCancel:
                        return new[] { DialogResult.OK, DialogResult.Cancel };
                    case MessageBoxButtons.AbortRetryIgnore:
                        return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                    case MessageBoxButtons.YesNoCancel:
                        return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                    case MessageBoxButtons.YesNo:
                        return new[] { DialogResult.Yes, DialogResult.No };
                    case MessageBoxButtons.RetryCancel:
                        return new[] { DialogResult.Retry, DialogResult.Cancel };
                    default:
                        return new[] { DialogResult.OK };
                }
            }
        }
    }
}
