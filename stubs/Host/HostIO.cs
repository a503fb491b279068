// Host stand-in: the file-system and environment services the host hands to the plug-in; "My Documents" is the case's userdata folder.
using System;
using System.IO;
using SPT.Utilities.IO;

namespace Host
{
    public class HostDirectoryUtils : IDirectoryUtils
    {
        public bool Exists(string path)
        {
            return Directory.Exists(path);
        }

        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }
    }

    public class HostEnvironment : IEnvironment
    {
        private readonly string _documents;

        public HostEnvironment(string documents)
        {
            _documents = documents;
        }

        public string GetFolderPath(Environment.SpecialFolder folder)
        {
            return folder == Environment.SpecialFolder.MyDocuments
                ? _documents
                : Environment.GetFolderPath(folder);
        }
    }
}
