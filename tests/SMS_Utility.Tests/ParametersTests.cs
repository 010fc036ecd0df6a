/*
 * Drives frmParameters through its named text boxes, the cbMBName catalogue combo and the lvMB
 * device list. Unlike frmParam, typing into a box needs no timer wait before a write. Devices are
 * added, updated and deleted through button handlers. ListView column 1 shows the name and column
 * 2 the slave ID. The tests cover reading the unit, writing edited values and the device list, and
 * the modal system-event dialog.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SMS_Utility.Tests
{
    public class ParametersTests
    {
        internal static frmParameters Open(Session s)
        {
            return s.OpenScreen<frmParameters>("mnuParameters_Click", "m_frmParameters");
        }

        internal static void Type(frmParameters f, string strBox, string strText)
        {
            // Setting Text directly raises the box's change events, so the value is current for an
            // immediate Write.
            Ui.Get<Control>(f, strBox).Text = strText;
        }

        /// <summary>Picks a catalogue device and a slave ID, then presses Add.</summary>
        internal static void AddDevice(frmParameters f, string strName, string strSlaveID)
        {
            ComboBox cbMBName = Ui.Get<ComboBox>(f, "cbMBName");
            cbMBName.SelectedIndex = cbMBName.Items.IndexOf(strName);
            Type(f, "txtMBSlaveID", strSlaveID);
            // Add uses whatever the combo and the slave ID box hold at this moment.
            Ui.Call(f, "btnMBAdd_Click");
        }

        internal static ListView Devices(frmParameters f)
        {
            return Ui.Get<ListView>(f, "lvMB");
        }

        [Fact]
        public void ParametersReadsTheUnitAndWritesAnEditedValue()
        {
            using (Session s = new Session())
            {
                // Values stored on the unit before opening must appear in the boxes, which shows
                // that the first read fills them. The baud rate 9600 comes from the factory reset.
                Assert.True(new CLSSetting().set04GAPN("apn.test", out _));
                Assert.True(new CLSSetting().set01SendTime("77", out _));
                frmParameters f = Open(s);
                Assert.Equal("apn.test", Ui.Get<Control>(f, "txtGAPN").Text);
                Assert.Equal("77", Ui.Get<Control>(f, "txtSendTime").Text);
                Assert.Equal("9600", Ui.Get<ComboBox>(f, "cbBaudrate").Text);

                Type(f, "txtStationID", "555");
                s.Write(f);

                Assert.Equal("@STAN;OK;555", Ui.Ask("@STAN"));
            }
        }

        [Fact]
        public void ParametersAddsUpdatesAndDeletesAModbusDevice()
        {
            using (Session s = new Session())
            {
                frmParameters f = Open(s);
                AddDevice(f, "AO-4", "3");
                ConfigInfo.Modbus_Data dev = f.ModbusDataList.Single();
                // The device's fields are compared as typed values: NameID is uint and the counts
                // and slave ID are bytes, as filled in from the catalogue entry.
                Assert.Equal(new object[] { "AO-4", 3u, (byte)3, (byte)4, "[48]0~20mA" },
                    new object[] { dev.name, dev.NameID, dev.bSlaveID, dev.bAOCount, dev.szAOType });
                Assert.Equal("AO-4", Devices(f).Items[0].SubItems[1].Text);

                Devices(f).Items[0].Selected = true;
                Devices(f).Items[0].Focused = true;
                // The handler is called directly after selecting and focusing item 0, so the
                // screen records it as the device that Update and Delete act on.
                Ui.Call(f, "lvMB_SelectedIndexChanged");
                Type(f, "txtMBSlaveID", "4");
                Ui.Call(f, "btnMbUpdate_Click");
                Assert.Equal(4, f.ModbusDataList.Single().bSlaveID);
                Assert.Equal("4", Devices(f).Items[0].SubItems[2].Text);

                Ui.Call(f, "btnMBDel_Click");
                Assert.Empty(f.ModbusDataList);
                Assert.Empty(Devices(f).Items);
            }
        }

        [Fact]
        public void ParametersWritesTheSendTimeAndTheDeviceList()
        {
            using (Session s = new Session())
            {
                frmParameters f = Open(s);
                Type(f, "txtSendTime", "120");
                AddDevice(f, "DIO-16", "2");

                s.Write(f);

                Assert.Equal("@SENDTIME;OK;120", Ui.Ask("@SENDTIME"));
                Assert.Equal("@MBDEVICE;OK;1;DIO-16;00000001;2;0;8;0;8;0;0;0;0", Ui.Ask("@MBDEVICE"));
                // Both the list and the view are emptied locally, so only the upload can refill
                // them, and it must do so from the unit.
                f.ModbusDataList.Clear();
                Devices(f).Items.Clear();
                Ui.Call(f, "btnUpLoad_Click");
                Assert.Equal("DIO-16", f.ModbusDataList.Single().name);
                Assert.Equal("DIO-16", Devices(f).Items[0].SubItems[1].Text);
            }
        }

        [Fact]
        public void ParametersShowsTheSystemEventMessages()
        {
            using (Session s = new Session())
            {
                frmParameters f = Open(s);
                string[] strShown = null;
                // The event dialog is modal, so PerformClick blocks until it closes. The callback
                // reads the list box and closes the dialog so the click returns.
                s.Dialogs.OnForm = dlg =>
                {
                    strShown = Ui.Get<ListBox>(dlg, "lbSysEvtMsg").Items.Cast<string>().ToArray();
                    dlg.Close();
                };

                Ui.Get<Button>(f, "btnShowSysMsg").PerformClick();

                // One line is shown per system event, counted by frmMain.SystemEvtNum and numbered
                // from 0.
                Assert.Equal(frmMain.SystemEvtNum, strShown.Length);
                Assert.Equal("0: System event 0", strShown[0]);
            }
        }
    }
}
