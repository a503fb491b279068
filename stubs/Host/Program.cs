// Host stand-in: starts the plug-in O4W.Manager as the host simulator GUI does (callback, output variables, Initialize,
// instance id, the well file or the default well, a first Focus) and shows it in a window with the host's menus.
using System;
using System.IO;
using System.Windows.Forms;
using O4W;

namespace Host
{
    public static class Program
    {
        /// <summary>Usage: Host.exe [well.xml] [case-folder]. A directory argument is the case folder, a file the well.</summary>
        [STAThread]
        public static int Main(string[] args)
        {
            string caseFolder = Directory.GetCurrentDirectory();
            string wellFile = null;
            foreach (string arg in args)
            {
                if (Directory.Exists(arg))
                    caseFolder = Path.GetFullPath(arg);
                else if (File.Exists(arg))
                    wellFile = Path.GetFullPath(arg);
                else
                {
                    Console.Error.WriteLine("Not a file or folder: " + arg);
                    Console.Error.WriteLine("Usage: Host.exe [well.xml] [case-folder]");
                    return 2;
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += (s, e) => Console.Error.WriteLine("Unhandled: " + e.Exception);

            HostCallback callback;
            var manager = Start(caseFolder, wellFile, out callback);

            Console.WriteLine("Case folder " + callback.OLGACasePath + ", case " + callback.OLGACaseName
                + ", well " + (wellFile ?? "(default)") + ", instance " + manager.InstanceID + ", label " + manager.Label);
            Application.Run(new HostForm(manager, callback));
            return 0;
        }

        /// <summary>Creates the plug-in and takes it through the host's start-up steps, up to the first Focus.</summary>
        public static Manager Start(string caseFolder, string wellFile, out HostCallback callback)
        {
            var model = new HostModel();
            callback = new HostCallback(caseFolder, model);
            var manager = new Manager(callback.Events, model, new HostDirectoryUtils(),
                new HostEnvironment(callback.UserAppDataPath));
            callback.Plugin = manager;

            manager.Callback = callback;
            manager.StaticOutputVariablesXML = ReadOutputVariablesXml(callback.OLGACasePath);
            manager.Initialize();
            manager.InstanceID = ReadInstanceId(wellFile);
            if (wellFile != null)
                manager.PersistantXML = File.ReadAllText(wellFile);
            else
                manager.LoadDefaultPersistentXml();
            callback.RaiseFocus();

            return manager;
        }

        /// <summary>The case's own outputvariables.xml, else the list shipped next to the host.</summary>
        private static string ReadOutputVariablesXml(string casePath)
        {
            string caseFile = Path.Combine(casePath, "outputvariables.xml");
            if (File.Exists(caseFile))
                return File.ReadAllText(caseFile);
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OutputVariables.xml"));
        }

        /// <summary>A reopened well keeps the id saved beside it (HostCallback.InstanceIdFile); otherwise a new one.</summary>
        private static Guid ReadInstanceId(string wellFile)
        {
            Guid id;
            if (wellFile != null && File.Exists(HostCallback.InstanceIdFile(wellFile))
                && Guid.TryParse(File.ReadAllText(HostCallback.InstanceIdFile(wellFile)).Trim(), out id))
                return id;
            return Guid.NewGuid();
        }
    }
}
