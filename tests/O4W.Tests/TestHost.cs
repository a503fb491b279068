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

        /// <summary>Shows the plug-in's pages filling a form of the size they are laid out for.</summary>
        public Form ShowInForm()
        {
            var form = new Form { Width = 1400, Height = 900 };
            form.Controls.Add(Manager.PluginUI);
            Manager.PluginUI.Dock = DockStyle.Fill;
            form.Show();
            return form;
        }

        public void Dispose()
        {
            Manager.Dispose();
            Directory.Delete(CaseFolder, true);
        }
    }
}
