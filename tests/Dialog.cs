using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FennoVia.Tests
{
    /// <summary>
    /// Drives a modal dialog as its user does: once it is shown, the given steps set its controls
    /// and press a button.
    /// </summary>
    internal static class Dialog
    {
        public static DialogResult Run(Form form, Action<Form> steps)
        {
            form.Shown += (_, _) => steps(form);
            return form.ShowDialog();
        }

        public static T Field<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void Press(Form form, string text)
        {
            All(form).OfType<Button>().Single(b => b.Text == text).PerformClick();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
