using System;
using System.IO;
using SPT.Utilities.IO;

namespace O4W.UserSettings
{
    /// <summary>
    /// The well library folder used while the settings name none: a folder in the user's
    /// documents, created on first use.
    /// </summary>
    public class WellLibraryDefaultLocation
    {
        private readonly IDirectoryUtils _directoryUtils;
        private readonly IEnvironment _environment;

        public WellLibraryDefaultLocation(IDirectoryUtils directoryUtils, IEnvironment environment)
        {
            _directoryUtils = directoryUtils;
            _environment = environment;
        }

        public string Location
        {
            get
            {
                var location = Path.Combine(_environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                    "O4W Well Library");
                if (!_directoryUtils.Exists(location))
                    _directoryUtils.CreateDirectory(location);
                return location;
            }
        }
    }
}
