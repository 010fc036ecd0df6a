/*
 * Exercises frmTime, which reads the unit's clock when it is shown and sets it from the typed text
 * or from the PC's time. Shown parses the masked box in the form's yyyy/MM/dd HH:mm:ss layout, so
 * read-backs can be compared as times. Tolerances allow for the clock running between setting and
 * reading.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Xunit;

namespace SMS_Utility.Tests
{
    public class TimeTests
    {
        static DateTime Shown(MaskedTextBox txt)
        {
            // ParseExact throws if the box does not hold that exact layout, which fails the test.
            return DateTime.ParseExact(txt.Text, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void TimeReadsAndSetsTheUnitClock()
        {
            using (Session s = new Session())
            using (frmTime f = new frmTime(s.Main))
            {
                f.Show();
                // Showing the form starts the read, and the loop runs until the status reports
                // success.
                Ui.Pump(() => s.Status == "Read system time success!");
                MaskedTextBox txt = Ui.Get<MaskedTextBox>(f, "txtSMSTime");
                Assert.InRange(Shown(txt), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

                txt.Text = "2030/01/02 03:04:05";
                Ui.Call(f, "btnSMSTmSet_Click");
                Assert.Equal("Setting system time success!", s.Status);
                Ui.Call(f, "btnSMSTmRead_Click");
                // The clock keeps running after it is set, so any read within one minute of
                // 03:04:05 is accepted.
                Assert.InRange(Shown(txt), new DateTime(2030, 1, 2, 3, 4, 5), new DateTime(2030, 1, 2, 3, 5, 5));

                // Now sets the unit to the PC's clock, and the read-back must be within a minute
                // of that.
                Ui.Call(f, "btnSMSTmNow_Click");
                Assert.Equal("Setting system time success!", s.Status);
                Ui.Call(f, "btnSMSTmRead_Click");
                Assert.InRange(Shown(txt), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            }
        }

        [Fact]
        public void TimeRefusesATextThatIsNoDate()
        {
            using (Session s = new Session())
            using (frmTime f = new frmTime(s.Main))
            {
                // The form is never shown, so its initial read does not run; only the Set handler
                // is exercised. A text that is not a date makes it report failure.
                Ui.Get<MaskedTextBox>(f, "txtSMSTime").Text = "tomorrow";

                Ui.Call(f, "btnSMSTmSet_Click");

                Assert.Equal("Setting system time fail!", s.Status);
            }
        }
    }
}
