/*
 * Public read-write properties that SettingsSerializer round-trips as XML; a new instance has both
 * flags false and no library path.
 */
using System;

namespace O4W.UserSettings
{
    /// <summary>
    /// The user's persisted options.
    /// </summary>
    [Serializable]
    public class Settings
    {
        public bool DoNotShowWarningAgainWhenEnteringEditor { get; set; }

        public bool DoNotShowWarningAgainWhenLeavingEditor { get; set; }

        public string WellLibraryLocation { get; set; }
    }
}
