/*
 * Reads and sets the device clock over frmMain's shared serial port, and shows the time in
 * txtSMSTime. Each button handler first queries the machine ID as a login check, then calls a
 * worker (SMSTmNow, SMSTmSet or ReadSMSTime). The workers convert between a DateTime and the
 * "yyyyMMdd" and "HHmmss" strings that Setting and Getting exchange, and they keep the last value
 * in the static RptTimeInfo. Progress and status are shown on the main form's status strip. A read
 * runs by itself when the form is first shown.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using SMS_Utility.Properties;

namespace SMS_Utility
{
    public partial class frmTime : Form
    {
        // Setting Class
        public CLSSetting Setting = new CLSSetting();
        // Getting Class
        public CLSGetting Getting = new CLSGetting();
        // SMS Report Time Struct Info Class
        public static ConfigInfo.ReportTime RptTimeInfo = new ConfigInfo.ReportTime();
        // MainForm
        private frmMain MFrm;

        public frmTime(frmMain Mf)
        {
            // The culture is set before InitializeComponent so that resources.ApplyResources loads
            // the texts and layouts for the language chosen in the main form.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Mf.strLanguage);
            InitializeComponent();
            MFrm = Mf;
        }
        /// <summary>
        /// Now to set Time
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSMSTmNow_Click(object sender, EventArgs e)
        {
            string strShowMsg;
            string strMachineID, strMachineType;
            // The caller's read timeout is saved here and put back before each return, so other
            // forms sharing the static port keep their own setting.
            int timeout = frmMain.serialPort1.ReadTimeout;
            bool bSetOK = true;
            System.Resources.ResourceManager resourceManager =
              new System.Resources.ResourceManager("SMS_Utility.Properties.Resources",
              System.Reflection.Assembly.GetExecutingAssembly());

            strShowMsg = resourceManager.GetString("strSetting");
            MFrm.setlblCmdStatus(1, strShowMsg);

            // Lets the status label repaint before the blocking serial calls below hold the UI
            // thread.
            Application.DoEvents();
            MFrm.tspMainProgress.Value = 0;
            MFrm.tspMainProgress.Visible = true;
            this.Cursor = Cursors.WaitCursor;
            // This exchange uses a 1500 ms read timeout.
            frmMain.serialPort1.ReadTimeout = 1500;
            bool b = false;
            //<MB2RTU> out Mac ID
            b = Getting.getMachineID(out strMachineID, out strMachineType);
            MFrm.tspMainProgress.Value = 30;
            // A failed machine ID query is treated as not logged in: the user is told, the main
            // form logs out and this form closes. The port gets its saved read timeout back.
            if (!b)
            {
                this.Cursor = Cursors.Default;
                strShowMsg = resourceManager.GetString("strUnLogin");
                MessageBox.Show(strShowMsg);
                MFrm.tspMainProgress.Visible = false;
                MFrm.tsplblCmdStatus.Text = "";
                MFrm.logout();
                frmMain.serialPort1.ReadTimeout = timeout;
                this.Close();
                return;
            }
            MFrm.tspMainProgress.Value = 40;
            // The assignment keeps SMSTmNow's result in bSetOK for the status update that follows.
            if (true == (bSetOK = SMSTmNow()))
            {
                strShowMsg = resourceManager.GetString("strSetTimeSuccess");
                MFrm.setlblCmdStatus(1, strShowMsg);
                txtSMSTime.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                strShowMsg = resourceManager.GetString("strSetTimeFail");
                MFrm.setlblCmdStatus(0, strShowMsg);
                // Red text marks a time that was not written; black clears an earlier red.
                txtSMSTime.ForeColor = System.Drawing.Color.Red;
            }
            MFrm.tspMainProgress.Value = 80;
            if (bSetOK)
            {
                strShowMsg = resourceManager.GetString("strSetTimeSuccess");
                MFrm.setlblCmdStatus(1, strShowMsg);
            }
            else
            {
                strShowMsg = resourceManager.GetString("strSetTimeFail");
                MFrm.setlblCmdStatus(0, strShowMsg);
            }

            MFrm.tspMainProgress.Value = 100;
            MFrm.tspMainProgress.Visible = false;
            this.Cursor = Cursors.Default;
            frmMain.serialPort1.ReadTimeout = timeout;
        }

        /// <summary>
        /// Puts the PC's current time in the text box, parses it back, and sends it as date and
        /// time strings. For example, 14:05:09 becomes strSrvTime "140509". Any exception gives
        /// false.
        /// </summary>
        private bool SMSTmNow()
        {
            string strErr;
            bool bRes = false;

            try
            {
                // The '/' and ':' in the format become the current culture's separators, and
                // Convert.ToDateTime parses with that same culture, so the round trip matches.
                txtSMSTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                RptTimeInfo.dtSMSTime = Convert.ToDateTime(txtSMSTime.Text);
                string strSrvDate = RptTimeInfo.dtSMSTime.ToString("yyyyMMdd");
                string strSrvTime = RptTimeInfo.dtSMSTime.ToString("HHmmss");
                // The error text returned in strErr is not used; only the boolean result reaches
                // the caller.
                bRes = Setting.set01SMSTime(strSrvDate, strSrvTime, 1, out strErr);
            }
            catch
            {
                bRes = false;
            }
            return bRes;
        }

        private void btnSMSTmSet_Click(object sender, EventArgs e)
        {
            string strShowMsg;
            string strMachineID, strMachineType;
            int timeout = frmMain.serialPort1.ReadTimeout;
            bool bSetOK = true;
            System.Resources.ResourceManager resourceManager =
              new System.Resources.ResourceManager("SMS_Utility.Properties.Resources",
              System.Reflection.Assembly.GetExecutingAssembly());

            strShowMsg = resourceManager.GetString("strSetting");
            MFrm.setlblCmdStatus(1, strShowMsg);
            Application.DoEvents();
            MFrm.tspMainProgress.Value = 0;
            MFrm.tspMainProgress.Visible = true;
            this.Cursor = Cursors.WaitCursor;
            frmMain.serialPort1.ReadTimeout = 1500;
            // No progress step is shown for the machine ID query itself; the bar jumps from 20
            // straight to 80 after the write.
            MFrm.tspMainProgress.Value = 20;

            bool b = false;
            //20%: <MB2RTU> out Mac ID
            b = Getting.getMachineID(out strMachineID, out strMachineType);
            if (!b)
            {
                this.Cursor = Cursors.Default;
                strShowMsg = resourceManager.GetString("strUnLogin");
                MessageBox.Show(strShowMsg);
                MFrm.tspMainProgress.Visible = false;
                MFrm.tsplblCmdStatus.Text = "";
                MFrm.logout();
                frmMain.serialPort1.ReadTimeout = timeout;
                this.Close();
                return;
            }
            // Success or failure of the write of the user-entered time sets both the status text
            // and the text box colour.
            if (true == (bSetOK = SMSTmSet()))
            {
                strShowMsg = resourceManager.GetString("strSetTimeSuccess");
                MFrm.setlblCmdStatus(1, strShowMsg);
                txtSMSTime.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                strShowMsg = resourceManager.GetString("strSetTimeFail");
                MFrm.setlblCmdStatus(0, strShowMsg);
                txtSMSTime.ForeColor = System.Drawing.Color.Red;
            }
            MFrm.tspMainProgress.Value = 80;
            if (bSetOK)
            {
                strShowMsg = resourceManager.GetString("strSetTimeSuccess");
                MFrm.setlblCmdStatus(1, strShowMsg);
            }
            else
            {
                strShowMsg = resourceManager.GetString("strSetTimeFail");
                MFrm.setlblCmdStatus(0, strShowMsg);
            }
            frmMain.serialPort1.ReadTimeout = timeout;
            MFrm.tspMainProgress.Value = 100;
            MFrm.tspMainProgress.Visible = false;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Sends whatever the user typed in the masked text box instead of the PC clock.
        /// </summary>
        private bool SMSTmSet()
        {
            string strErr;
            bool bRes = false;
            try
            {
                Setting.IsSaveFile = false;
                // Incomplete or invalid text in the box makes Convert.ToDateTime throw. The catch
                // then returns false before set01SMSTime is called, so the device is not
                // contacted.
                RptTimeInfo.dtSMSTime = Convert.ToDateTime(txtSMSTime.Text);
                string strSrvDate = RptTimeInfo.dtSMSTime.ToString("yyyyMMdd");
                string strSrvTime = RptTimeInfo.dtSMSTime.ToString("HHmmss");
                bRes = Setting.set01SMSTime(strSrvDate, strSrvTime, 1, out strErr);
            }
            catch
            {
                bRes = false;
            }
            return bRes;
        }
        /// <summary>
        /// btnSMSTmRead_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSMSTmRead_Click(object sender, EventArgs e)
        {
            string strShowMsg;
            string strMachineID, strMachineType;
            System.Resources.ResourceManager resourceManager =
              new System.Resources.ResourceManager("SMS_Utility.Properties.Resources",
              System.Reflection.Assembly.GetExecutingAssembly());

            strShowMsg = resourceManager.GetString("strReading");
            MFrm.setlblCmdStatus(1, strShowMsg);

            Application.DoEvents();
            MFrm.tspMainProgress.Value = 0;
            MFrm.tspMainProgress.Visible = true;
            this.Cursor = Cursors.WaitCursor;
            // Unlike the set handlers, this path keeps the port's current read timeout.
            bool b = false;
            //<MB2RTU> out Mac ID
            b = Getting.getMachineID(out strMachineID, out strMachineType);
            // On a failed query the read path calls spClr and leaves this form open, instead of
            // logging out and closing.
            if (!b)
            {
                this.Cursor = Cursors.Default;
                strShowMsg = resourceManager.GetString("strUnLogin");
                MessageBox.Show(strShowMsg);
                MFrm.tspMainProgress.Visible = false;
                MFrm.tsplblCmdStatus.Text = "";
                MFrm.spClr();
                return;
            }
            MFrm.tspMainProgress.Value = 60;
            if (ReadSMSTime())
            {
                strShowMsg = resourceManager.GetString("strReadTimeSuccess");
                MFrm.setlblCmdStatus(1, strShowMsg);
                txtSMSTime.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                strShowMsg = resourceManager.GetString("strReadTimeFail");
                MFrm.setlblCmdStatus(0, strShowMsg);
                txtSMSTime.ForeColor = System.Drawing.Color.Red;
            }
            MFrm.tspMainProgress.Value = 100;
            MFrm.tspMainProgress.Visible = false;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 讀取時間
        /// </summary>
        /// <returns></returns>
        private bool ReadSMSTime()
        {
            string strErr;
            bool bRes = false;
            string strSrvDate, strSrvTime, strSrvTm;
            try
            {
                // Parsing runs even when getSMSTime returns false, and the text box may still
                // change; the return value then stays false. Null or short strings make Substring
                // throw, and the catch turns that into false.
                bRes = Getting.getSMSTime(out strSrvDate, out strSrvTime, out strErr);
                // Digits 0–3, 4–5 and 6–7 of the date and pairs of the time are turned into ints,
                // so leading zeros drop out. For example, time "070509" becomes "7:5:9", which
                // Convert.ToDateTime still accepts.
                strSrvTm = Convert.ToInt32(strSrvDate.Substring(0, 4)) + "/" + Convert.ToInt32(strSrvDate.Substring(4, 2))
                    + "/" + Convert.ToInt32(strSrvDate.Substring(6, 2)) + " "
                    + Convert.ToInt32(strSrvTime.Substring(0, 2)) + ":" + Convert.ToInt32(strSrvTime.Substring(2, 2)) +
                    ":" + Convert.ToInt32(strSrvTime.Substring(4, 2));
                RptTimeInfo.dtSMSTime = Convert.ToDateTime(strSrvTm);
                // Redisplays the value zero-padded in the same layout SMSTmNow writes.
                txtSMSTime.Text = RptTimeInfo.dtSMSTime.ToString("yyyy/MM/dd HH:mm:ss");
            }
            catch
            {
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// Shown is raised after the form first becomes visible, so the initial read happens with
        /// the form on screen. The handler ignores its null arguments.
        /// </summary>
        private void frmTime_Shown(object sender, EventArgs e)
        {
            // Read Time from RTU.
            this.btnSMSTmRead_Click(null, null);
        }
    }
}
