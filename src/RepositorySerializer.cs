using System;
using System.IO;
using OLGACustomProperty;

namespace O4W
{
    /// <summary>
    /// Loads the repository of tubular components and writes the user copy back when the host
    /// asks.
    /// </summary>
    public class RepositorySerializer : IPluginSaveSettings
    {
        private string _userFile;

        /// <summary>
        /// Null until loaded.
        /// </summary>
        public Dml.Repository Repository { get; private set; }

        /// <summary>
        /// The path is kept even when the file is missing, so that the user copy is written there.
        /// </summary>
        public bool LoadFromFile(string path)
        {
            _userFile = path;
            if (!File.Exists(path))
                return false;
            try
            {
                Repository = Dml.Repository.FromXml(File.ReadAllText(path));
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        public void LoadFromXml(string xml)
        {
            Repository = Dml.Repository.FromXml(xml);
        }

        public void Save()
        {
            if (Repository != null && !String.IsNullOrEmpty(_userFile))
                File.WriteAllText(_userFile, Repository.ToXml());
        }
    }
}
