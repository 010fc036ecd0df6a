using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SMS_Utility.Tests
{
    public class EvtMsgTests
    {
        /// <summary>Opens DI 1's message from the menu and lets answer() work the dialog.</summary>
        static void EditDI1(Session s, System.Action<Form> answer)
        {
            // Set before the click, because the click is what opens the dialog that the callback
            // answers.
            s.Dialogs.OnForm = answer;
            ToolStripMenuItem mnuEvtMsg = Ui.Get<ToolStripMenuItem>(s.Main, "mnuEvtMsg");
            // Single throws unless exactly one item reads "DI 1"; in the commands below, DI 1 is
            // event 7.
            mnuEvtMsg.DropDownItems.Cast<ToolStripItem>().Single(m => m.Text == "DI 1").PerformClick();
        }

        static void TypeAndOK(Session s, string strText, string[] strLeft = null)
        {
            EditDI1(s, dlg =>
            {
                Ui.Get<TextBox>(dlg, "txtEvtMsg").Text = strText;
                if (strLeft != null)
                {
                    strLeft[0] = Ui.Get<TextBox>(dlg, "lblLen").Text;
                }
                Ui.Call(dlg, "btnOK_Click");
            });
        }

        [Fact]
        public void ADIMessageTypedAndOKdReachesTheUnit()
        {
            using (Session s = new Session())
            {
                TypeAndOK(s, "Door open");
                Assert.Equal("@EVTE7;OK;Door open", Ui.Ask("@EVTE7"));
                Assert.Equal("Send to download success!", s.Status);

                string[] strLeft = new string[1];
                // 80 characters are typed: the counter shows 0 left, and only the first 70 reach
                // the unit.
                TypeAndOK(s, new string('x', 80), strLeft);
                Assert.Equal("0", strLeft[0]);
                Assert.Equal("@EVTE7;OK;" + new string('x', 70), Ui.Ask("@EVTE7"));

                TypeAndOK(s, "");
                // An emptied message travels as "(-CLR)".
                Assert.Equal("@EVTE7;OK;(-CLR)", Ui.Ask("@EVTE7"));

                // The Chinese UI languages send the message as UTF-16 in hex.
                s.Main.strLanguage = "zh-CHT";
                TypeAndOK(s, "AB");
                // "AB" in UTF-16 little-endian is the bytes 41 00 42 00, and the command letter
                // changes from E to U.
                Assert.Equal("@EVTU7;OK;41004200", Ui.Ask("@EVTU7"));
            }
        }

        [Fact]
        public void CancelSendsNothing()
        {
            using (Session s = new Session())
            {
                // Kept to prove that cancel leaves the message in memory unchanged.
                string strOld = frmMain.EvtMsg[7].cMessage;
                EditDI1(s, dlg =>
                {
                    Ui.Get<TextBox>(dlg, "txtEvtMsg").Text = "Pump stopped";
                    Ui.Call(dlg, "btnCencel_Click");
                });

                Assert.Equal(strOld, frmMain.EvtMsg[7].cMessage);
                // An ER reply means the unit holds no message for event 7, so cancel sent nothing.
                Assert.Equal("@EVTE7;ER", Ui.Ask("@EVTE7"));
            }
        }
    }
}
