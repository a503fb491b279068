/*
 * A fixed dialog with one text box and OK and Cancel. The caller sets DialogTitle and ChartTitle,
 * shows the dialog modally and then reads ChartTitle. That returns the typed text unless the
 * dialog ended with Cancel, in which case it returns the value last set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace JalbeVio
{
    /// <summary>
    /// Edits the name of a plot or page. Callers read ChartTitle after ShowDialog whatever the
    /// result, so Cancel gives back the title that was set.
    /// </summary>
    public class ChartTitleEditDlg : Form
    {
        private readonly TextBox _titleTextBox;
        private string _originalTitle = string.Empty;

        public ChartTitleEditDlg()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 70);
            _titleTextBox = new TextBox { Bounds = new Rectangle(10, 10, 280, 20) };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(134, 40, 75, 23) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(215, 40, 75, 23) };
            Controls.AddRange(new Control[] { _titleTextBox, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string DialogTitle
        {
            set { Text = value; }
        }

        public string ChartTitle
        {
            // Closing a modal form with its close box also leaves DialogResult at Cancel, so that
            // too gives back the value that was set.
            get { return DialogResult == DialogResult.Cancel ? _originalTitle : _titleTextBox.Text; }
            // Null becomes empty, and the same value is both shown and kept as the fallback for
            // Cancel.
            set { _originalTitle = _titleTextBox.Text = value ?? string.Empty; }
        }
    }
}
