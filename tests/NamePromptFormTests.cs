/*
 * Checks that the name prompt hands back its text untrimmed on Speichern with OK, and that its
 * cancel button gives Cancel.
 */
using System.Windows.Forms;
using Xunit;

namespace FennoVia.Tests
{
    public sealed class NamePromptFormTests
    {
        [Fact]
        public void SaveReturnsTheTextAsTypedAndCancelReturnsCancel()
        {
            using var saved = new NamePromptForm();
            var result = Dialog.Run(saved, f =>
            {
                // The trailing space shows that FileSuffix is not trimmed.
                Dialog.Field<TextBox>(f, "_txt").Text = "Windows Lizenz ";
                Dialog.Press(f, "Speichern");
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("Windows Lizenz ", saved.FileSuffix);

            using var cancelled = new NamePromptForm();
            Assert.Equal(DialogResult.Cancel, Dialog.Run(cancelled, f =>
            {
                // Text typed before cancelling must not change the result.
                Dialog.Field<TextBox>(f, "_txt").Text = "abc";
                ((Button)f.CancelButton).PerformClick();
            }));
        }
    }
}
