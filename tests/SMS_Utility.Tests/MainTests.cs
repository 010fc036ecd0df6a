/*
 * Checks logging in and out on frmMain directly, without Session. That means no factory reset is
 * done and no dialog handler is running. The login button toggles: once logged on, the same
 * handler logs out, closes the shared serial port and disables the device menu. A failed login,
 * whether on a missing port or on one that never answers, leaves the port closed with an error
 * status.
 */
using System.Windows.Forms;
using Xunit;

namespace SMS_Utility.Tests
{
    public class MainTests
    {
        [Fact]
        public void LoginReachesTheUnitAndLogoutLeaves()
        {
            using (frmMain Main = new frmMain())
            {
                Main.Show();
                // Login types the port name into cbPort and calls btnLogin_Click, as a click
                // would.
                Session.Login(Main, Ui.UnitPort);

                Assert.Equal("Logged on", Main.tsplblCmdStatus.Text);
                Assert.Equal("@ISLOGIN;OK;1", Ui.Ask("@ISLOGIN"));
                Assert.Equal("Logout", Ui.Get<Button>(Main, "btnLogin").Text);
                Assert.True(Ui.Get<ToolStripMenuItem>(Main, "MDevice").Enabled);

                // The button now reads "Logout", so the same handler logs out.
                Ui.Call(Main, "btnLogin_Click");

                Assert.False(frmMain.serialPort1.IsOpen);
                Assert.Equal("Login", Ui.Get<Button>(Main, "btnLogin").Text);
                Assert.False(Ui.Get<ToolStripMenuItem>(Main, "MDevice").Enabled);
            }
        }

        [Theory]
        [InlineData("/dev/no-such-port")]
        [InlineData("silent")]
        public void LoginWithoutAUnitIsRefused(string strPort)
        {
            // The pseudo-terminal is opened for both cases, but only "silent" uses it. Its slave
            // side gets no answers, while "/dev/no-such-port" cannot be opened at all.
            using (UnitStandIn.Pty pty = UnitStandIn.Pty.Open())
            using (frmMain Main = new frmMain())
            {
                Main.Show();
                Session.Login(Main, strPort == "silent" ? pty.SlaveName : strPort);

                Assert.Equal("The device was not connected, Please select the right COM port", Main.tsplblCmdStatus.Text);
                Assert.False(frmMain.serialPort1.IsOpen);
                Assert.False(Ui.Get<ToolStripMenuItem>(Main, "MDevice").Enabled);
            }
        }
    }
}
