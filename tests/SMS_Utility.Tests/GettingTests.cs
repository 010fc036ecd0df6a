/*
 * Calls CLSSetting and CLSGetting directly over the static serial port that a Session logs in on.
 * Getters return true only for an OK reply that carries the values they need. On an ER reply or a
 * short reply they return false, leave the output null and hand back the raw reply as the report.
 * The last test opens the port on a pseudo-terminal that nothing answers, which shows that a
 * getter gives up instead of blocking.
 */
using Xunit;

namespace SMS_Utility.Tests
{
    public class GettingTests
    {
        [Fact]
        public void AGetterTakesOnlyAnOKReplyWithTheValuesItNeeds()
        {
            using (new Session())
            {
                CLSSetting Setting = new CLSSetting();
                CLSGetting Getting = new CLSGetting();
                string strValue, strReport;
                string[] args;

                // Each value is set and then read back, so a getter's result can be compared with
                // a known value.
                Assert.True(Setting.set00MachineID("42", out strReport));
                Assert.True(Getting.getMachineID(out strValue, out strReport));
                Assert.Equal("42", strValue);

                // An emptied value travels as "(-CLR)" and comes back empty.
                Assert.True(Setting.set02GUsername("", out strReport));
                Assert.True(Getting.getGUsername(out strValue, out strReport));
                Assert.Equal("", strValue);

                // ER reply: the unit holds no device 5.
                Assert.False(Getting.getMBDev(out args, 5, out strReport));
                // On failure the getter nulls its output array, and strReport holds the unit's raw
                // reply.
                Assert.Null(args);
                Assert.Equal("@MBDEV5;ER", strReport);

                // Short reply: a device with its name alone.
                Assert.True(Setting.setMBDev("0;DIO-16", 0, out strReport));
                Assert.False(Getting.getMBDev(out args, 0, out strReport));
                Assert.Null(args);
                Assert.Equal("@MBDEV0;OK;DIO-16", strReport);
            }
        }

        [Fact]
        public void TheDebugSwitchSucceedsOnTheUnitsAnswer()
        {
            using (new Session())
            {
                string strReport;
                // Ask reads the unit's state independently of the setter's own result.
                Assert.True(new CLSSetting().set99Debug(0, out strReport));
                Assert.Equal("@DEBUG;OK;0", Ui.Ask("@DEBUG"));
            }
        }

        [Fact]
        public void AGetterGivesUpWhenTheUnitIsSilent()
        {
            // No Session is used here, so the static port is opened by hand on the
            // pseudo-terminal's slave side. Nothing serves the master side, so requests get no
            // reply.
            using (UnitStandIn.Pty pty = UnitStandIn.Pty.Open())
            {
                frmMain.serialPort1.PortName = pty.SlaveName;
                frmMain.serialPort1.Open();
                try
                {
                    string strValue, strReport;
                    Assert.False(new CLSGetting().getMachineID(out strValue, out strReport));
                    Assert.Null(strValue);
                    // The report's wording is not checked, only that a reason is given.
                    Assert.NotEmpty(strReport);
                }
                finally
                {
                    // The port is static and shared, so it must be closed here or a later test's
                    // login could not open it.
                    frmMain.serialPort1.Close();
                }
            }
        }
    }
}
