/*
 * Two modal Windows Forms dialogs: a short prompt that collects a free-text suffix for a manual
 * screenshot's file name, and a settings editor for the capture options. The settings dialog
 * copies the caller's AppSettings into its own Settings instance, fills its controls from the
 * passed values, and writes control values back into that copy only when Save is clicked or Enter
 * triggers it. If the user cancels, Settings still holds the copied input values, so a caller
 * should read Settings only after a DialogResult of OK. Hotkey choices are shown by display name
 * and stored as setting values through HotkeyDefinition.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FennoVia
{
    /// <summary>
    /// Prompt for a file-name suffix. The caller shows it modally, checks for DialogResult.OK and
    /// then reads FileSuffix.
    /// </summary>
    public sealed class NamePromptForm : Form
    {
        private readonly TextBox _txt;

        /// <summary>
        /// Returns the text box content exactly as typed: it is not trimmed and may be empty, so
        /// any cleanup is up to the caller.
        /// </summary>
        public string FileSuffix => _txt.Text;

        public NamePromptForm()
        {
            Text = "Screenshot-Dateiname ergänzen";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(720, 210);
            MinimumSize = new Size(720, 250);
            AutoScaleMode = AutoScaleMode.Dpi;
            Font = new Font("Segoe UI", 11F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            // Staying on top together with the activation in Shown keeps the prompt from opening
            // behind other windows, so the user can type right away.
            TopMost = true;

            var lbl = new Label
            {
                Left = 16,
                Top = 16,
                Width = 680,
                Height = 64,
                AutoSize = false,
                Text = "Ergänzung für den Dateinamen eintragen.\r\nBeispiel: Windows Lizenz, Office Installation, Fehler vor Reparatur"
            };

            _txt = new TextBox
            {
                Left = 16,
                Top = 86,
                Width = 680,
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
            };

            // Focus can only move once the window is actually visible. Calling Focus in the
            // constructor would leave the caret outside the text box.
            Shown += (_, _) =>
            {
                Activate();
                _txt.Focus();
            };

            // Each button's DialogResult closes the modal dialog with that result, so no click
            // handlers are needed.
            var ok = new Button { Text = "Speichern", Left = 450, Top = 136, Width = 120, Height = 38, DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var cancel = new Button { Text = "Abbrechen", Left = 584, Top = 136, Width = 120, Height = 38, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };

            Controls.AddRange(new Control[] { lbl, _txt, ok, cancel });
            // Enter confirms and Escape cancels without the user having to reach for the mouse.
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }

    /// <summary>
    /// Settings editor. Controls are built with absolute coordinates inside four group boxes
    /// between a white header panel and a white bottom panel. Edits go only to the Settings copy,
    /// and the folder text is stored as typed, after trimming.
    /// </summary>
    public sealed class SettingsForm : Form
    {
        private readonly NumericUpDown _interval;
        private readonly CheckBox _auto;
        private readonly CheckBox _ask;
        private readonly CheckBox _hotkey;
        private readonly ComboBox _hotkeyChoice;
        private readonly CheckBox _cursor;
        private readonly CheckBox _session;
        private readonly ComboBox _format;
        private readonly TextBox _namePart;
        private readonly CheckBox _pauseIdle;
        private readonly NumericUpDown _idleMinutes;
        private readonly CheckBox _shotOnReturn;
        private readonly TextBox _folderBox;
        /// <summary>
        /// Folder of the running executable. It is the start path for folder browsing and the base
        /// for the beside-the-EXE button.
        /// </summary>
        private readonly string _exeFolder;

        /// <summary>
        /// Working copy that the caller reads after OK. Its setter is private, so only this form
        /// replaces it.
        /// </summary>
        public AppSettings Settings { get; private set; }

        public SettingsForm(AppSettings current, string currentScreenshotFolder, string exeFolder)
        {
            _exeFolder = exeFolder;
            // A fresh object, so edits in this dialog never touch the caller's instance before the
            // caller decides to use the result. LastCustomerName has no control here and passes
            // through unchanged.
            Settings = new AppSettings
            {
                IntervalMinutes = current.IntervalMinutes,
                AutoStartEnabled = current.AutoStartEnabled,
                AskForManualSuffix = current.AskForManualSuffix,
                IncludeMouseCursor = current.IncludeMouseCursor,
                CreateSessionFolder = current.CreateSessionFolder,
                FileFormat = current.FileFormat,
                GreenshotNamePart = current.GreenshotNamePart,
                LastCustomerName = current.LastCustomerName,
                PauseWhenIdle = current.PauseWhenIdle,
                IdleMinutes = current.IdleMinutes,
                CustomScreenshotFolder = current.CustomScreenshotFolder,
                EnableManualHotkey = current.EnableManualHotkey,
                ManualHotkey = current.ManualHotkey,
                ScreenshotOnReturnFromIdle = current.ScreenshotOnReturnFromIdle
            };

            Text = "Einstellungen - ALVENEX-AutoScreenshot-Dokumentation";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(900, 780);
            MinimumSize = new Size(900, 780);
            AutoScaleMode = AutoScaleMode.Dpi;
            Font = new Font("Segoe UI", 10F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            BackColor = Color.FromArgb(248, 248, 248);

            var top = new Panel { Left = 0, Top = 0, Width = 900, Height = 72, BackColor = Color.White, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            var title = new Label { Left = 18, Top = 14, Width = 480, Height = 28, Text = "Einstellungen", Font = new Font("Segoe UI", 14F, FontStyle.Bold), BackColor = Color.White };
            var version = new Label { Left = 520, Top = 18, Width = 350, Height = 26, Text = "Version 1.0.33  |  Build 2026-06-19 23:55", TextAlign = ContentAlignment.TopRight, ForeColor = Color.DimGray, Font = new Font("Segoe UI", 9F), BackColor = Color.White };
            var subtitle = new Label { Left = 20, Top = 44, Width = 820, Height = 22, Text = "Auto-Screenshots, Hotkey, Leerlauf-Pause und Ablageordner anpassen.", ForeColor = Color.DimGray, Font = new Font("Segoe UI", 9.5F), BackColor = Color.White };
            top.Controls.AddRange(new Control[] { title, version, subtitle });

            var autoGroup = new GroupBox
            {
                Left = 18,
                Top = 86,
                Width = 864,
                Height = 165,
                Text = "  1. Automatik und Dateiname  ",
                Font = new Font("Segoe UI", 10F, FontStyle.Bold),
                BackColor = Color.FromArgb(248, 248, 248)
            };

            var lblInterval = new Label { Left = 18, Top = 34, Width = 245, Height = 28, Text = "Auto-Intervall in Minuten:", Font = new Font("Segoe UI", 10F) };
            // NumericUpDown rejects a Value outside Minimum..Maximum. A stored interval below 1 is
            // raised to 1 first, for example 0 becomes 1.
            _interval = new NumericUpDown
            {
                Left = 270,
                Top = 31,
                Width = 95,
                Height = 30,
                Minimum = 1,
                Maximum = 1440,
                Value = Math.Max(1, current.IntervalMinutes),
                Font = new Font("Segoe UI", 10F)
            };
            var lblHintInterval = new Label { Left = 380, Top = 34, Width = 220, Height = 28, Text = "1 bis 1440 Minuten", ForeColor = Color.DimGray, Font = new Font("Segoe UI", 10F) };

            _auto = new CheckBox { Left = 18, Top = 68, Width = 390, Height = 28, Text = "Automatische Screenshots nach Start aktivieren", Checked = current.AutoStartEnabled, Font = new Font("Segoe UI", 10F) };
            _ask = new CheckBox { Left = 420, Top = 68, Width = 420, Height = 28, Text = "Bei manuellem Screenshot Dateinamen-Ergänzung abfragen", Checked = current.AskForManualSuffix, Font = new Font("Segoe UI", 10F) };

            _cursor = new CheckBox { Left = 18, Top = 103, Width = 360, Height = 28, Text = "Mauszeiger im Screenshot mitspeichern", Checked = current.IncludeMouseCursor, Font = new Font("Segoe UI", 10F) };
            _session = new CheckBox { Left = 420, Top = 103, Width = 420, Height = 28, Text = "Pro Programmstart eigenen Sitzungsordner anlegen", Checked = current.CreateSessionFolder, Font = new Font("Segoe UI", 10F) };

            autoGroup.Controls.AddRange(new Control[] { lblInterval, _interval, lblHintInterval, _auto, _ask, _cursor, _session });

            var hotkeyGroup = new GroupBox
            {
                Left = 18,
                Top = 264,
                Width = 864,
                Height = 82,
                Text = "  2. Manueller Screenshot per Hotkey  ",
                Font = new Font("Segoe UI", 10F, FontStyle.Bold),
                BackColor = Color.FromArgb(248, 248, 248)
            };

            _hotkey = new CheckBox { Left = 18, Top = 34, Width = 180, Height = 30, Text = "Hotkey aktivieren", Checked = current.EnableManualHotkey, Font = new Font("Segoe UI", 10F) };
            _hotkeyChoice = new ComboBox { Left = 220, Top = 32, Width = 250, Height = 32, DropDownStyle = ComboBoxStyle.DropDownList, Font = new Font("Segoe UI", 10F) };
            foreach (var def in HotkeyDefinition.All)
            {
                _hotkeyChoice.Items.Add(def.DisplayName);
            }
            // Selects the entry matching the stored hotkey by looking up its definition and using
            // that definition's display name, because the list holds display names, not setting
            // values.
            _hotkeyChoice.SelectedItem = HotkeyDefinition.FromSetting(current.ManualHotkey).DisplayName;
            var lblHotkeyHint = new Label { Left = 490, Top = 36, Width = 340, Height = 28, Text = "Aktive Hotkeys stehen später im Tray-Menü.", ForeColor = Color.DimGray, Font = new Font("Segoe UI", 9.5F) };

            hotkeyGroup.Controls.AddRange(new Control[] { _hotkey, _hotkeyChoice, lblHotkeyHint });

            var idleGroup = new GroupBox
            {
                Left = 18,
                Top = 358,
                Width = 864,
                Height = 128,
                Text = "  3. Leerlauf-Pause  ",
                Font = new Font("Segoe UI", 10F, FontStyle.Bold),
                BackColor = Color.FromArgb(248, 248, 248)
            };

            _pauseIdle = new CheckBox { Left = 18, Top = 34, Width = 520, Height = 28, Text = "Auto-Screenshots stoppen, wenn am PC nicht gearbeitet wird", Checked = current.PauseWhenIdle, Font = new Font("Segoe UI", 10F) };
            var lblIdle = new Label { Left = 44, Top = 70, Width = 215, Height = 28, Text = "Stopp nach Minuten:", Font = new Font("Segoe UI", 10F) };
            // Both ends are clamped into 1..1440 before assignment, for example 0 becomes 1 and
            // 2000 becomes 1440.
            _idleMinutes = new NumericUpDown
            {
                Left = 270,
                Top = 68,
                Width = 95,
                Height = 30,
                Minimum = 1,
                Maximum = 1440,
                Value = Math.Max(1, Math.Min(1440, current.IdleMinutes)),
                Font = new Font("Segoe UI", 10F)
            };
            var lblHintIdle = new Label { Left = 380, Top = 72, Width = 140, Height = 28, Text = "Standard: 5", ForeColor = Color.DimGray, Font = new Font("Segoe UI", 10F) };
            _shotOnReturn = new CheckBox { Left = 520, Top = 70, Width = 320, Height = 28, Text = "Nach Rückkehr sofort Screenshot", Checked = current.ScreenshotOnReturnFromIdle, Font = new Font("Segoe UI", 10F) };

            idleGroup.Controls.AddRange(new Control[] { _pauseIdle, lblIdle, _idleMinutes, lblHintIdle, _shotOnReturn });

            var storageGroup = new GroupBox
            {
                Left = 18,
                Top = 498,
                Width = 864,
                Height = 178,
                Text = "  4. Format und Ablageordner  ",
                Font = new Font("Segoe UI", 10F, FontStyle.Bold),
                BackColor = Color.FromArgb(248, 248, 248)
            };

            var lblFormat = new Label { Left = 18, Top = 36, Width = 110, Height = 28, Text = "Bildformat:", Font = new Font("Segoe UI", 10F) };
            _format = new ComboBox { Left = 130, Top = 32, Width = 110, Height = 32, DropDownStyle = ComboBoxStyle.DropDownList, Font = new Font("Segoe UI", 10F) };
            _format.Items.AddRange(new object[] { "PNG", "JPG" });
            // Any stored format other than JPG, matched case-insensitively, shows as PNG. For
            // example "jpg" selects JPG and "bmp" selects PNG, so only these two uppercase strings
            // can be saved.
            _format.SelectedItem = current.FileFormat.Equals("JPG", StringComparison.OrdinalIgnoreCase) ? "JPG" : "PNG";

            var lblName = new Label { Left = 280, Top = 36, Width = 165, Height = 28, Text = "Namensbestandteil:", Font = new Font("Segoe UI", 10F) };
            // A blank or whitespace-only stored name part is shown as the default text, so the box
            // never starts empty.
            _namePart = new TextBox { Left = 450, Top = 32, Width = 260, Height = 32, Text = string.IsNullOrWhiteSpace(current.GreenshotNamePart) ? "Greenshot" : current.GreenshotNamePart, Font = new Font("Segoe UI", 10F) };
            var helpButton = new Button { Text = "?", Left = 724, Top = 32, Width = 34, Height = 32, Font = new Font("Segoe UI", 9F, FontStyle.Bold) };
            helpButton.Click += (_, _) => ShowStorageHelp();

            var lblFolder = new Label { Left = 18, Top = 78, Width = 820, Height = 24, Text = "Ablageordner / Kundenordner  (AutoScreenshots wird automatisch ergänzt):", Font = new Font("Segoe UI", 10F) };
            // Prefilled with the folder the caller passes in, which need not equal
            // CustomScreenshotFolder. Whatever is here when Save is clicked becomes
            // CustomScreenshotFolder.
            _folderBox = new TextBox { Left = 18, Top = 106, Width = 660, Height = 52, Multiline = true, ScrollBars = ScrollBars.Vertical, Text = currentScreenshotFolder, Font = new Font("Segoe UI", 9.5F) };
            var browse = new Button { Text = "Durchsuchen...", Left = 696, Top = 106, Width = 146, Height = 36, Font = new Font("Segoe UI", 10F) };
            browse.Click += (_, _) => BrowseFolder();

            var defaultBtn = new Button { Text = "Neben EXE", Left = 696, Top = 146, Width = 146, Height = 32, Font = new Font("Segoe UI", 10F) };
            // Only fills the text box with the executable folder plus the AutoScreenshots
            // subfolder. Nothing is stored until Save is clicked.
            defaultBtn.Click += (_, _) => _folderBox.Text = System.IO.Path.Combine(_exeFolder, "AutoScreenshots");

            storageGroup.Controls.AddRange(new Control[] { lblFormat, _format, lblName, _namePart, helpButton, lblFolder, _folderBox, browse, defaultBtn });

            var bottom = new Panel { Left = 0, Top = 694, Width = 900, Height = 86, BackColor = Color.White, Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };

            var helpSettingsButton = new Button { Text = "Hilfe", Left = 20, Top = 22, Width = 100, Height = 42, Font = new Font("Segoe UI", 10F) };
            helpSettingsButton.Click += (_, _) => ShowSettingsHelp();

            var save = new Button { Text = "Speichern", Left = 630, Top = 22, Width = 120, Height = 42, DialogResult = DialogResult.OK, Font = new Font("Segoe UI", 10F, FontStyle.Bold), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var cancel = new Button { Text = "Abbrechen", Left = 764, Top = 22, Width = 116, Height = 42, DialogResult = DialogResult.Cancel, Font = new Font("Segoe UI", 10F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };

            // Copies every control back into Settings. With DialogResult set on the button, the
            // Click handler finishes before the modal loop closes the form, and Enter through
            // AcceptButton raises the same Click. So Settings is complete when the caller sees OK.
            save.Click += (_, _) =>
            {
                Settings.IntervalMinutes = (int)_interval.Value;
                Settings.AutoStartEnabled = _auto.Checked;
                Settings.AskForManualSuffix = _ask.Checked;
                Settings.EnableManualHotkey = _hotkey.Checked;
                // Falls back to the first defined hotkey if nothing is selected. The display name
                // is then mapped back through FromSetting to the value that gets stored.
                var hotkeyName = _hotkeyChoice.SelectedItem?.ToString() ?? HotkeyDefinition.All[0].DisplayName;
                Settings.ManualHotkey = HotkeyDefinition.FromSetting(hotkeyName).SettingValue;
                Settings.IncludeMouseCursor = _cursor.Checked;
                Settings.CreateSessionFolder = _session.Checked;
                // The list holds only PNG and JPG, and PNG is the fallback when there is no
                // selection.
                Settings.FileFormat = _format.SelectedItem?.ToString() ?? "PNG";
                // A blank entry falls back to the default name part. Otherwise surrounding spaces
                // are removed, for example "  Foo " becomes "Foo".
                Settings.GreenshotNamePart = string.IsNullOrWhiteSpace(_namePart.Text) ? "Greenshot" : _namePart.Text.Trim();
                Settings.PauseWhenIdle = _pauseIdle.Checked;
                // The cast is exact because both NumericUpDown controls use the default of zero
                // decimal places and stay within 1..1440.
                Settings.IdleMinutes = (int)_idleMinutes.Value;
                Settings.ScreenshotOnReturnFromIdle = _shotOnReturn.Checked;
                // Trimming removes stray spaces and line breaks that the multiline box allows
                // around the path.
                Settings.CustomScreenshotFolder = _folderBox.Text.Trim();
            };

            bottom.Controls.AddRange(new Control[] { helpSettingsButton, save, cancel });

            Controls.AddRange(new Control[] { top, autoGroup, hotkeyGroup, idleGroup, storageGroup, bottom });
            AcceptButton = save;
            CancelButton = cancel;
        }

        /// <summary>
        /// Shows a fixed information box explaining the customer folder, the automatically appended
        /// AutoScreenshots subfolder and the beside-the-EXE button. It changes no state.
        /// </summary>
        private void ShowStorageHelp()
        {
            MessageBox.Show(
                "Ablageordner / Kundenordner\r\n\r\nHier wählst du den Kundenordner aus, z. B.:\r\n\\\\192.168.178.73\\kundendaten\\Mustermann Erika\r\n\r\nDas Tool hängt IMMER automatisch den Unterordner AutoScreenshots an.\r\nGespeichert wird dann z. B. in:\r\n\\\\192.168.178.73\\kundendaten\\Mustermann Erika\\AutoScreenshots\r\n\r\nNeben EXE bedeutet:\r\nDer Speicherordner wird auf den Ordner gesetzt, aus dem diese EXE gestartet wurde, plus AutoScreenshots.",
                "ALVENEX-AutoScreenshot-Dokumentation",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// Shows a fixed information box summarising the interval, hotkey, idle pause and storage
        /// options. It changes no state.
        /// </summary>
        private void ShowSettingsHelp()
        {
            MessageBox.Show(
                "Hilfe zu den Einstellungen\r\n\r\nAuto-Intervall: Zeitabstand für automatische Screenshots.\r\n\r\nHotkey: Löst einen manuellen Screenshot aus. Falls ein Hotkey belegt ist, zeigt das Tray-Menü die tatsächlich aktiven Hotkeys.\r\n\r\nLeerlauf-Pause: Nach der gewählten Zeit ohne Maus/Tastatur werden Auto-Screenshots übersprungen.\r\n\r\nAblageordner: AutoScreenshots wird automatisch an den gewählten Ordner angehängt.\r\n\r\nNeben EXE: Setzt den Ablageordner auf den Startordner der EXE plus AutoScreenshots.",
                "ALVENEX-AutoScreenshot-Dokumentation",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// Lets the user pick a folder. It starts in the typed folder when that exists and
        /// otherwise in the executable folder; text that is not an existing path, such as an empty
        /// box, falls back to the executable folder.
        /// </summary>
        private void BrowseFolder()
        {
            using var dialog = new FolderBrowserDialog
            {
                Description = "Kundenordner auswählen - AutoScreenshots wird automatisch ergänzt",
                SelectedPath = System.IO.Directory.Exists(_folderBox.Text) ? _folderBox.Text : _exeFolder,
            };
            // Only an OK result overwrites the text box, so cancelling the browser keeps whatever
            // was typed before.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                _folderBox.Text = dialog.SelectedPath;
            }
        }
    }
}
