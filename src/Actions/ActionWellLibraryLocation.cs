/*
 * Host menu action that opens a folder picker at the stored well library folder. When the user
 * confirms, it writes the chosen folder back into the settings object passed to the constructor.
 */
using System.Drawing;
using System.Windows.Forms;
using O4W.Properties;
using OLGACustomProperty;
using Settings = O4W.UserSettings.Settings;

namespace O4W.Actions
{
    /// <summary>
    /// The host menu action that lets the user pick the well library folder.
    /// </summary>
    public class ActionWellLibraryLocation : IPluginAction
    {
        private readonly Settings _settings;

        public ActionWellLibraryLocation(Settings settings)
        {
            _settings = settings;
        }

        public string Name
        {
            get { return "Well library location..."; }
        }

        public Image Image
        {
            get { return Resources.WellLibraryLocation; }
        }

        public void Execute()
        {
            // The dialog opens at the current setting. Cancel or closing the dialog leaves the
            // setting unchanged, and the using block disposes the dialog once it returns.
            using (var dialog = new FolderBrowserDialog { Description = "Well library location", SelectedPath = _settings.WellLibraryLocation })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    _settings.WellLibraryLocation = dialog.SelectedPath;
            }
        }
    }
}
