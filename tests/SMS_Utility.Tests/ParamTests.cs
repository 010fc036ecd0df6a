/*
 * Drives frmParam through its private tvMember tree and dgvParam grid, whose column 1 holds the
 * editable values. The helpers here are shared with FileTests. Edits are typed into grid cells and
 * given 300 ms for the screen's timer to copy them into memory. Actions such as adding a device
 * are clicks on column-1 cells. The tests cover reading and writing the unit, validation that
 * blocks a write, the Modbus device lifecycle, and the Device Status page.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SMS_Utility.Tests
{
    public class ParamTests
    {
        /// <summary>Opens frmParam from the menu, read, on its main page.</summary>
        internal static frmParam Open(Session s)
        {
            // OpenScreen returns only after the screen's first read of the unit has reported
            // "upload success!".
            frmParam f = s.OpenScreen<frmParam>("mnuParam_Click", "m_frmParam");
            Select(f, Tree(f).Nodes[0]);
            return f;
        }

        internal static TreeView Tree(frmParam f)
        {
            return Ui.Get<TreeView>(f, "tvMember");
        }

        internal static DataGridView Grid(frmParam f)
        {
            return Ui.Get<DataGridView>(f, "dgvParam");
        }

        internal static void Select(frmParam f, TreeNode node)
        {
            // Clearing the selection first makes re-selecting the node that is already selected
            // still a change, so the selection handlers run again.
            Tree(f).SelectedNode = null;
            Tree(f).SelectedNode = node;
        }

        /// <summary>Types a value into the grid and lets the screen's timer take it into memory.</summary>
        internal static void Edit(frmParam f, int iRow, string strValue)
        {
            Grid(f)[1, iRow].Value = strValue;
            Ui.Wait(300);
        }

        internal static void ClickCell(frmParam f, int iRow)
        {
            // The handler is invoked with a null sender and a cell event for column 1 of the given
            // row.
            Ui.Call(f, "dgvParam_CellContentClick", new DataGridViewCellEventArgs(1, iRow));
        }

        /// <summary>Picks a catalogue device in the grid's device combo, as a user would.</summary>
        internal static void PickDevice(frmParam f, int iRow, string strName)
        {
            DataGridView dgv = Grid(f);
            dgv.CurrentCell = dgv[1, iRow];
            // The combo box exists as EditingControl only while the cell is in edit mode, so
            // BeginEdit must come before the cast. EndEdit then commits the choice. If the string
            // is not in the catalogue, IndexOf gives -1 and nothing is selected.
            dgv.BeginEdit(true);
            ComboBox cb = (ComboBox)dgv.EditingControl;
            cb.SelectedIndex = cb.Items.IndexOf(strName);
            dgv.EndEdit();
        }

        [Fact]
        public void ParamReadsTheUnitAndWritesAnEditedValue()
        {
            using (Session s = new Session())
            {
                frmParam f = Open(s);
                Assert.Equal(new[] { "Main Parameters", "Local IO Parameters", "Modbus Parameters", "Device Status" },
                    Tree(f).Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("DI 0,DI 1,DI 2,AI 0,AI 1,AI 2,AI 3,AI 4,AI 5,AI 6,AI 7",
                    string.Join(",", Tree(f).Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text)));
                Assert.Equal("1", Grid(f)[1, 0].Value);
                // HMItoRam copies the grid into frmMain.M_SysInfo. After a factory reset, the
                // Modbus timeout found there is "1000".
                f.HMItoRam(Grid(f));
                Assert.Equal("1000", frmMain.M_SysInfo.cMBTimeOut);

                Edit(f, 0, "321");
                s.Write(f);
                Assert.Equal("@STAN;OK;321", Ui.Ask("@STAN"));

                // Reopening reads the unit again, so 321 shown here proves that the write stuck.
                f.Close();
                f = Open(s);
                Assert.Equal("321", Grid(f)[1, 0].Value);
            }
        }

        [Theory]
        [InlineData(-1, 0, "0", "Please enter management ID! Range: 1 ~ 65535")]
        [InlineData(-1, 2, "3601", "Please enter heartbeat time! Range: 1 ~ 3600, 0: Disable, Unit: sec")]
        [InlineData(-1, 7, "", "Please enter APN")]
        [InlineData(1, 1, "1000", "Please enter SMS phone number!DI 1Trigger Time")]
        [InlineData(4, 0, "20.5", "Please enter SMS phone number!AI 1 Hi Alarm Value (0 ~ 20 mA)(Support decimal point following the second. Format: ##.##)")]
        public void ParamRefusesAnOutOfRangeValueAndSendsNothing(int iNode, int iRow, string strValue, string strMessage)
        {
            using (Session s = new Session())
            {
                frmParam f = Open(s);
                // An iNode of -1 means the main page; otherwise it indexes the Local IO children.
                // For example, 4 selects the fifth child, "AI 1", matching the expected message,
                // and 1 selects "DI 1".
                Select(f, iNode < 0 ? Tree(f).Nodes[0] : Tree(f).Nodes[1].Nodes[iNode]);
                Edit(f, iRow, strValue);
                // The grid still holds station 1: a write would overwrite this.
                Assert.True(new CLSSetting().set00MachineID("9", out _));
                // Opening the screen left "upload success!" in the list, so it is cleared and
                // Last() can only be the validation message.
                s.Dialogs.Messages.Clear();

                Ui.Call(f, "btnDownLoad_Click");

                Assert.Equal(strMessage, s.Dialogs.Messages.Last());
                // Station 9 survives only if nothing was sent, because a sent grid would carry
                // station 1.
                Assert.Equal("@STAN;OK;9", Ui.Ask("@STAN"));
            }
        }

        [Theory]
        [InlineData("mnuParam_Click", "m_frmParam")]
        [InlineData("mnuParameters_Click", "m_frmParameters")]
        public void AWriteTheUnitDoesNotSaveIsReportedAsFailed(string strMenuHandler, string strField)
        {
            // The unit answers normally except for ER to @SAVE, so login and the first read still
            // succeed and only the final save step fails.
            using (RefusingUnit unit = new RefusingUnit("@SAVE"))
            using (Session s = new Session(unit.Pty.SlaveName))
            {
                // Both screens are opened through the same path by the name of their menu handler
                // and field, typed as plain Form.
                Form f = s.OpenScreen<Form>(strMenuHandler, strField);
                s.Dialogs.Messages.Clear();

                Ui.Call(f, "btnDownLoad_Click");

                Assert.Equal("Send to download fail!", s.Dialogs.Messages.Last());
            }
        }

        [Fact]
        public void ParamAddsUpdatesAndDeletesAModbusDevice()
        {
            using (Session s = new Session())
            {
                frmParam f = Open(s);
                Select(f, Tree(f).Nodes[2]);
                PickDevice(f, 1, "AI-8");
                // Picking AI-8 fills row 8 of the grid with 8, the device's AI count, which is
                // then stored as szAICount.
                Assert.Equal("8", Grid(f)[1, 8].Value);
                Edit(f, 3, "5");
                ClickCell(f, 0);
                // Clicking the row-0 cell adds the device, and a child node named by its index
                // appears under the Modbus page.
                Assert.Equal("Modbus device 0", Tree(f).Nodes[2].Nodes[0].Text);
                ConfigInfo.MODBUS_DATA dev = f.ModbusDataList.Single();
                Assert.Equal(new[] { "AI-8", "5", "8", "[05]4~20mA", "Engineering" },
                    new[] { dev.szModuleName, dev.szSlaveID, dev.szAICount, dev.szAIType, dev.szAIDataFormat });

                // On the device's own page, row 4 holds the slave ID, and clicking row 0 stores
                // the change.
                Select(f, Tree(f).Nodes[2].Nodes[0]);
                Edit(f, 4, "7");
                ClickCell(f, 0);
                Assert.Equal("7", f.ModbusDataList.Single().szSlaveID);

                s.Write(f);
                Assert.Equal("@MBDEV0;OK;AI-8;7;0;0;0;0;0;8;0;0;5;5;5;5;5;5;5;5;0", Ui.Ask("@MBDEV0"));
                // Upload rebuilds ModbusDataList from the unit's reply, so the values checked
                // below come back from the unit.
                Ui.Call(f, "btnUpLoad_Click");
                dev = f.ModbusDataList.Single();
                Assert.Equal(new[] { "AI-8", "7", "[05]4~20mA" }, new[] { dev.szModuleName, dev.szSlaveID, dev.szAIType });

                Select(f, Tree(f).Nodes[2].Nodes[0]);
                // On a device page, the row-1 cell deletes the device from both the list and the
                // tree.
                ClickCell(f, 1);
                Assert.Empty(f.ModbusDataList);
                Assert.Empty(Tree(f).Nodes[2].Nodes);
            }
        }

        [Fact]
        public void ParamDeviceStatusPageReadsTheUnit()
        {
            using (Session s = new Session())
            {
                CLSSetting Setting = new CLSSetting();
                // The connection method and SD settings are stored before the screen opens, so the
                // status read sees them.
                Assert.True(Setting.set15ConMethod("1", out _));
                Assert.True(Setting.set34EnSD("1", out _));
                frmParam f = Open(s);
                Select(f, Tree(f).Nodes[3]);

                // The row-0 cell on the Device Status page reads the unit. It shows a warning box
                // first, which Dialogs answers, and then fills rows 1 to 3.
                ClickCell(f, 0);

                Assert.Equal(Global.szDeviceStatusWarning, s.Dialogs.Messages.Last());
                Assert.Equal(new object[] { "0", "1", "1" }, new[] { Grid(f)[1, 1].Value, Grid(f)[1, 2].Value, Grid(f)[1, 3].Value });
            }
        }
    }
}
