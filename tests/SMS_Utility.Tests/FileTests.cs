/*
 * Round-trips the parameter screens' settings through files with the main window's SaveConfig and
 * OpenConfig. Each test checks the status text, the file or the screen, and what a later write
 * leaves on the unit. NewFile supplies temporary files, either empty as a save target or holding
 * given lines to import. Every test runs inside a Session, so the unit starts from its factory
 * settings and message boxes are answered.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace SMS_Utility.Tests
{
    public class FileTests
    {
        /// <summary>
        /// GetTempFileName creates an empty file, and WriteAllLines then replaces its contents.
        /// With no arguments the result is an empty file. The files are not deleted afterwards.
        /// </summary>
        static string NewFile(params string[] strLines)
        {
            string strFile = Path.GetTempFileName();
            File.WriteAllLines(strFile, strLines);
            return strFile;
        }

        [Fact]
        public void ParamSavesAndOpensItsConfiguration()
        {
            using (Session s = new Session())
            {
                string strFile = NewFile();
                frmParam f = ParamTests.Open(s);
                ParamTests.Edit(f, 0, "777");
                ParamTests.Edit(f, 7, "apn.saved");
                // Nodes[2] is the Modbus Parameters page, as the tree order checked in ParamTests
                // shows. Picking a device, typing into row 3 and clicking the row-0 cell adds one
                // device to ModbusDataList.
                ParamTests.Select(f, ParamTests.Tree(f).Nodes[2]);
                ParamTests.PickDevice(f, 1, "DIO-16");
                ParamTests.Edit(f, 3, "9");
                ParamTests.ClickCell(f, 0);

                s.Main.SaveConfig(strFile);
                Assert.Equal("The csv file is saved successfully!", s.Status);
                // Saved lines have the form tag;value, so the station ID edited to 777 appears as
                // "@STAN;777".
                Assert.Contains("@STAN;777", File.ReadAllLines(strFile));
                f.Close();

                // Nothing has been written yet, so reopening reads the unit's factory settings
                // back and the device list starts empty. Any value seen after OpenConfig therefore
                // comes from the file.
                f = ParamTests.Open(s);
                Assert.Empty(f.ModbusDataList);
                s.Main.OpenConfig(strFile);
                Assert.Equal("The import of the csv file is complete!", s.Status);
                Assert.Equal("777", ParamTests.Grid(f)[1, 0].Value);
                Assert.Equal("apn.saved", ParamTests.Grid(f)[1, 7].Value);
                Assert.Equal("9", f.ModbusDataList.Single().szSlaveID);

                // As a user would, let the screen's timer take the shown page into memory.
                Ui.Wait(300);
                // The reply for device 0 carries the picked name DIO-16 and slave ID 9, both
                // restored from the file.
                s.Write(f);
                Assert.Equal("@STAN;OK;777", Ui.Ask("@STAN"));
                Assert.Equal("@MBDEV0;OK;DIO-16;9;0;8;0;8;0;0;0;0", Ui.Ask("@MBDEV0"));
            }
        }

        [Fact]
        public void ParamWritesAnOpenedFileWithAClearedUserNameAtOnce()
        {
            using (Session s = new Session())
            {
                // A non-empty user name is stored first, so that a cleared value reaching the unit
                // is a visible change.
                Assert.True(new CLSSetting().set02GUsername("gprs.user", out _));
                frmParam f = ParamTests.Open(s);
                ParamTests.Select(f, ParamTests.Tree(f).Nodes[2]);

                s.Main.OpenConfig(NewFile("@STAN;444", "@GUSERNAME;(-CLR)", "@GPASSWORD;(-CLR)"));
                // No wait for the screen's timer: the Modbus page is shown, so nothing copies the main grid.
                s.Write(f);

                Assert.Equal("@STAN;OK;444", Ui.Ask("@STAN"));
                // The unit stores and echoes the clearing marker "(-CLR)" exactly as it was in the
                // file.
                Assert.Equal("@GUSERNAME;OK;(-CLR)", Ui.Ask("@GUSERNAME"));
            }
        }

        [Fact]
        public void ParametersSavesAndOpensItsConfiguration()
        {
            using (Session s = new Session())
            {
                string strFile = NewFile();
                frmParameters f = ParametersTests.Open(s);
                ParametersTests.Type(f, "txtStationID", "888");
                ParametersTests.Type(f, "txtGAPN", "apn.saved");
                ParametersTests.Type(f, "txtSendTime", "300");
                ParametersTests.AddDevice(f, "AI-8", "6");

                s.Main.SaveConfig(strFile);
                Assert.Equal("The csv file is saved successfully!", s.Status);
                // Save mode ends with the save: the next write reaches the unit.
                s.Write(f);
                Assert.Equal("@STAN;OK;888", Ui.Ask("@STAN"));
                // The unit is reset again, so the reopened screen shows station "1" (checked
                // below) until the file is opened.
                Assert.True(new CLSSetting().setDefaultSettings(out _));
                f.Close();

                f = ParametersTests.Open(s);
                Assert.Equal("1", Ui.Get<System.Windows.Forms.Control>(f, "txtStationID").Text);
                s.Main.OpenConfig(strFile);
                Assert.Equal("The import of the csv file is complete!", s.Status);
                Assert.Equal("888", Ui.Get<System.Windows.Forms.Control>(f, "txtStationID").Text);
                Assert.Equal("apn.saved", Ui.Get<System.Windows.Forms.Control>(f, "txtGAPN").Text);
                Assert.Equal("300", Ui.Get<System.Windows.Forms.Control>(f, "txtSendTime").Text);
                // On this screen the slave ID is numeric (bSlaveID), while frmParam keeps it as
                // the string szSlaveID.
                Assert.Equal(6, f.ModbusDataList.Single().bSlaveID);

                s.Write(f);
                Assert.Equal("@STAN;OK;888", Ui.Ask("@STAN"));
                Assert.Equal("@SENDTIME;OK;300", Ui.Ask("@SENDTIME"));
                // Only the leading fields of the device reply are pinned; the rest of the reply is
                // not compared.
                Assert.StartsWith("@MBDEVICE;OK;1;AI-8;00000002;6;", Ui.Ask("@MBDEVICE"));
            }
        }

        [Fact]
        public void OpeningAFileThatIsNoConfigurationIsRefused()
        {
            using (Session s = new Session())
            {
                frmParam f = ParamTests.Open(s);

                // A file whose lines are not all tag;value is refused whole, and the grid keeps
                // the unit's station "1". The "@STAN;5" line is refused along with the rest.
                s.Main.OpenConfig(NewFile("@STAN;5", "Station ID,5"));
                Assert.Equal("The import csv file format does not match!", s.Status);
                Assert.Equal("1", ParamTests.Grid(f)[1, 0].Value);

                // A path inside a directory that does not exist makes the import fail, which gives
                // a different status from a format mismatch.
                s.Main.OpenConfig(Path.Combine(Path.GetTempPath(), "no-such-dir", "x.csv"));
                Assert.Equal("The import csv file failed!", s.Status);
            }
        }
    }
}
