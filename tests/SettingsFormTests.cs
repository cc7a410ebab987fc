/*
 * Drives SettingsForm through Dialog.Run and checks what it shows and saves. On opening, the form
 * normalises the caller's values; Speichern writes a trimmed copy into Settings while the caller's
 * object stays unchanged, and Abbrechen leaves Settings at the caller's values. Neben EXE fills in
 * the exe folder, and the hotkey box shows display names but saves setting values. Controls are
 * read through their private field names, so renaming a field breaks these tests.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace FennoVia.Tests
{
    public sealed class SettingsFormTests
    {
        /// <summary>
        /// A fixed exe folder, passed as the third argument, so the Neben EXE result can be
        /// compared exactly.
        /// </summary>
        private const string ExeFolder = "/opt/tool";

        [Fact]
        public void OpensOnTheCallersValuesHeldToTheirRules()
        {
            // Each value here breaks a rule: a lower-case format, a blank name part, an interval
            // below 1 and an idle time above 1440.
            var current = new AppSettings { FileFormat = "jpg", GreenshotNamePart = " ", IntervalMinutes = 0, IdleMinutes = 5000, PauseWhenIdle = true };
            // The folder box shows this second argument, not current.CustomScreenshotFolder.
            using var form = new SettingsForm(current, "/kunden/Erika", ExeFolder);
            object format = null, namePart = null, interval = null, idle = null, pause = null, folder = null;
            var result = Dialog.Run(form, f =>
            {
                format = Dialog.Field<ComboBox>(f, "_format").SelectedItem;
                namePart = Dialog.Field<TextBox>(f, "_namePart").Text;
                interval = Dialog.Field<NumericUpDown>(f, "_interval").Value;
                idle = Dialog.Field<NumericUpDown>(f, "_idleMinutes").Value;
                pause = Dialog.Field<CheckBox>(f, "_pauseIdle").Checked;
                folder = Dialog.Field<TextBox>(f, "_folderBox").Text;
                // Closing without a button gives Cancel, so only the values shown are under test.
                f.Close();
            });
            Assert.Equal(DialogResult.Cancel, result);
            // 0 minutes shows as 1 and 5000 as 1440, "jpg" shows as "JPG", and " " shows as
            // "Greenshot". NumericUpDown values are decimal, hence 1m.
            Assert.Equal(new object[] { "JPG", "Greenshot", 1m, 1440m, true, "/kunden/Erika" }, new[] { format, namePart, interval, idle, pause, folder });
        }

        /// <summary>
        /// The name part is trimmed on save, and one that is empty after trimming falls back to
        /// Greenshot.
        /// </summary>
        [Theory]
        [InlineData("  Kunde  ", "Kunde")]
        [InlineData("   ", "Greenshot")]
        public void SaveStoresTheEditedValuesAndLeavesTheCallersObject(string typedNamePart, string savedNamePart)
        {
            var current = new AppSettings();
            using var form = new SettingsForm(current, "", ExeFolder);
            var result = Dialog.Run(form, f =>
            {
                Dialog.Field<NumericUpDown>(f, "_interval").Value = 30;
                Dialog.Field<CheckBox>(f, "_auto").Checked = true;
                Dialog.Field<CheckBox>(f, "_ask").Checked = true;
                Dialog.Field<CheckBox>(f, "_hotkey").Checked = true;
                Dialog.Field<CheckBox>(f, "_cursor").Checked = true;
                Dialog.Field<CheckBox>(f, "_session").Checked = true;
                Dialog.Field<CheckBox>(f, "_pauseIdle").Checked = true;
                Dialog.Field<CheckBox>(f, "_shotOnReturn").Checked = true;
                Dialog.Field<NumericUpDown>(f, "_idleMinutes").Value = 20;
                Dialog.Field<ComboBox>(f, "_format").SelectedItem = "JPG";
                Dialog.Field<TextBox>(f, "_namePart").Text = typedNamePart;
                // The spaces around the folder are trimmed on save.
                Dialog.Field<TextBox>(f, "_folderBox").Text = "  /kunden/Erika  ";
                Dialog.Press(f, "Speichern");
            });

            // Settings is a different object from current, and the edits show up only there.
            var s = form.Settings;
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new object[] { 30, true, true, true, true, true, true, true, 20, "JPG", savedNamePart, "/kunden/Erika" },
                new object[] { s.IntervalMinutes, s.AutoStartEnabled, s.AskForManualSuffix, s.EnableManualHotkey, s.IncludeMouseCursor, s.CreateSessionFolder, s.PauseWhenIdle, s.ScreenshotOnReturnFromIdle, s.IdleMinutes, s.FileFormat, s.GreenshotNamePart, s.CustomScreenshotFolder });
            // current keeps its defaults, which shows that the form edits a copy.
            Assert.Equal(new object[] { 5, false, "PNG", "Greenshot", "" },
                new object[] { current.IntervalMinutes, current.AutoStartEnabled, current.FileFormat, current.GreenshotNamePart, current.CustomScreenshotFolder });
        }

        [Fact]
        public void CancelKeepsTheCallersValues()
        {
            var current = new AppSettings { IntervalMinutes = 7, CustomScreenshotFolder = "/kunden/Erika" };
            using var form = new SettingsForm(current, current.CustomScreenshotFolder, ExeFolder);
            var result = Dialog.Run(form, f =>
            {
                Dialog.Field<NumericUpDown>(f, "_interval").Value = 30;
                Dialog.Field<TextBox>(f, "_folderBox").Text = "/anderswo";
                // Abbrechen discards the edited interval and folder.
                Dialog.Press(f, "Abbrechen");
            });

            Assert.Equal(DialogResult.Cancel, result);
            // After cancelling, Settings still holds the caller's values, 7 and the original
            // folder.
            Assert.Equal(7, form.Settings.IntervalMinutes);
            Assert.Equal("/kunden/Erika", form.Settings.CustomScreenshotFolder);
            Assert.Equal(7, current.IntervalMinutes);
        }

        [Fact]
        public void NebenExePutsTheExeFolderWithAutoScreenshotsIntoTheBox()
        {
            using var form = new SettingsForm(new AppSettings(), "/kunden/Erika", ExeFolder);
            Dialog.Run(form, f =>
            {
                // Replaces the box's /kunden/Erika with ExeFolder combined with AutoScreenshots,
                // which Speichern then saves.
                Dialog.Press(f, "Neben EXE");
                Dialog.Press(f, "Speichern");
            });

            Assert.Equal(Path.Combine(ExeFolder, "AutoScreenshots"), form.Settings.CustomScreenshotFolder);
        }

        /// <summary>
        /// First case: a stored CtrlShiftS shows as its display name, and choosing Strg + Alt + D
        /// saves CtrlAltD. Second case: an unknown value shows the first entry and, left alone,
        /// saves CtrlAltS.
        /// </summary>
        [Theory]
        [InlineData("CtrlShiftS", "Strg + Umschalt + S", "Strg + Alt + D", "CtrlAltD")]
        [InlineData("unbekannt", "Strg + Alt + S", null, "CtrlAltS")]
        public void HotkeyShowsItsDisplayNameAndSavesItsSettingValue(string stored, string shown, string chosen, string saved)
        {
            using var form = new SettingsForm(new AppSettings { ManualHotkey = stored }, "", ExeFolder);
            object selected = null;
            Dialog.Run(form, f =>
            {
                var choice = Dialog.Field<ComboBox>(f, "_hotkeyChoice");
                selected = choice.SelectedItem;
                if (chosen != null)
                {
                    // The combo box holds display names, so the choice is set by its display text.
                    choice.SelectedItem = chosen;
                }
                Dialog.Press(f, "Speichern");
            });

            Assert.Equal(shown, selected);
            Assert.Equal(saved, form.Settings.ManualHotkey);
        }
    }
}
