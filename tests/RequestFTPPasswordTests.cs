/*
 * Drives the FTP password dialog without a user: it shows the dialog for a device, checks the name
 * label and the masked password box, types a password, clicks the named button and reads back what
 * the dialog hands over.
 */
using System.Windows.Forms;
using RALRAREX.Common;
using Xunit;

namespace RALRAREX.Common.Tests
{
    public class RequestFTPPasswordTests
    {
        static string Answer(string button)
        {
            RequestFTPPassword dialog = new RequestFTPPassword { Device = "Stage rack" };
            dialog.Show();
            Assert.Equal("Stage rack", dialog.Controls["DeviceName"].Text);
            Assert.True(((TextBox)dialog.Controls["Password"]).UseSystemPasswordChar);
            dialog.Controls["Password"].Text = "secret";
            ((Button)dialog.Controls[button]).PerformClick();
            dialog.Close();
            return dialog.EnteredPassword;
        }

        [Fact]
        public void OkHandsBackThePasswordAndCancelLeavesItEmpty()
        {
            Assert.Equal("secret", Answer("okb"));
            // The "cb" button throws away the typed text, so EnteredPassword comes back as an
            // empty string rather than null.
            Assert.Equal("", Answer("cb"));
        }
    }
}
