/*
 * Entry point that shows one modal dialog and writes its outcome to standard output, one line per
 * value. Nothing is written when the dialog is cancelled or closed.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FennoVia
{
    /// <summary>
    /// Starts the settings dialog, or the name prompt with the argument "name", and prints what
    /// it returns on OK.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms dialogs need a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            var exeFolder = AppDomain.CurrentDomain.BaseDirectory;
            if (args.Length > 0 && args[0] == "name")
            {
                using var prompt = new NamePromptForm();
                if (prompt.ShowDialog() == DialogResult.OK)
                {
                    // The brackets keep leading and trailing spaces of the suffix visible.
                    Console.WriteLine("[" + prompt.FileSuffix + "]");
                }
                return;
            }

            // Every run starts from default settings. The second argument is the folder shown in
            // the folder box, and the third is the folder that Neben EXE builds on.
            using var form = new SettingsForm(new AppSettings(), Path.Combine(exeFolder, "AutoScreenshots"), exeFolder);
            if (form.ShowDialog() == DialogResult.OK)
            {
                foreach (var property in typeof(AppSettings).GetProperties())
                {
                    Console.WriteLine(property.Name + "=" + property.GetValue(form.Settings));
                }
            }
        }
    }
}
