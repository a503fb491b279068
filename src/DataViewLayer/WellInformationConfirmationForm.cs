/*
 * Builds a fixed-size dialog in code that shows the current well's data from a CaseDefDataView in
 * read-only fields. OK checks that a library folder is set, asks before overwriting an existing
 * file, writes the XML returned by the view's WellXml delegate, and sets DialogResult to OK only
 * when the write succeeds; otherwise the dialog stays open. Cancel closes the dialog through the
 * form's CancelButton.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using O4W.Properties;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// Shows the current well's name, field, author and description; OK writes the well into the well library
    /// folder as &lt;well id&gt;.o4w.
    /// </summary>
    public class WellInformationConfirmationForm : Form
    {
        private readonly CaseDefDataView _dataView;

        public WellInformationConfirmationForm(CaseDefDataView dataView)
        {
            _dataView = dataView;

            Text = "Add well to library";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(420, 250);

            var top = 12;
            // Each field moves top down by its height plus 8: 12, 40, 68 and 96 for the
            // single-line fields, then the 60-high description ends at 164, where the library
            // label is placed.
            AddField("Well:", dataView.WellId, ref top, false);
            AddField("Field:", dataView.FieldName, ref top, false);
            AddField("Author:", dataView.CreatorName, ref top, false);
            AddField("Description:", string.Join(Environment.NewLine, dataView.Description), ref top, true);
            var location = new Label { Text = "Library: " + dataView.WellLibraryLocation, Location = new Point(12, top), AutoSize = true };
            Controls.Add(location);

            // The OK button sets no DialogResult, so the dialog stays open until OkButton_Click
            // sets one after a successful write.
            var okButton = new Button { Text = "OK", Location = new Point(ClientSize.Width - 170, ClientSize.Height - 34) };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(ClientSize.Width - 88, ClientSize.Height - 34) };
            okButton.Click += OkButton_Click;
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>The file the well is written to in the library folder.</summary>
        internal string LibraryFileName
        {
            // The well id, a dot and the resource file extension are combined with the library
            // folder path.
            get { return Path.Combine(_dataView.WellLibraryLocation, _dataView.WellId + "." + Resources.FileExtension); }
        }

        /// <summary>Writes the current well (the XML the manager saves) into the library folder.</summary>
        internal void WriteWellToLibrary()
        {
            // WellXml is a delegate that supplies the XML; without it nothing can be written.
            if (_dataView.WellXml == null)
            {
                throw new InvalidOperationException("The well cannot be written: no well XML source is set.");
            }
            // Creates any missing folders along the path and does nothing if the folder already
            // exists.
            Directory.CreateDirectory(_dataView.WellLibraryLocation);
            File.WriteAllText(LibraryFileName, _dataView.WellXml());
        }

        private void AddField(string caption, string value, ref int top, bool multiline)
        {
            var height = multiline ? 60 : 20;
            Controls.Add(new Label { Text = caption, Location = new Point(12, top + 3), AutoSize = true });
            Controls.Add(new TextBox
            {
                Text = value,
                ReadOnly = true,
                Multiline = multiline,
                ScrollBars = multiline ? ScrollBars.Vertical : ScrollBars.None,
                Location = new Point(100, top),
                Size = new Size(ClientSize.Width - 112, height)
            });
            top += height + 8;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_dataView.WellLibraryLocation))
            {
                MessageBox.Show("No well library location is set.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // If the file exists and the answer is anything but Yes, the click ends and the dialog
            // stays open.
            if (File.Exists(LibraryFileName) &&
                MessageBox.Show("The library already holds '" + Path.GetFileName(LibraryFileName) + "'. Overwrite it?", Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            // Any failure, including a missing XML source or a file-system error, is shown to the
            // user and the dialog stays open.
            try
            {
                WriteWellToLibrary();
            }
            catch (Exception ex)
            {
                MessageBox.Show("The well could not be added to the library: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Setting DialogResult closes a dialog shown with ShowDialog.
            DialogResult = DialogResult.OK;
        }
    }
}
