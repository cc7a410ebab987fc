/*
 * A mutable holder for the tool's settings, each property starting at its default; Program prints
 * every public property by reflection, so a new property also adds a line to its output.
 */
namespace FennoVia
{
    /// <summary>
    /// The tool's settings, as the settings dialog reads and edits them.
    /// </summary>
    public sealed class AppSettings
    {
        public int IntervalMinutes { get; set; } = 5;
        public bool AutoStartEnabled { get; set; }
        public bool AskForManualSuffix { get; set; }
        public bool IncludeMouseCursor { get; set; }
        public bool CreateSessionFolder { get; set; }
        public string FileFormat { get; set; } = "PNG";
        public string GreenshotNamePart { get; set; } = "Greenshot";
        public string LastCustomerName { get; set; } = "";
        public bool PauseWhenIdle { get; set; }
        public int IdleMinutes { get; set; } = 5;
        public string CustomScreenshotFolder { get; set; } = "";
        public bool EnableManualHotkey { get; set; }
        /// <summary>
        /// Starts as the first hotkey choice's stored value, CtrlAltS, which is also the entry
        /// FromSetting falls back to.
        /// </summary>
        public string ManualHotkey { get; set; } = HotkeyDefinition.All[0].SettingValue;
        public bool ScreenshotOnReturnFromIdle { get; set; }
    }
}
