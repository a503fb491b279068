using System;
using System.IO;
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

        public void Dispose()
        {
            Manager.Dispose();
            Directory.Delete(CaseFolder, true);
        }
    }
}
