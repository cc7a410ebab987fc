using System;
using System.Collections.Generic;
using System.Linq;

namespace FennoVia
{
    /// <summary>
    /// A hotkey that the manual screenshot can be set to: the text shown and the text stored.
    /// </summary>
    public sealed class HotkeyDefinition
    {
        public string DisplayName { get; }
        public string SettingValue { get; }

        /// <summary>
        /// Every choice, in the order of the drop-down; the first is the default.
        /// </summary>
        public static IReadOnlyList<HotkeyDefinition> All { get; } = new[]
        {
            new HotkeyDefinition("Strg + Alt + S", "CtrlAltS"),
            new HotkeyDefinition("Strg + Umschalt + S", "CtrlShiftS"),
            new HotkeyDefinition("Strg + Alt + D", "CtrlAltD")
        };

        private HotkeyDefinition(string displayName, string settingValue)
        {
            DisplayName = displayName;
            SettingValue = settingValue;
        }

        /// <summary>
        /// Maps a stored SettingValue or a DisplayName, in any casing, to its entry; anything
        /// else to the first entry.
        /// </summary>
        public static HotkeyDefinition FromSetting(string value)
        {
            return All.FirstOrDefault(def => string.Equals(def.SettingValue, value, StringComparison.OrdinalIgnoreCase)
                || string.Equals(def.DisplayName, value, StringComparison.OrdinalIgnoreCase)) ?? All[0];
        }
    }
}
