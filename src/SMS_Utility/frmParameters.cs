/*
 * Edits the configuration of a remote unit reached through the main form's serial link: station
 * and network settings on one tab, and a table of up to ten Modbus devices on the other. Reading
 * runs MachinetoRam, which fills the shared frmMain.M_SysInfo record and rebuilds ModbusDataList
 * and lvMB from the device string. RamtoHMI then copies the record into the controls. Writing runs
 * the reverse: HMItoRam copies the controls into M_SysInfo, and RamtoMachine sends each field
 * through Setting, then the device table as one EncodeModbusCmd string, then a save. A catalogue
 * read from lannotra_mdev.ini at Load decides what each device name offers.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;

namespace SMS_Utility
{
    /// <summary>
    /// The form is built by frmMain, which passes itself in. It supplies the UI language, the
    /// status label, the progress bar, the MFile menu item and the static serial port and M_SysInfo
    /// record that every read and write goes through.
    /// </summary>
    public class frmParameters : System.Windows.Forms.Form
    {
        private IContainer components;

        /// <summary>
        /// There is one Setting and one Getting per form. RamtoMachine sets Setting.IsSaveFile on
        /// every write, and Encode_Command splits incoming lines on Getting.chrSplit.
        /// </summary>
        public CLSSetting Setting = new CLSSetting();
        public CLSGetting Getting = new CLSGetting();

        private Button btnUpLoad;
        private Button btnDownLoad;
        private Button btnShowSysMsg;
        private TabPage tabPage3;
        private Label label11;
        private Label label10;
        private MaskedTextBox txtStationID;
        private Label label9;
        private MaskedTextBox txtSendTime;
        private Label label12;
        private Label label17;
        private Label label18;
        private MaskedTextBox txtRemotePort1;
        private MaskedTextBox txtRemoteIP1;
        private GroupBox gbLocalParam;
        private GroupBox gbRemoteParam;
        private TabPage tabPage4;
        private ComboBox cbMBName;
        private ComboBox cbBaudrate;
        private MaskedTextBox txtMBTimeout;
        private MaskedTextBox txtMBSlaveID;
        private Label label23;
        private Label label21;
        private Label label20;
        private Label label19;
        private Label label24;

        private Label label29;
        private Label label28;
        private Label label27;
        private Label label26;
        private Panel panel1;
        private Label label33;
        private Label label32;
        private Label label31;
        private Label label30;
        private MaskedTextBox txtAOCount;
        private MaskedTextBox txtAICount;
        private MaskedTextBox txtDOCount;
        private MaskedTextBox txtDICount;
        private MaskedTextBox txtAOAddr;
        private MaskedTextBox txtAIAddr;
        private MaskedTextBox txtDOAddr;
        private MaskedTextBox txtDIAddr;
        private Label label37;
        private Label label36;
        private Label label35;
        private Label label34;
        private ComboBox cbAOType;
        private ComboBox cbAIType;
        private ComboBox cbAOFormat;
        private ComboBox cbAIFormat;
        private ListView lvMB;
        private ColumnHeader col1;
        private ColumnHeader col2;
        private ColumnHeader col3;
        private ColumnHeader col4;
        private ColumnHeader col5;
        private ColumnHeader col6;
        private ColumnHeader col7;
        private ColumnHeader col8;
        private ColumnHeader col9;
        private ColumnHeader col10;
        private ColumnHeader col11;
        private ColumnHeader col12;
        private ColumnHeader col13;
        private ColumnHeader col14;
        private ColumnHeader col15;
        private Button btnMBDel;
        private Button btnMbUpdate;
        private Button btnMBAdd;
        private Label label38;
        private TabControl tabControl1;
        private GroupBox gbMB;
        private GroupBox gbCmd;
        private Label label1;
        private CheckBox chkEnGPS;

        private Label label2;
        private Label label3;
        private Label label7;
        private Label label6;
        private Label label5;
        private Label label4;
        private TextBox txtMBOtherName;
        private Label labelOther;
        private Label label8;
        private MaskedTextBox txtHeartbeatTime;
        private Label label22;
        private MaskedTextBox txtGPassword;
        private MaskedTextBox txtGUsername;
        private MaskedTextBox txtDNS;
        private MaskedTextBox txtGAPN;
        private GroupBox groupBox1;
        private Label label25;
        private Label label39;
        private Label label40;
        private Label label16;
        private Label label13;
        private Label label14;
        /// <summary>
        /// Load resets this flag to 0. btnUpLoad_Click then sets it to 1, so only the automatic
        /// upload fired from Shown ends silently when the login check fails; later presses of the
        /// button show the not-logged-in message instead.
        /// </summary>
        public byte bFromFirstLoad;

        /// <summary>
        /// The owner form. Its status strip, progress bar and MFile item are driven from here, and
        /// its strLanguage picks the UI culture and the system event message table.
        /// </summary>
        private frmMain MFrm;

        /// <summary>
        /// These are 256-slot tables indexed by catalogue order (devices) or by type code (AI/AO).
        /// Read_Lannotra_Modbus_Info fills every slot, so entries are never null after Load.
        /// </summary>
        public ConfigInfo.Lannotra_Modbus[] Lannotra_Mdev = new ConfigInfo.Lannotra_Modbus[256];
        /// <summary>
        /// These tables are indexed directly by a type-code byte, so any decoded bAIType or bAOType
        /// (0 to 255) is in range. SearchType scans all 256 slots to turn a displayed type name
        /// back into its code.
        /// </summary>
        public ConfigInfo.AIO_Type_Code[] AiTypeCode = new ConfigInfo.AIO_Type_Code[256];
        public ConfigInfo.AIO_Type_Code[] AoTypeCode = new ConfigInfo.AIO_Type_Code[256];

        /// <summary>
        /// Looks up localised message strings by key, such as strReading or strUploadFail. It is
        /// created in the constructor and again in Load, both times against the same resource set.
        /// </summary>
        System.Resources.ResourceManager rm;
        /// <summary>
        /// This counts the bracketed device sections under [DEVICE], so it equals the number of
        /// names Load puts into cbMBName. The valid Lannotra_Mdev indices are 0 to this count minus
        /// one.
        /// </summary>
        public int Lannotra_Modbus_Num;
        /// <summary>
        /// This is the row index of the focused lvMB item, set by lvMB_SelectedIndexChanged.
        /// btnMbUpdate_Click and btnMBDel_Click use it to address both ModbusDataList and lvMB.
        /// Deleting a row does not reset it.
        /// </summary>
        public int ilvMBSelectIndex;
        /// <summary>
        /// This is the most rows btnMBAdd_Click allows in lvMB. It is static, so every instance of
        /// the form shares the same limit.
        /// </summary>
        public static int iModbusDeviceSize = 10;

        /// <summary>
        /// This list runs in parallel with lvMB: element i is the device shown in row i. Add,
        /// update, delete and decode each change both together, so the indices stay aligned.
        /// </summary>
        public List<ConfigInfo.Modbus_Data> ModbusDataList = new List<ConfigInfo.Modbus_Data>();
        /// <summary>
        /// Indexed by the unit number from an AI-TYPECODE or AO-TYPECODE line. Load fills only
        /// slots 0 to 3, 254 and 255. A type whose unit points at an empty slot gets a name with no
        /// unit suffix, because concatenating a null string adds nothing.
        /// </summary>
        public string[] szUnit = new string[256];
        /// <summary>
        /// Indexed by data-format code. DecodeModbusCmd reads a display string from it by index,
        /// and SearchDataFormat maps a display string back to its index, so the filled strings must
        /// stay distinct.
        /// </summary>
        public string[] szDataFormat = new string[256];

        /// <summary>
        /// This is the standard Form disposal. The components container is disposed only when
        /// disposing is true and it exists; base disposal always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and texts come from the form's resource file through ApplyResources, so they
        /// follow the CurrentUICulture that the constructor sets first. This method also wires
        /// every event handler the form uses. The three command buttons sit on the form itself
        /// rather than inside gbCmd, which only gets a background colour.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmParameters));
            this.tabControl1 = new TabControl();
            this.tabPage3 = new TabPage();
            this.gbLocalParam = new GroupBox();
            this.label8 = new Label();
            this.txtHeartbeatTime = new MaskedTextBox();
            this.label22 = new Label();
            this.label2 = new Label();
            this.chkEnGPS = new CheckBox();
            this.label12 = new Label();
            this.label1 = new Label();
            this.txtSendTime = new MaskedTextBox();
            this.label11 = new Label();
            this.label10 = new Label();
            this.txtStationID = new MaskedTextBox();
            this.label9 = new Label();
            this.groupBox1 = new GroupBox();
            this.label25 = new Label();
            this.txtGPassword = new MaskedTextBox();
            this.label39 = new Label();
            this.txtGUsername = new MaskedTextBox();
            this.txtDNS = new MaskedTextBox();
            this.label40 = new Label();
            this.txtGAPN = new MaskedTextBox();
            this.label16 = new Label();
            this.gbRemoteParam = new GroupBox();
            this.label3 = new Label();
            this.label18 = new Label();
            this.label17 = new Label();
            this.txtRemoteIP1 = new MaskedTextBox();
            this.txtRemotePort1 = new MaskedTextBox();
            this.tabPage4 = new TabPage();
            this.btnMBDel = new Button();
            this.btnMbUpdate = new Button();
            this.btnMBAdd = new Button();
            this.lvMB = new ListView();
            this.col1 = new ColumnHeader();
            this.col2 = new ColumnHeader();
            this.col3 = new ColumnHeader();
            this.col4 = new ColumnHeader();
            this.col5 = new ColumnHeader();
            this.col6 = new ColumnHeader();
            this.col7 = new ColumnHeader();
            this.col8 = new ColumnHeader();
            this.col9 = new ColumnHeader();
            this.col10 = new ColumnHeader();
            this.col11 = new ColumnHeader();
            this.col12 = new ColumnHeader();
            this.col13 = new ColumnHeader();
            this.col14 = new ColumnHeader();
            this.col15 = new ColumnHeader();
            this.cbAOType = new ComboBox();
            this.cbAIType = new ComboBox();
            this.cbAOFormat = new ComboBox();
            this.cbAIFormat = new ComboBox();
            this.label37 = new Label();
            this.label36 = new Label();
            this.label35 = new Label();
            this.label34 = new Label();
            this.txtAOAddr = new MaskedTextBox();
            this.txtAIAddr = new MaskedTextBox();
            this.txtDOAddr = new MaskedTextBox();
            this.txtDIAddr = new MaskedTextBox();
            this.txtAOCount = new MaskedTextBox();
            this.txtAICount = new MaskedTextBox();
            this.txtDOCount = new MaskedTextBox();
            this.txtDICount = new MaskedTextBox();
            this.panel1 = new Panel();
            this.label14 = new Label();
            this.label13 = new Label();
            this.label33 = new Label();
            this.label32 = new Label();
            this.label31 = new Label();
            this.label30 = new Label();
            this.label29 = new Label();
            this.label28 = new Label();
            this.label27 = new Label();
            this.label26 = new Label();
            this.label20 = new Label();
            this.label19 = new Label();
            this.cbMBName = new ComboBox();
            this.cbBaudrate = new ComboBox();
            this.gbMB = new GroupBox();
            this.txtMBOtherName = new TextBox();
            this.label7 = new Label();
            this.label6 = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.txtMBSlaveID = new MaskedTextBox();
            this.label38 = new Label();
            this.label21 = new Label();
            this.label23 = new Label();
            this.txtMBTimeout = new MaskedTextBox();
            this.labelOther = new Label();
            this.label24 = new Label();
            this.gbCmd = new GroupBox();
            this.btnUpLoad = new Button();
            this.btnDownLoad = new Button();
            this.btnShowSysMsg = new Button();
            this.tabControl1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.gbLocalParam.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbRemoteParam.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gbMB.SuspendLayout();
            this.SuspendLayout();
            // tabControl1
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.TabStop = false;
            // tabPage3
            this.tabPage3.Controls.Add(this.gbLocalParam);
            this.tabPage3.Controls.Add(this.groupBox1);
            this.tabPage3.Controls.Add(this.gbRemoteParam);
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // gbLocalParam
            this.gbLocalParam.Controls.Add(this.label8);
            this.gbLocalParam.Controls.Add(this.txtHeartbeatTime);
            this.gbLocalParam.Controls.Add(this.label22);
            this.gbLocalParam.Controls.Add(this.label2);
            this.gbLocalParam.Controls.Add(this.chkEnGPS);
            this.gbLocalParam.Controls.Add(this.label12);
            this.gbLocalParam.Controls.Add(this.label1);
            this.gbLocalParam.Controls.Add(this.txtSendTime);
            this.gbLocalParam.Controls.Add(this.label11);
            this.gbLocalParam.Controls.Add(this.label10);
            this.gbLocalParam.Controls.Add(this.txtStationID);
            this.gbLocalParam.Controls.Add(this.label9);
            resources.ApplyResources(this.gbLocalParam, "gbLocalParam");
            this.gbLocalParam.Name = "gbLocalParam";
            this.gbLocalParam.TabStop = false;
            // label8
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // txtHeartbeatTime
            this.txtHeartbeatTime.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtHeartbeatTime, "txtHeartbeatTime");
            this.txtHeartbeatTime.Name = "txtHeartbeatTime";
            this.txtHeartbeatTime.Tag = "";
            // label22
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // label2
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // chkEnGPS
            resources.ApplyResources(this.chkEnGPS, "chkEnGPS");
            this.chkEnGPS.Name = "chkEnGPS";
            this.chkEnGPS.UseVisualStyleBackColor = true;
            // label12
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // label1
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // txtSendTime
            this.txtSendTime.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtSendTime, "txtSendTime");
            this.txtSendTime.Name = "txtSendTime";
            this.txtSendTime.Tag = "";
            this.txtSendTime.KeyPress += new KeyPressEventHandler(this.txtSendTime_KeyPress);
            this.txtSendTime.TextChanged += new EventHandler(this.txtSendTime_TextChanged);
            // label11
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // label10
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // txtStationID
            this.txtStationID.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtStationID, "txtStationID");
            this.txtStationID.Name = "txtStationID";
            this.txtStationID.KeyPress += new KeyPressEventHandler(this.txtStationID_KeyPress);
            this.txtStationID.TextChanged += new EventHandler(this.txtStationID_TextChanged);
            // label9
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // groupBox1
            this.groupBox1.Controls.Add(this.label25);
            this.groupBox1.Controls.Add(this.txtGPassword);
            this.groupBox1.Controls.Add(this.label39);
            this.groupBox1.Controls.Add(this.txtGUsername);
            this.groupBox1.Controls.Add(this.txtDNS);
            this.groupBox1.Controls.Add(this.label40);
            this.groupBox1.Controls.Add(this.txtGAPN);
            this.groupBox1.Controls.Add(this.label16);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // label25
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // txtGPassword
            this.txtGPassword.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtGPassword, "txtGPassword");
            this.txtGPassword.Name = "txtGPassword";
            // label39
            resources.ApplyResources(this.label39, "label39");
            this.label39.Name = "label39";
            // txtGUsername
            this.txtGUsername.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtGUsername, "txtGUsername");
            this.txtGUsername.Name = "txtGUsername";
            // txtDNS
            this.txtDNS.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtDNS, "txtDNS");
            this.txtDNS.Name = "txtDNS";
            // label40
            resources.ApplyResources(this.label40, "label40");
            this.label40.Name = "label40";
            // txtGAPN
            this.txtGAPN.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtGAPN, "txtGAPN");
            this.txtGAPN.Name = "txtGAPN";
            // label16
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // gbRemoteParam
            this.gbRemoteParam.Controls.Add(this.label3);
            this.gbRemoteParam.Controls.Add(this.label18);
            this.gbRemoteParam.Controls.Add(this.label17);
            this.gbRemoteParam.Controls.Add(this.txtRemoteIP1);
            this.gbRemoteParam.Controls.Add(this.txtRemotePort1);
            resources.ApplyResources(this.gbRemoteParam, "gbRemoteParam");
            this.gbRemoteParam.Name = "gbRemoteParam";
            this.gbRemoteParam.TabStop = false;
            // label3
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // label18
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // label17
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // txtRemoteIP1
            this.txtRemoteIP1.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtRemoteIP1, "txtRemoteIP1");
            this.txtRemoteIP1.Name = "txtRemoteIP1";
            // txtRemotePort1
            this.txtRemotePort1.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtRemotePort1, "txtRemotePort1");
            this.txtRemotePort1.Name = "txtRemotePort1";
            this.txtRemotePort1.KeyPress += new KeyPressEventHandler(this.txtRemotePort1_KeyPress);
            this.txtRemotePort1.TextChanged += new EventHandler(this.txtRemotePort1_TextChanged);
            // tabPage4
            this.tabPage4.Controls.Add(this.btnMBDel);
            this.tabPage4.Controls.Add(this.btnMbUpdate);
            this.tabPage4.Controls.Add(this.btnMBAdd);
            this.tabPage4.Controls.Add(this.lvMB);
            this.tabPage4.Controls.Add(this.cbAOType);
            this.tabPage4.Controls.Add(this.cbAIType);
            this.tabPage4.Controls.Add(this.cbAOFormat);
            this.tabPage4.Controls.Add(this.cbAIFormat);
            this.tabPage4.Controls.Add(this.label37);
            this.tabPage4.Controls.Add(this.label36);
            this.tabPage4.Controls.Add(this.label35);
            this.tabPage4.Controls.Add(this.label34);
            this.tabPage4.Controls.Add(this.txtAOAddr);
            this.tabPage4.Controls.Add(this.txtAIAddr);
            this.tabPage4.Controls.Add(this.txtDOAddr);
            this.tabPage4.Controls.Add(this.txtDIAddr);
            this.tabPage4.Controls.Add(this.txtAOCount);
            this.tabPage4.Controls.Add(this.txtAICount);
            this.tabPage4.Controls.Add(this.txtDOCount);
            this.tabPage4.Controls.Add(this.txtDICount);
            this.tabPage4.Controls.Add(this.panel1);
            this.tabPage4.Controls.Add(this.label29);
            this.tabPage4.Controls.Add(this.label28);
            this.tabPage4.Controls.Add(this.label27);
            this.tabPage4.Controls.Add(this.label26);
            this.tabPage4.Controls.Add(this.label20);
            this.tabPage4.Controls.Add(this.label19);
            this.tabPage4.Controls.Add(this.cbMBName);
            this.tabPage4.Controls.Add(this.cbBaudrate);
            this.tabPage4.Controls.Add(this.gbMB);
            this.tabPage4.Controls.Add(this.gbCmd);
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // btnMBDel
            resources.ApplyResources(this.btnMBDel, "btnMBDel");
            this.btnMBDel.Name = "btnMBDel";
            this.btnMBDel.UseVisualStyleBackColor = true;
            this.btnMBDel.Click += new EventHandler(this.btnMBDel_Click);
            // btnMbUpdate
            resources.ApplyResources(this.btnMbUpdate, "btnMbUpdate");
            this.btnMbUpdate.Name = "btnMbUpdate";
            this.btnMbUpdate.UseVisualStyleBackColor = true;
            this.btnMbUpdate.Click += new EventHandler(this.btnMbUpdate_Click);
            // btnMBAdd
            resources.ApplyResources(this.btnMBAdd, "btnMBAdd");
            this.btnMBAdd.Name = "btnMBAdd";
            this.btnMBAdd.UseVisualStyleBackColor = true;
            this.btnMBAdd.Click += new EventHandler(this.btnMBAdd_Click);
            // lvMB
            this.lvMB.BorderStyle = BorderStyle.FixedSingle;
            this.lvMB.Columns.AddRange(new ColumnHeader[] {
                this.col1, this.col2, this.col3, this.col4, this.col5,
                this.col6, this.col7, this.col8, this.col9, this.col10,
                this.col11, this.col12, this.col13, this.col14, this.col15});
            resources.ApplyResources(this.lvMB, "lvMB");
            this.lvMB.FullRowSelect = true;
            this.lvMB.GridLines = true;
            this.lvMB.Name = "lvMB";
            this.lvMB.UseCompatibleStateImageBehavior = false;
            this.lvMB.View = View.Details;
            this.lvMB.SelectedIndexChanged += new EventHandler(this.lvMB_SelectedIndexChanged);
            // col1 ~ col15
            resources.ApplyResources(this.col1, "col1");
            resources.ApplyResources(this.col2, "col2");
            resources.ApplyResources(this.col3, "col3");
            resources.ApplyResources(this.col4, "col4");
            resources.ApplyResources(this.col5, "col5");
            resources.ApplyResources(this.col6, "col6");
            resources.ApplyResources(this.col7, "col7");
            resources.ApplyResources(this.col8, "col8");
            resources.ApplyResources(this.col9, "col9");
            resources.ApplyResources(this.col10, "col10");
            resources.ApplyResources(this.col11, "col11");
            resources.ApplyResources(this.col12, "col12");
            resources.ApplyResources(this.col13, "col13");
            resources.ApplyResources(this.col14, "col14");
            resources.ApplyResources(this.col15, "col15");
            // cbAOType
            this.cbAOType.BackColor = SystemColors.Info;
            this.cbAOType.FormattingEnabled = true;
            resources.ApplyResources(this.cbAOType, "cbAOType");
            this.cbAOType.Name = "cbAOType";
            // cbAIType
            this.cbAIType.BackColor = SystemColors.Info;
            this.cbAIType.FormattingEnabled = true;
            resources.ApplyResources(this.cbAIType, "cbAIType");
            this.cbAIType.Name = "cbAIType";
            // cbAOFormat
            this.cbAOFormat.BackColor = SystemColors.Info;
            this.cbAOFormat.FormattingEnabled = true;
            resources.ApplyResources(this.cbAOFormat, "cbAOFormat");
            this.cbAOFormat.Name = "cbAOFormat";
            // cbAIFormat
            this.cbAIFormat.BackColor = SystemColors.Info;
            this.cbAIFormat.FormattingEnabled = true;
            resources.ApplyResources(this.cbAIFormat, "cbAIFormat");
            this.cbAIFormat.Name = "cbAIFormat";
            // label37
            resources.ApplyResources(this.label37, "label37");
            this.label37.Name = "label37";
            // label36
            resources.ApplyResources(this.label36, "label36");
            this.label36.Name = "label36";
            // label35
            resources.ApplyResources(this.label35, "label35");
            this.label35.Name = "label35";
            // label34
            resources.ApplyResources(this.label34, "label34");
            this.label34.Name = "label34";
            // txtAOAddr
            this.txtAOAddr.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtAOAddr, "txtAOAddr");
            this.txtAOAddr.Name = "txtAOAddr";
            this.txtAOAddr.KeyPress += new KeyPressEventHandler(this.txtAOAddr_KeyPress);
            this.txtAOAddr.TextChanged += new EventHandler(this.txtAOAddr_TextChanged);
            // txtAIAddr
            this.txtAIAddr.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtAIAddr, "txtAIAddr");
            this.txtAIAddr.Name = "txtAIAddr";
            this.txtAIAddr.KeyPress += new KeyPressEventHandler(this.txtAIAddr_KeyPress);
            this.txtAIAddr.TextChanged += new EventHandler(this.txtAIAddr_TextChanged);
            // txtDOAddr
            this.txtDOAddr.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtDOAddr, "txtDOAddr");
            this.txtDOAddr.Name = "txtDOAddr";
            this.txtDOAddr.KeyPress += new KeyPressEventHandler(this.txtDOAddr_KeyPress);
            this.txtDOAddr.TextChanged += new EventHandler(this.txtDOAddr_TextChanged);
            // txtDIAddr
            this.txtDIAddr.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtDIAddr, "txtDIAddr");
            this.txtDIAddr.Name = "txtDIAddr";
            this.txtDIAddr.KeyPress += new KeyPressEventHandler(this.txtDIAddr_KeyPress);
            this.txtDIAddr.TextChanged += new EventHandler(this.txtDIAddr_TextChanged);
            // txtAOCount
            this.txtAOCount.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtAOCount, "txtAOCount");
            this.txtAOCount.Name = "txtAOCount";
            this.txtAOCount.KeyPress += new KeyPressEventHandler(this.txtAOCount_KeyPress);
            this.txtAOCount.TextChanged += new EventHandler(this.txtAOCount_TextChanged);
            // txtAICount
            this.txtAICount.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtAICount, "txtAICount");
            this.txtAICount.Name = "txtAICount";
            this.txtAICount.KeyPress += new KeyPressEventHandler(this.txtAICount_KeyPress);
            this.txtAICount.TextChanged += new EventHandler(this.txtAICount_TextChanged);
            // txtDOCount
            this.txtDOCount.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtDOCount, "txtDOCount");
            this.txtDOCount.Name = "txtDOCount";
            this.txtDOCount.KeyPress += new KeyPressEventHandler(this.txtDOCount_KeyPress);
            this.txtDOCount.TextChanged += new EventHandler(this.txtDOCount_TextChanged);
            // txtDICount
            this.txtDICount.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtDICount, "txtDICount");
            this.txtDICount.Name = "txtDICount";
            this.txtDICount.KeyPress += new KeyPressEventHandler(this.txtDICount_KeyPress);
            this.txtDICount.TextChanged += new EventHandler(this.txtDICount_TextChanged);
            // panel1
            this.panel1.BackColor = SystemColors.Info;
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.label33);
            this.panel1.Controls.Add(this.label32);
            this.panel1.Controls.Add(this.label31);
            this.panel1.Controls.Add(this.label30);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // label14
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // label13
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // label33
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // label32
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // label31
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // label30
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // label29
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // label28
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // label27
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // label26
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // label20
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // label19
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // cbMBName
            this.cbMBName.BackColor = SystemColors.Info;
            this.cbMBName.FormattingEnabled = true;
            resources.ApplyResources(this.cbMBName, "cbMBName");
            this.cbMBName.Name = "cbMBName";
            this.cbMBName.SelectedIndexChanged += new EventHandler(this.cbMBName_SelectedIndexChanged);
            // cbBaudrate
            this.cbBaudrate.BackColor = SystemColors.Info;
            this.cbBaudrate.FormattingEnabled = true;
            this.cbBaudrate.Items.AddRange(new object[] {
                resources.GetString("cbBaudrate.Items"),
                resources.GetString("cbBaudrate.Items1"),
                resources.GetString("cbBaudrate.Items2"),
                resources.GetString("cbBaudrate.Items3"),
                resources.GetString("cbBaudrate.Items4"),
                resources.GetString("cbBaudrate.Items5"),
                resources.GetString("cbBaudrate.Items6")});
            resources.ApplyResources(this.cbBaudrate, "cbBaudrate");
            this.cbBaudrate.Name = "cbBaudrate";
            // gbMB
            this.gbMB.Controls.Add(this.txtMBOtherName);
            this.gbMB.Controls.Add(this.label7);
            this.gbMB.Controls.Add(this.label6);
            this.gbMB.Controls.Add(this.label5);
            this.gbMB.Controls.Add(this.label4);
            this.gbMB.Controls.Add(this.txtMBSlaveID);
            this.gbMB.Controls.Add(this.label38);
            this.gbMB.Controls.Add(this.label21);
            this.gbMB.Controls.Add(this.label23);
            this.gbMB.Controls.Add(this.txtMBTimeout);
            this.gbMB.Controls.Add(this.labelOther);
            this.gbMB.Controls.Add(this.label24);
            resources.ApplyResources(this.gbMB, "gbMB");
            this.gbMB.Name = "gbMB";
            this.gbMB.TabStop = false;
            // txtMBOtherName
            this.txtMBOtherName.BackColor = Color.LightYellow;
            resources.ApplyResources(this.txtMBOtherName, "txtMBOtherName");
            this.txtMBOtherName.ForeColor = SystemColors.WindowText;
            this.txtMBOtherName.Name = "txtMBOtherName";
            this.txtMBOtherName.KeyPress += new KeyPressEventHandler(this.txtMBOtherName_KeyPress);
            // label7
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // label6
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // label5
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // label4
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // txtMBSlaveID
            this.txtMBSlaveID.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtMBSlaveID, "txtMBSlaveID");
            this.txtMBSlaveID.Name = "txtMBSlaveID";
            this.txtMBSlaveID.KeyPress += new KeyPressEventHandler(this.txtMBSlaveID_KeyPress);
            this.txtMBSlaveID.TextChanged += new EventHandler(this.txtMBSlaveID_TextChanged);
            // label38
            resources.ApplyResources(this.label38, "label38");
            this.label38.Name = "label38";
            // label21
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // label23
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // txtMBTimeout
            this.txtMBTimeout.BackColor = SystemColors.Info;
            resources.ApplyResources(this.txtMBTimeout, "txtMBTimeout");
            this.txtMBTimeout.Name = "txtMBTimeout";
            this.txtMBTimeout.KeyPress += new KeyPressEventHandler(this.txtMBTimeout_KeyPress);
            this.txtMBTimeout.TextChanged += new EventHandler(this.txtMBTimeout_TextChanged);
            // labelOther
            resources.ApplyResources(this.labelOther, "labelOther");
            this.labelOther.ForeColor = Color.Snow;
            this.labelOther.Name = "labelOther";
            // label24
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // gbCmd
            this.gbCmd.BackColor = Color.MistyRose;
            resources.ApplyResources(this.gbCmd, "gbCmd");
            this.gbCmd.Name = "gbCmd";
            this.gbCmd.TabStop = false;
            // btnUpLoad
            this.btnUpLoad.BackColor = Color.FromArgb(192, 255, 192);
            resources.ApplyResources(this.btnUpLoad, "btnUpLoad");
            this.btnUpLoad.Cursor = Cursors.Hand;
            this.btnUpLoad.Name = "btnUpLoad";
            this.btnUpLoad.UseVisualStyleBackColor = false;
            this.btnUpLoad.Click += new EventHandler(this.btnUpLoad_Click);
            // btnDownLoad
            this.btnDownLoad.BackColor = Color.FromArgb(192, 255, 192);
            resources.ApplyResources(this.btnDownLoad, "btnDownLoad");
            this.btnDownLoad.Cursor = Cursors.Hand;
            this.btnDownLoad.Name = "btnDownLoad";
            this.btnDownLoad.UseVisualStyleBackColor = false;
            this.btnDownLoad.Click += new EventHandler(this.btnDownLoad_Click);
            // btnShowSysMsg
            resources.ApplyResources(this.btnShowSysMsg, "btnShowSysMsg");
            this.btnShowSysMsg.Name = "btnShowSysMsg";
            this.btnShowSysMsg.UseVisualStyleBackColor = true;
            this.btnShowSysMsg.Click += new EventHandler(this.btnShowSysMsg_Click_1);
            // frmParameters
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnShowSysMsg);
            this.Controls.Add(this.btnDownLoad);
            this.Controls.Add(this.btnUpLoad);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmParameters";
            this.Load += new EventHandler(this.frmParameters_Load);
            this.Shown += new EventHandler(this.frmParameters_Shown);
            this.FormClosed += new FormClosedEventHandler(this.frmParameters_FormClosed);
            this.tabControl1.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.gbLocalParam.ResumeLayout(false);
            this.gbLocalParam.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbRemoteParam.ResumeLayout(false);
            this.gbRemoteParam.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gbMB.ResumeLayout(false);
            this.gbMB.PerformLayout();
            this.ResumeLayout(false);
        }

        //-------------------------------------------------------------------------            
        public frmParameters(frmMain Mf)
        {
            // The culture has to be set before InitializeComponent, because ApplyResources and the
            // later rm.GetString calls pick their localised text from the current UI culture. For
            // example, a Mf.strLanguage of "zh-CHT" loads those captions.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Mf.strLanguage);
            InitializeComponent();         
            // This manager reads the project's main resource set for message boxes and status
            // text, separately from the form's own layout resources.
            rm = new System.Resources.ResourceManager("SMS_Utility.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());
            MFrm = Mf;                                    
        }

        /// <summary>
        /// Initialises the unit and format tables first, because Read_Lannotra_Modbus_Info builds
        /// type names from szUnit. Setting SelectedIndex on cbMBName then fires
        /// cbMBName_SelectedIndexChanged, which needs the catalogue to be loaded already.
        /// </summary>
        private void frmParameters_Load(object sender, EventArgs e)
        {
            int i;                        

            // The resource manager is rebuilt here against the same resource set the constructor
            // used. The culture is unchanged, so lookups return the same strings.
            rm = new System.Resources.ResourceManager("SMS_Utility.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());

            // MFile stays enabled only while this form is open; frmParameters_FormClosed turns it
            // off again.
            MFrm.MFile.Enabled = true;

            // The unit table must be filled before Read_Lannotra_Modbus_Info, because every type
            // name built there appends szUnit[iUnit]. For example, type code 5 with unit 1 becomes
            // "[05]" + min + "~" + max + "V".
            szUnit[0] = "mV";
            szUnit[1] = "V";
            szUnit[2] = "mA";
            szUnit[3] = "0C";
            szUnit[254] = "Counter(frequency)";
            szUnit[255] = "Unknown";

            // Format codes 0 to 3, 254 and 255 get display names. Devices list the codes they
            // support in AI_DATA_FORMATION and AO_DATA_FORMATION, and
            // cbMBName_SelectedIndexChanged shows the matching names.
            szDataFormat[0] = "Engineering";
            szDataFormat[1] = "2's complement";
            szDataFormat[2] = "hexadecimal";
            szDataFormat[3] = "% of FSR";
            szDataFormat[254] = "Counter";
            szDataFormat[255] = "Unknown";
                                                              
            // The catalogue has to be loaded before any cbMBName selection, because the selection
            // handler indexes Lannotra_Mdev and the two type tables.
            Read_Lannotra_Modbus_Info();            

            // If the ini file is missing or holds no device sections, the count stays 0 and
            // cbMBName is left empty. Setting SelectedIndex 0 on an empty combo would throw, so
            // the guard skips it.
            if (Lannotra_Modbus_Num > 0)
            {
                for (i = 0; i < Lannotra_Modbus_Num; i++)
                {
                    cbMBName.Items.Add(Lannotra_Mdev[i].name);
                }
                // Selecting the first catalogue entry raises cbMBName_SelectedIndexChanged, which
                // fills the point fields and the type and format lists before the form is shown.
                cbMBName.SelectedIndex = 0;                
            }          
            
            // This selects the third baud-rate entry as the starting value. RamtoHMI later
            // replaces it with the device's reported text once an upload succeeds.
            cbBaudrate.SelectedIndex = 2;

            // Clearing the flag here means the automatic upload from Shown counts as the first
            // load.
            bFromFirstLoad = 0;
        }

        /// <summary>
        /// This undoes the enabling done in Load, so the MFile item is only usable while this form
        /// is open.
        /// </summary>
        private void frmParameters_FormClosed(object sender, FormClosedEventArgs e)
        {
            MFrm.MFile.Enabled = false;
        }

        /// <summary>
        /// Running the upload from Shown instead of Load means the form is already on screen while
        /// the serial reads run and the result boxes appear. The null sender and arguments are not
        /// used by the handler.
        /// </summary>
        private void frmParameters_Shown(object sender, EventArgs e)
        {            
            btnUpLoad_Click(null, null);
        }
        //-------------------------------------------------------------
        private void btnUpLoad_Click(object sender, EventArgs e)
        {
            string strStatus;       
            string strStationID;
            string strMem; 
            bool IsSuccess = false;

            // 讀取中...         
            strStatus = rm.GetString("strReading");
            // DoEvents lets the status strip repaint with the reading text before the blocking
            // serial calls below hold the UI thread.
            MFrm.tsplblCmdStatus.Text = strStatus;
            Application.DoEvents();

            this.Cursor = Cursors.WaitCursor;
            this.Refresh();
            MFrm.tspMainProgress.Visible = true;            
            MFrm.tspMainProgress.Value = 0;             

            bool bLoginStatus = false;
            // The boolean result of getMachineID is used here only as a logged-in test. The
            // station ID it returns is discarded, and MachinetoRam reads it again.
            bLoginStatus = Getting.getMachineID(out strStationID, out strMem);
            if (bLoginStatus == false)
            {
                // On the first attempt a failed login just clears the status UI and returns
                // without a message box, so opening the form while logged out is silent. The flag
                // is then 1, so the next failure shows strUnLogin.
                if (bFromFirstLoad == 0)
                {
                    bFromFirstLoad = 1;
                    this.Cursor = Cursors.Default;
                    MFrm.tspMainProgress.Visible = false;
                    MFrm.tsplblCmdStatus.Text = "";
                    MFrm.spClr();
                    return;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                    // 未登入, 操作中斷...         
                    strStatus = rm.GetString("strUnLogin");
                    MessageBox.Show(strStatus);
                    MFrm.tspMainProgress.Visible = false;
                    MFrm.tsplblCmdStatus.Text = "";
                    MFrm.spClr();
                    return;
                }
            }
            // The flag is set once the login passes, so any later failed login from a button press
            // is reported.
            bFromFirstLoad = 1;
            MFrm.tspMainProgress.Value = 10;

            // MachinetoRam returns false if any single read failed. RamtoHMI still runs
            // afterwards, so fields that were read are shown even when the overall result is
            // failure.
            IsSuccess = MachinetoRam();

            MFrm.tspMainProgress.Value = 50;

            RamtoHMI();
            
            MFrm.tspMainProgress.Value = 100;

            // The success or failure state goes both to the main form's status label through
            // setlblCmdStatus, where 1 means success and 0 failure, and to a message box.
            if (IsSuccess == true)
            {                
                this.Cursor = Cursors.Default;
                //=讀取成功!...   
                strStatus = rm.GetString("strUploadSuccess");
                MFrm.setlblCmdStatus(1, strStatus);
                MessageBox.Show(strStatus);                
            }
            else
            {
                this.Cursor = Cursors.Default;
                //=讀取錯誤!...   
                strStatus = rm.GetString("strUploadFail");
                MFrm.setlblCmdStatus(0, strStatus);
                MessageBox.Show(strStatus);
            }

            MFrm.tspMainProgress.Visible = false;            
        }
        //-----------------------------------------------------------------------------
        private void btnDownLoad_Click(object sender, EventArgs e)
        {            
            string strStatus;           
            string szMsg, szTitle;
            string strStationID;            
            string strMem;

            DialogResult drResult;                       

            int orgTimeout,i;
            bool IsSuccess = false;

            //是否要儲存設定值到RTU裡？....             
            szMsg = rm.GetString("strIsSaveConfigure");
            szTitle = rm.GetString("strSaveConfigureTitle");
            drResult = MessageBox.Show(szMsg, szTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);                       
            // Cancel leaves the device and every control untouched, and the cursor has not been
            // changed yet.
            if (drResult == DialogResult.Cancel) return;

            this.Cursor = Cursors.WaitCursor;

            // The current serial read timeout is saved so it can be restored after the write.
            // Every early return below happens before the timeout is changed, so those paths need
            // no restore.
            orgTimeout = frmMain.serialPort1.ReadTimeout;                                                                 
            // This copies the system-event message table for the current language into
            // frmMain.strCurSystemEvt, one entry per index up to SystemEvtNum. Any language other
            // than "en", "zh-CHT" or "zh-CHS" falls back to the English table.
            for (i = 0; i < frmMain.SystemEvtNum; i++)
            {
                if (MFrm.strLanguage == "en")
                {
                    frmMain.strCurSystemEvt[i] = frmMain.strSystemEvtMsg_EN[i];
                }
                else if (MFrm.strLanguage == "zh-CHT")
                {
                    frmMain.strCurSystemEvt[i] = frmMain.strSystemEvtMsg_CHT[i];
                }
                else if (MFrm.strLanguage == "zh-CHS")
                {
                    frmMain.strCurSystemEvt[i] = frmMain.strSystemEvtMsg_CHS[i];
                }
                else
                {
                    frmMain.strCurSystemEvt[i] = frmMain.strSystemEvtMsg_EN[i];
                }
            }
            
            // Station ID必須輸入            
            if (txtStationID.Text == "")
            {
                // The required fields are checked in a fixed order, and the first empty one stops
                // the write with its own message. GPRS username and password are not checked, so
                // they can be sent empty. Only emptiness is tested; the range limits come from the
                // TextChanged handlers.
                szMsg = rm.GetString("strInputMID");
                MessageBox.Show(szMsg);       
                this.Cursor = Cursors.Default;
                return;
            }

            // APN必須輸入                        
            if (txtGAPN.Text == "")
            {
                szMsg = rm.GetString("strInputAPN");
                MessageBox.Show(szMsg);
                this.Cursor = Cursors.Default;
                return;
            }

            // DNS必須輸入                                                     
            if (txtDNS.Text == "")
            {
                szMsg = rm.GetString("strInputDNS");
                MessageBox.Show(szMsg);
                this.Cursor = Cursors.Default;
                return;
            }
                        
            // 遠端IP1必須輸入                                                     
            if (txtRemoteIP1.Text == "")
            {
                szMsg = rm.GetString("strInputRemoteIP1");
                MessageBox.Show(szMsg);
                this.Cursor = Cursors.Default;
                return;
            }

            // 遠端Port1必須輸入                                                     
            if (txtRemotePort1.Text == "")
            {
                szMsg = rm.GetString("strInputRemotePort1");
                MessageBox.Show(szMsg);
                this.Cursor = Cursors.Default;
                return;
            }
            
            // 資料上傳週期必須輸入                        
            if (txtSendTime.Text == "")
            {
                szMsg = rm.GetString("strInputSendTime");
                MessageBox.Show(szMsg);
                this.Cursor = Cursors.Default;
                return;
            }

            // Heartbeat週期必須輸入                        
            if (txtHeartbeatTime.Text == "")
            {
                szMsg = rm.GetString("strInputHeartbeatTime");
                MessageBox.Show(szMsg);
                this.Cursor = Cursors.Default;
                return;
            }
            
            // Modbus Timeout必須輸入                        
            if (txtMBTimeout.Text == "")
            {
                szMsg = rm.GetString("strInputMBTimeOut");
                MessageBox.Show(szMsg);
                this.Cursor = Cursors.Default;
                return;
            }                  
            
            // 設定...
            strStatus = rm.GetString("strSetting");
            // The status text is shown and painted before the blocking login check and writes.
            MFrm.tsplblCmdStatus.Text = strStatus;
            Application.DoEvents();

            this.Refresh();            
            MFrm.tspMainProgress.Visible = true;            
            MFrm.tspMainProgress.Value = 0;

            bool bLoginStatus = false;                                                        
            // The login is checked again after validation and before any setting is sent. A
            // logged-out unit gets no writes, and the read timeout is still unchanged on this
            // path.
            bLoginStatus = Getting.getMachineID(out strStationID, out strMem);
            if (bLoginStatus == false)
            {
                this.Cursor = Cursors.Default;
                // 未登入, 操作中斷...         
                strStatus = rm.GetString("strUnLogin");
                MessageBox.Show(strStatus);
                MFrm.tspMainProgress.Visible = false;
                MFrm.tsplblCmdStatus.Text = "";
                MFrm.spClr();
                return;
            }
            
            frmMain.serialPort1.ReadTimeout = 5000; //做write flash動作需要時間

            // The controls are copied into M_SysInfo before RamtoMachine, because RamtoMachine
            // reads only M_SysInfo and ModbusDataList. Passing false sets Setting.IsSaveFile to
            // false for this write.
            HMItoRam();          

            IsSuccess = RamtoMachine(false);                            
            
            MFrm.tspMainProgress.Value = 100;
            // The saved timeout is restored whatever the write result was, so later reads use the
            // normal timeout again.
            frmMain.serialPort1.ReadTimeout = orgTimeout;

            if (IsSuccess == true)
            {               
                this.Cursor = Cursors.Default;
                //=寫入成功!...
                strStatus = rm.GetString("strDownloadSuccess");
                MFrm.setlblCmdStatus(1, strStatus);
                MessageBox.Show(strStatus);               
            }
            else
            {
                this.Cursor = Cursors.Default;
                //寫入失敗!...  
                strStatus = rm.GetString("strDownloadFail");
                MFrm.setlblCmdStatus(0, strStatus);
                MessageBox.Show(strStatus);
            }
                        
            MFrm.tspMainProgress.Visible = false;                                                            
        }
        //----------------------------------------------------------------------
        public void HMItoRam()
        {
            //------- 本地設定 ---------------
            frmMain.M_SysInfo.cStationID = txtStationID.Text;
            // RTU時間設定          
            frmMain.M_SysInfo.cSendTime = txtSendTime.Text;
            //------- 遠端伺服器設定 ---------------
            frmMain.M_SysInfo.cGUsername = txtGUsername.Text;
            // Values are copied as raw text without parsing. The numeric boxes already hold digits
            // only, kept in range by their KeyPress and TextChanged handlers.
            frmMain.M_SysInfo.cGPassword = txtGPassword.Text;
            frmMain.M_SysInfo.cGAPN = txtGAPN.Text;
            // The GPS checkbox is stored as the string "1" or "0". RamtoHMI and Encode_Command's
            // @ENGPS case turn those strings back into the checked state.
            if (chkEnGPS.Checked == true)
                frmMain.M_SysInfo.cEnGPS = "1";
            else
                frmMain.M_SysInfo.cEnGPS = "0";

            frmMain.M_SysInfo.cDNS = txtDNS.Text;
            frmMain.M_SysInfo.cRemoteIP1 = txtRemoteIP1.Text;
            frmMain.M_SysInfo.cRemotePort1 = txtRemotePort1.Text;

            //Baudrate & Mode
            frmMain.M_SysInfo.cMBBaudrate = cbBaudrate.Text;
            // The Modbus device table is not copied here. EncodeModbusCmd reads ModbusDataList
            // directly when RamtoMachine sends it.
            frmMain.M_SysInfo.cMBTimeOut = txtMBTimeout.Text;
            frmMain.M_SysInfo.cHeartbeatTime = txtHeartbeatTime.Text;                                   
            // 18 is the same progress value RamtoMachine starts from, so the bar does not step
            // back when the write begins.
            MFrm.tspMainProgress.Value = 18;
        }
        //----------------------------------------------------------------------
        public string EncodeModbusCmd()
        {
            // The output string starts with the device count, then one record per device, all
            // joined with ';'. A record has eleven fixed fields in the order name, NameID, slave,
            // DI address, DI count, DO address, DO count, AI address, AI count, AO address, AO
            // count, followed by optional analog tails.
            string sCmd;
            string srcDelim = ";";
            int i = 0;
            int j = 0;

            // An empty list encodes as just "0". DecodeModbusCmd reads this leading count to know
            // how many records follow.
            sCmd = ModbusDataList.Count.ToString();
            for (i = 0; i < ModbusDataList.Count; i++)
            {
                // NameID is always zero-padded to 8 digits. The name is written unescaped; the name
                // box takes no ';', which would shift every field after it when decoded.
                sCmd = sCmd + srcDelim + ModbusDataList[i].name + srcDelim
                    + ModbusDataList[i].NameID.ToString("00000000") + srcDelim
                    + ModbusDataList[i].bSlaveID.ToString() + srcDelim
                    + ModbusDataList[i].usDIAddr.ToString() + srcDelim
                    + ModbusDataList[i].bDICount.ToString() + srcDelim
                    + ModbusDataList[i].usDOAddr.ToString() + srcDelim
                    + ModbusDataList[i].bDOCount.ToString() + srcDelim
                    + ModbusDataList[i].usAIAddr.ToString() + srcDelim
                    + ModbusDataList[i].bAICount.ToString() + srcDelim
                    + ModbusDataList[i].usAOAddr.ToString() + srcDelim
                    + ModbusDataList[i].bAOCount.ToString();
                // Each AI channel gets its own type field, but all of them repeat the single
                // bAIType, followed by one format field. For example, one device "X" with NameID
                // 5, slave 1, 8 DI at 0, 2 AI at 100, type 7 and format 0 encodes as
                // "1;X;00000005;1;0;8;0;0;100;2;0;0;7;7;0".
                if (ModbusDataList[i].bAICount > 0)
                {
                    for (j = 0; j < ModbusDataList[i].bAICount; j++)
                    {
                        sCmd = sCmd + srcDelim + ModbusDataList[i].bAIType.ToString();
                    }
                    sCmd = sCmd + srcDelim + ModbusDataList[i].bAIDataFormat.ToString();
                }

                // The AO tail works the same way as the AI tail and follows it. A device with a
                // zero AO count writes no AO type or format fields at all.
                if (ModbusDataList[i].bAOCount > 0)
                {
                    for (j = 0; j < ModbusDataList[i].bAOCount; j++)
                    {
                        sCmd = sCmd + srcDelim + ModbusDataList[i].bAOType.ToString();
                    }
                    sCmd = sCmd + srcDelim + ModbusDataList[i].bAODataFormat.ToString();
                }

            }
            // Here the field order is address then count, while lvMB shows count before address.
            // Any change to this order has to be matched in DecodeModbusCmd.
            return sCmd;
        }

        public void DecodeModbusCmd(string[] src, byte bCmdSource)
        {
            int i = 0;
            int RecvLength = 0;
            int j = 0;
            int n = 0;
            // There are twenty working slots. A received count above 20 raises
            // IndexOutOfRangeException at slot 20, after the earlier devices have already been
            // added to the list and the view.
            ConfigInfo.Modbus_Data[] ModbusData = new ConfigInfo.Modbus_Data[20];            

            //初始化ModbusData
            for (i = 0; i < ModbusData.Length; i++)
            {
                ModbusData[i] = new ConfigInfo.Modbus_Data();
            }

            // 將ModbusData及lvMB陣列清空，準備放入計算好的資料            
            for (i = ModbusDataList.Count - 1; i >= 0; i--)
            {
                // The list and the view are both emptied before parsing. A parse error part way
                // through leaves only the devices decoded so far.
                ModbusDataList.RemoveAt(i);
            }

            for (i = lvMB.Items.Count - 1; i >= 0; i--)
            {
                lvMB.Items.RemoveAt(i);
            }
           

            // The count's position depends on the caller. Source 0 is the getMBDevice reply used
            // by MachinetoRam, with the count at index 2 and the first record at index 3. Source 1
            // is a whole split "@MBDEVICE" line from Encode_Command, with the tag at 0 and the
            // count at 1.
            if (bCmdSource == 0)
            {
                RecvLength = Convert.ToInt32(src[2]);
                i = 3;
            }
            else
            {
                RecvLength = Convert.ToInt32(src[1]);
                i = 2;
            }

            // Fields are read in exactly the order EncodeModbusCmd writes them. The zero-padded
            // NameID "00000005" parses to 5, and a byte field above 255 throws OverflowException,
            // which ends decoding.
            for (j = 0; j < RecvLength; j++)
            {
                ModbusData[j].name = src[i++];
                ModbusData[j].NameID = Convert.ToUInt32(src[i++]);
                ModbusData[j].bSlaveID = Convert.ToByte(src[i++]);
                ModbusData[j].usDIAddr = Convert.ToUInt16(src[i++]);
                ModbusData[j].bDICount = Convert.ToByte(src[i++]);
                ModbusData[j].usDOAddr = Convert.ToUInt16(src[i++]);
                ModbusData[j].bDOCount = Convert.ToByte(src[i++]);
                ModbusData[j].usAIAddr = Convert.ToUInt16(src[i++]);
                ModbusData[j].bAICount = Convert.ToByte(src[i++]);
                ModbusData[j].usAOAddr = Convert.ToUInt16(src[i++]);
                ModbusData[j].bAOCount = Convert.ToByte(src[i++]);
                Console.WriteLine(ModbusData[j].name); 
                if (ModbusData[j].bAICount > 0)
                {
                    // Each pass overwrites bAIType, so only the last per-channel value is kept.
                    // That matches the encoder, which writes the same value bAICount times.
                    for (n = 0; n < ModbusData[j].bAICount; n++)
                    {
                        ModbusData[j].bAIType = Convert.ToByte(src[i++]);
                    }
                    ModbusData[j].bAIDataFormat = Convert.ToByte(src[i++]);
                    // Both indices are bytes and both tables have 256 slots, so these lookups stay
                    // in range. When the AI count is 0 the display strings are left as the new
                    // Modbus_Data had them.
                    ModbusData[j].szAIType = AiTypeCode[ModbusData[j].bAIType].szTypeName;
                    ModbusData[j].szAIDataFormat = szDataFormat[ModbusData[j].bAIDataFormat];
                }

                if (ModbusData[j].bAOCount > 0)
                {
                    for (n = 0; n < ModbusData[j].bAOCount; n++)
                    {
                        ModbusData[j].bAOType = Convert.ToByte(src[i++]);
                    }
                    ModbusData[j].bAODataFormat = Convert.ToByte(src[i++]);
                    ModbusData[j].szAOType = AoTypeCode[ModbusData[j].bAOType].szTypeName;
                    ModbusData[j].szAODataFormat = szDataFormat[ModbusData[j].bAODataFormat];
                }
                // The same object goes into the list and the view, so row j and ModbusDataList[j]
                // describe the same device.
                ModbusDataList.Add(ModbusData[j]);
                AddTolvMB(ModbusData[j]);
            }
        }

        public void AddTolvMB(ConfigInfo.Modbus_Data ModbusDataTemp)
        {
            // The row number is Items.Count + 1 at the time of adding, so rows are numbered 1, 2,
            // 3 and so on. btnMBDel_Click reads this number back. Columns: number, name, slave, DI
            // count, DI address, DO count, DO address, AI count, AI address, AI format, AI type,
            // AO count, AO address, AO format, AO type.
            int ilvMBLen = 0;

            // When called off the UI thread, the same row is built inside Control.Invoke, which
            // runs it on the control's thread and waits. The early return keeps the row from being
            // added twice.
            if (lvMB.InvokeRequired)
            {
                lvMB.Invoke(new MethodInvoker(() =>
                {
                    ilvMBLen = lvMB.Items.Count;
                    ListViewItem litem = new ListViewItem();
                    litem.Text = (ilvMBLen + 1).ToString();
                    litem.SubItems.Add(ModbusDataTemp.name);
                    litem.SubItems.Add(ModbusDataTemp.bSlaveID.ToString());
                    litem.SubItems.Add(ModbusDataTemp.bDICount.ToString());
                    litem.SubItems.Add(ModbusDataTemp.usDIAddr.ToString());
                    litem.SubItems.Add(ModbusDataTemp.bDOCount.ToString());
                    litem.SubItems.Add(ModbusDataTemp.usDOAddr.ToString());
                    litem.SubItems.Add(ModbusDataTemp.bAICount.ToString());
                    litem.SubItems.Add(ModbusDataTemp.usAIAddr.ToString());
                    litem.SubItems.Add(ModbusDataTemp.szAIDataFormat);
                    litem.SubItems.Add(ModbusDataTemp.szAIType);
                    litem.SubItems.Add(ModbusDataTemp.bAOCount.ToString());
                    litem.SubItems.Add(ModbusDataTemp.usAOAddr.ToString());
                    litem.SubItems.Add(ModbusDataTemp.szAODataFormat);
                    litem.SubItems.Add(ModbusDataTemp.szAOType);                    
                    lvMB.Items.Add(litem);
                
                }
                ));
                return;
            }
            ilvMBLen = lvMB.Items.Count;
            ListViewItem litem1 = new ListViewItem();
            litem1.Text = (ilvMBLen + 1).ToString();
            litem1.SubItems.Add(ModbusDataTemp.name);
            litem1.SubItems.Add(ModbusDataTemp.bSlaveID.ToString());
            litem1.SubItems.Add(ModbusDataTemp.bDICount.ToString());
            litem1.SubItems.Add(ModbusDataTemp.usDIAddr.ToString());
            litem1.SubItems.Add(ModbusDataTemp.bDOCount.ToString());
            litem1.SubItems.Add(ModbusDataTemp.usDOAddr.ToString());
            litem1.SubItems.Add(ModbusDataTemp.bAICount.ToString());
            litem1.SubItems.Add(ModbusDataTemp.usAIAddr.ToString());
            litem1.SubItems.Add(ModbusDataTemp.szAIDataFormat);
            litem1.SubItems.Add(ModbusDataTemp.szAIType);
            litem1.SubItems.Add(ModbusDataTemp.bAOCount.ToString());
            litem1.SubItems.Add(ModbusDataTemp.usAOAddr.ToString());
            litem1.SubItems.Add(ModbusDataTemp.szAODataFormat);
            litem1.SubItems.Add(ModbusDataTemp.szAOType);                      
            lvMB.Items.Add(litem1);
        }

        //============================================================           
        public Boolean RamtoMachine(Boolean IsWritetoFile)
        {
            // Each setting is sent in a fixed order. The results are combined with &=, so one
            // failure makes the result false while the remaining settings are still sent.
            string strMem;
            bool bStatus=false;                
            bool bTotal=true;         

            MFrm.tspMainProgress.Value = 18;            
            // The flag comes from the caller for this whole write. btnDownLoad_Click passes false.
            Setting.IsSaveFile = IsWritetoFile;
            MFrm.tspMainProgress.Value = 19;
            
            bStatus = Setting.set00MachineID(frmMain.M_SysInfo.cStationID, out strMem);
            bTotal &= bStatus;
            MFrm.tspMainProgress.Value = 22;

            bStatus = Setting.set01SendTime(frmMain.M_SysInfo.cSendTime, out strMem);
            bTotal &= bStatus;
            MFrm.tspMainProgress.Value = 26;                     

            bStatus = Setting.set02GUsername(frmMain.M_SysInfo.cGUsername, out strMem);
            bTotal &= bStatus;
            MFrm.tspMainProgress.Value = 30;

            bStatus = Setting.set03GPassword(frmMain.M_SysInfo.cGPassword, out strMem);
            bTotal &= bStatus;
            MFrm.tspMainProgress.Value = 34;

            bStatus = Setting.set04GAPN(frmMain.M_SysInfo.cGAPN, out strMem);
            bTotal &= bStatus;
            MFrm.tspMainProgress.Value = 39;                                                                          

            bStatus = Setting.set05DNS(frmMain.M_SysInfo.cDNS, out strMem);
            bTotal &= bStatus;

            bStatus = Setting.set13EnGPS(frmMain.M_SysInfo.cEnGPS, out strMem);
            bTotal &= bStatus;                        
            
            MFrm.tspMainProgress.Value = 45;

            bStatus = Setting.set06RemoteIP1(frmMain.M_SysInfo.cRemoteIP1, out strMem);
            bTotal &= bStatus;                      
            MFrm.tspMainProgress.Value = 50;

            bStatus = Setting.set07RemotePort1(frmMain.M_SysInfo.cRemotePort1, out strMem);
            bTotal &= bStatus;                        
            //----------------------------------------------------------                                         
            bStatus = Setting.set08MBBaudrate(frmMain.M_SysInfo.cMBBaudrate, out strMem);
            bTotal &= bStatus;                       

            bStatus = Setting.set09MBTimeOut(frmMain.M_SysInfo.cMBTimeOut, out strMem);
            bTotal &= bStatus;

            // The device table is encoded at send time from ModbusDataList, so unsaved rows are
            // included exactly as the list holds them.
            bStatus = Setting.set11Modbus(EncodeModbusCmd(), out strMem);
            bTotal &= bStatus;
            
            bStatus = Setting.set14HeartTime(frmMain.M_SysInfo.cHeartbeatTime, out strMem);
            bTotal &= bStatus;                                                        

            // The save command is sent last, after every field, and it runs even when earlier
            // writes failed. Its result is also folded into the total.
            bStatus = Setting.set12Save(out strMem);
            bTotal &= bStatus;
            MFrm.tspMainProgress.Value = 100;
            return bTotal;            
        }
        
        //============================================================           
        public Boolean MachinetoRam()
        {                        
            // Each Getting call writes its result straight into a field of frmMain.M_SysInfo
            // through an out argument, and the results are combined with &=, so any failed read
            // makes the return false.
            string strMem;
            string[] MBString;
            bool bStatus = false;
            bool bTotal = true;

            MFrm.tspMainProgress.Value = 1;

            bStatus = Getting.getMachineID(out frmMain.M_SysInfo.cStationID, out strMem);
            bTotal &= bStatus;            

            // This call fills both cSendTime and cHeartbeatTime. getHeartbeatTime further down
            // writes cHeartbeatTime again, so that later value is the one RamtoHMI shows.
            bStatus = Getting.getMBScantime(out frmMain.M_SysInfo.cSendTime, out frmMain.M_SysInfo.cHeartbeatTime, out strMem);
            bTotal &= bStatus;
                      
            bStatus = Getting.getGUsername(out frmMain.M_SysInfo.cGUsername, out strMem);
            bTotal &= bStatus;

            bStatus = Getting.getGPassword(out frmMain.M_SysInfo.cGPassword, out strMem);
            bTotal &= bStatus;          

            bStatus = Getting.getGAPN(out frmMain.M_SysInfo.cGAPN, out strMem);
            bTotal &= bStatus;                     
            
            bStatus = Getting.getDNS(out frmMain.M_SysInfo.cDNS, out strMem);
            bTotal &= bStatus;

            bStatus = Getting.getEnGPS(out frmMain.M_SysInfo.cEnGPS, out strMem);
            bTotal &= bStatus;    

            bStatus = Getting.getRemoteIP1(out frmMain.M_SysInfo.cRemoteIP1, out strMem);
            bTotal &= bStatus;                      
            
            bStatus = Getting.getRemotePort1(out frmMain.M_SysInfo.cRemotePort1, out strMem);
            bTotal &= bStatus;            
                        
            bStatus = Getting.getMBBaudrate(out frmMain.M_SysInfo.cMBBaudrate, out strMem);
            bTotal &= bStatus;

            bStatus = Getting.getMBTimeout(out frmMain.M_SysInfo.cMBTimeOut, out strMem);
            bTotal &= bStatus;

            bStatus = Getting.getHeartbeatTime(out frmMain.M_SysInfo.cHeartbeatTime, out strMem);
            bTotal &= bStatus;

            // If the device string comes back null, decoding is skipped, and ModbusDataList and
            // lvMB keep their previous rows. Otherwise DecodeModbusCmd replaces both from index 2
            // onward.
            bStatus = Getting.getMBDevice(out MBString, out strMem);
            bTotal &= bStatus;
            if (MBString != null)
                DecodeModbusCmd(MBString, 0);                        
            // These progress steps run back to back with no work between them, so only the final
            // value is likely to be seen.
            MFrm.tspMainProgress.Value = 4;                        

            MFrm.tspMainProgress.Value = 8;            
                        
            MFrm.tspMainProgress.Value = 18;           

                   
            MFrm.tspMainProgress.Value = 50;
                          
            MFrm.tspMainProgress.Value = 85; 

            return bTotal;
        }
        //-------------------------------------------------------
        // 將讀回的資料顯示

        public void RamtoHMI()
        {            
            // Assigning Text to the numeric boxes raises their TextChanged handlers. A device
            // value out of range is trimmed on display: a station ID of "70000" becomes "7000",
            // because the last digit is dropped until the value fits.
            MFrm.tspMainProgress.Value = 86;

            // 讀取和顯示資料
            txtStationID.Text = frmMain.M_SysInfo.cStationID;            
            txtSendTime.Text = frmMain.M_SysInfo.cSendTime;            
            //---------- GRPS ---------------------
            txtGUsername.Text = frmMain.M_SysInfo.cGUsername;
            txtGPassword.Text = frmMain.M_SysInfo.cGPassword;
            txtGAPN.Text = frmMain.M_SysInfo.cGAPN;
            txtDNS.Text = frmMain.M_SysInfo.cDNS;

            // Convert.ToByte returns 0 for a null string, so a missing value unchecks the box.
            // Non-numeric text throws FormatException, which is caught, and the checkbox keeps its
            // previous state.
            try
            {
                if (Convert.ToByte(frmMain.M_SysInfo.cEnGPS) == 0)
                {
                    chkEnGPS.Checked = false;
                }
                else
                {                    
                    chkEnGPS.Checked = true;                
                }
            }
            catch
            { }           

            txtRemoteIP1.Text = frmMain.M_SysInfo.cRemoteIP1;
            txtRemotePort1.Text = frmMain.M_SysInfo.cRemotePort1;
            //------------------------------------------------------            
            cbBaudrate.Text = frmMain.M_SysInfo.cMBBaudrate;            
            txtMBTimeout.Text = frmMain.M_SysInfo.cMBTimeOut;            
            txtHeartbeatTime.Text = frmMain.M_SysInfo.cHeartbeatTime;                                              

            MFrm.tspMainProgress.Value = 100;
        }
        private void btnShowSysMsg_Click_1(object sender, EventArgs e)
        {
            // The event message window opens modally, so this form waits until it closes.
            frmSysEvtMsg frm2 = new frmSysEvtMsg(MFrm);
            frm2.ShowDialog();
        }

        // 解析指令
        public void Encode_Command(string strCmd)
        {           
            try
            {
                // One received line is split into a tag at index 0 and a value at index 1. A line
                // with no value makes strOutput[1] throw inside its case, and the catch empties
                // that field and colours it red. Unknown tags match no case and change nothing.
                string[] strOutput = strCmd.Split(Getting.chrSplit);                
                switch (strOutput[0])
                {
                    case "@STAN":
                        try
                        {                            
                            // A successful value resets the colour to black, clearing any red left
                            // by an earlier failed line.
                            txtStationID.Text = strOutput[1];                            
                            txtStationID.ForeColor = Color.Black;
                        }
                        catch
                        {
                            txtStationID.Text = null;
                            txtStationID.ForeColor = Color.Red;
                        }
                        break;
                    case "@GUSERNAME":
                        try
                        {
                            // "(-CLR)" marks an empty value, so the box is cleared instead of
                            // showing the marker text.
                            if (strOutput[1] != "(-CLR)")
                                txtGUsername.Text = strOutput[1];
                            else
                                txtGUsername.Text = null;
                            txtGUsername.ForeColor = Color.Black;
                        }
                        catch
                        {
                            txtGUsername.Text = null;
                            txtGUsername.ForeColor = Color.Red;
                        }
                        break;
                    case "@GPASSWORD":
                        try
                        {
                            if (strOutput[1] != "(-CLR)")
                                txtGPassword.Text = strOutput[1];
                            else
                                txtGPassword.Text = null;                            
                            
                            txtGPassword.ForeColor = Color.Black;
                        }
                        catch
                        {
                            txtGPassword.Text = null;
                            txtGPassword.ForeColor = Color.Red;
                        }
                        break;
                    case "@GAPN":
                        try
                        {                      
                            txtGAPN.Text = strOutput[1];
                            txtGAPN.ForeColor = Color.Black;
                        }
                        catch
                        {
                            txtGAPN.Text = null;
                            txtGAPN.ForeColor = Color.Red;
                        }
                        break;
                    case "@DNS":
                        try
                        {                          
                            txtDNS.Text = strOutput[1];
                            txtDNS.ForeColor = Color.Black;
                        }
                        catch
                        {
                            txtDNS.Text = null;
                            txtDNS.ForeColor = Color.Red;
                        }
                        break;                   
                    case "@REMOTEIP1":
                        try
                        {                     
                            txtRemoteIP1.Text = strOutput[1];
                            txtRemoteIP1.ForeColor = Color.Black;
                        }
                        catch
                        {
                            txtRemoteIP1.Text = null;
                            txtRemoteIP1.ForeColor = Color.Red;
                        }
                        break;
                    case "@REMOTEPORT1":
                        try
                        {          
                            txtRemotePort1.Text = strOutput[1];
                            txtRemotePort1.ForeColor = Color.Black;
                        }
                        catch
                        {
                            txtRemotePort1.Text = null;
                            txtRemotePort1.ForeColor = Color.Red;
                        }
                        break;
                    case "@MBBAUDRATE":
                        try
                        {                            
                            cbBaudrate.Text = strOutput[1];
                        }
                        catch
                        {
                            // A baud-rate line without a value selects the first list entry
                            // instead of clearing the combo.
                            cbBaudrate.SelectedIndex = 0;
                        }
                        break;
                    case "@MBTIMEOUT":
                        try
                        {                 
                            txtMBTimeout.Text = strOutput[1];                            
                            txtMBTimeout.ForeColor = Color.Black;
                        }
                        catch
                        {
                            txtMBTimeout.Text = null;
                            txtMBTimeout.ForeColor = Color.Red;
                        }
                        break;
                    case "@SENDTIME":
                    // Both tags set the same send-time box.
                    case "@RTUTM":
                        try
                        {
                            txtSendTime.Text = strOutput[1];
                            txtSendTime.ForeColor = Color.Black;
                        }
                        catch
                        {
                            txtSendTime.Text = null;
                            txtSendTime.ForeColor = Color.Red;
                        }
                        break;

                    case "@HBTIME":
                        try
                        {
                            txtHeartbeatTime.Text = strOutput[1];
                            txtHeartbeatTime.ForeColor = Color.Black;
                        }
                        catch
                        {
                            txtHeartbeatTime.Text = null;
                            txtHeartbeatTime.ForeColor = Color.Red;
                        }
                        break;
                                      
                    case "@ENGPS":
                        try
                        {
                            // Only the exact value "1" checks the box; any other value unchecks
                            // it.
                            if (strOutput[1] == "1")
                                chkEnGPS.Checked = true;
                            else
                                chkEnGPS.Checked = false;
                        }
                        catch
                        {
                            // On a missing value the checkbox is disabled rather than changed.
                            // Nothing in this form enables it again.
                            chkEnGPS.Enabled = false;
                        }
                        break;                   

                    // The whole split line is passed with source 1, so the count is read from
                    // index 1. A decoding error can leave the list partly rebuilt, so the user is
                    // told.
                    case "@MBDEVICE":                                                
                        try                        
                        {
                            // Source 1 tells DecodeModbusCmd that the count sits at index 1, right
                            // after the tag.
                            DecodeModbusCmd(strOutput, 1);                            
                        }
                        catch
                        {
                            MessageBox.Show(rm.GetString("strImportFormatUnMach"));
                        }
                        break;               
                } 
            }
            catch
            { }
        }

        //-------讀入icpdas_mdev.ini，在記憶體中建立感測器連接埠表格------------
        public void Read_Lannotra_Modbus_Info()
        {
            // The catalogue file lives in the application's startup folder. Lines are trimmed, and
            // blank lines and lines starting with '#' are skipped. "[DEVICE]", "[AI-TYPECODE]" and
            // "[AO-TYPECODE]" switch the section, and lines before any section header are ignored.
            string StrPath = System.Windows.Forms.Application.StartupPath;
            FileStream fs = null;
            string sLine;
            int iDeviceIndex = 0;
            int iWhichTypeCode = 0;

            try
            {
                // All 256 slots of the three tables get fresh objects first. Later lookups
                // therefore never meet null entries, even when the file is missing or stops early.
                Lannotra_Modbus_Num = 0;
                int i;
                for (i = 0; i < 256; i++)
                {
                    AiTypeCode[i] = new ConfigInfo.AIO_Type_Code();
                    AoTypeCode[i] = new ConfigInfo.AIO_Type_Code();
                    Lannotra_Mdev[i] = new ConfigInfo.Lannotra_Modbus();
                }                
                // A missing or unreadable file throws here. The catch shows the stack trace, the
                // count stays 0, and the tables keep their fresh empty entries.
                fs = System.IO.File.Open(StrPath + "\\lannotra_mdev.ini", FileMode.Open);
                StreamReader sr = new StreamReader(fs, Encoding.ASCII);                        
                while ((sLine = sr.ReadLine()) != null)
                {
                    sLine = sLine.Trim();                    
                    if ((sLine == "") || (sLine[0] == '#'))
                    {                        
                        continue;
                    }
                    if (sLine == "[DEVICE]")
                    {
                        iWhichTypeCode = 1;
                    }
                    else if (sLine == "[AI-TYPECODE]")
                    {
                        iWhichTypeCode = 2;
                    }
                    else if (sLine == "[AO-TYPECODE]")
                    {
                        iWhichTypeCode = 3;
                    }
                    else if (iWhichTypeCode == 1)
                    {                        
                        // In [DEVICE], a bracketed line starts a new device. Its name is the line
                        // without its first and last characters: "[ABC]" gives "ABC". The device
                        // takes the next index, equal to the count minus one.
                        if (sLine.Substring(0, 1) == "[")
                        {                            
                            Lannotra_Modbus_Num++;                            
                            iDeviceIndex = Lannotra_Modbus_Num - 1;                            
                            Lannotra_Mdev[iDeviceIndex].name = sLine.Substring(1,sLine.Length - 2);                            
                        }
                        else
                        {
                            // Key lines that come before the first bracketed device have no device
                            // to attach to and are skipped.
                            if (Lannotra_Modbus_Num == 0)
                            {                                
                                continue;
                            }
                            // Keys are matched exactly and are case-sensitive: "DILEN=8" splits
                            // into "DILEN" and "8". A key that matches no branch is ignored, and a
                            // line with no '=' fails when sArray[1] is read, which ends loading
                            // through the catch.
                            string[] sArray = sLine.Split('=');
                            if (sArray[0] == "NAMEID")
                            {
                                Lannotra_Mdev[iDeviceIndex].NameID = Convert.ToUInt32(sArray[1]);                                
                            }
                            else if (sArray[0] == "DILEN")
                            {
                                Lannotra_Mdev[iDeviceIndex].DILen = Convert.ToUInt32(sArray[1]);                                
                            }
                            else if (sArray[0] == "DOLEN")
                            {
                                Lannotra_Mdev[iDeviceIndex].DOLen = Convert.ToUInt32(sArray[1]);                                
                            }
                            else if (sArray[0] == "AILEN")
                            {
                                Lannotra_Mdev[iDeviceIndex].AILen = Convert.ToUInt32(sArray[1]);                                
                            }
                            else if (sArray[0] == "AOLEN")
                            {
                                Lannotra_Mdev[iDeviceIndex].AOLen = Convert.ToUInt32(sArray[1]);                                
                            }
                            else if (sArray[0] == "DIADDR")
                            {
                                Lannotra_Mdev[iDeviceIndex].DIAddr = Convert.ToUInt32(sArray[1]);                                
                            }
                            else if (sArray[0] == "DOADDR")
                            {
                                Lannotra_Mdev[iDeviceIndex].DOAddr = Convert.ToUInt32(sArray[1]);                                
                            }
                            else if (sArray[0] == "AIADDR")
                            {
                                Lannotra_Mdev[iDeviceIndex].AIAddr = Convert.ToUInt32(sArray[1]);                                
                            }
                            else if (sArray[0] == "AOADDR")
                            {
                                Lannotra_Mdev[iDeviceIndex].AOAddr = Convert.ToUInt32(sArray[1]);                                
                            }
                            else if (sArray[0] == "AI_DATA_FORMATION")
                            {
                                // An empty list such as "AI_DATA_FORMATION=" sets the length to 0,
                                // which later disables the matching format combo for that device.
                                if (sArray[1] == "")
                                {
                                    Lannotra_Mdev[iDeviceIndex].AI_DataFormat_Len = 0;
                                }
                                else
                                {
                                    string[] sTemp = sArray[1].Split(',');
                                    // The length records how many codes are listed, while only the
                                    // first three are parsed into AI_DataFormat. For "0,1,3" the
                                    // length is 3 and all three codes are stored.
                                    Lannotra_Mdev[iDeviceIndex].AI_DataFormat_Len = (uint)sTemp.Length;
                                    for (int j = 0; j < sTemp.Length; j++)
                                    {
                                        if (j >= 3)
                                        {
                                            break;
                                        }
                                        Lannotra_Mdev[iDeviceIndex].AI_DataFormat[j] = Convert.ToUInt32(sTemp[j]);                                        
                                    }
                                }
                            }
                            else if (sArray[0] == "AO_DATA_FORMATION")
                            {
                                if (sArray[1] == "")
                                {
                                    Lannotra_Mdev[iDeviceIndex].AO_DataFormat_Len = 0;
                                }
                                else
                                {
                                    string[] sTemp = sArray[1].Split(',');
                                    Lannotra_Mdev[iDeviceIndex].AO_DataFormat_Len = (uint)sTemp.Length;
                                    for (int j = 0; j < sTemp.Length; j++)
                                    {
                                        if (j >= 3)
                                        {
                                            break;
                                        }
                                        Lannotra_Mdev[iDeviceIndex].AO_DataFormat[j] = Convert.ToUInt32(sTemp[j]);                                       
                                    }
                                }
                            }                            
                            else if (sArray[0] == "AI_TYPE")
                            {
                                if (sArray[1] == "")
                                {
                                    Lannotra_Mdev[iDeviceIndex].AI_Type_Len = 0;
                                }
                                else
                                {
                                    string[] sTemp = sArray[1].Split(',');
                                    Lannotra_Mdev[iDeviceIndex].AI_Type_Len = (uint)sTemp.Length;
                                    for (int j = 0; j < sTemp.Length; j++)
                                    {
                                        // Type lists are parsed up to 32 entries. The length still
                                        // records the full number of listed codes.
                                        if (j >= 32)
                                        {
                                            break;
                                        }
                                        Lannotra_Mdev[iDeviceIndex].AI_Type[j] = Convert.ToUInt32(sTemp[j]);                                       
                                    }
                                }
                            }
                            else if (sArray[0] == "AO_TYPE")
                            {
                                if (sArray[1] == "")
                                {
                                    Lannotra_Mdev[iDeviceIndex].AO_Type_Len = 0;
                                }
                                else
                                {
                                    string[] sTemp = sArray[1].Split(',');
                                    Lannotra_Mdev[iDeviceIndex].AO_Type_Len = (uint)sTemp.Length;
                                    for (int j = 0; j < sTemp.Length; j++)
                                    {
                                        if (j >= 32)
                                        {
                                            break;
                                        }
                                        Lannotra_Mdev[iDeviceIndex].AO_Type[j] = Convert.ToUInt32(sTemp[j]);
                                    }
                                }
                            }                            
                        }
                    }
                    else if (iWhichTypeCode == 2)
                    {
                        // An AI type line has the form "code=dot,min,max,unit". For example,
                        // "5=3,-10,10,1" fills AiTypeCode[5] and names it "[05]-10~10V". The min
                        // and max appear in the name as written in the file. A code above 255
                        // throws and ends loading.
                        int iTypeCode = 0;
                        string[] sArray = sLine.Split('=');
                        iTypeCode = Convert.ToInt32(sArray[0]);                        
                        string[] sTemp = sArray[1].Split(',');

                        AiTypeCode[iTypeCode].dotNum = Convert.ToInt32(sTemp[0]);
                        AiTypeCode[iTypeCode].iMinVal = Convert.ToSingle(sTemp[1]);
                        AiTypeCode[iTypeCode].iMaxVal = Convert.ToSingle(sTemp[2]);
                        AiTypeCode[iTypeCode].iUnit = Convert.ToInt32(sTemp[3]);                        
                        AiTypeCode[iTypeCode].szTypeName = "[" + iTypeCode.ToString("00") + "]" + sTemp[1] + "~" + sTemp[2] + szUnit[AiTypeCode[iTypeCode].iUnit];                        
                    }
                    else if (iWhichTypeCode == 3)
                    {
                        // An AO type line has six values after the code,
                        // "code=dot,min,max,phex,nhex,unit", and builds its name the same way as
                        // an AI line. The two hex fields are parsed as decimal text into 16-bit
                        // values.
                        int iTypeCode = 0;
                        string[] sArray = sLine.Split('=');
                        iTypeCode = Convert.ToInt32(sArray[0]);                        
                        string[] sTemp = sArray[1].Split(',');

                        AoTypeCode[iTypeCode].dotNum = Convert.ToInt32(sTemp[0]);
                        AoTypeCode[iTypeCode].iMinVal = Convert.ToSingle(sTemp[1]);
                        AoTypeCode[iTypeCode].iMaxVal = Convert.ToSingle(sTemp[2]);
                        AoTypeCode[iTypeCode].iPHex = Convert.ToUInt16(sTemp[3]);
                        AoTypeCode[iTypeCode].iNHex = Convert.ToUInt16(sTemp[4]);
                        AoTypeCode[iTypeCode].iUnit = Convert.ToInt32(sTemp[5]);                        
                        AoTypeCode[iTypeCode].szTypeName = "[" + iTypeCode.ToString("00") + "]" + sTemp[1] + "~" + sTemp[2] + szUnit[AoTypeCode[iTypeCode].iUnit];                        
                    }
                }
                // The reader is closed on the normal path, and the finally block closes the
                // underlying stream on every path, including after an exception.
                sr.Close();

            }
            catch (Exception e)
            {
                // Loading stops at the first bad line. Entries read before it stay, so the
                // catalogue can be partly loaded.
                MessageBox.Show(e.StackTrace);
            }
            finally
            {
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// Mode 1 makes the free-name box and all eight point count and address boxes editable, for
        /// the catalogue's "Other" entry. Any other mode locks them, empties the free name, and
        /// turns the name box and its label Snow-coloured and borderless.
        /// </summary>
        public void SetMBOtherParam(byte bMode)
        {
            // 選擇 "OTHER" 項目時, 有些參數可以更改, 其他則不行
            if (bMode == 1)
            {
                txtMBOtherName.Enabled = true;
                txtMBOtherName.BackColor = Color.LightYellow;
                txtMBOtherName.BorderStyle = BorderStyle.Fixed3D;
                txtMBOtherName.ForeColor = Color.Black;
                labelOther.ForeColor = Color.Black;
  
                // 節點之位址和個數可以更改
                txtDICount.Enabled = true;
                txtDIAddr.Enabled = true;                
                txtDOCount.Enabled = true;
                txtDOAddr.Enabled = true;                
                txtAICount.Enabled = true;
                txtAIAddr.Enabled = true;                
                txtAOCount.Enabled = true;
                txtAOAddr.Enabled = true;
            }
            else
            {                
                txtMBOtherName.Enabled = false;
                txtMBOtherName.BackColor = Color.Snow;
                txtMBOtherName.BorderStyle = BorderStyle.None;
                txtMBOtherName.Text = "";
                labelOther.ForeColor = Color.Snow;
               
                // 將位址和個數設定為不能改變
                txtDICount.Enabled = false;
                txtDIAddr.Enabled = false;                
                txtDOCount.Enabled = false;
                txtDOAddr.Enabled = false;                
                txtAICount.Enabled = false;
                txtAIAddr.Enabled = false;                
                txtAOCount.Enabled = false;
                txtAOAddr.Enabled = false;
            }            
        }
        /// <summary>
        /// Fills the point fields and the type and format lists from the catalogue entry at the
        /// selected index. That index is the same as the Lannotra_Mdev index because Load added the
        /// names in order.
        /// </summary>
        private void cbMBName_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i;            
            int j = 0;

            i = cbMBName.SelectedIndex;
            // Choosing Global.szMBOther always enables all four type and format combos, even when
            // their lists come out empty. The other branch disables any combo whose catalogue list
            // has length 0.
            if (cbMBName.Text == Global.szMBOther)
            {
                SetMBOtherParam(1);
                txtDICount.Text = Lannotra_Mdev[i].DILen.ToString();
                txtDIAddr.Text = Lannotra_Mdev[i].DIAddr.ToString();
                txtDOCount.Text = Lannotra_Mdev[i].DOLen.ToString();
                txtDOAddr.Text = Lannotra_Mdev[i].DOAddr.ToString();
                txtAICount.Text = Lannotra_Mdev[i].AILen.ToString();
                txtAIAddr.Text = Lannotra_Mdev[i].AIAddr.ToString();
                txtAOCount.Text = Lannotra_Mdev[i].AOLen.ToString();
                txtAOAddr.Text = Lannotra_Mdev[i].AOAddr.ToString();                             
                cbAIType.Enabled = true;
                cbAIType.Items.Clear();
                for (j = 0; j < Lannotra_Mdev[i].AI_Type_Len; j++)
                {
                    // Codes whose slot has no type name are skipped. Setting SelectedIndex to 0
                    // after each add leaves the first valid entry selected.
                    if (AiTypeCode[Lannotra_Mdev[i].AI_Type[j]].szTypeName != null)
                    {
                        cbAIType.Items.Add(AiTypeCode[Lannotra_Mdev[i].AI_Type[j]].szTypeName);
                        cbAIType.SelectedIndex = 0;
                    }
                }

                cbAOType.Enabled = true;
                cbAOType.Items.Clear();
                for (j = 0; j < Lannotra_Mdev[i].AO_Type_Len; j++)
                {
                    if (AoTypeCode[Lannotra_Mdev[i].AO_Type[j]].szTypeName != null)
                    {
                        cbAOType.Items.Add(AoTypeCode[Lannotra_Mdev[i].AO_Type[j]].szTypeName);
                        cbAOType.SelectedIndex = 0;
                    }
                }
                cbAIFormat.Enabled = true;
                cbAIFormat.Items.Clear();
                for (j = 0; j < Lannotra_Mdev[i].AI_DataFormat_Len; j++)
                {
                    // This guard keeps the code within the 256-slot szDataFormat table before it
                    // is used as an index.
                    if (Lannotra_Mdev[i].AI_DataFormat[j] < szDataFormat.Length)
                    {
                        cbAIFormat.Items.Add(szDataFormat[Lannotra_Mdev[i].AI_DataFormat[j]]);
                        cbAIFormat.SelectedIndex = 0;
                    }
                }

                cbAOFormat.Enabled = true;
                cbAOFormat.Items.Clear();
                for (j = 0; j < Lannotra_Mdev[i].AO_DataFormat_Len; j++)
                {
                    if (Lannotra_Mdev[i].AO_DataFormat[j] < szDataFormat.Length)
                    {
                        cbAOFormat.Items.Add(szDataFormat[Lannotra_Mdev[i].AO_DataFormat[j]]);
                        cbAOFormat.SelectedIndex = 0;
                    }
                }
                
            }
            else
            {
                SetMBOtherParam(0);
        
                txtDICount.Text = Lannotra_Mdev[i].DILen.ToString();
                txtDIAddr.Text = Lannotra_Mdev[i].DIAddr.ToString();
                txtDOCount.Text = Lannotra_Mdev[i].DOLen.ToString();
                txtDOAddr.Text = Lannotra_Mdev[i].DOAddr.ToString();
                txtAICount.Text = Lannotra_Mdev[i].AILen.ToString();
                txtAIAddr.Text = Lannotra_Mdev[i].AIAddr.ToString();
                txtAOCount.Text = Lannotra_Mdev[i].AOLen.ToString();
                txtAOAddr.Text = Lannotra_Mdev[i].AOAddr.ToString();
                // When a device has no AI types, the combo is only disabled and not cleared, so
                // the previous device's entries stay visible. btnMBAdd_Click and btnMbUpdate_Click
                // read only enabled combos, so those stale entries are never stored.
                if (Lannotra_Mdev[i].AI_Type_Len > 0)
                {
                    cbAIType.Enabled = true;            
                    cbAIType.Items.Clear();                                     
                    for (j = 0; j < Lannotra_Mdev[i].AI_Type_Len; j++)
                    {
                        if (AiTypeCode[Lannotra_Mdev[i].AI_Type[j]].szTypeName != null)
                        {
                            cbAIType.Items.Add(AiTypeCode[Lannotra_Mdev[i].AI_Type[j]].szTypeName);
                            cbAIType.SelectedIndex = 0;
                        }
                    }
                }
                else
                {
                    cbAIType.Enabled = false;
                }

                if (Lannotra_Mdev[i].AO_Type_Len > 0)
                {
                    cbAOType.Enabled = true;                  
                    cbAOType.Items.Clear();                    
                    for (j = 0; j < Lannotra_Mdev[i].AO_Type_Len; j++)
                    {
                        if (AoTypeCode[Lannotra_Mdev[i].AO_Type[j]].szTypeName != null)
                        {
                            cbAOType.Items.Add(AoTypeCode[Lannotra_Mdev[i].AO_Type[j]].szTypeName);
                            cbAOType.SelectedIndex = 0;
                        }
                    }
                }
                else
                {
                    cbAOType.Enabled = false;
                }
                if (Lannotra_Mdev[i].AI_DataFormat_Len > 0)
                {
                    cbAIFormat.Enabled = true;
                    cbAIFormat.Items.Clear();                    
                    for (j = 0; j < Lannotra_Mdev[i].AI_DataFormat_Len; j++)
                    {
                        if (Lannotra_Mdev[i].AI_DataFormat[j] < szDataFormat.Length)
                        {
                            cbAIFormat.Items.Add(szDataFormat[Lannotra_Mdev[i].AI_DataFormat[j]]);
                            cbAIFormat.SelectedIndex = 0;
                        }
                    }
                }
                else
                {
                    cbAIFormat.Enabled = false;
                }
                if (Lannotra_Mdev[i].AO_DataFormat_Len > 0)
                {
                    cbAOFormat.Enabled = true;                    
                    cbAOFormat.Items.Clear(); 
                    for (j = 0; j < Lannotra_Mdev[i].AO_DataFormat_Len; j++)
                    {
                        if (Lannotra_Mdev[i].AO_DataFormat[j] < szDataFormat.Length)
                        {
                            cbAOFormat.Items.Add(szDataFormat[Lannotra_Mdev[i].AO_DataFormat[j]]);
                            cbAOFormat.SelectedIndex = 0;
                        }
                    }
                }
                else
                {
                    cbAOFormat.Enabled = false;
                }                
            }
        }


        /// <summary>
        /// This is a linear search for the first slot whose string equals src, and it returns -1
        /// when none does. Unfilled null slots never equal a non-null src.
        /// </summary>
        public int SearchDataFormat(string src)
        {
            int i = 0;
            for (i = 0; i < szDataFormat.Length; i++)
            {
                if (src == szDataFormat[i])
                {                    
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// iMode 0 searches the AI table and any other value the AO table. Type names carry their
        /// "[nn]" code prefix, so two codes with the same range still resolve to different indices.
        /// </summary>
        public int SearchType(string src, byte iMode)
        {
            int i = 0;

            if (iMode == 0)
            {
                for (i = 0; i < AiTypeCode.Length; i++)
                {
                    if (src == AiTypeCode[i].szTypeName)
                    {                        
                        return i;
                    }
                }
            }
            else
            {
                for (i = 0; i < AoTypeCode.Length; i++)
                {
                    if (src == AoTypeCode[i].szTypeName)
                    {                        
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Scans all 256 catalogue slots for a matching name and returns the first match's NameID.
        /// When nothing matches it returns 0, the same value btnMBAdd_Click stores for "Other"
        /// devices and lvMB_SelectedIndexChanged treats as "Other".
        /// </summary>
        public uint SearchNameID(string src)
        {            
            int i = 0;
            for (i = 0; i < Lannotra_Mdev.Length; i++)
            {
                if (src == Lannotra_Mdev[i].name)
                {                              
                    return Lannotra_Mdev[i].NameID;                    
                }
            }
            return 0;
        }

        /// <summary>
        /// Only the current list is compared, so a slave ID is unique among the devices being
        /// added, not among the unit's stored ones until an upload fills the list.
        /// </summary>
        public bool SearchRepeatSlaveID(byte bSlaveID)
        {
            int i = 0;
            for (i = 0; i < ModbusDataList.Count; i++)
            {
                if (bSlaveID == ModbusDataList[i].bSlaveID)
                {
                    return true;
                }
            }
            return false;
        }

        private void btnMBAdd_Click(object sender, EventArgs e)
        {
            ConfigInfo.Modbus_Data ModbusDevice = new ConfigInfo.Modbus_Data();
            string szMsg;
            int ilvMBLen;

            ilvMBLen = lvMB.Items.Count;
            // New rows are refused once the table reaches iModbusDeviceSize; the else branch
            // warns.
            if (lvMB.Items.Count < iModbusDeviceSize)
            {
                // ModbusDevice.Type不存到device中, 取ModbusDevice的格式時, 可以由ModbusDevice.NameID來識別
                if (txtMBSlaveID.Text == "")
                {
                    szMsg = rm.GetString("strInputSlaveID");
                    MessageBox.Show(szMsg);
                    this.Cursor = Cursors.Default;
                    return;
                }
                // The slave-ID box only keeps values from 1 to 247 through its TextChanged
                // handler, so this byte conversion fits. A duplicate ID stops the add before
                // anything is stored.
                if (SearchRepeatSlaveID(Convert.ToByte(txtMBSlaveID.Text)))
                {
                    szMsg = rm.GetString("strRepeatSlaveID");
                    MessageBox.Show(szMsg);
                    this.Cursor = Cursors.Default;
                    return;
                }

                if (txtMBSlaveID.Text != "")
                {
                    ModbusDevice.bSlaveID = Convert.ToByte(txtMBSlaveID.Text);
                }
                if (cbMBName.Text != "")
                { 
                    if (cbMBName.Text == Global.szMBOther)
                    {
                        // A free-named device gets NameID 0, which marks it as "Other" when the
                        // row is selected again later. A catalogue device gets its NameID looked
                        // up by its name.
                        ModbusDevice.name = txtMBOtherName.Text;
                        ModbusDevice.NameID = 0;          
                    }
                    else
                    {    
                        ModbusDevice.name = cbMBName.Text;
                        ModbusDevice.NameID = SearchNameID(ModbusDevice.name);      
                    }
                }
                // An empty count or address box leaves that field at the value the new Modbus_Data
                // starts with. Count boxes are capped at 32 and address boxes at 65535, so the
                // byte and ushort conversions fit.
                if (txtDICount.Text != "")
                {
                    ModbusDevice.bDICount = Convert.ToByte(txtDICount.Text);
                }
                if (txtDIAddr.Text != "")
                {
                    ModbusDevice.usDIAddr = Convert.ToUInt16(txtDIAddr.Text);
                }
                if (txtDOCount.Text != "")
                {
                    ModbusDevice.bDOCount = Convert.ToByte(txtDOCount.Text);
                }
                if (txtDOAddr.Text != "")
                {
                    ModbusDevice.usDOAddr = Convert.ToUInt16(txtDOAddr.Text);
                }
                if (txtAICount.Text != "")
                {
                    ModbusDevice.bAICount = Convert.ToByte(txtAICount.Text);
                }
                if (txtAIAddr.Text != "")
                {
                    ModbusDevice.usAIAddr = Convert.ToUInt16(txtAIAddr.Text);
                }
                if (txtAOCount.Text != "")
                {
                    ModbusDevice.bAOCount = Convert.ToByte(txtAOCount.Text);
                }
                if (txtAOAddr.Text != "")
                {
                    ModbusDevice.usAOAddr = Convert.ToUInt16(txtAOAddr.Text);
                }
                // Formats and types are read only from enabled combos, and only when the text maps
                // back to a code. A disabled combo or unknown text leaves both the code and the
                // display string unset.
                if (cbAIFormat.Enabled == true)
                {
                    if (SearchDataFormat(cbAIFormat.Text) != -1)
                    {
                        ModbusDevice.szAIDataFormat = cbAIFormat.Text;  
                        ModbusDevice.bAIDataFormat = Convert.ToByte(SearchDataFormat(cbAIFormat.Text));
                    }
                }
                if (cbAOFormat.Enabled == true)
                {
                    if (SearchDataFormat(cbAOFormat.Text) != -1)
                    {
                        ModbusDevice.szAODataFormat = cbAOFormat.Text;
                        ModbusDevice.bAODataFormat = Convert.ToByte(SearchDataFormat(cbAOFormat.Text));
                    }
                }
                if (cbAIType.Enabled == true)
                {
                    if (SearchType(cbAIType.Text, 0) != -1)
                    {
                        ModbusDevice.szAIType = cbAIType.Text;
                        ModbusDevice.bAIType = Convert.ToByte(SearchType(cbAIType.Text, 0));                        
                    }
                }
                if (cbAOType.Enabled == true)
                {
                    if (SearchType(cbAOType.Text, 1) != -1)
                    {
                        ModbusDevice.szAOType = cbAOType.Text;
                        ModbusDevice.bAOType = Convert.ToByte(SearchType(cbAOType.Text, 1));
                    }
                }

                // The device is added to the list before its row, so the new row's index equals
                // its list index. The row number is ilvMBLen + 1, for example 4 when three rows
                // already exist.
                ModbusDataList.Add(ModbusDevice);        

                //將主機所具有的modbus埠資料顯示到下方的lvMB中                
                ListViewItem litem = new ListViewItem();
                litem.Text = (ilvMBLen + 1).ToString();               
                litem.SubItems.Add(ModbusDevice.name);
                litem.SubItems.Add(ModbusDevice.bSlaveID.ToString());
                litem.SubItems.Add(ModbusDevice.bDICount.ToString());
                litem.SubItems.Add(ModbusDevice.usDIAddr.ToString());
                litem.SubItems.Add(ModbusDevice.bDOCount.ToString());
                litem.SubItems.Add(ModbusDevice.usDOAddr.ToString());
                litem.SubItems.Add(ModbusDevice.bAICount.ToString());
                litem.SubItems.Add(ModbusDevice.usAIAddr.ToString());
                litem.SubItems.Add(ModbusDevice.szAIDataFormat);
                litem.SubItems.Add(ModbusDevice.szAIType);
                litem.SubItems.Add(ModbusDevice.bAOCount.ToString());
                litem.SubItems.Add(ModbusDevice.usAOAddr.ToString());
                litem.SubItems.Add(ModbusDevice.szAODataFormat);
                litem.SubItems.Add(ModbusDevice.szAOType);
                lvMB.Items.Add(litem);
            }
            else
            {
                MessageBox.Show("The G-4500 RTU supports max. 10 Modbus devices!!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void txtMBSlaveID_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The valid range is 1 to 247. Anything outside it loses its last digit: "250"
                // becomes "25", and "00" becomes "0" and then "". Each trim sets Text again, which
                // re-raises this handler until the value fits or the text is empty.
                int UpLevel = 247;
                int Downlevel = 0;

                if (int.Parse(txtMBSlaveID.Text) > UpLevel)
                {
                    txtMBSlaveID.Text = txtMBSlaveID.Text.Substring(
                           0, txtMBSlaveID.Text.Length - 1);
                    txtMBSlaveID.SelectionStart = txtMBSlaveID.Text.Length;
                }
                else if (int.Parse(txtMBSlaveID.Text) <= Downlevel)
                {
                    txtMBSlaveID.Text = txtMBSlaveID.Text.Substring(
                           0, txtMBSlaveID.Text.Length - 1);
                    txtMBSlaveID.SelectionStart = txtMBSlaveID.Text.Length;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Only digits and control keys such as Backspace are accepted. Any other typed character
        /// is swallowed by setting Handled.
        /// </summary>
        private void txtMBSlaveID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void lvMB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // FocusedItem is null when nothing has focus, and the exception that follows is
                // swallowed by the empty catch, so the buttons and fields stay as they were.
                ilvMBSelectIndex = lvMB.FocusedItem.Index;
                Console.WriteLine("ilvMBSelectIndex={0}", ilvMBSelectIndex);
                Console.WriteLine("ModbusDataList.Count={0}", ModbusDataList.Count);
                if (ilvMBSelectIndex >= 0)
                {
                    btnMBDel.Enabled = true;
                    btnMbUpdate.Enabled = true;
                }

                if (ilvMBSelectIndex < ModbusDataList.Count)
                {
                    // A NameID of 0 marks a free-named device. The mode is set and the name filled
                    // first; then setting cbMBName.Text can select the "Other" entry and raise its
                    // handler, which loads catalogue defaults. The stored values are written after
                    // that, so they win.
                    if (ModbusDataList[ilvMBSelectIndex].NameID == 0)
                    {
                        SetMBOtherParam(1);
                        txtMBOtherName.Text = ModbusDataList[ilvMBSelectIndex].name;
                        cbMBName.Text = Global.szMBOther;
                        txtMBSlaveID.Text = ModbusDataList[ilvMBSelectIndex].bSlaveID.ToString();

                        txtDICount.Text = ModbusDataList[ilvMBSelectIndex].bDICount.ToString();
                        txtDIAddr.Text = ModbusDataList[ilvMBSelectIndex].usDIAddr.ToString();
                        txtDOCount.Text = ModbusDataList[ilvMBSelectIndex].bDOCount.ToString();
                        txtDOAddr.Text = ModbusDataList[ilvMBSelectIndex].usDOAddr.ToString();
                        txtAICount.Text = ModbusDataList[ilvMBSelectIndex].bAICount.ToString();
                        txtAIAddr.Text = ModbusDataList[ilvMBSelectIndex].usAIAddr.ToString();
                        txtAOCount.Text = ModbusDataList[ilvMBSelectIndex].bAOCount.ToString();
                        txtAOAddr.Text = ModbusDataList[ilvMBSelectIndex].usAOAddr.ToString();
                       
                    }
                    else
                    {
                        SetMBOtherParam(0);
                        // Setting the name first lets cbMBName_SelectedIndexChanged reload the
                        // catalogue's counts, addresses and option lists for that device. The
                        // stored format and type texts are then chosen from those fresh lists.
                        cbMBName.Text = ModbusDataList[ilvMBSelectIndex].name;
                        txtMBSlaveID.Text = ModbusDataList[ilvMBSelectIndex].bSlaveID.ToString();
                        if (ModbusDataList[ilvMBSelectIndex].szAIDataFormat != "")
                            cbAIFormat.Text = ModbusDataList[ilvMBSelectIndex].szAIDataFormat;                        

                        if (ModbusDataList[ilvMBSelectIndex].szAODataFormat != "")
                            cbAOFormat.Text = ModbusDataList[ilvMBSelectIndex].szAODataFormat;

                        if (ModbusDataList[ilvMBSelectIndex].szAIType != "")
                            cbAIType.Text = ModbusDataList[ilvMBSelectIndex].szAIType;
                        if (ModbusDataList[ilvMBSelectIndex].szAOType != "")
                            cbAOType.Text = ModbusDataList[ilvMBSelectIndex].szAOType;                        

                        Console.WriteLine("name=>" + ModbusDataList[ilvMBSelectIndex]);
                        Console.WriteLine("bSlaveID=>" + ModbusDataList[ilvMBSelectIndex].bSlaveID.ToString());                    
                    }
                }
            }
            catch
            {
            }
        }

        private void btnMbUpdate_Click(object sender, EventArgs e)
        {
            ConfigInfo.Modbus_Data ModbusDevice = new ConfigInfo.Modbus_Data();
            string szMsg;

            // The form is read only while the table holds at most iModbusDeviceSize rows, which
            // btnMBAdd_Click keeps true. Unlike add, this path has no duplicate slave-ID check.
            if (lvMB.Items.Count <= iModbusDeviceSize)
            {
                // ModbusDevice.Type不存到device中, 取ModbusDevice的格式時, 可以由ModbusDevice.NameID來識別
                if (txtMBSlaveID.Text == "")
                {
                    szMsg = rm.GetString("strInputSlaveID");
                    MessageBox.Show(szMsg);
                    this.Cursor = Cursors.Default;
                    return;
                }
                if (txtMBSlaveID.Text != "")
                {
                    ModbusDevice.bSlaveID = Convert.ToByte(txtMBSlaveID.Text);
                }
                if (cbMBName.Text != "")
                {
                    if (cbMBName.Text == Global.szMBOther)
                    {
                        ModbusDevice.name = txtMBOtherName.Text;
                        // A free name is looked up in the catalogue here as well. When it matches
                        // no catalogue name, SearchNameID returns 0, the same marker
                        // btnMBAdd_Click sets for such devices.
                        ModbusDevice.NameID = SearchNameID(ModbusDevice.name);
                    }
                    else
                    {
                        ModbusDevice.name = cbMBName.Text;
                        ModbusDevice.NameID = SearchNameID(ModbusDevice.name);
                    }
                }
                if (txtDICount.Text != "")
                {
                    ModbusDevice.bDICount = Convert.ToByte(txtDICount.Text);
                }
                if (txtDIAddr.Text != "")
                {
                    ModbusDevice.usDIAddr = Convert.ToUInt16(txtDIAddr.Text);
                }
                if (txtDOCount.Text != "")
                {
                    ModbusDevice.bDOCount = Convert.ToByte(txtDOCount.Text);
                }
                if (txtDOAddr.Text != "")
                {
                    ModbusDevice.usDOAddr = Convert.ToUInt16(txtDOAddr.Text);
                }
                if (txtAICount.Text != "")
                {
                    ModbusDevice.bAICount = Convert.ToByte(txtAICount.Text);
                }
                if (txtAIAddr.Text != "")
                {
                    ModbusDevice.usAIAddr = Convert.ToUInt16(txtAIAddr.Text);
                }
                if (txtAOCount.Text != "")
                {
                    ModbusDevice.bAOCount = Convert.ToByte(txtAOCount.Text);
                }
                if (txtAOAddr.Text != "")
                {
                    ModbusDevice.usAOAddr = Convert.ToUInt16(txtAOAddr.Text);
                }
                if (cbAIFormat.Enabled == true)
                {
                    if (SearchDataFormat(cbAIFormat.Text) != -1)
                    {
                        ModbusDevice.szAIDataFormat = cbAIFormat.Text;
                        ModbusDevice.bAIDataFormat = Convert.ToByte(SearchDataFormat(cbAIFormat.Text));
                    }
                }
                if (cbAOFormat.Enabled == true)
                {
                    if (SearchDataFormat(cbAOFormat.Text) != -1)
                    {
                        ModbusDevice.szAODataFormat = cbAOFormat.Text;
                        ModbusDevice.bAODataFormat = Convert.ToByte(SearchDataFormat(cbAOFormat.Text));
                    }
                }
                if (cbAIType.Enabled == true)
                {
                    if (SearchType(cbAIType.Text, 0) != -1)
                    {
                        ModbusDevice.szAIType = cbAIType.Text;
                        ModbusDevice.bAIType = Convert.ToByte(SearchType(cbAIType.Text, 0));
                    }
                }
                if (cbAOType.Enabled == true)
                {
                    if (SearchType(cbAOType.Text, 1) != -1)
                    {
                        ModbusDevice.szAOType = cbAOType.Text;
                        ModbusDevice.bAOType = Convert.ToByte(SearchType(cbAOType.Text, 1));
                    }
                }
            }               

            // The list element is replaced and sub-items 1 to 14 are rewritten in AddTolvMB's
            // column order. Sub-item 0, the row number, is left as it is.
            this.ModbusDataList[ilvMBSelectIndex] = ModbusDevice;            
            lvMB.Items[ilvMBSelectIndex].SubItems[1].Text = ModbusDevice.name;
            lvMB.Items[ilvMBSelectIndex].SubItems[2].Text = ModbusDevice.bSlaveID.ToString();
            lvMB.Items[ilvMBSelectIndex].SubItems[3].Text = ModbusDevice.bDICount.ToString();
            lvMB.Items[ilvMBSelectIndex].SubItems[4].Text = ModbusDevice.usDIAddr.ToString();
            lvMB.Items[ilvMBSelectIndex].SubItems[5].Text = ModbusDevice.bDOCount.ToString();
            lvMB.Items[ilvMBSelectIndex].SubItems[6].Text = ModbusDevice.usDOAddr.ToString();
            lvMB.Items[ilvMBSelectIndex].SubItems[7].Text = ModbusDevice.bAICount.ToString();
            lvMB.Items[ilvMBSelectIndex].SubItems[8].Text = ModbusDevice.usAIAddr.ToString();
            lvMB.Items[ilvMBSelectIndex].SubItems[9].Text = ModbusDevice.szAIDataFormat;
            lvMB.Items[ilvMBSelectIndex].SubItems[10].Text = ModbusDevice.szAIType;
            lvMB.Items[ilvMBSelectIndex].SubItems[11].Text = ModbusDevice.bAOCount.ToString();
            lvMB.Items[ilvMBSelectIndex].SubItems[12].Text = ModbusDevice.usAOAddr.ToString();            
            lvMB.Items[ilvMBSelectIndex].SubItems[13].Text = ModbusDevice.szAODataFormat;
            lvMB.Items[ilvMBSelectIndex].SubItems[14].Text = ModbusDevice.szAOType;           
        }

        private void btnMBDel_Click(object sender, EventArgs e)
        {
            int i = 0;
            int delIndex = 0;

            //將選擇的Item項目刪除，並將index+1的Item的資料往上提為index            
            delIndex = Convert.ToInt32(lvMB.Items[ilvMBSelectIndex].SubItems[0].Text);
            if (delIndex == lvMB.Items.Count)
            {
                this.ModbusDataList.RemoveAt(ilvMBSelectIndex);
                lvMB.Items.RemoveAt(ilvMBSelectIndex);
            }
            else
            {
                this.ModbusDataList.RemoveAt(ilvMBSelectIndex);               
                lvMB.Items.RemoveAt(ilvMBSelectIndex);                
                // Rows that moved up are renumbered from the deleted position. For example,
                // deleting row 2 of 4 leaves the old rows 3 and 4 at indices 1 and 2, which become
                // 2 and 3.
                for (i = delIndex - 1; i < lvMB.Items.Count; i++)
                {
                    lvMB.Items[i].SubItems[0].Text = (i + 1).ToString();
                }
            }

            // Both buttons stay disabled until another row is selected. ilvMBSelectIndex keeps its
            // old value until then.
            btnMBDel.Enabled = false;
            btnMbUpdate.Enabled = false;            
        }

        private void txtStationID_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The station ID is kept between 1 and 65535 by dropping the last digit: "70000"
                // becomes "7000". Empty or non-numeric text makes int.Parse throw, and the catch
                // leaves the text as it is.
                int UpLevel = 65535;
                int Downlevel = 0;

                if (int.Parse(txtStationID.Text) > UpLevel)
                {
                    txtStationID.Text = txtStationID.Text.Substring(
                           0, txtStationID.Text.Length - 1);
                    txtStationID.SelectionStart = txtStationID.Text.Length;
                }
                else if (int.Parse(txtStationID.Text) <= Downlevel)
                {
                    txtStationID.Text = txtStationID.Text.Substring(
                           0, txtStationID.Text.Length - 1);
                    txtStationID.SelectionStart = txtStationID.Text.Length;
                }
            }
            catch
            { }

        }

        private void txtStationID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtSendTime_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The send time is kept between 1 and 999999 the same way, so a seventh digit is
                // removed as soon as it is typed.
                int UpLevel = 999999;
                int Downlevel = 0;

                if (int.Parse(txtSendTime.Text) > UpLevel)
                {
                    txtSendTime.Text = txtSendTime.Text.Substring(
                           0, txtSendTime.Text.Length - 1);
                    txtSendTime.SelectionStart = txtSendTime.Text.Length;
                }
                else if (int.Parse(txtSendTime.Text) <= Downlevel)
                {
                    txtSendTime.Text = txtSendTime.Text.Substring(
                           0, txtSendTime.Text.Length - 1);
                    txtSendTime.SelectionStart = txtSendTime.Text.Length;
                }
            }
            catch
            { }            
        }

        private void txtSendTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtRemotePort1_TextChanged(object sender, EventArgs e)
        {            
            try
            {
                // The remote port is kept between 1 and 65535. "0" is trimmed to an empty box,
                // which btnDownLoad_Click then rejects as missing.
                int UpLevel = 65535;
                int Downlevel = 0;

                if (int.Parse(txtRemotePort1.Text) > UpLevel)
                {
                    txtRemotePort1.Text = txtRemotePort1.Text.Substring(
                           0, txtRemotePort1.Text.Length - 1);
                    txtRemotePort1.SelectionStart = txtRemotePort1.Text.Length;
                }
                else if (int.Parse(txtRemotePort1.Text) <= Downlevel)
                {
                    txtRemotePort1.Text = txtRemotePort1.Text.Substring(
                           0, txtRemotePort1.Text.Length - 1);
                    txtRemotePort1.SelectionStart = txtRemotePort1.Text.Length;
                }
            }
            catch
            { }            
        }

        private void txtRemotePort1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtMBTimeout_TextChanged(object sender, EventArgs e)
        {          
            try
            {
                // The Modbus timeout is kept between 1 and 65535 by the same last-digit trimming.
                int UpLevel = 65535;
                int Downlevel = 0;

                if (int.Parse(txtMBTimeout.Text) > UpLevel)
                {
                    txtMBTimeout.Text = txtMBTimeout.Text.Substring(
                           0, txtMBTimeout.Text.Length - 1);
                    txtMBTimeout.SelectionStart = txtMBTimeout.Text.Length;
                }
                else if (int.Parse(txtMBTimeout.Text) <= Downlevel)
                {
                    txtMBTimeout.Text = txtMBTimeout.Text.Substring(
                           0, txtMBTimeout.Text.Length - 1);
                    txtMBTimeout.SelectionStart = txtMBTimeout.Text.Length;
                }
            }
            catch
            { }            
        }

        private void txtMBTimeout_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtDICount_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        /// <summary>
        /// Allows printable ASCII from 0x20 to 0x7F but ';', plus control keys. Anything else is
        /// blocked, so the name sent in the device string stays ASCII and takes no field separator.
        /// </summary>
        private void txtMBOtherName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // This test is true for characters outside 0x20 to 0x7F and for ';'. Control
            // characters fall below 0x20 but are let through by the inner check, so Backspace
            // still works.
            if (!(e.KeyChar > 0x1f && e.KeyChar < 0x80) || e.KeyChar == ';')
            {
                if (!char.IsControl(e.KeyChar))
                {
                    e.Handled = true; 
                }
            }
        }

        private void txtDICount_TextChanged(object sender, EventArgs e)
        {
             try
            {
                // Counts only have an upper limit of 32, so 0 is allowed, meaning the device has
                // none of these points. "33" is trimmed to "3".
                int UpLevel = 32;                
                if (int.Parse(txtDICount.Text) > UpLevel)
                {
                    txtDICount.Text = txtDICount.Text.Substring(
                           0, txtDICount.Text.Length - 1);
                    txtDICount.SelectionStart = txtDICount.Text.Length;
                }
            }
            catch
            { }   
        }

        private void txtDOCount_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The DO count has the same 0 to 32 limit, which keeps Convert.ToByte in
                // btnMBAdd_Click and btnMbUpdate_Click in range.
                int UpLevel = 32;
                if (int.Parse(txtDOCount.Text) > UpLevel)
                {
                    txtDOCount.Text = txtDOCount.Text.Substring(
                           0, txtDOCount.Text.Length - 1);
                    txtDOCount.SelectionStart = txtDOCount.Text.Length;
                }
            }
            catch
            { }
        }

        private void txtAICount_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The AI count has the same 0 to 32 limit. EncodeModbusCmd writes one AI type
                // field per counted channel, so this limit also caps that part of the string.
                int UpLevel = 32;                
                if (int.Parse(txtAICount.Text) > UpLevel)
                {
                    txtAICount.Text = txtAICount.Text.Substring(
                           0, txtAICount.Text.Length - 1);
                    txtAICount.SelectionStart = txtAICount.Text.Length;
                }
            }
            catch
            { }  
        }

        private void txtAOCount_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The AO count has the same 0 to 32 limit, which also bounds the AO type fields
                // EncodeModbusCmd writes.
                int UpLevel = 32;
                if (int.Parse(txtAOCount.Text) > UpLevel)
                {
                    txtAOCount.Text = txtAOCount.Text.Substring(
                           0, txtAOCount.Text.Length - 1);
                    txtAOCount.SelectionStart = txtAOCount.Text.Length;
                }
            }
            catch
            { }  
        }

        /// <summary>
        /// Count and address boxes accept only digits and control keys, so their TextChanged range
        /// checks only ever see numeric text or an empty box.
        /// </summary>
        private void txtDOCount_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtAICount_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtAOCount_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtDIAddr_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtDOAddr_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtAIAddr_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtAOAddr_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtDIAddr_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Addresses only have an upper limit of 65535, so 0 stays valid. This matches the
                // ushort fields they are converted into.
                int UpLevel = 65535;                
                if (int.Parse(txtDIAddr.Text) > UpLevel)
                {
                    txtDIAddr.Text = txtDIAddr.Text.Substring(
                           0, txtDIAddr.Text.Length - 1);
                    txtDIAddr.SelectionStart = txtDIAddr.Text.Length;
                }
            }
            catch
            { }   
        }

        private void txtDOAddr_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The DO address has the same 0 to 65535 limit as the DI address.
                int UpLevel = 65535;
                if (int.Parse(txtDOAddr.Text) > UpLevel)
                {
                    txtDOAddr.Text = txtDOAddr.Text.Substring(
                           0, txtDOAddr.Text.Length - 1);
                    txtDOAddr.SelectionStart = txtDOAddr.Text.Length;
                }
            }
            catch
            { }
        }

        private void txtAIAddr_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The AI address has the same 0 to 65535 limit.
                int UpLevel = 65535;
                if (int.Parse(txtAIAddr.Text) > UpLevel)
                {
                    txtAIAddr.Text = txtAIAddr.Text.Substring(
                           0, txtAIAddr.Text.Length - 1);
                    txtAIAddr.SelectionStart = txtAIAddr.Text.Length;
                }
            }
            catch
            { }  
        }

        private void txtAOAddr_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The AO address has the same 0 to 65535 limit, so Convert.ToUInt16 on this box
                // cannot overflow.
                int UpLevel = 65535;
                if (int.Parse(txtAOAddr.Text) > UpLevel)
                {
                    txtAOAddr.Text = txtAOAddr.Text.Substring(
                           0, txtAOAddr.Text.Length - 1);
                    txtAOAddr.SelectionStart = txtAOAddr.Text.Length;
                }
            }
            catch
            { }  
        }      
        
    }
}
