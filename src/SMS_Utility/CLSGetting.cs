using System;

namespace SMS_Utility
{
    /// <summary>
    /// Reads settings back from the unit. Each getter sends the tag of the matching setter alone
    /// and reads one reply line, "tag;OK;values...". A getter returns true only when field [1] is
    /// "OK" and the values it needs are there; otherwise its value outs are null and strReport
    /// holds the raw reply or the exception message.
    /// </summary>
    public class CLSGetting
    {
        #region 參數設定
        /// <summary>
        /// Field separator of the replies; the parameter screens split command lines on it too.
        /// </summary>
        public char chrSplit = ';';
        private string strEnd = "\r";
        #endregion

        #region 讀取指令
        /// <summary>
        /// Sends one tag and returns the whole split reply, whose values start at index 2, when
        /// the reply is "OK" and holds at least iValues values; null otherwise.
        /// </summary>
        private string[] GetCmd(string strCmd, int iValues, out string strReport)
        {
            try
            {
                frmMain.serialPort1.Write(strCmd + strEnd);
                strReport = frmMain.serialPort1.ReadLine();
                string[] strGet;
                //確認參數
                strGet = strReport.Split(chrSplit);
                if (strGet.Length < 2 + iValues || strGet[1] != "OK")
                {
                    return null;
                }
                else
                {
                    return strGet;
                }
            }
            catch (Exception e)
            {
                strReport = e.Message;
                return null;
            }
        }
        /// <summary>
        /// Reads a setting of one value.
        /// </summary>
        private bool GetValue(string strCmd, out string strValue, out string strReport)
        {
            string[] strGet = GetCmd(strCmd, 1, out strReport);
            strValue = (strGet == null) ? null : strGet[2];
            return strGet != null;
        }
        /// <summary>
        /// Reads a setting of two values.
        /// </summary>
        private bool GetValues(string strCmd, out string strValue1, out string strValue2, out string strReport)
        {
            string[] strGet = GetCmd(strCmd, 2, out strReport);
            strValue1 = (strGet == null) ? null : strGet[2];
            strValue2 = (strGet == null) ? null : strGet[3];
            return strGet != null;
        }
        /// <summary>
        /// Reads a setting whose empty value travels as "(-CLR)", which is given back as "".
        /// </summary>
        private bool GetClearable(string strCmd, out string strValue, out string strReport)
        {
            bool bRes = GetValue(strCmd, out strValue, out strReport);
            if (strValue == "(-CLR)")
            {
                strValue = "";
            }
            return bRes;
        }
        /// <summary>
        /// Reads a setting of several values; args keeps the whole split reply.
        /// </summary>
        private bool GetArgs(string strCmd, int iValues, out string[] args, out string strReport)
        {
            args = GetCmd(strCmd, iValues, out strReport);
            return args != null;
        }
        #endregion

        public bool getMachineID(out string mID, out string strReport)
        {
            return GetValue("@STAN", out mID, out strReport);
        }
        /// <summary>
        /// @RTUTM carries the send time and the heartbeat time.
        /// </summary>
        public bool getMBScantime(out string mID, out string mID1, out string strReport)
        {
            return GetValues("@RTUTM", out mID, out mID1, out strReport);
        }
        public bool getHeartbeatTime(out string mID, out string strReport)
        {
            return GetValue("@HBTIME", out mID, out strReport);
        }
        public bool getConMethod(out string mID, out string strReport)
        {
            return GetValue("@CONMETHOD", out mID, out strReport);
        }
        public bool getGUsername(out string mID, out string strReport)
        {
            return GetClearable("@GUSERNAME", out mID, out strReport);
        }
        public bool getGPassword(out string mID, out string strReport)
        {
            return GetClearable("@GPASSWORD", out mID, out strReport);
        }
        public bool getGAPN(out string mID, out string strReport)
        {
            return GetValue("@GAPN", out mID, out strReport);
        }
        public bool getDNS(out string mID, out string strReport)
        {
            return GetValue("@DNS", out mID, out strReport);
        }
        public bool getRemoteIP1(out string mID, out string strReport)
        {
            return GetValue("@REMOTEIP1", out mID, out strReport);
        }
        public bool getRemotePort1(out string mID, out string strReport)
        {
            return GetValue("@REMOTEPORT1", out mID, out strReport);
        }
        public bool getMBBaudrate(out string mID, out string strReport)
        {
            return GetValue("@MBBAUDRATE", out mID, out strReport);
        }
        public bool getMBTimeout(out string mID, out string strReport)
        {
            return GetValue("@MBTIMEOUT", out mID, out strReport);
        }
        public bool getEnGPS(out string mID, out string strReport)
        {
            return GetValue("@ENGPS", out mID, out strReport);
        }
        public bool getEthIP(out string mID, out string strReport)
        {
            return GetValue("@ETHIP", out mID, out strReport);
        }
        public bool getEthMask(out string mID, out string strReport)
        {
            return GetValue("@ETHMASK", out mID, out strReport);
        }
        public bool getEthGateway(out string mID, out string strReport)
        {
            return GetValue("@ETHGATEWAY", out mID, out strReport);
        }
        public bool getMBParity(out string mID, out string strReport)
        {
            return GetValue("@MBPARITY", out mID, out strReport);
        }
        public bool getMBDataBit(out string mID, out string strReport)
        {
            return GetValue("@MBDATABIT", out mID, out strReport);
        }
        public bool getMBStopBit(out string mID, out string strReport)
        {
            return GetValue("@MBSTOPBIT", out mID, out strReport);
        }
        public bool getEnLCD(out string mID, out string strReport)
        {
            return GetValue("@ENLCD", out mID, out strReport);
        }
        public bool getEnSD(out string mID, out string strReport)
        {
            return GetValue("@ENSD", out mID, out strReport);
        }
        public bool getMBInterTime(out string mID, out string strReport)
        {
            return GetValue("@MBINTERTIME", out mID, out strReport);
        }
        public bool getSleepCycle(out string mID, out string strReport)
        {
            return GetValue("@SLEEPCYCLE", out mID, out strReport);
        }
        public bool getRegTO(out string mID, out string strReport)
        {
            return GetValue("@REGTO", out mID, out strReport);
        }
        public bool getGPSTO(out string mID, out string strReport)
        {
            return GetValue("@GPSTO", out mID, out strReport);
        }
        public bool getCtrlTime(out string mID, out string strReport)
        {
            return GetValue("@CTRLTIME", out mID, out strReport);
        }
        public bool getMBNum(out string mID, out string strReport)
        {
            return GetValue("@MBNUM", out mID, out strReport);
        }

        /// <summary>
        /// Modbus device iChNo of the tree screen: name, slave and the DI/DO/AI/AO address and
        /// count pairs, then the type and format tails.
        /// </summary>
        public bool getMBDev(out string[] args, int iChNo, out string strReport)
        {
            return GetArgs("@MBDEV" + iChNo, 10, out args, out strReport);
        }
        /// <summary>
        /// DI channel iChNo: type, trigger and recovery times, then DO 0..2 type and time.
        /// </summary>
        public bool getDITrigger(out string[] args, int iChNo, out string strReport)
        {
            return GetArgs("@DITRIGGER" + iChNo, 9, out args, out strReport);
        }
        /// <summary>
        /// AI channel iChNo: the high block of 9 values, then the low block of 9.
        /// </summary>
        public bool getAITrigger(out string[] args, int iChNo, out string strReport)
        {
            return GetArgs("@AITRIGGER" + iChNo, 18, out args, out strReport);
        }
        /// <summary>
        /// The whole Modbus device list of the tabbed screen: the count, then each device.
        /// </summary>
        public bool getMBDevice(out string[] args, out string strReport)
        {
            return GetArgs("@MBDEVICE", 1, out args, out strReport);
        }
        /// <summary>
        /// The unit's clock as yyyyMMdd and HHmmss.
        /// </summary>
        public bool getSMSTime(out string strYMD, out string strHMS, out string strReport)
        {
            return GetValues("@TIME", out strYMD, out strHMS, out strReport);
        }
        /// <summary>
        /// [2] Modbus device count, [3] GPRS, [4] Ethernet, [5..14] Modbus devices 0..9, [15] SD.
        /// </summary>
        public bool getDeviceStatus(out string[] args, out string strReport)
        {
            return GetArgs("@DEVSTATUS", 14, out args, out strReport);
        }
    }
}
