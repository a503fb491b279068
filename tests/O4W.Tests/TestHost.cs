using System;
using System.IO;
using System.Windows.Forms;
using Host;

namespace O4W.Tests
{
    /// <summary>
    /// Starts the plug-in as the host stand-in program does, in a fresh case folder.
    /// </summary>
    internal sealed class TestHost : IDisposable
    {
        public TestHost(string wellFile = null)
        {
            CaseFolder = Path.Combine(Path.GetTempPath(), "o4w-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(CaseFolder);
            HostCallback callback;
            Manager = Program.Start(CaseFolder, wellFile, out callback);
            Callback = callback;
        }

        public string CaseFolder { get; private set; }

        public Manager Manager { get; private set; }

        public HostCallback Callback { get; private set; }

        /// <summary>The window ShowPage shows the plug-in in, as the host's window does.</summary>
        public Form Form { get; private set; }

        /// <summary>
        /// Shows the plug-in's UI in a window and goes to the page that edits the host type.
        /// </summary>
        public Control ShowPage(string hostType)
        {
            Form = new Form { Width = 1400, Height = 900 };
            Manager.PluginUI.Dock = DockStyle.Fill;
            Form.Controls.Add(Manager.PluginUI);
            Form.Show();
            Manager.ControlHandler.Navigate(hostType);
            return Manager.ControlHandler.SelectedControl;
        }

        public void Dispose()
        {
            if (Form != null)
                Form.Dispose();
            Manager.Dispose();
            Directory.Delete(CaseFolder, true);
        }
    }
}
