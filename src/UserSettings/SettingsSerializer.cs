using System;
using System.IO;
using System.Xml.Serialization;
using OLGACustomProperty;

namespace O4W.UserSettings
{
    /// <summary>
    /// Loads the user settings from a file and saves them back when the host asks.
    /// </summary>
    public class SettingsSerializer : IPluginSaveSettings
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Settings));
        private readonly WellLibraryDefaultLocation _defaultLocation;

        public SettingsSerializer(WellLibraryDefaultLocation defaultLocation)
        {
            _defaultLocation = defaultLocation;
            SettingsFile = string.Empty;
        }

        /// <summary>
        /// Empty until a load was given a path.
        /// </summary>
        public string SettingsFile { get; private set; }

        public Settings Settings { get; private set; }

        /// <summary>
        /// An empty path gives default settings and leaves SettingsFile empty; a missing or
        /// unreadable file gives default settings that are saved to that path later.
        /// </summary>
        public void Load(string path)
        {
            Settings settings = null;
            if (!String.IsNullOrEmpty(path))
            {
                SettingsFile = path;
                if (File.Exists(path))
                {
                    try
                    {
                        using (var stream = File.OpenRead(path))
                            settings = (Settings)Serializer.Deserialize(stream);
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
            }
            Settings = settings ?? new Settings();
            if (String.IsNullOrEmpty(Settings.WellLibraryLocation))
                Settings.WellLibraryLocation = _defaultLocation.Location;
        }

        public void Save()
        {
            if (Settings == null || String.IsNullOrEmpty(SettingsFile))
                return;
            using (var stream = new FileStream(SettingsFile, FileMode.Create))
                Serializer.Serialize(stream, Settings);
        }
    }
}
