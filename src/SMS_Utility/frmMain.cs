using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using SMS_Utility.Properties;

namespace SMS_Utility
{
    /// <summary>
    /// Main window: logs in to the unit on a serial port, opens the parameter, time and event
    /// message screens, and saves or opens the open parameter screen's configuration. The port
    /// and the settings in memory are static, shared by every screen.
    /// </summary>
    public partial class frmMain : Form
    {
        #region 共用參數
        /// <summary>
        /// The unit's port; open only while logged in. Replies end with the default NewLine "\n".
        /// </summary>
        public static SerialPort serialPort1 = new SerialPort() { ReadTimeout = 1000 };
        public static ConfigInfo.SYS_INFO M_SysInfo = new ConfigInfo.SYS_INFO();
        public static ConfigInfo.DI_Trigger[] M_DIInfo = NewTable<ConfigInfo.DI_Trigger>((int)Global.uiDIChSize);
        public static ConfigInfo.AI_Trigger[] M_AIInfo = NewTable<ConfigInfo.AI_Trigger>((int)Global.uiAIChSize);
        public static ConfigInfo.Device_Status M_DeviceStatus = new ConfigInfo.Device_Status();

        /// <summary>
        /// Slots 0 to SystemEvtNum - 1 are the system events; DI n has its message at n + SystemEvtNum.
        /// </summary>
        public static int SystemEvtNum = 6;
        public static ConfigInfo.Event_Msg[] EvtMsg = NewTable<ConfigInfo.Event_Msg>(16);
        public static string[] strCurSystemEvt = new string[SystemEvtNum];
        public static string[] strSystemEvtMsg_EN = NumberedNames("System event ");
        public static string[] strSystemEvtMsg_CHT = NumberedNames("系統事件 ");
        public static string[] strSystemEvtMsg_CHS = NumberedNames("系统事件 ");

        /// <summary>
        /// Status codes of setlblCmdStatus.
        /// </summary>
        public enum MainStatusEnumeration
        {
            Fail = 0,
            Success = 1
        }
        #endregion

        /// <summary>
        /// The longest DI event message frmEvtMsg accepts.
        /// </summary>
        private const int iMaxEvtMsgLen = 70;

        public string strLanguage = Settings.Default.DefaultLang;
        public CLSSetting Setting = new CLSSetting();
        private bool bLogin = false;
        // The parameter screen that is open, if any; only one is open at a time.
        private frmParam m_frmParam = null;
        private frmParameters m_frmParameters = null;

        public frmMain()
        {
            InitializeComponent();
            for (int i = 0; i < Global.uiDIChSize; i++)
            {
                ToolStripMenuItem mnuDI = new ToolStripMenuItem("DI " + i);
                mnuDI.Tag = i;
                mnuDI.Click += new EventHandler(this.mnuDIEvtMsg_Click);
                mnuEvtMsg.DropDownItems.Add(mnuDI);
            }
            SetLoginState(false);
        }

        private static T[] NewTable<T>(int iLen) where T : new()
        {
            T[] table = new T[iLen];
            for (int i = 0; i < iLen; i++)
            {
                table[i] = new T();
            }
            return table;
        }

        private static string[] NumberedNames(string strName)
        {
            string[] strNames = new string[SystemEvtNum];
            for (int i = 0; i < SystemEvtNum; i++)
            {
                strNames[i] = strName + i;
            }
            return strNames;
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            cbPort.Items.AddRange(SerialPort.GetPortNames());
            if (cbPort.Items.Count > 0)
            {
                cbPort.SelectedIndex = 0;
            }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bLogin)
            {
                logout();
            }
        }

        #region 狀態列
        /// <summary>
        /// Shows a command result on the status bar: normal colour for 1, red for 0.
        /// </summary>
        public void setlblCmdStatus(uint status, string text)
        {
            tsplblCmdStatus.ForeColor = (status == (uint)MainStatusEnumeration.Success) ? SystemColors.ControlText : Color.Red;
            tsplblCmdStatus.Text = text;
        }
        #endregion

        #region 登入
        private void SetLoginState(bool bState)
        {
            bLogin = bState;
            btnLogin.Text = bState ? Resources.strLabelLogout : Resources.strLabelLogin;
            cbPort.Enabled = !bState;
            MDevice.Enabled = bState;
        }

        /// <summary>
        /// Login opens the chosen port and tells the unit; Logout tells it and closes the port.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            string strReport;

            if (bLogin)
            {
                logout();
                return;
            }
            try
            {
                serialPort1.PortName = cbPort.Text;
                serialPort1.Open();
            }
            catch
            {
                setlblCmdStatus((uint)MainStatusEnumeration.Fail, Resources.strNotConnectToDevice);
                return;
            }
            if (Setting.set98IsLoginFlag(1, out strReport) == 1)
            {
                SetLoginState(true);
                setlblCmdStatus((uint)MainStatusEnumeration.Success, Resources.strLoggedon);
            }
            else
            {
                serialPort1.Close();
                setlblCmdStatus((uint)MainStatusEnumeration.Fail, Resources.strNotConnectToDevice);
            }
        }

        /// <summary>
        /// Leaves the logged-in state and closes the port, also when the unit stopped answering.
        /// </summary>
        public void logout()
        {
            string strReport;

            if (serialPort1.IsOpen)
            {
                Setting.set98IsLoginFlag(0, out strReport);
                serialPort1.Close();
            }
            SetLoginState(false);
            tsplblCmdStatus.Text = "";
        }

        /// <summary>
        /// Drops whatever is left in the port's buffers after a failed link check.
        /// </summary>
        public void spClr()
        {
            if (serialPort1.IsOpen)
            {
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
            }
        }
        #endregion

        #region 開啟畫面
        private bool ParamScreenOpen()
        {
            return (m_frmParam != null) || (m_frmParameters != null);
        }

        private void mnuParam_Click(object sender, EventArgs e)
        {
            if (ParamScreenOpen())
            {
                return;
            }
            m_frmParam = new frmParam(this);
            m_frmParam.MdiParent = this;
            m_frmParam.FormClosed += delegate { m_frmParam = null; };
            m_frmParam.Show();
        }

        private void mnuParameters_Click(object sender, EventArgs e)
        {
            if (ParamScreenOpen())
            {
                return;
            }
            m_frmParameters = new frmParameters(this);
            m_frmParameters.MdiParent = this;
            m_frmParameters.FormClosed += delegate { m_frmParameters = null; };
            m_frmParameters.Show();
        }

        private void mnuTime_Click(object sender, EventArgs e)
        {
            new frmTime(this).ShowDialog();
        }

        /// <summary>
        /// Edits a DI's event message; a changed message is sent to the unit, in the hex form for
        /// the Chinese UI languages.
        /// </summary>
        private void mnuDIEvtMsg_Click(object sender, EventArgs e)
        {
            string strReport;
            bool bRes;
            int iEvt = (int)((ToolStripMenuItem)sender).Tag + SystemEvtNum;
            string strOld = EvtMsg[iEvt].cMessage;

            new frmEvtMsg(this, iEvt - SystemEvtNum, iMaxEvtMsgLen).ShowDialog();
            if (EvtMsg[iEvt].cMessage == strOld)
            {
                return;
            }
            if (strLanguage == "en")
            {
                bRes = Setting.set49EventMsg((uint)iEvt, EvtMsg[iEvt].cMessage, out strReport);
            }
            else
            {
                bRes = Setting.set49EventMsgU((uint)iEvt, 1, EvtMsg[iEvt].cMessage, out strReport);
            }
            setlblCmdStatus(bRes ? 1u : 0u, bRes ? Resources.strDownloadSuccess : Resources.strDownloadFail);
        }
        #endregion

        #region 設定檔
        private void mnuSaveConfig_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Filter = "csv (*.csv)|*.csv";
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                SaveConfig(dlgSave.FileName);
            }
        }

        private void mnuOpenConfig_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = "csv (*.csv)|*.csv";
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                OpenConfig(dlgOpen.FileName);
            }
        }

        /// <summary>
        /// Writes the open screen's settings as the command lines RamtoMachine(true) stores, one
        /// per line in slot order. The next Write to Device (RamtoMachine(false)) leaves save mode.
        /// </summary>
        public void SaveConfig(string strFile)
        {
            CLSSetting ScreenSetting = (m_frmParam != null) ? m_frmParam.Setting : m_frmParameters.Setting;

            Array.Clear(ScreenSetting.strSaveCmd, 0, ScreenSetting.strSaveCmd.Length);
            try
            {
                if (m_frmParam != null)
                {
                    m_frmParam.RamtoMachine(true);
                }
                else
                {
                    m_frmParameters.HMItoRam();
                    m_frmParameters.RamtoMachine(true);
                }
                File.WriteAllLines(strFile, Array.FindAll(ScreenSetting.strSaveCmd, s => s != null));
                setlblCmdStatus((uint)MainStatusEnumeration.Success, Resources.strSaveCsvSuccess);
            }
            catch
            {
                setlblCmdStatus((uint)MainStatusEnumeration.Fail, Resources.strSaveCsvFail);
            }
        }

        /// <summary>
        /// Reads a saved configuration into the open screen, after checking that every line is a
        /// command.
        /// </summary>
        public void OpenConfig(string strFile)
        {
            string[] strLines;

            try
            {
                strLines = File.ReadAllLines(strFile);
            }
            catch
            {
                setlblCmdStatus((uint)MainStatusEnumeration.Fail, Resources.strImportFail);
                return;
            }
            if (Array.Exists(strLines, s => !s.StartsWith("@")))
            {
                setlblCmdStatus((uint)MainStatusEnumeration.Fail, Resources.strImportFormatUnMach);
                return;
            }
            if (m_frmParam != null)
            {
                // Keeps the timer from copying the old grid cells over the lines read.
                Global.bReadFromMachine = 1;
                Array.ForEach(strLines, m_frmParam.Encode_Command);
                m_frmParam.ShowRightDGV();
                Global.bReadFromMachine = 0;
            }
            else
            {
                Array.ForEach(strLines, m_frmParameters.Encode_Command);
            }
            setlblCmdStatus((uint)MainStatusEnumeration.Success, Resources.strImportFinished);
        }
        #endregion
    }
}
