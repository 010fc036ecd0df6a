/*
 * Builds text commands for a device on a serial line and either sends them at once or stores them
 * for later, depending on the public IsSaveFile flag. Each public setter forms a string from a
 * keyword starting with @, a ';' separator and its arguments. When IsSaveFile is true, most
 * setters write that string into a fixed slot of strSaveCmd and return success without touching
 * the port; otherwise they hand it to one of three private helpers. The helpers write to
 * frmMain.serialPort1, read one reply line and judge success by whether a chosen ';'-separated
 * field of that reply equals OK. The debug, reset, default-settings, PIN, delete and DO-control
 * calls skip IsSaveFile and always talk to the port, and the setters ending in U send their text
 * as ASCII hex digits instead of raw characters.
 */
using System;
using System.Text;

namespace SMS_Utility
{
    /// <summary>
    /// Holds no port of its own. Each call does one write and then one or more ReadLine calls on
    /// the shared frmMain.serialPort1, so a reply is matched to its command only by the order of
    /// the calls.
    /// </summary>
    public class CLSSetting
    {
        #region 參數設定
        /// <summary>
        /// strSplit joins outgoing fields and chrSplit splits replies. Both must stay the same
        /// character, or built commands and parsed replies would disagree on where fields start.
        /// </summary>
        private string strSplit = ";";
        private char chrSplit = ';';

        /// <summary>
        /// strEnd ends text commands and cEnd ends the byte commands built by the U setters. Both
        /// are ASCII 13, the carriage return, and they must stay equal so that both paths end a
        /// command the same way.
        /// </summary>
        private string strEnd = "\r";
        private byte cEnd = 13;

        /// <summary>
        /// When true, the recording setters only store their command in strSaveCmd and return true
        /// with a null report. The caller sets this flag; nothing in this class changes it.
        /// </summary>
        public bool IsSaveFile;
        public string[] strSaveCmd = new string[100];
        #endregion

        #region 設定指令
        /// <summary>
        /// Sends strCmd followed by the carriage return, reads one reply line, and returns true
        /// only when the third ';'-separated field is exactly OK. For example, a reply of 'A;B;OK'
        /// splits into three fields and index 2 is OK. strReport carries the raw reply whether the
        /// check passes or fails, or the exception message if anything throws.
        /// </summary>
        private bool SetCmd(string strCmd, out string strReport)
        {
            try
            {
                // ReadLine blocks until the port's newline arrives or its read timeout runs out. A
                // timeout throws and is handled by the catch below.
                frmMain.serialPort1.Write(strCmd + strEnd);
                strReport = frmMain.serialPort1.ReadLine();
                string[] strGet;
                //確認參數
                strGet = strReport.Split(chrSplit);
                // A reply with fewer than three fields throws IndexOutOfRangeException here; the
                // catch turns it into false with the exception text as the report. The comparison
                // is case-sensitive, so 'ok' fails.
                if (strGet[2] != "OK")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                // The out parameter must be assigned on every path, so the catch replaces any
                // reply already read with the error message.
                strReport = e.Message;
                return false;
            }
        }
        private bool SetCmd1(string strCmd, out string strReport)
        {
            try
            {
                frmMain.serialPort1.Write(strCmd + strEnd);
                strReport = frmMain.serialPort1.ReadLine();
                string[] strGet;
                //確認參數
                strGet = strReport.Split(chrSplit);
                // Needs at least two fields. A shorter reply throws, and the failure is reported
                // through the catch with the exception message.
                if (strGet[1] != "OK")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                strReport = e.Message;
                return false;
            }
        }
        /// <summary>
        /// Writes a byte array that already ends with its own terminator, so nothing is added here.
        /// The reply is checked on its third field, as in SetCmd. Only the hex-encoding U setters
        /// call this helper.
        /// </summary>
        private bool SetCmdByte(byte[] bCmd, out string strReport)
        {
            try
            {
                // Sends the whole array, including the trailing cEnd byte that the caller placed
                // at its last index.
                frmMain.serialPort1.Write(bCmd, 0, bCmd.Length);
                strReport = frmMain.serialPort1.ReadLine();
                string[] strGet;
                //確認參數
                strGet = strReport.Split(chrSplit);
                if (strGet[2] != "OK")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                strReport = e.Message;
                return false;
            }
        }
        #endregion

        public bool set99Debug(UInt32 iEnb, out string strReport)
        {
            try
            {
                string strCmd;
                strCmd = "@DEBUG" + strSplit + iEnb;
                // The terminator is added here rather than by a helper because this method writes
                // to the port itself.
                strCmd = strCmd + strEnd;
                frmMain.serialPort1.Write(strCmd);
                string xRead;
                // The do-while always reads at least one line, so the call waits for a reply even
                // when nothing is pending. It keeps reading only while bytes are already buffered;
                // a line that arrives after that check stays in the buffer for the next ReadLine
                // of any method.
                do
                {
                    xRead = frmMain.serialPort1.ReadLine();
                } while (frmMain.serialPort1.BytesToRead > 0);

                strReport = null;
                return true;
            }
            catch
            {
                strReport = null;
                return false;
            }
        }

        /// <summary>
        /// Always sends, ignoring IsSaveFile. It maps SetCmd's result to 1 for success and -1 for
        /// any failure, so it never returns 0.
        /// </summary>
        public int set98IsLoginFlag(int iFlag, out string strReport)
        {
            string strCmd;
            strCmd = "@ISLOGIN" + strSplit + iFlag;
            if (SetCmd(strCmd, out strReport))
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        public bool set00MachineID(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@STAN" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[0] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 1. set01SMSTime writes the same slot, so in save mode the later of the two
        /// calls wins.
        /// </summary>
        public bool set01SendTime(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@SENDTIME" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[1] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// An empty name is sent as the literal (-CLR), the same value that DeleteEventRD and
        /// DeleteAptRD send. A null mID throws NullReferenceException at the Length check, and this
        /// method does not catch it.
        /// </summary>
        public bool set02GUsername(string mID, out string strReport)
        {
            string strCmd;
            if (mID.Length == 0)
            {
                mID = "(-CLR)";
            }

            strCmd = "@GUSERNAME" + strSplit + mID;

            if (IsSaveFile == true)
            {
                strSaveCmd[2] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Replaces an empty value with (-CLR), as set02GUsername does. Slot 3 is also written by
        /// set03NewPassword.
        /// </summary>
        public bool set03GPassword(string mID, out string strReport)
        {
            string strCmd;
            if (mID.Length == 0)
            {
                mID = "(-CLR)";
            }

            strCmd = "@GPASSWORD" + strSplit + mID;

            if (IsSaveFile == true)
            {
                strSaveCmd[3] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 4, which set04PhoInfo also writes when iNo is 0.
        /// </summary>
        public bool set04GAPN(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@GAPN" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[4] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 5, which set04PhoInfo also writes when iNo is 1.
        /// </summary>
        public bool set05DNS(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@DNS" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[5] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 6 in save mode; replies are checked on field 2 through SetCmd.
        /// </summary>
        public bool set06RemoteIP1(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@REMOTEIP1" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[6] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 7, the last slot that set04PhoInfo can reach for iNo up to 3.
        /// </summary>
        public bool set07RemotePort1(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@REMOTEPORT1" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[7] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Uses slot 8, which set08GiftDiffNum also writes when iCounterNum is 0.
        /// </summary>
        public bool set08MBBaudrate(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@MBBAUDRATE" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[8] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 9, which set08GiftDiffNum also writes when iCounterNum is 1.
        /// </summary>
        public bool set09MBTimeOut(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@MBTIMEOUT" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[9] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool set10MBScanTime(string mID, string mID1, out string strReport)
        {
            string strCmd;
            strCmd = "@RTUTM" + strSplit + mID + strSplit +mID1;
            if (IsSaveFile == true)
            {
                strSaveCmd[10] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Unlike its neighbours, this setter checks the reply with SetCmd1, so success is read
        /// from the second field. It uses slot 11.
        /// </summary>
        public bool set11Modbus(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@MBDEVICE" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[11] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd1(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool set12Save(out string strReport)
        {
            string strCmd;

            strCmd = "@SAVE";
            if (IsSaveFile == true)
            {
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd1(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Uses slot 13; slot 12 is never written by any setter in this class.
        /// </summary>
        public bool set13EnGPS(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@ENGPS" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[13] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 14 and follows the same send-or-store pattern.
        /// </summary>
        public bool set14HeartTime(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@HBTIME" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[14] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 15, which set09AutoReportDay also writes.
        /// </summary>
        public bool set15ConMethod(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@CONMETHOD" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[15] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 16, which set10Language also writes.
        /// </summary>
        public bool set16EthIP(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@ETHIP" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[16] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 17, which set11OpenTime also writes.
        /// </summary>
        public bool set17EthMask(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@ETHMASK" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[17] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 18, which set12BATAlert also writes.
        /// </summary>
        public bool set18EthGateway(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@ETHGATEWAY" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[18] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool setDITrigger(string mID, int iChNo, out string strReport)
        {
            string strCmd;
            int iIndex = 19;
            strCmd = "@DITRIGGER" + mID;
            iIndex = iIndex + iChNo;
            if (IsSaveFile == true)
            {
                strSaveCmd[iIndex] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd1(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool setAITrigger(string mID, int iChNo, out string strReport)
        {
            string strCmd;
            int iIndex = 22;
            strCmd = "@AITRIGGER" + mID;
            iIndex = iIndex + iChNo;
            if (IsSaveFile == true)
            {
                strSaveCmd[iIndex] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd1(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 30 in save mode; otherwise the reply is checked on field 2.
        /// </summary>
        public bool set30MBParity(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@MBPARITY" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[30] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 31.
        /// </summary>
        public bool set31MBDataBit(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@MBDATABIT" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[31] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 32.
        /// </summary>
        public bool set32MBStopBit(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@MBSTOPBIT" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[32] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 33.
        /// </summary>
        public bool set33EnLCD(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@ENLCD" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[33] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 34.
        /// </summary>
        public bool set34EnSD(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@ENSD" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[34] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 35, which set29DIDescription and its U variant also write for channel 0.
        /// </summary>
        public bool set35MBInterTime(string mID, out string strReport)
        {
            string strCmd;
            strCmd = "@MBINTERTIME" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[35] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }



        /// <summary>
        /// Uses slot 36, held in a local. Unlike setMBDev, no channel number is added to it.
        /// </summary>
        public bool setModbusNum(string mID, out string strReport)
        {
            string strCmd;
            int iIndex = 36;
            strCmd = "@MBNUM" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[iIndex] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Joins the keyword and mID with no separator. The slot is 37 plus iChNo, so with 100
        /// slots iChNo can be at most 62 in save mode. Replies are checked on field 1.
        /// </summary>
        public bool setMBDev(string mID, int iChNo, out string strReport)
        {
            string strCmd;
            int iIndex = 37;
            strCmd = "@MBDEV" + mID;
            iIndex = iIndex + iChNo;
            if (IsSaveFile == true)
            {
                strSaveCmd[iIndex] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd1(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        
        public bool setDefaultSettings(out string strReport)
        {
            string strCmd;

            strCmd = "@CLREEP2;ON";
            if (!SetCmd(strCmd, out strReport))
            {
                return false;
            }
            return true;
        }
        public bool setResetG45(out string strReport)
        {
            string strCmd;

            strCmd = "@RESETG45";
            if (!SetCmd(strCmd, out strReport))
            {
                return false;
            }
            return true;
        }
        public bool setShowDebugInfo(string mID, out string strReport)
        {
            string strCmd;

            strCmd = "@DEBUG4" + strSplit + mID;
            if (!SetCmd(strCmd, out strReport))
            {
                return false;
            }
            return true;
        }
        public bool setShowDebugInfo5(string mID, out string strReport)
        {
            string strCmd;

            strCmd = "@DEBUG5" + strSplit + mID;
            if (!SetCmd(strCmd, out strReport))
            {
                return false;
            }
            return true;
        }
       

        /// <summary>
        /// Uses slot 66; the slots between 36 plus channels and 66 are filled by the DI, DO and
        /// event setters further down.
        /// </summary>
        public bool set66SleepCycle(string mID, out string strReport)
        {
            string strCmd;

            strCmd = "@SLEEPCYCLE" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[66] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 67.
        /// </summary>
        public bool set67RegTO(string mID, out string strReport)
        {
            string strCmd;

            strCmd = "@REGTO" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[67] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 68.
        /// </summary>
        public bool set68GPSTO(string mID, out string strReport)
        {
            string strCmd;

            strCmd = "@GPSTO" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[68] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses slot 69; slots 70 and 71 are never written by any setter here.
        /// </summary>
        public bool set69CtrlTime(string mID, out string strReport)
        {
            string strCmd;

            strCmd = "@CTRLTIME" + strSplit + mID;
            if (IsSaveFile == true)
            {
                strSaveCmd[69] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }




        public bool set01SMSTime(string strYMD, string strHMS, uint iAdjRptTime, out string strReport)
        {
            string strCmd;

            if (iAdjRptTime == 0x01)
            {
                strCmd = "@TIME" + strSplit + strYMD + strSplit + strHMS + strSplit + iAdjRptTime;
            }
            else
            {
                strCmd = "@TIME" + strSplit + strYMD + strSplit + strHMS;
            }
            if (IsSaveFile == true)
            {
                strSaveCmd[1] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool set02SIMNumber(string strSIMNum, out string strReport)
        {
            string strCmd;

            strCmd = "@SIMNUM" + strSplit + strSIMNum;
            if (IsSaveFile == true)
            {
                strSaveCmd[2] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Sends the old and new password in one command as two ';'-separated fields. The string is
        /// stored in slot 3.
        /// </summary>
        public bool set03NewPassword(string strOldPwd, string strNewPwd, out string strReport)
        {
            string strCmd;

            strCmd = "@PASS" + strSplit + strOldPwd + strSplit + strNewPwd;
            if (IsSaveFile == true)
            {
                strSaveCmd[3] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Turns the hex bit mask in RptAuthority into six '0' or '1' characters, lowest bit first,
        /// and sends them after the number. The save slot is 4 plus iNo.
        /// </summary>
        public bool set04PhoInfo(UInt32 iNo, string strNum, string RptAuthority, out string strReport)
        {
            string strCmd;
            // Parses the string as base 16, so '05' becomes 5. An invalid string throws
            // FormatException, which this method does not catch, before anything is sent or
            // stored.
            UInt32 iAuthority = Convert.ToUInt32(RptAuthority, 16);
            // Resets the string so the loop can build the bit string from scratch. C# treats the
            // null as empty on the first concatenation.
            RptAuthority = null;
            // Reads bits 0 to 5 in order: 5 (binary 101) gives '101000', and 0x3F gives '111111'.
            // Bits 6 and above are dropped.
            for (int i = 0; i < 6; i++)
            {
                if ((iAuthority & (0x1 << i)) != 0)
                {
                    RptAuthority = RptAuthority + "1";
                }
                else
                {
                    RptAuthority = RptAuthority + "0";
                }
            }


            // The index goes straight after @PHO with no separator. For example, iNo 2, '123' and
            // '101000' give '@PHO2;123;101000'.
            strCmd = "@PHO" + iNo + strSplit + strNum + strSplit + RptAuthority;
            if (IsSaveFile == true)
            {
                // Uses a uint index: iNo 0 goes to slot 4 and iNo 3 to slot 7, the same slots as
                // set04GAPN through set07RemotePort1. An iNo of 96 or more is out of range and
                // throws.
                strSaveCmd[4u + iNo] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool set08GiftDiffNum(UInt32 iCounterNum, uint iNum, uint iEnb, out string strReport)
        {
            string strCmd;

            strCmd = "@CTALM" + iCounterNum + strSplit + iNum + strSplit + iEnb;
            if (IsSaveFile == true)
            {
                strSaveCmd[8u + iCounterNum] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Sends the day, time text and flag as three fields. The string is stored in slot 15,
        /// shared with set15ConMethod.
        /// </summary>
        public bool set09AutoReportDay(UInt32 iDay, string strHMD, UInt32 iEnb, out string strReport)
        {
            string strCmd;

            strCmd = "@ADAY" + strSplit + iDay + strSplit + strHMD + strSplit + iEnb;
            if (IsSaveFile == true)
            {
                strSaveCmd[15] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Sends the language number as decimal text. The string is stored in slot 16, shared with
        /// set16EthIP.
        /// </summary>
        public bool set10Language(UInt32 iLangID, out string strReport)
        {
            string strCmd;

            strCmd = "@LANG" + strSplit + iLangID;
            if (IsSaveFile == true)
            {
                strSaveCmd[16] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }


        /// <summary>
        /// Stores the string in slot 17, shared with set17EthMask.
        /// </summary>
        public bool set11OpenTime(string strTime, UInt32 iEnb, out string strReport)
        {
            string strCmd;

            strCmd = "@STR" + strSplit + strTime + strSplit + iEnb;
            if (IsSaveFile == true)
            {
                strSaveCmd[17] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (SetCmd(strCmd, out strReport))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Works like the other setters but tests the negated result. The string is stored in slot
        /// 18, shared with set18EthGateway.
        /// </summary>
        public bool set12BATAlert(UInt32 iPercent, uint iEnb, out string strReport)
        {
            string strCmd;
            strCmd = "@SETBAT" + strSplit + iPercent + strSplit + iEnb;

            if (IsSaveFile == true)
            {
                strSaveCmd[18] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (!SetCmd(strCmd, out strReport))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public bool set13Counters(uint iCh, UInt64 iVal, out string strReport)
        {
            string strCmd;

            strCmd = "@CN" + iCh + strSplit + iVal;
            if (IsSaveFile == true)
            {
                strSaveCmd[19u + iCh] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (!SetCmd(strCmd, out strReport))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public bool set19DIType(uint iCh, uint iVal, uint iIsDoEnb, uint iDOCh, uint iSec, uint iDIHoldSec, out string strReport)
        {
            string strCmd;

            strCmd = "@DIS" + iCh + strSplit + iVal + strSplit + iIsDoEnb + strSplit + iDOCh + strSplit + iSec + strSplit + iDIHoldSec;
            if (IsSaveFile == true)
            {
                strSaveCmd[25u + iCh] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (!SetCmd(strCmd, out strReport))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        /// <summary>
        /// Sends the description as plain text. The slot is 35 plus iCh, the same slot that
        /// set29DIDescriptionU writes.
        /// </summary>
        public bool set29DIDescription(uint iCh, string strDescription, out string strReport)
        {
            string strCmd;

            strCmd = "@DINE" + iCh + strSplit + strDescription;
            if (IsSaveFile == true)
            {
                strSaveCmd[35u + iCh] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (!SetCmd(strCmd, out strReport))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public bool set29DIDescriptionU(uint iCh, uint iLang, string strDescription, out string strReport)
        {
            string strCmd;
            int i;
            strCmd = "@DINU" + iCh + strSplit;
            byte[] bCmd;
            if (iLang == 0x01)
            {
                // Length*2 is enough for the UTF-16 bytes, because each char is one 16-bit code
                // unit.
                byte[] bCmd2 = new byte[strDescription.Length * 2];
                Encoding.Unicode.GetBytes(strDescription, 0, strDescription.Length, bCmd2, 0);
                // Sizes the array as the prefix, four hex digits per char and one CR byte. The
                // prefix '@DINU1;' (7 bytes) with 'AB' gives 7+8+1 = 16 bytes.
                bCmd = new byte[strCmd.Length + (strDescription.Length * 2 * 2) + 1];
                // The prefix goes first. It holds only ASCII characters, so strCmd.Length equals
                // its byte count and marks where the hex digits start.
                Encoding.ASCII.GetBytes(strCmd, 0, strCmd.Length, bCmd, 0);
                // Each source byte fills two places, high nibble first. Values 0 to 9 become '0'
                // to '9' by adding 0x30, and 10 to 15 become 'A' to 'F' by adding 0x37. 'A' in
                // UTF-16LE is 0x41,0x00, so it is sent as '4','1','0','0'.
                for (i = 0; i < bCmd2.Length; i++)
                {
                    //以16進位表示
                    bCmd[strCmd.Length + i * 2] = (bCmd2[i] & 0xF0) >> 4 < 0x0a ? Convert.ToByte(((bCmd2[i] & 0xF0) >> 4) + 0x30) : Convert.ToByte(((bCmd2[i] & 0xF0) >> 4) + 0x37);
                    bCmd[strCmd.Length + i * 2 + 1] = (bCmd2[i] & 0x0F) < 0x0a ? Convert.ToByte((bCmd2[i] & 0x0F) + 0x30) : Convert.ToByte((bCmd2[i] & 0x0F) + 0x37);
                }
                // Puts the terminator in the last index of the array.
                bCmd[strCmd.Length + strDescription.Length * 2 * 2] = cEnd;
            }
            else
            {
                // In the ASCII path, .NET's ASCII encoder turns a character outside ASCII into '?'
                // (0x3F), so it is sent as '3F'.
                byte[] bCmd2 = new byte[strDescription.Length];
                Encoding.ASCII.GetBytes(strDescription, 0, strDescription.Length, bCmd2, 0);
                // Sizes the array as the prefix, two hex digits per char and CR. '@DINU1;' with
                // 'AB' gives 7+4+1 = 12 bytes, sent as '@DINU1;4142' followed by CR.
                bCmd = new byte[strCmd.Length + (strDescription.Length * 2) + 1];
                Encoding.ASCII.GetBytes(strCmd, 0, strCmd.Length, bCmd, 0);
                for (i = 0; i < bCmd2.Length; i++)
                {
                    //以16進位表示
                    bCmd[strCmd.Length + i * 2] = (bCmd2[i] & 0xF0) >> 4 < 0x0a ? Convert.ToByte(((bCmd2[i] & 0xF0) >> 4) + 0x30) : Convert.ToByte(((bCmd2[i] & 0xF0) >> 4) + 0x37);
                    bCmd[strCmd.Length + i * 2 + 1] = (bCmd2[i] & 0x0F) < 0x0a ? Convert.ToByte((bCmd2[i] & 0x0F) + 0x30) : Convert.ToByte((bCmd2[i] & 0x0F) + 0x37);
                }
                bCmd[strCmd.Length + strDescription.Length * 2] = cEnd;
            }
            if (IsSaveFile == true)
            {
                // In save mode, stores the plain prefix and text rather than the hex form that
                // would be sent, and ignores iLang. For example, iCh 1 and 'AB' store '@DINU1;AB'
                // in slot 36.
                strSaveCmd[35u + iCh] = strCmd + strDescription;
                strReport = null;
                return true;
            }
            else
            {
                // Sends the hex bytes through SetCmdByte, which checks field 2 of the reply.
                if (!SetCmdByte(bCmd, out strReport))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public bool set39DODescription(uint iCh, string strDescription, out string strReport)
        {
            string strCmd;

            strCmd = "@DONE" + iCh + strSplit + strDescription;
            if (IsSaveFile == true)
            {
                strSaveCmd[45u + iCh] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (!SetCmd(strCmd, out strReport))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public bool set39DODescriptionU(uint iCh, uint iLang, string strDescription, out string strReport)
        {
            string strCmd;
            int i;
            strCmd = "@DONU" + iCh + strSplit;
            byte[] bCmd;
            if (iLang == 0x01)
            {
                byte[] bCmd2 = new byte[strDescription.Length * 2];
                Encoding.Unicode.GetBytes(strDescription, 0, strDescription.Length, bCmd2, 0);
                bCmd = new byte[strCmd.Length + (strDescription.Length * 2 * 2) + 1];
                Encoding.ASCII.GetBytes(strCmd, 0, strCmd.Length, bCmd, 0);
                for (i = 0; i < bCmd2.Length; i++)
                {
                    //以16進位表示
                    bCmd[strCmd.Length + i * 2] = (bCmd2[i] & 0xF0) >> 4 < 0x0a ? Convert.ToByte(((bCmd2[i] & 0xF0) >> 4) + 0x30) : Convert.ToByte(((bCmd2[i] & 0xF0) >> 4) + 0x37);
                    bCmd[strCmd.Length + i * 2 + 1] = (bCmd2[i] & 0x0F) < 0x0a ? Convert.ToByte((bCmd2[i] & 0x0F) + 0x30) : Convert.ToByte((bCmd2[i] & 0x0F) + 0x37);
                }
                bCmd[strCmd.Length + strDescription.Length * 2 * 2] = cEnd;
            }
            else
            {
                byte[] bCmd2 = new byte[strDescription.Length];
                Encoding.ASCII.GetBytes(strDescription, 0, strDescription.Length, bCmd2, 0);
                bCmd = new byte[strCmd.Length + (strDescription.Length * 2) + 1];
                Encoding.ASCII.GetBytes(strCmd, 0, strCmd.Length, bCmd, 0);
                for (i = 0; i < bCmd2.Length; i++)
                {
                    //以16進位表示
                    bCmd[strCmd.Length + i * 2] = (bCmd2[i] & 0xF0) >> 4 < 0x0a ? Convert.ToByte(((bCmd2[i] & 0xF0) >> 4) + 0x30) : Convert.ToByte(((bCmd2[i] & 0xF0) >> 4) + 0x37);
                    bCmd[strCmd.Length + i * 2 + 1] = (bCmd2[i] & 0x0F) < 0x0a ? Convert.ToByte((bCmd2[i] & 0x0F) + 0x30) : Convert.ToByte((bCmd2[i] & 0x0F) + 0x37);
                }
                bCmd[strCmd.Length + strDescription.Length * 2] = cEnd;
            }
            if (IsSaveFile == true)
            {
                // Stores the unencoded prefix and text rather than the hex bytes, as the DI
                // variant does.
                strSaveCmd[45u + iCh] = strCmd + strDescription;
                strReport = null;
                return true;
            }
            else
            {
                if (!SetCmdByte(bCmd, out strReport))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public bool set49EventMsg(uint iCh, string strDescription, out string strReport)
        {
            string strCmd;

            strCmd = "@EVTE" + iCh + strSplit + strDescription;
            if (IsSaveFile == true)
            {
                strSaveCmd[55u + iCh] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (!SetCmd(strCmd, out strReport))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public bool set49EventMsgU(uint iCh, uint iLang, string strDescription, out string strReport)
        {
            string strCmd;
            int i;
            strCmd = "@EVTU" + iCh + strSplit;
            byte[] bCmd;
            if (iLang == 0x01)
            {
                byte[] bCmd2 = new byte[strDescription.Length * 2];
                Encoding.Unicode.GetBytes(strDescription, 0, strDescription.Length, bCmd2, 0);
                bCmd = new byte[strCmd.Length + (strDescription.Length * 2 * 2) + 1];
                Encoding.ASCII.GetBytes(strCmd, 0, strCmd.Length, bCmd, 0);
                for (i = 0; i < bCmd2.Length; i++)
                {
                    //以16進位表示
                    bCmd[strCmd.Length + i * 2] = (bCmd2[i] & 0xF0) >> 4 < 0x0a ? Convert.ToByte(((bCmd2[i] & 0xF0) >> 4) + 0x30) : Convert.ToByte(((bCmd2[i] & 0xF0) >> 4) + 0x37);
                    bCmd[strCmd.Length + i * 2 + 1] = (bCmd2[i] & 0x0F) < 0x0a ? Convert.ToByte((bCmd2[i] & 0x0F) + 0x30) : Convert.ToByte((bCmd2[i] & 0x0F) + 0x37);
                }
                bCmd[strCmd.Length + strDescription.Length * 2 * 2] = cEnd;
            }
            else
            {
                byte[] bCmd2 = new byte[strDescription.Length];
                Encoding.ASCII.GetBytes(strDescription, 0, strDescription.Length, bCmd2, 0);
                bCmd = new byte[strCmd.Length + (strDescription.Length * 2) + 1];
                Encoding.ASCII.GetBytes(strCmd, 0, strCmd.Length, bCmd, 0);
                for (i = 0; i < bCmd2.Length; i++)
                {
                    //以16進位表示
                    bCmd[strCmd.Length + i * 2] = (bCmd2[i] & 0xF0) >> 4 < 0x0a ? Convert.ToByte(((bCmd2[i] & 0xF0) >> 4) + 0x30) : Convert.ToByte(((bCmd2[i] & 0xF0) >> 4) + 0x37);
                    bCmd[strCmd.Length + i * 2 + 1] = (bCmd2[i] & 0x0F) < 0x0a ? Convert.ToByte((bCmd2[i] & 0x0F) + 0x30) : Convert.ToByte((bCmd2[i] & 0x0F) + 0x37);
                }
                bCmd[strCmd.Length + strDescription.Length * 2] = cEnd;
            }
            if (IsSaveFile == true)
            {
                // In save mode, records the unencoded text in slot 55 plus iCh, whatever iLang
                // says.
                strSaveCmd[55u + iCh] = strCmd + strDescription;
                strReport = null;
                return true;
            }
            else
            {
                if (!SetCmdByte(bCmd, out strReport))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public bool set65Alert05(uint iMin, UInt32 iEnb, out string strReport)
        {
            string strCmd;

            strCmd = "@ALERT5" + strSplit + iMin + strSplit + iEnb;
            if (IsSaveFile == true)
            {
                strSaveCmd[72] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (!SetCmd(strCmd, out strReport))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public bool set72HeaderEvtMsg(uint iTitle, out string strReport)
        {
            string strCmd;

            strCmd = "@HEVT" + strSplit + iTitle;
            if (IsSaveFile == true)
            {
                strSaveCmd[73] = strCmd;
                strReport = null;
                return true;
            }
            else
            {
                if (!SetCmd(strCmd, out strReport))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        /// <summary>
        /// Always sends. It returns 1 when the third reply field is OK and 0 when it is ER. It
        /// returns -1 for any other text, for a reply with fewer than three fields, or for a port
        /// error. strReport carries the reply or the exception message.
        /// </summary>
        public int setCPIN(string strPIN_PUK,string strNewPIN,out string strReport)
        {
            try
            {
                string strCmd;
                // A null strNewPIN sends one argument, '@CPIN;' plus strPIN_PUK. Otherwise both
                // are sent, for example '@CPIN;1111;2222'.
                if (strNewPIN == null)
                {
                    strCmd = "@CPIN" + strSplit + strPIN_PUK + strEnd;
                }
                else
                {
                    strCmd = "@CPIN" + strSplit + strPIN_PUK + strSplit + strNewPIN + strEnd;
                }
                // Writes to the port directly because this method needs a three-way result that
                // SetCmd cannot give.
                frmMain.serialPort1.Write(strCmd);
                strReport = frmMain.serialPort1.ReadLine();
                string[] strGet;
                //確認參數
                strGet = strReport.Split(chrSplit);

                if (strGet[2] == "OK")
                {
                    return 1;
                }
                else if (strGet[2] == "ER")
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception e)
            {
                strReport = e.Message;
                return -1;
            }
        }
        public bool DeleteEventRD(out string strReport)
        {
            string strCmd;

            strCmd = "@RDEVT" + strSplit + "(-CLR)";
            if (!SetCmd(strCmd, out strReport))
            {
                return false;
            }
            return true;
        }
        public bool DeleteAptRD(out string strReport)
        {
            string strCmd;

            strCmd = "@ARPT" + strSplit + "(-CLR)";
            if (!SetCmd(strCmd, out strReport))
            {
                return false;
            }
            return true;
        }

        public bool setDOControl(int iCh, string strCmd,out string strReport)
        {
            strCmd = "@DOC" + iCh + strSplit + strCmd;
            if (!SetCmd(strCmd, out strReport))
            {
                return false;
            }
            return true;
        }
    }
}
