/*
 * Edits a device's configuration through a tree and a grid. Selecting a node in tvMember rebuilds
 * dgvParam from the static frmMain.M_SysInfo, M_DIInfo and M_AIInfo structures or from
 * ModbusDataList, and the tSaveData timer copies the grid's value column back into those
 * structures on every tick. Reading from the device fills the same structures through Getting and
 * the Decode methods, then redraws the grid. Writing validates the structures and sends each group
 * through Setting, with the Encode methods building the ';'-separated device and channel strings,
 * and ends with a save command. The Modbus page changes ModbusDataList only through its Add,
 * Update and Del buttons, which check input against a device catalogue and type-code tables read
 * from lannotra_mdev.ini at load. frmParamVar holds the selected parent and child indexes that the
 * timer, the grid builder, the help text and the button handlers all share, so it must always
 * match the page the grid shows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Resources;
using System.Threading;
using System.Globalization;

namespace SMS_Utility
{
    public partial class frmParam : Form
    {
        /// <summary>
        /// Sends the write commands. RamtoMachine makes one set call per parameter group and ends
        /// with set12Save, and IsSaveFile is set on it before the first write.
        /// </summary>
        public CLSSetting Setting = new CLSSetting();
        /// <summary>
        /// Sends the read commands. Both button handlers use getMachineID as a connection probe
        /// before any bulk transfer, and MachinetoRam fills the shared structures through its out
        /// parameters.
        /// </summary>
        public CLSGetting Getting = new CLSGetting();
        /// <summary>
        /// The main form that owns the status label, the progress bar and the MFile menu item this
        /// form updates. It is set once in the constructor and never changes.
        /// </summary>
        private frmMain MFrm = null;
        /// <summary>
        /// Source of localized message text such as strReading and strUploadFail. GetString without
        /// a culture argument follows the thread's UI culture, which the constructor sets from the
        /// main form's language.
        /// </summary>
        private ResourceManager rm;
        BindingManagerBase BindingManager;

        /// <summary>
        /// The configured Modbus devices. An entry's position is its channel number in
        /// EncodeModbusCmd and also the index of its child node under the Modbus tree node, so
        /// every add, delete or clear changes the list and the tree together.
        /// </summary>
        public List<ConfigInfo.MODBUS_DATA> ModbusDataList = new List<ConfigInfo.MODBUS_DATA>();
        /// <summary>
        /// Device catalogue loaded from lannotra_mdev.ini; only the first Lannotra_Modbus_Num
        /// entries are in use. The type tables below are indexed directly by a code from 0 to 255.
        /// </summary>
        public ConfigInfo.Lannotra_Modbus[] Lannotra_Mdev = new ConfigInfo.Lannotra_Modbus[256];
        /// <summary>
        /// Indexed directly by AI type code. An entry's szTypeName stays null unless an
        /// [AI-TYPECODE] line defines that code, and the combo builders and SearchType depend on
        /// this to skip undefined codes.
        /// </summary>
        public ConfigInfo.AIO_Type_Code[] AiTypeCode = new ConfigInfo.AIO_Type_Code[256];
        /// <summary>
        /// Same layout as AiTypeCode for analog outputs, filled from [AO-TYPECODE] lines, which
        /// also carry iPHex and iNHex values.
        /// </summary>
        public ConfigInfo.AIO_Type_Code[] AoTypeCode = new ConfigInfo.AIO_Type_Code[256];
        /// <summary>
        /// Number of catalogue entries read from the file. SearchModbusIndex and the device
        /// selector lists look only at Lannotra_Mdev entries below this count.
        /// </summary>
        public int Lannotra_Modbus_Num;
        /// <summary>
        /// Unit names by unit code. When a type line is parsed, its unit code selects the suffix of
        /// that type's display name, so this table must be filled before the catalogue is read.
        /// </summary>
        public String[] szUnit = new string[256];
        /// <summary>
        /// Data-format names by format code. SearchDataFormat maps a chosen name back to its code,
        /// and EncodeModbusCmd sends that code to the device.
        /// </summary>
        public String[] szDataFormat = new string[256];

        /// <summary>
        /// Set to 1 when btnUpLoad_Click cannot obtain a machine ID from the device.
        /// </summary>
        public byte bFromFirstLoad = 0;

        /// <summary>
        /// Takes the main form whose status bar, progress bar and language setting this form uses.
        /// The shared parameter structures themselves are static members of frmMain.
        /// </summary>
        public frmParam(frmMain Mf)
        {
            // Set before InitializeComponent so that the designer's resource lookups and all later
            // rm lookups use the main form's language. This changes the UI culture of the whole UI
            // thread, not only this form's.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Mf.strLanguage); 
            InitializeComponent();
            // Looks up string resources under the base name SMS_Utility.Properties.Resources in
            // this assembly. A key with no resource makes GetString return null.
            rm = new ResourceManager("SMS_Utility.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());
            MFrm = Mf;
        }
        
        private void frmParam_Load(object sender, EventArgs e)
        {
            // The MFile item of the main form is enabled while this form is open, and
            // frmParam_FormClosed disables it again.
            MFrm.MFile.Enabled = true;
            // The name tables are filled before Read_Lannotra_Modbus_Info runs, because each type
            // line's display name appends szUnit[unit code] at parse time. Entries 4 to 253 stay
            // null and add nothing to a name.
            szUnit[0] = "mV";
            szUnit[1] = "V";
            szUnit[2] = "mA";
            szUnit[3] = "0C";
            szUnit[254] = "Counter(frequency)";
            szUnit[255] = "Unknown";

            // SearchDataFormat matches these texts exactly when a device is added or updated. A
            // format combo's selected text therefore has to equal one of these strings to be
            // stored with a code.
            szDataFormat[0] = "Engineering";
            szDataFormat[1] = "2's complement";
            szDataFormat[2] = "hexadecimal";
            szDataFormat[3] = "% of FSR";
            szDataFormat[254] = "Counter";
            szDataFormat[255] = "Unknown";

            // Loads the catalogue after both name tables exist. The grid builder and
            // cb_SelectedIndexChanged later read Lannotra_Mdev, AiTypeCode and AoTypeCode.
            Read_Lannotra_Modbus_Info();
            // This handler is attached here rather than in the designer. It attaches
            // cb_SelectedIndexChanged to the combo editing controls that the grid shows in the
            // value column.
            dgvParam.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dgvParam_EditingControlShowing);
            
            // Reset so that the device-status warning in dgvParam_CellContentClick appears again
            // on the first status read of this opening of the form.
            Global.bDeviceStatusFlag = 0;
            // Starts from empty strings. Download validation rejects "" in every numeric field, so
            // real values have to come from a device read or from the grid before a write can
            // pass.
            ClrParam();
            // From here on, each tick copies grid edits into the shared structures through
            // SetDataSource, for whichever page frmParamVar points at.
            tSaveData.Enabled = true;

        }

        /// <summary>
        /// Blanks the shared parameter strings, including every DO entry of each DI channel and of
        /// both alarms of each AI channel. cMBParity, cMBDataBit, cMBStopBit, cEnLCD, cEnSD and
        /// cMBInterTime are not cleared here and keep their earlier values.
        /// </summary>
        private void ClrParam()
        {
            int i = 0, j = 0;
            frmMain.M_SysInfo.cStationID = "";
            frmMain.M_SysInfo.cSendTime = "";
            frmMain.M_SysInfo.cHeartbeatTime = "";
            frmMain.M_SysInfo.cConMethod = "";
            frmMain.M_SysInfo.cEnGPS = "";

            frmMain.M_SysInfo.cGUsername = "";
            frmMain.M_SysInfo.cGPassword = "";
            frmMain.M_SysInfo.cGAPN = "";
            frmMain.M_SysInfo.cDNS = "";
            frmMain.M_SysInfo.cRemoteIP1 = "";

            frmMain.M_SysInfo.cRemotePort1 = "";
            frmMain.M_SysInfo.cMBBaudrate = "";
            frmMain.M_SysInfo.cMBTimeOut = "";
            frmMain.M_SysInfo.cEthIP = "";
            frmMain.M_SysInfo.cEthMask = "";

            frmMain.M_SysInfo.cEthGateway = "";
            // The four power-saving fields are cleared only when versionflag is 1, the same
            // condition under which they are shown, read and written elsewhere in this class.
            if (Global.versionflag == 1)
            {
                frmMain.M_SysInfo.cSleepCycle = "";
                frmMain.M_SysInfo.cRegTO = "";
                frmMain.M_SysInfo.cGPSTO = "";
                frmMain.M_SysInfo.cCtrlTime = "";
            }
            // Each DI channel has uiDOChSize DO actions, and each action has a type and a time.
            for (i = 0; i < Global.uiDIChSize; i++)
            {
                frmMain.M_DIInfo[i].DIType = "";
                frmMain.M_DIInfo[i].DITriggerTime = "";
                frmMain.M_DIInfo[i].DIRecoveryTime = "";

                for (j = 0; j < Global.uiDOChSize; j++)
                {
                    frmMain.M_DIInfo[i].DOInfo[j].DOType = "";
                    frmMain.M_DIInfo[i].DOInfo[j].DOTime = "";
                }
            }
            // Each AI channel has a high alarm and a low alarm. Each alarm has a value, a trigger
            // time, a recovery time and its own set of DO actions.
            for (i = 0; i < Global.uiAIChSize; i++)
            {
                frmMain.M_AIInfo[i].HiValue = "";
                frmMain.M_AIInfo[i].HiTriggerTime = "";
                frmMain.M_AIInfo[i].HiRecoveryTime = "";

                for (j = 0; j < Global.uiDOChSize; j++)
                {
                    frmMain.M_AIInfo[i].HiDOInfo[j].DOType = "";
                    frmMain.M_AIInfo[i].HiDOInfo[j].DOTime = "";
                }

                // The low-alarm fields mirror the high-alarm fields above and are cleared the same
                // way.
                frmMain.M_AIInfo[i].LoValue = "";
                frmMain.M_AIInfo[i].LoTriggerTime = "";
                frmMain.M_AIInfo[i].LoRecoveryTime = "";

                for (j = 0; j < Global.uiDOChSize; j++)
                {
                    frmMain.M_AIInfo[i].LoDOInfo[j].DOType = "";
                    frmMain.M_AIInfo[i].LoDOInfo[j].DOTime = "";
                }
            }
        }

        /// <summary>
        /// Only column 1 holds editable values. When one of its cells shows a combo editor,
        /// cb_SelectedIndexChanged is attached to that editor, and the handler itself decides
        /// whether the edited cell is a Modbus device selector.
        /// </summary>
        private void dgvParam_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dgvParam.CurrentCell.ColumnIndex == 1) //Desired Column
            {
                try
                {
                    // Text-box editing controls are not ComboBox, so the as-cast gives null and
                    // those editors get no handler.
                    ComboBox cb = e.Control as ComboBox;
                    if(cb != null)
                    {
                        // The editing control is reused, so the handler is taken off before it is added.
                        cb.SelectedIndexChanged -= new EventHandler(cb_SelectedIndexChanged);
                        cb.SelectedIndexChanged += new EventHandler(cb_SelectedIndexChanged);
                    }
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Linear, case-sensitive search of the first Lannotra_Modbus_Num catalogue names. It
        /// returns the catalogue index or -1, and DecodeModbusCmd treats -1 as a name that is not
        /// in the catalogue.
        /// </summary>
        int SearchModbusIndex(String szModbusName)
        {
            int i = 0;
            for (i = 0; i < (this.Lannotra_Modbus_Num); i++)
            {
                if (Lannotra_Mdev[i].name == szModbusName)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// When a catalogue device is chosen in a Modbus device selector, fills the rows below it
        /// with that device's default counts and addresses and rebuilds the four analog combo cells
        /// from the device's lists.
        /// </summary>
        void cb_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iModbusIndex = 0;
            int i = 0;
            int j = 0;

            // Only the Modbus page has device selectors, so a combo change on any other page stops
            // here.
            if (frmParamVar.itvParent != (int)ParentNodeEnumeration.MODBUS_PARAM_INDEX)
                return;

            // The selector is row 1 on the add page (itvChild -1) and row 2 on a device page,
            // where the Update and Del rows come first. A combo change on any other row returns
            // here.
            if (!(frmParamVar.itvChild == -1 && dgvParam.CurrentRow.Index == 1) && !(frmParamVar.itvChild != -1 && dgvParam.CurrentRow.Index == 2))
                return;
                
            try
            {
                // Looks up the combo's current text in the catalogue. An unknown name leaves every
                // row as it is.
                iModbusIndex = SearchModbusIndex(((ComboBox)sender).Text);

                if (iModbusIndex != -1)
                {
                    // j is the first count row: 4 on the add page and 5 on a device page. j - 2 is
                    // the custom-name row directly below the selector.
                    if (frmParamVar.itvChild == -1 && dgvParam.CurrentRow.Index == 1)
                    {
                        j = 4;
                        // For the user-defined device, the row below the selector gets the
                        // custom-name label and help text, and a name typed there is kept.
                        if (((ComboBox)sender).Text == Global.szCustomerDeviceName)
                        {
                            dgvParam[0, j - 2].Value = Global.szUerDefined[0];
                            dgvParam[2, j - 2].Value = Global.szUerDefined[1];
                        }
                        else
                        {
                            // For a catalogue device, the custom-name row's label, value and help
                            // text are all blanked, which also drops a custom name typed for an
                            // earlier choice.
                            dgvParam[0, j - 2].Value = "";
                            dgvParam[1, j - 2].Value = "";
                            dgvParam[2, j - 2].Value = "";
                        }
                    }
                    else
                    {
                        j = 5;
                        if (((ComboBox)sender).Text == Global.szCustomerDeviceName)
                        {
                            dgvParam[0, j - 2].Value = Global.szUerDefined[0];
                            dgvParam[2, j - 2].Value = Global.szUerDefined[1];
                        }
                        else
                        {
                            dgvParam[0, j - 2].Value = "";
                            dgvParam[1, j - 2].Value = "";
                            dgvParam[2, j - 2].Value = "";
                        }
                    }

                    // Six consecutive rows are filled in this order: DI count, DI address, DO
                    // count, DO address, AI count, AI address. On the add page these are rows 4 to
                    // 9. The slave ID row above them keeps its typed value.
                    dgvParam[1, j++].Value = Convert.ToString(Lannotra_Mdev[iModbusIndex].DILen);
                    dgvParam[1, j++].Value = Convert.ToString(Lannotra_Mdev[iModbusIndex].DIAddr);
                    dgvParam[1, j++].Value = Convert.ToString(Lannotra_Mdev[iModbusIndex].DOLen);
                    dgvParam[1, j++].Value = Convert.ToString(Lannotra_Mdev[iModbusIndex].DOAddr);
                    dgvParam[1, j++].Value = Convert.ToString(Lannotra_Mdev[iModbusIndex].AILen);
                    dgvParam[1, j++].Value = Convert.ToString(Lannotra_Mdev[iModbusIndex].AIAddr);

                    #region AI_DataFormatValue
                    // A new combo cell replaces the AI data-format cell, so its items are exactly
                    // the formats this device lists.
                    DataGridViewComboBoxCell cb_AI_DataFormat = new DataGridViewComboBoxCell();
                    string DataFormatFirstValue = null;
                    // A device with no listed formats leaves DataFormatFirstValue null, and the
                    // row ends up as an empty combo with no value.
                    if (Lannotra_Mdev[iModbusIndex].AI_DataFormat_Len > 0)
                    {
                        for (i = 0; i < Lannotra_Mdev[iModbusIndex].AI_DataFormat_Len; i++)
                        {
                            // Codes of 256 or more are skipped so szDataFormat is never indexed
                            // past its end. The first accepted code's name becomes the selected
                            // value.
                            if (Lannotra_Mdev[iModbusIndex].AI_DataFormat[i] < szDataFormat.Length)
                            {
                                if (DataFormatFirstValue == null)
                                {
                                    DataFormatFirstValue = szDataFormat[Lannotra_Mdev[iModbusIndex].AI_DataFormat[i]];
                                }
                                cb_AI_DataFormat.Items.Add(szDataFormat[Lannotra_Mdev[iModbusIndex].AI_DataFormat[i]]);
                            }
                        }
                    }
                    // The cell is placed in the grid before its Value is set, so the value is
                    // assigned to the cell that is actually shown.
                    dgvParam[1, j] = cb_AI_DataFormat;
                    dgvParam[1, j++].Value = DataFormatFirstValue;
                    #endregion

                    #region AI_TypeValue
                    // AI types follow the same pattern as the formats, but an item is added only
                    // for a code whose szTypeName was defined by the catalogue.
                    DataGridViewComboBoxCell cb_AI_Type = new DataGridViewComboBoxCell();
                    string TypeFirstValue = null;
                    if (Lannotra_Mdev[iModbusIndex].AI_Type_Len > 0)
                    {
                        for (i = 0; i < Lannotra_Mdev[iModbusIndex].AI_Type_Len; i++)
                        {
                            // A code with no type line in the catalogue has a null name and is
                            // left out of the list.
                            if (AiTypeCode[Lannotra_Mdev[iModbusIndex].AI_Type[i]].szTypeName != null)
                            {
                                if (TypeFirstValue == null)
                                {
                                    TypeFirstValue = AiTypeCode[Lannotra_Mdev[iModbusIndex].AI_Type[i]].szTypeName;
                                }
                                cb_AI_Type.Items.Add(AiTypeCode[Lannotra_Mdev[iModbusIndex].AI_Type[i]].szTypeName);
                            }
                        }
                    }
                    dgvParam[1, j] = cb_AI_Type;
                    dgvParam[1, j++].Value = TypeFirstValue;
                    #endregion

                    // AO count and address come after the two AI combos, so the order here must
                    // match the row order that GetDataSource builds.
                    dgvParam[1, j++].Value = Convert.ToString(Lannotra_Mdev[iModbusIndex].AOLen);
                    dgvParam[1, j++].Value = Convert.ToString(Lannotra_Mdev[iModbusIndex].AOAddr);

                    #region AO_DataFormatValue
                    // The AO data-format and AO type combos repeat the AI pattern for the last two
                    // rows: rows 14 and 15 on the add page, rows 15 and 16 on a device page.
                    DataGridViewComboBoxCell cb_AO_DataFormat = new DataGridViewComboBoxCell();
                    DataFormatFirstValue = null;
                    if (Lannotra_Mdev[iModbusIndex].AO_DataFormat_Len > 0)
                    {
                        for (i = 0; i < Lannotra_Mdev[iModbusIndex].AO_DataFormat_Len; i++)
                        {
                            if (Lannotra_Mdev[iModbusIndex].AO_DataFormat[i] < szDataFormat.Length)
                            {
                                if (DataFormatFirstValue == null)
                                {
                                    DataFormatFirstValue = szDataFormat[Lannotra_Mdev[iModbusIndex].AO_DataFormat[i]];
                                }
                                cb_AO_DataFormat.Items.Add(szDataFormat[Lannotra_Mdev[iModbusIndex].AO_DataFormat[i]]);
                            }
                        }
                    }
                    dgvParam[1, j] = cb_AO_DataFormat;
                    dgvParam[1, j++].Value = DataFormatFirstValue;
                    #endregion

                    #region AO_TypeValue
                    // As with AI types, only AO codes that have a name in AoTypeCode become items,
                    // and the first of them is selected.
                    DataGridViewComboBoxCell cb_AO_Type = new DataGridViewComboBoxCell();
                    TypeFirstValue = null;
                    if (Lannotra_Mdev[iModbusIndex].AO_Type_Len > 0)
                    {
                        for (i = 0; i < Lannotra_Mdev[iModbusIndex].AO_Type_Len; i++)
                        {
                            if (AoTypeCode[Lannotra_Mdev[iModbusIndex].AO_Type[i]].szTypeName != null)
                            {
                                if (TypeFirstValue == null)
                                {
                                    TypeFirstValue = AoTypeCode[Lannotra_Mdev[iModbusIndex].AO_Type[i]].szTypeName;
                                }
                                cb_AO_Type.Items.Add(AoTypeCode[Lannotra_Mdev[iModbusIndex].AO_Type[i]].szTypeName);
                            }
                        }
                    }
                    dgvParam[1, j] = cb_AO_Type;
                    dgvParam[1, j++].Value = TypeFirstValue;
                    #endregion
                }
            }
            catch
            {

            }
        }

        private void dgvParam_RowChanged(object sender, EventArgs e)
        {
            int iPosition = BindingManager.Position;
        }

        /// <summary>
        /// Rebuilds the grid for the node recorded in frmParamVar. It is called after a tree
        /// selection, after a delete and after a device-status read.
        /// </summary>
        public void ShowRightDGV()
        {
            GetDataSource(dgvParam, frmParamVar.itvParent, frmParamVar.itvChild);
        }

        /// <summary>
        /// Copies the value column back into the shared structures for the page being shown.
        /// tSaveData_Tick calls this on every tick, so the row order here must match the order in
        /// which GetDataSource writes the rows.
        /// </summary>
        void SetDataSource(DataGridView dgvTable, int iParentIndex, int iChildIndex)
        {
            int i = 0, j = 0;
               
            // Skipped while a device read is running. Otherwise a tick, such as one handled during
            // the Application.DoEvents call in btnUpLoad_Click, could copy the older grid values
            // over values being read.
            if (Global.bReadFromMachine != 0)
                return;

            switch (iParentIndex)
            {
                case (int)ParentNodeEnumeration.MAIN_PARAM_INDEX:
                    // Main Parameters
                    try
                    {
                        // Each field has its own try. A row whose Value is null throws on ToString
                        // and that field becomes "", while the other fields are still copied. i
                        // walks the rows from 0 in GetDataSource's order.
                        frmMain.M_SysInfo.cStationID = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cStationID = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cSendTime = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cSendTime = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cHeartbeatTime = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cHeartbeatTime = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cConMethod = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cConMethod = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cEnGPS = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cEnGPS = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cGUsername = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cGUsername = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cGPassword = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cGPassword = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cGAPN = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cGAPN = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cDNS = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cDNS = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cRemoteIP1 = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cRemoteIP1 = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cRemotePort1 = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cRemotePort1 = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cMBBaudrate = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cMBBaudrate = "";
                    }
                    try
                    {
                        // Parity, data bits and stop bits are rows 12 to 14. HMItoRam does not
                        // copy these rows, but this method does.
                        frmMain.M_SysInfo.cMBParity = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cMBParity = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cMBDataBit = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cMBDataBit = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cMBStopBit = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cMBStopBit = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cMBTimeOut = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cMBTimeOut = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cEthIP = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cEthIP = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cEthMask = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cEthMask = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cEthGateway = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cEthGateway = "";
                    }
                    try
                    {
                        // LCD enable, SD enable and the Modbus inter-time are rows 19 to 21, the
                        // last rows shown on every main page.
                        frmMain.M_SysInfo.cEnLCD = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cEnLCD = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cEnSD = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cEnSD = "";
                    }
                    try
                    {
                        frmMain.M_SysInfo.cMBInterTime = dgvTable[1, i++].Value.ToString();
                    }
                    catch
                    {
                        frmMain.M_SysInfo.cMBInterTime = "";
                    }
                    // Rows 22 to 25 exist only when versionflag is 1, matching the extra rows that
                    // GetDataSource adds.
                    if (Global.versionflag == 1)
                    {
                        try
                        {
                            frmMain.M_SysInfo.cSleepCycle = dgvTable[1, i++].Value.ToString();
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cSleepCycle = "";
                        }
                        try
                        {
                            frmMain.M_SysInfo.cRegTO = dgvTable[1, i++].Value.ToString();
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cRegTO = "";
                        }
                        try
                        {
                            frmMain.M_SysInfo.cGPSTO = dgvTable[1, i++].Value.ToString();
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cGPSTO = "";
                        }
                        try
                        {
                            frmMain.M_SysInfo.cCtrlTime = dgvTable[1, i++].Value.ToString();
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cCtrlTime = "";
                        }
                    }
                    break;

                // Local IO children 0 to 2 are DI channels and children 3 to 10 are AI channels 0
                // to 7. The parent node alone shows no rows, so the -1 case copies nothing.
                case (int)ParentNodeEnumeration.LOCAL_IO_PARAM_INDEX:
                    // DIAIO Parameters

                    if (iChildIndex == -1)
                        break;

                    // Child indexes below 3 map straight to a DI channel.
                    if (iChildIndex < 3)
                    {
                        j = iChildIndex;
                            
                        // One try covers the whole channel. The first null cell stops the copy, so
                        // the fields before it are updated and the fields after it keep their old
                        // values.
                        try
                        {
                            frmMain.M_DIInfo[j].DIType = dgvTable[1, i++].Value.ToString();
                            frmMain.M_DIInfo[j].DITriggerTime = dgvTable[1, i++].Value.ToString();
                            frmMain.M_DIInfo[j].DIRecoveryTime = dgvTable[1, i++].Value.ToString();

                            // Rows 3 to 8 hold the three DO actions, with type then time for each.
                            frmMain.M_DIInfo[j].DOInfo[0].DOType = dgvTable[1, i++].Value.ToString();
                            frmMain.M_DIInfo[j].DOInfo[0].DOTime = dgvTable[1, i++].Value.ToString();
                            frmMain.M_DIInfo[j].DOInfo[1].DOType = dgvTable[1, i++].Value.ToString();
                            frmMain.M_DIInfo[j].DOInfo[1].DOTime = dgvTable[1, i++].Value.ToString();
                            frmMain.M_DIInfo[j].DOInfo[2].DOType = dgvTable[1, i++].Value.ToString();
                            frmMain.M_DIInfo[j].DOInfo[2].DOTime = dgvTable[1, i++].Value.ToString();
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // AI channel number is the child index minus 3. For example, the "AI 2"
                        // node is child 5 and maps to M_AIInfo[2].
                        j = iChildIndex - 3;

                        try
                        {
                            // High alarm value, trigger time and recovery time are rows 0 to 2,
                            // followed by its three DO actions in rows 3 to 8.
                            frmMain.M_AIInfo[j].HiValue = dgvTable[1, i++].Value.ToString();
                            frmMain.M_AIInfo[j].HiTriggerTime = dgvTable[1, i++].Value.ToString();
                            frmMain.M_AIInfo[j].HiRecoveryTime = dgvTable[1, i++].Value.ToString();

                            frmMain.M_AIInfo[j].HiDOInfo[0].DOType = dgvTable[1, i++].Value.ToString();
                            frmMain.M_AIInfo[j].HiDOInfo[0].DOTime = dgvTable[1, i++].Value.ToString();
                            frmMain.M_AIInfo[j].HiDOInfo[1].DOType = dgvTable[1, i++].Value.ToString();
                            frmMain.M_AIInfo[j].HiDOInfo[1].DOTime = dgvTable[1, i++].Value.ToString();
                            frmMain.M_AIInfo[j].HiDOInfo[2].DOType = dgvTable[1, i++].Value.ToString();
                            frmMain.M_AIInfo[j].HiDOInfo[2].DOTime = dgvTable[1, i++].Value.ToString();

                            // The low alarm is rows 9 to 11, and its DO actions are rows 12 to 17.
                            frmMain.M_AIInfo[j].LoValue = dgvTable[1, i++].Value.ToString();
                            frmMain.M_AIInfo[j].LoTriggerTime = dgvTable[1, i++].Value.ToString();
                            frmMain.M_AIInfo[j].LoRecoveryTime = dgvTable[1, i++].Value.ToString();

                            frmMain.M_AIInfo[j].LoDOInfo[0].DOType = dgvTable[1, i++].Value.ToString();
                            frmMain.M_AIInfo[j].LoDOInfo[0].DOTime = dgvTable[1, i++].Value.ToString();
                            frmMain.M_AIInfo[j].LoDOInfo[1].DOType = dgvTable[1, i++].Value.ToString();
                            frmMain.M_AIInfo[j].LoDOInfo[1].DOTime = dgvTable[1, i++].Value.ToString();
                            frmMain.M_AIInfo[j].LoDOInfo[2].DOType = dgvTable[1, i++].Value.ToString();
                            frmMain.M_AIInfo[j].LoDOInfo[2].DOTime = dgvTable[1, i++].Value.ToString();
                        }
                        catch
                        {
                        }
                    }

                    break;

                // Modbus values are not copied on the tick. They reach ModbusDataList only through
                // the Add and Update buttons.
                case (int)ParentNodeEnumeration.MODBUS_PARAM_INDEX:
                    //Modbus Parameters
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Removes rows from the highest index down so the lower indexes stay valid. If the grid
        /// has no rows yet, as on the first build, RemoveAt throws, and the catch in GetDataSource
        /// absorbs the exception.
        /// </summary>
        private void ClrdgvParam(DataGridView dgvTable)
        {
            for (int i = (frmParamVar.idgvParamRows - 1); i >= 0; i--)
            {
                dgvTable.Rows.RemoveAt(i);
            }
        }

        /// <summary>
        /// Rebuilds dgvTable for one page. Each used row gets a label in column 0, help text in
        /// column 2 and a value or editor cell in column 1. Labels and help texts come in pairs
        /// from the page's Global string table, so row r uses entries 2r and 2r+1, which are the
        /// same indexes that SetDetailMsg and the validation messages use.
        /// </summary>
        void GetDataSource(DataGridView dgvTable, int iParentIndex, int iChildIndex)
        {
            // i indexes the page's string table. j counts rows on the main page, but on the IO and
            // Modbus pages it holds a channel or loop index while k counts rows.
            int i = 0, j = 0;
            int k = 0;
            int iModbusIndex = 0;

            #region ClrdgvParam
            try
            {
                ClrdgvParam(dgvTable);
            }
            catch
            {
            }
                
            // Every page gets the same number of blank rows, so rows after a page's last entry
            // stay empty.
            dgvTable.Rows.Add(frmParamVar.idgvParamRows);
            #endregion

            switch (iParentIndex)
            {
                case (int)ParentNodeEnumeration.MAIN_PARAM_INDEX:
                    // Main Parameters
                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cStationID; j++;

                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cSendTime; j++;

                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cHeartbeatTime; j++;

                    // Combo cells get a default value and then the stored string, which replaces
                    // it. The connection method is limited to the items "0" to "3".
                    DataGridViewComboBoxCell cb_ConMethod = new DataGridViewComboBoxCell();
                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    cb_ConMethod.Items.Add("0");
                    cb_ConMethod.Items.Add("1");
                    cb_ConMethod.Items.Add("2");
                    cb_ConMethod.Items.Add("3");
                    dgvTable[1, j] = cb_ConMethod;
                    dgvTable[1, j].Value = "0";
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cConMethod; j++;

                    DataGridViewComboBoxCell cb_GPS = new DataGridViewComboBoxCell();
                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    cb_GPS.Items.Add("0");
                    cb_GPS.Items.Add("1");
                    dgvTable[1, j] = cb_GPS;
                    dgvTable[1, j].Value = "0";
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cEnGPS; j++;

                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cGUsername; j++;

                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cGPassword; j++;

                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cGAPN; j++;

                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cDNS; j++;

                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cRemoteIP1; j++;

                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cRemotePort1; j++;

                    // Offers the serial baud rates from 2400 to 115200. The selected value is the
                    // stored cMBBaudrate.
                    DataGridViewComboBoxCell cb_MBBaudrate = new DataGridViewComboBoxCell();
                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    cb_MBBaudrate.Items.Add("2400");
                    cb_MBBaudrate.Items.Add("4800");
                    cb_MBBaudrate.Items.Add("9600");
                    cb_MBBaudrate.Items.Add("19200");
                    cb_MBBaudrate.Items.Add("38400");
                    cb_MBBaudrate.Items.Add("57600");
                    cb_MBBaudrate.Items.Add("115200");
                    dgvTable[1, j] = cb_MBBaudrate;
                    dgvTable[1, j].Value = "9600";
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cMBBaudrate; j++;

                    // Parity choices are "0" to "2". Data bits are "7" or "8" and stop bits are
                    // "1" or "2", each held as text like every other field.
                    DataGridViewComboBoxCell cb_MBParity = new DataGridViewComboBoxCell();
                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    cb_MBParity.Items.Add("0");
                    cb_MBParity.Items.Add("1");
                    cb_MBParity.Items.Add("2");
                    dgvTable[1, j] = cb_MBParity;
                    dgvTable[1, j].Value = "0";
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cMBParity; j++;


                    // Data-bit row 13. HMItoRam skips this row, but SetDataSource copies it back.
                    DataGridViewComboBoxCell cb_MBDataBit = new DataGridViewComboBoxCell();
                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    cb_MBDataBit.Items.Add("7");
                    cb_MBDataBit.Items.Add("8");
                    dgvTable[1, j] = cb_MBDataBit;
                    dgvTable[1, j].Value = "8";
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cMBDataBit; j++;


                    // Stop-bit row 14, the last of the three serial-format rows.
                    DataGridViewComboBoxCell cb_MBStopBit = new DataGridViewComboBoxCell();
                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    cb_MBStopBit.Items.Add("1");
                    cb_MBStopBit.Items.Add("2");
                    dgvTable[1, j] = cb_MBStopBit;
                    dgvTable[1, j].Value = "1";
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cMBStopBit; j++;

                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cMBTimeOut; j++;

                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cEthIP; j++;

                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cEthMask; j++;

                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cEthGateway; j++;

                    // LCD and SD enables are "0" or "1" combos in rows 19 and 20.
                    DataGridViewComboBoxCell cb_EnLCD = new DataGridViewComboBoxCell();
                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    cb_EnLCD.Items.Add("0");
                    cb_EnLCD.Items.Add("1");
                    dgvTable[1, j] = cb_EnLCD;
                    dgvTable[1, j].Value = "0";
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cEnLCD; j++;


                    DataGridViewComboBoxCell cb_EnSD = new DataGridViewComboBoxCell();
                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    cb_EnSD.Items.Add("0");
                    cb_EnSD.Items.Add("1");
                    dgvTable[1, j] = cb_EnSD;
                    dgvTable[1, j].Value = "0";
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cEnSD; j++;

                    dgvTable[0, j].Value = Global.szMainParam[i++];
                    dgvTable[2, j].Value = Global.szMainParam[i++];
                    dgvTable[1, j].Value = frmMain.M_SysInfo.cMBInterTime; j++;

                    // The four power-saving rows are added only when versionflag is 1, as rows 22
                    // to 25.
                    if (Global.versionflag == 1)
                    {
                        // Sleep-cycle choices run up to 1440. btnDownLoad_Click checks the range 0
                        // to 1440 and multiplies the value by 60 before comparing it with the
                        // three timeouts.
                        DataGridViewComboBoxCell cb_SleepCycle = new DataGridViewComboBoxCell();
                        dgvTable[0, j].Value = Global.szMainParam[i++];
                        dgvTable[2, j].Value = Global.szMainParam[i++];
                        cb_SleepCycle.Items.Add("0");
                        cb_SleepCycle.Items.Add("5");
                        cb_SleepCycle.Items.Add("10");
                        cb_SleepCycle.Items.Add("20");
                        cb_SleepCycle.Items.Add("30");
                        cb_SleepCycle.Items.Add("60");
                        cb_SleepCycle.Items.Add("120");
                        cb_SleepCycle.Items.Add("240");
                        cb_SleepCycle.Items.Add("480");
                        cb_SleepCycle.Items.Add("720");
                        cb_SleepCycle.Items.Add("1440");
                        dgvTable[1, j] = cb_SleepCycle;
                        dgvTable[1, j].Value = "0";
                        dgvTable[1, j].Value = frmMain.M_SysInfo.cSleepCycle; j++;

                        dgvTable[0, j].Value = Global.szMainParam[i++];
                        dgvTable[2, j].Value = Global.szMainParam[i++];
                        dgvTable[1, j].Value = frmMain.M_SysInfo.cRegTO; j++;

                        dgvTable[0, j].Value = Global.szMainParam[i++];
                        dgvTable[2, j].Value = Global.szMainParam[i++];
                        dgvTable[1, j].Value = frmMain.M_SysInfo.cGPSTO; j++;

                        dgvTable[0, j].Value = Global.szMainParam[i++];
                        dgvTable[2, j].Value = Global.szMainParam[i++];
                        dgvTable[1, j].Value = frmMain.M_SysInfo.cCtrlTime; j++;
                    }
                    break;

                case (int)ParentNodeEnumeration.LOCAL_IO_PARAM_INDEX:
                    // DIAIO Parameters

                    if (iChildIndex == -1)
                        break;

                    // Child indexes below 3 are the DI nodes. The other children are AI nodes,
                    // whose channel number is the index minus 3.
                    if (iChildIndex < 3)
                    {
                        j = iChildIndex;

                        i = 0;
                        DataGridViewComboBoxCell cb_DI_DIType = new DataGridViewComboBoxCell();
                        // Each label starts with the channel, for example "DI 1 ", followed by the
                        // table text. i restarts at 0 because szDIParam holds the rows of a single
                        // channel.
                        dgvTable[0, k].Value = "DI " + j.ToString() + " " + Global.szDIParam[i++];
                        dgvTable[2, k].Value = Global.szDIParam[i++];
                        cb_DI_DIType.Items.Add("0");
                        cb_DI_DIType.Items.Add("1");
                        dgvTable[1, k] = cb_DI_DIType;
                        dgvTable[1, k].Value = "0";
                        dgvTable[1, k].Value = frmMain.M_DIInfo[j].DIType; k++;

                        dgvTable[0, k].Value = "DI " + j.ToString() + " " + Global.szDIParam[i++];
                        dgvTable[2, k].Value = Global.szDIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_DIInfo[j].DITriggerTime; k++;

                        dgvTable[0, k].Value = "DI " + j.ToString() + " " + Global.szDIParam[i++];
                        dgvTable[2, k].Value = Global.szDIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_DIInfo[j].DIRecoveryTime; k++;
                        

                        // Each DO type is "0", "1" or "2", the same range that btnDownLoad_Click
                        // accepts.
                        DataGridViewComboBoxCell cb_DI_DOType0 = new DataGridViewComboBoxCell();
                        dgvTable[0, k].Value = "DI " + j.ToString() + " " + Global.szDIParam[i++];
                        dgvTable[2, k].Value = Global.szDIParam[i++];
                        cb_DI_DOType0.Items.Add("0");
                        cb_DI_DOType0.Items.Add("1");
                        cb_DI_DOType0.Items.Add("2");
                        dgvTable[1, k] = cb_DI_DOType0;
                        dgvTable[1, k].Value = "0";
                        dgvTable[1, k].Value = frmMain.M_DIInfo[j].DOInfo[0].DOType; k++;

                        dgvTable[0, k].Value = "DI " + j.ToString() + " " + Global.szDIParam[i++];
                        dgvTable[2, k].Value = Global.szDIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_DIInfo[j].DOInfo[0].DOTime; k++;

                        DataGridViewComboBoxCell cb_DI_DOType1 = new DataGridViewComboBoxCell();
                        dgvTable[0, k].Value = "DI " + j.ToString() + " " + Global.szDIParam[i++];
                        dgvTable[2, k].Value = Global.szDIParam[i++];
                        cb_DI_DOType1.Items.Add("0");
                        cb_DI_DOType1.Items.Add("1");
                        cb_DI_DOType1.Items.Add("2");
                        dgvTable[1, k] = cb_DI_DOType1;
                        dgvTable[1, k].Value = "0";
                        dgvTable[1, k].Value = frmMain.M_DIInfo[j].DOInfo[1].DOType; k++;

                        dgvTable[0, k].Value = "DI " + j.ToString() + " " + Global.szDIParam[i++];
                        dgvTable[2, k].Value = Global.szDIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_DIInfo[j].DOInfo[1].DOTime; k++;

                        DataGridViewComboBoxCell cb_DI_DOType2 = new DataGridViewComboBoxCell();
                        dgvTable[0, k].Value = "DI " + j.ToString() + " " + Global.szDIParam[i++];
                        dgvTable[2, k].Value = Global.szDIParam[i++];
                        cb_DI_DOType2.Items.Add("0");
                        cb_DI_DOType2.Items.Add("1");
                        cb_DI_DOType2.Items.Add("2");
                        dgvTable[1, k] = cb_DI_DOType2;
                        dgvTable[1, k].Value = "0";
                        dgvTable[1, k].Value = frmMain.M_DIInfo[j].DOInfo[2].DOType; k++;

                        dgvTable[0, k].Value = "DI " + j.ToString() + " " + Global.szDIParam[i++];
                        dgvTable[2, k].Value = Global.szDIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_DIInfo[j].DOInfo[2].DOTime; k++;
                    }
                    else
                    {
                        // For example, child index 5 gives AI channel 2.
                        j = iChildIndex - 3;

                        i = 0;
                        // AI labels start with "AI n ", and their label and help pairs come from
                        // szAIParam in row order.
                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].HiValue; k++;

                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].HiTriggerTime; k++;

                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].HiRecoveryTime; k++;


                        // The high alarm's first DO type is row 3, so its help text is
                        // szAIParam[7], the index the download check computes as 7 + jj × 4 for jj
                        // 0.
                        DataGridViewComboBoxCell cb_AI_HiDOType0 = new DataGridViewComboBoxCell();
                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        cb_AI_HiDOType0.Items.Add("0");
                        cb_AI_HiDOType0.Items.Add("1");
                        cb_AI_HiDOType0.Items.Add("2");
                        dgvTable[1, k] = cb_AI_HiDOType0;
                        dgvTable[1, k].Value = "0";
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].HiDOInfo[0].DOType; k++;

                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].HiDOInfo[0].DOTime; k++;

                        DataGridViewComboBoxCell cb_AI_HiDOType1 = new DataGridViewComboBoxCell();
                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        cb_AI_HiDOType1.Items.Add("0");
                        cb_AI_HiDOType1.Items.Add("1");
                        cb_AI_HiDOType1.Items.Add("2");
                        dgvTable[1, k] = cb_AI_HiDOType1;
                        dgvTable[1, k].Value = "0";
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].HiDOInfo[1].DOType; k++;

                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].HiDOInfo[1].DOTime; k++;

                        DataGridViewComboBoxCell cb_AI_HiDOType2 = new DataGridViewComboBoxCell();
                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        cb_AI_HiDOType2.Items.Add("0");
                        cb_AI_HiDOType2.Items.Add("1");
                        cb_AI_HiDOType2.Items.Add("2");
                        dgvTable[1, k] = cb_AI_HiDOType2;
                        dgvTable[1, k].Value = "0";
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].HiDOInfo[2].DOType; k++;

                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].HiDOInfo[2].DOTime; k++;

                        // The low-alarm value is row 9, with help text at szAIParam[19].
                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].LoValue; k++;

                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].LoTriggerTime; k++;

                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].LoRecoveryTime; k++;


                        DataGridViewComboBoxCell cb_AI_LoDOType0 = new DataGridViewComboBoxCell();
                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        cb_AI_LoDOType0.Items.Add("0");
                        cb_AI_LoDOType0.Items.Add("1");
                        cb_AI_LoDOType0.Items.Add("2");
                        dgvTable[1, k] = cb_AI_LoDOType0;
                        dgvTable[1, k].Value = "0";
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].LoDOInfo[0].DOType; k++;

                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].LoDOInfo[0].DOTime; k++;

                        DataGridViewComboBoxCell cb_AI_LoDOType1 = new DataGridViewComboBoxCell();
                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        cb_AI_LoDOType1.Items.Add("0");
                        cb_AI_LoDOType1.Items.Add("1");
                        cb_AI_LoDOType1.Items.Add("2");
                        dgvTable[1, k] = cb_AI_LoDOType1;
                        dgvTable[1, k].Value = "0";
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].LoDOInfo[1].DOType; k++;

                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].LoDOInfo[1].DOTime; k++;

                        DataGridViewComboBoxCell cb_AI_LoDOType2 = new DataGridViewComboBoxCell();
                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        cb_AI_LoDOType2.Items.Add("0");
                        cb_AI_LoDOType2.Items.Add("1");
                        cb_AI_LoDOType2.Items.Add("2");
                        dgvTable[1, k] = cb_AI_LoDOType2;
                        dgvTable[1, k].Value = "0";
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].LoDOInfo[2].DOType; k++;

                        dgvTable[0, k].Value = "AI " + j.ToString() + " " + Global.szAIParam[i++];
                        dgvTable[2, k].Value = Global.szAIParam[i++];
                        dgvTable[1, k].Value = frmMain.M_AIInfo[j].LoDOInfo[2].DOTime; k++;
                    }

                    break;

                // The add page, shown when no child is selected, has an Add button, the catalogue
                // device selector and blank entry rows. A device page has Update and Del buttons
                // and shows the stored record.
                case (int)ParentNodeEnumeration.MODBUS_PARAM_INDEX:
                    //Modbus Parameters
                    if (iChildIndex == -1)
                    {
                        // button add
                        DataGridViewButtonCell AddBtn = new DataGridViewButtonCell();
                        // Button cell in row 0, column 1. dgvParam_CellContentClick treats a click
                        // there on the add page as Add.
                        AddBtn.Style.BackColor = Color.LightYellow;
                        AddBtn.Value = "Add";
                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        dgvTable[1, k] = AddBtn; k++;

                        #region cb_Modbus
                        // The selector lists every catalogue name. Choosing one runs
                        // cb_SelectedIndexChanged, which fills the rows below it.
                        DataGridViewComboBoxCell cb_Modbus = new DataGridViewComboBoxCell();
                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        // With an empty catalogue the selector has no items, and Add stops at the
                        // device check.
                        if (this.Lannotra_Modbus_Num > 0)
                        {
                            for (j = 0; j < this.Lannotra_Modbus_Num; j++)
                            {
                                cb_Modbus.Items.Add(Lannotra_Mdev[j].name);
                            }
                        }
                        dgvTable[1, k] = cb_Modbus; k++;
                        #endregion

                        // Rows 2 to 9 (custom name, slave ID, and the DI, DO and AI counts and
                        // addresses) get only a label and help text. Their values are typed in or
                        // filled from the catalogue.
                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        k++;

                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        k++;

                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        k++;

                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        k++;

                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        k++;

                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        k++;

                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        k++;

                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        k++;

                        #region AI_DataFormatValue
                        // The analog format and type rows start as empty combos.
                        // cb_SelectedIndexChanged replaces them once a device is chosen.
                        DataGridViewComboBoxCell cb_AI_DataFormat = new DataGridViewComboBoxCell();
                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        dgvTable[1, k] = cb_AI_DataFormat; k++;
                        #endregion

                        #region AI_TypeValue
                        DataGridViewComboBoxCell cb_AI_Type = new DataGridViewComboBoxCell();
                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        dgvTable[1, k] = cb_AI_Type; k++;
                        #endregion

                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        k++;

                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        k++;

                        #region AO_DataFormatValue
                        DataGridViewComboBoxCell cb_AO_DataFormat = new DataGridViewComboBoxCell();
                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        dgvTable[1, k] = cb_AO_DataFormat; k++;
                        #endregion

                        #region AO_TypeValue
                        DataGridViewComboBoxCell cb_AO_Type = new DataGridViewComboBoxCell();
                        dgvTable[0, k].Value = Global.szModbusParam[i++];
                        dgvTable[2, k].Value = Global.szModbusParam[i++];
                        dgvTable[1, k] = cb_AO_Type; k++;
                        #endregion
                    }
                    else
                    {
                        // The child index is also the ModbusDataList index. If the stored module
                        // name is not in the catalogue, the page keeps only its blank rows.
                        iModbusIndex = SearchModbusIndex(ModbusDataList[iChildIndex].szModuleName);

                        if (iModbusIndex != -1)
                        {
                            // button update
                            DataGridViewButtonCell UpdateBtn = new DataGridViewButtonCell();
                            UpdateBtn.Style.BackColor = Color.LightYellow;
                            UpdateBtn.Value = "Update";
                            // Row 0 is Update and row 1 is Del. dgvParam_CellContentClick tells
                            // them apart by row index.
                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[1, k] = UpdateBtn; k++;

                            // button del
                            DataGridViewButtonCell DelBtn = new DataGridViewButtonCell();
                            DelBtn.Style.BackColor = Color.LightYellow;
                            DelBtn.Value = "Del";
                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[1, k] = DelBtn; k++;

                            #region cb_Modbus
                            DataGridViewComboBoxCell cb_Modbus = new DataGridViewComboBoxCell();
                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            if (this.Lannotra_Modbus_Num > 0)
                            {
                                for (j = 0; j < this.Lannotra_Modbus_Num; j++)
                                {
                                    cb_Modbus.Items.Add(Lannotra_Mdev[j].name);
                                }
                            }
                            dgvTable[1, k] = cb_Modbus;
                            // Shows the stored module name as the selection. The name is one of
                            // the items because SearchModbusIndex has just found it in the
                            // catalogue.
                            dgvTable[1, k].Value = ModbusDataList[iChildIndex].szModuleName;
                            k++; 
                            #endregion

                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            // For the user-defined device, the custom-name row shows the stored
                            // custom name with the szUerDefined label and help text.
                            if (ModbusDataList[iChildIndex].szModuleName == Global.szCustomerDeviceName)
                            {
                                dgvTable[1, k].Value = ModbusDataList[iChildIndex].szCustomerModuleName;
                                dgvTable[0, k].Value = Global.szUerDefined[0];
                                dgvTable[2, k].Value = Global.szUerDefined[1];                            
                            }
                            k++;

                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[1, k].Value = ModbusDataList[iChildIndex].szSlaveID;
                            k++;

                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[1, k].Value = ModbusDataList[iChildIndex].szDICount;
                            k++;

                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[1, k].Value = ModbusDataList[iChildIndex].szDIAddr;
                            k++;

                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[1, k].Value = ModbusDataList[iChildIndex].szDOCount;
                            k++;

                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[1, k].Value = ModbusDataList[iChildIndex].szDOAddr;
                            k++;

                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[1, k].Value = ModbusDataList[iChildIndex].szAICount;
                            k++;

                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[1, k].Value = ModbusDataList[iChildIndex].szAIAddr;
                            k++;

                            #region AI_DataFormatValue
                            DataGridViewComboBoxCell cb_AI_DataFormat = new DataGridViewComboBoxCell();
                            // An analog combo is built only when the catalogue device lists codes
                            // for it. Otherwise the row keeps a plain text cell with no value.
                            if (Lannotra_Mdev[iModbusIndex].AI_DataFormat_Len > 0)
                            {
                                for (j = 0; j < Lannotra_Mdev[iModbusIndex].AI_DataFormat_Len; j++)
                                {
                                    if (Lannotra_Mdev[iModbusIndex].AI_DataFormat[j] < szDataFormat.Length)
                                    {
                                        cb_AI_DataFormat.Items.Add(szDataFormat[Lannotra_Mdev[iModbusIndex].AI_DataFormat[j]]);
                                    }
                                }
                                // The stored format name becomes the selection, and it appears in
                                // the list only if it is among this device's formats.
                                dgvTable[1, k] = cb_AI_DataFormat;
                                dgvTable[1, k].Value = ModbusDataList[iChildIndex].szAIDataFormat;
                            }
                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            k++;
                            #endregion

                            #region AI_TypeValue
                            DataGridViewComboBoxCell cb_AI_Type = new DataGridViewComboBoxCell();
                            if (Lannotra_Mdev[iModbusIndex].AI_Type_Len > 0)
                            {
                                for (j = 0; j < Lannotra_Mdev[iModbusIndex].AI_Type_Len; j++)
                                {
                                    // Type names are taken only for codes that the catalogue
                                    // defined, as on the add page.
                                    if (AiTypeCode[Lannotra_Mdev[iModbusIndex].AI_Type[j]].szTypeName != null)
                                    {
                                        cb_AI_Type.Items.Add(AiTypeCode[Lannotra_Mdev[iModbusIndex].AI_Type[j]].szTypeName);
                                    }
                                }
                                dgvTable[1, k] = cb_AI_Type;
                                dgvTable[1, k].Value = ModbusDataList[iChildIndex].szAIType;
                            }
                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            k++;
                            #endregion

                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[1, k].Value = ModbusDataList[iChildIndex].szAOCount;
                            k++;

                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[1, k].Value = ModbusDataList[iChildIndex].szAOAddr;
                            k++;

                            #region AO_DataFormatValue
                            DataGridViewComboBoxCell cb_AO_DataFormat = new DataGridViewComboBoxCell();
                            if (Lannotra_Mdev[iModbusIndex].AO_DataFormat_Len > 0)
                            {
                                for (j = 0; j < Lannotra_Mdev[iModbusIndex].AO_DataFormat_Len; j++)
                                {
                                    if (Lannotra_Mdev[iModbusIndex].AO_DataFormat[j] < szDataFormat.Length)
                                    {
                                        cb_AO_DataFormat.Items.Add(szDataFormat[Lannotra_Mdev[iModbusIndex].AO_DataFormat[j]]);
                                    }
                                }
                                dgvTable[1, k] = cb_AO_DataFormat;
                                dgvTable[1, k].Value = ModbusDataList[iChildIndex].szAODataFormat;
                            }
                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            k++;
                            #endregion

                            #region AO_TypeValue
                            DataGridViewComboBoxCell cb_AO_Type = new DataGridViewComboBoxCell();
                            if (Lannotra_Mdev[iModbusIndex].AO_Type_Len > 0)
                            {
                                for (j = 0; j < Lannotra_Mdev[iModbusIndex].AO_Type_Len; j++)
                                {
                                    if (AoTypeCode[Lannotra_Mdev[iModbusIndex].AO_Type[j]].szTypeName != null)
                                    {
                                        cb_AO_Type.Items.Add(AoTypeCode[Lannotra_Mdev[iModbusIndex].AO_Type[j]].szTypeName);
                                    }
                                }
                                dgvTable[1, k] = cb_AO_Type;
                                dgvTable[1, k].Value = ModbusDataList[iChildIndex].szAOType;
                            }
                            dgvTable[0, k].Value = Global.szModbusParamChild[i++];
                            dgvTable[2, k].Value = Global.szModbusParamChild[i++];
                            k++;
                            #endregion
                        }
                    }

                    break;

                // Device status page: an Update button in row 0, then GPRS, Ethernet and SD, then
                // one row per configured Modbus device.
                case (int)ParentNodeEnumeration.DEVICE_STATUS_INDEX:
                    // button Read
                    DataGridViewButtonCell UpdateStatusBtn = new DataGridViewButtonCell();
                    UpdateStatusBtn.Style.BackColor = Color.LightYellow;
                    UpdateStatusBtn.Value = "Update";
                    dgvTable[0, k].Value = Global.szDeviceStatus[i++];
                    dgvTable[2, k].Value = Global.szDeviceStatus[i++];
                    dgvTable[1, k] = UpdateStatusBtn; k++;

                    dgvTable[0, k].Value = Global.szDeviceStatus[i++];
                    dgvTable[2, k].Value = Global.szDeviceStatus[i++];
                    dgvTable[1, k].Value = frmMain.M_DeviceStatus.GPRS; k++;

                    dgvTable[0, k].Value = Global.szDeviceStatus[i++];
                    dgvTable[2, k].Value = Global.szDeviceStatus[i++];
                    dgvTable[1, k].Value = frmMain.M_DeviceStatus.Ethernet; k++;

                    dgvTable[0, k].Value = Global.szDeviceStatus[i++];
                    dgvTable[2, k].Value = Global.szDeviceStatus[i++];
                    dgvTable[1, k].Value = frmMain.M_DeviceStatus.SD; k++;

                    // The number of status rows follows ModbusDataList.Count, while
                    // DecodeDeviceStatusCmd fills iModbusDeviceSize entries of MBDev, so only the
                    // first Count entries appear.
                    if (ModbusDataList.Count > 0)
                    {
                        for (j = 0; j < ModbusDataList.Count; j++)
                        {
                            dgvTable[0, k].Value = Global.szDeviceStatus[i++];
                            dgvTable[2, k].Value = Global.szDeviceStatus[i++];
                            dgvTable[1, k].Value = frmMain.M_DeviceStatus.MBDev[j]; k++;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Finds a top-level node by exact text and returns its index, or -1. tvMember_AfterSelect
        /// uses it to turn a child's ancestor into the parent index.
        /// </summary>
        public Int32 SearchtvMemberParent(String szParentText)
        {
            int i = 0;
            for (i = 0; i < tvMember.Nodes.Count; i++)
            {
                if (tvMember.Nodes[i].Text == szParentText)
                {
                    return i;
                }
            }
            return -1;
        }

        private void dgvParam_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }        

        /// <summary>
        /// Records in frmParamVar which page the selected node means, then redraws the grid for it.
        /// </summary>
        private void tvMember_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string szParNodeName = null;
            // Walks up to the top-level ancestor. szParNodeName stays null only when a top-level
            // node itself is selected.
            for (TreeNode ltvtreenodeA = tvMember.SelectedNode.Parent; ltvtreenodeA != null; ltvtreenodeA = ltvtreenodeA.Parent)
            {
                szParNodeName = ltvtreenodeA.Text;
            }
            
            if (szParNodeName != null)
            {
                // itvChild is the node's position under its parent. For example, "AI 2" is
                // position 5 under Local IO Parameters, and a Modbus child's position is its
                // ModbusDataList index.
                frmParamVar.itvChild = e.Node.Index;
                // Only the trimmed text before the first ':' is used to find the parent. For the
                // designer's node texts that is the whole text.
                string[] sWords = szParNodeName.Trim().Split(new char[] { ':' });

                frmParamVar.itvParent = SearchtvMemberParent(sWords[0]);
                // itvIndex records whether a child node or a parent node was chosen.
                frmParamVar.itvIndex = (int)MenuBarIndexEnumeration.Child;
            }
            else
            {
                frmParamVar.itvIndex = (int)MenuBarIndexEnumeration.Parent;
                // A top-level node uses its own index as the parent and -1 as the child, which
                // selects the add page on the Modbus node.
                frmParamVar.itvParent = e.Node.Index;
                frmParamVar.itvChild = -1;
            }
            
            ShowRightDGV();
        }

        /// <summary>
        /// Reads the device as soon as the form is first shown, through the same handler as the
        /// Read From Device button.
        /// </summary>
        private void frmParam_Shown(object sender, EventArgs e)
        {
            btnUpLoad_Click(null, null);
        }

        /// <summary>
        /// Reads every parameter from the device into the shared structures and redraws the grid if
        /// the read succeeds.
        /// </summary>
        private void btnUpLoad_Click(object sender, EventArgs e)
        {
            String szStrRet = "";
            String szxData;
            Boolean bRet = false;

            // Set before anything else so that SetDataSource stops copying the grid during the
            // read. Every exit path below sets it back to 0.
            Global.bReadFromMachine = 1;
            szStrRet = rm.GetString("strReading");
            MFrm.tsplblCmdStatus.Text = szStrRet;
            // Lets the status text paint before the long synchronous read begins.
            Application.DoEvents();
            this.Cursor = Cursors.WaitCursor;
            this.Refresh();

            //進度條
            MFrm.tspMainProgress.Visible = true;
            MFrm.tspMainProgress.Value = 0;

            Boolean bGetMID = false;
            // The machine ID read serves as a connection probe. Debug output is turned off first,
            // and if the ID read fails, both steps are tried once more.
            Setting.setShowDebugInfo5("OFF", out szxData);
            bGetMID = Getting.getMachineID(out szxData, out szxData);
            if(bGetMID == false)
            {
                Setting.setShowDebugInfo5("OFF", out szxData);
                bGetMID = Getting.getMachineID(out szxData, out szxData);
            }

            if (bGetMID == false)
            {
                // No device answered. The user is told, the status bar is cleared and the shared
                // structures have not been changed.
                bFromFirstLoad = 1;

                this.Cursor = Cursors.Default;
                szStrRet = rm.GetString("strUnLogin");
                MessageBox.Show(szStrRet);

                MFrm.tspMainProgress.Visible = false;
                MFrm.tsplblCmdStatus.Text = "";
                MFrm.spClr();
                // The early exit also clears the flag, so the timer resumes copying grid edits.
                Global.bReadFromMachine = 0;
                return;
            }

            // MachinetoRam starts the bar at the value passed in and raises it by 2 per step.
            MFrm.tspMainProgress.Value = 10;
            bRet = MachinetoRam(MFrm.tspMainProgress.Value);
            MFrm.tspMainProgress.Value = 100;
            
            if (bRet == true)
            {
                this.Cursor = Cursors.Default;
                szStrRet = rm.GetString("strUploadSuccess");
                MFrm.setlblCmdStatus((uint)frmMain.MainStatusEnumeration.Success, szStrRet);
                MessageBox.Show(szStrRet);
                // The grid is rebuilt from the freshly read structures only when the read
                // succeeds.
                GetDataSource(dgvParam, frmParamVar.itvParent, frmParamVar.itvChild);
            }
            else
            {
                // On failure the grid is not rebuilt, and it still shows the page built before the
                // read.
                this.Cursor = Cursors.Default;
                szStrRet = rm.GetString("strUploadFail");
                MFrm.setlblCmdStatus((uint)frmMain.MainStatusEnumeration.Fail, szStrRet);
                MessageBox.Show(szStrRet);
            }

            MFrm.tspMainProgress.Visible = false;
            // Cleared after both outcomes so the timer resumes copying grid edits.
            Global.bReadFromMachine = 0;
        }

        /// <summary>
        /// Reads each parameter with a Getting call directly into its frmMain field and returns
        /// true only if every call succeeded. bRet &amp;= always evaluates its right side, so one
        /// failed read does not skip the others. With no Modbus devices the bar goes from the
        /// passed 10 to 56 before the DI loop: the 21 main reads and the two Modbus steps add 2
        /// each.
        /// </summary>
        public Boolean MachinetoRam(int iProgress)
        {
            String szx;
            Boolean bRet = true;
            String szGetReply;
            String[] args;

            int i = 0;

            // Starts the progress bar at the value the caller passes.
            MFrm.tspMainProgress.Value = iProgress;

            #region Main Parameter
            //取得MachineID
            bRet &= Getting.getMachineID(out frmMain.M_SysInfo.cStationID, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得操作週期
            bRet &= Getting.getMBScantime(out frmMain.M_SysInfo.cSendTime, out frmMain.M_SysInfo.cHeartbeatTime, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得Connect Method
            bRet &= Getting.getConMethod(out frmMain.M_SysInfo.cConMethod, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得GPRS Username
            bRet &= Getting.getGUsername(out frmMain.M_SysInfo.cGUsername, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得GPRS Password
            bRet &= Getting.getGPassword(out frmMain.M_SysInfo.cGPassword, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得GPRS APN
            bRet &= Getting.getGAPN(out frmMain.M_SysInfo.cGAPN, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得DNS
            bRet &= Getting.getDNS(out frmMain.M_SysInfo.cDNS, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得EnGPS
            bRet &= Getting.getEnGPS(out frmMain.M_SysInfo.cEnGPS, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得EnLCD
            bRet &= Getting.getEnLCD(out frmMain.M_SysInfo.cEnLCD, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得EnSD
            bRet &= Getting.getEnSD(out frmMain.M_SysInfo.cEnSD, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得MBInterTime
            bRet &= Getting.getMBInterTime(out frmMain.M_SysInfo.cMBInterTime, out szx);
            MFrm.tspMainProgress.Value += 2;

            // The power-saving fields are read only when versionflag is 1, and these reads do not
            // move the progress bar.
            if (Global.versionflag == 1)
            {
                //SleepCycle
                bRet &= Getting.getSleepCycle(out frmMain.M_SysInfo.cSleepCycle, out szx);

                //RegTO
                bRet &= Getting.getRegTO(out frmMain.M_SysInfo.cRegTO, out szx);

                //GPSTO
                bRet &= Getting.getGPSTO(out frmMain.M_SysInfo.cGPSTO, out szx);

                //CtrlTime
                bRet &= Getting.getCtrlTime(out frmMain.M_SysInfo.cCtrlTime, out szx);
            }

            //取得RemoteIP1
            bRet &= Getting.getRemoteIP1(out frmMain.M_SysInfo.cRemoteIP1, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得RemotePort1
            bRet &= Getting.getRemotePort1(out frmMain.M_SysInfo.cRemotePort1, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得Port1 Baudrate
            bRet &= Getting.getMBBaudrate(out frmMain.M_SysInfo.cMBBaudrate, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得Port1 Parity
            bRet &= Getting.getMBParity(out frmMain.M_SysInfo.cMBParity, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得Port1 DataBit
            bRet &= Getting.getMBDataBit(out frmMain.M_SysInfo.cMBDataBit, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得Port1 StopBit
            bRet &= Getting.getMBStopBit(out frmMain.M_SysInfo.cMBStopBit, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得MBTimeOut
            bRet &= Getting.getMBTimeout(out frmMain.M_SysInfo.cMBTimeOut, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得EthIP
            bRet &= Getting.getEthIP(out frmMain.M_SysInfo.cEthIP, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得EthMask
            bRet &= Getting.getEthMask(out frmMain.M_SysInfo.cEthMask, out szx);
            MFrm.tspMainProgress.Value += 2;

            //取得EthGateway
            bRet &= Getting.getEthGateway(out frmMain.M_SysInfo.cEthGateway, out szx);
            MFrm.tspMainProgress.Value += 2;

            #endregion

            #region Modbus Parameter

            //取得Modbus Num
            bRet &= Getting.getMBNum(out szGetReply, out szx);
            // getMBNum returns the device count as text in szGetReply, and the loop below parses
            // it.
            MFrm.tspMainProgress.Value += 2;

            // The Modbus list and its tree nodes are cleared before the devices are read, because
            // DecodeModbusCmd appends each decoded device and its node.
            ClrListTreeView();
            MFrm.tspMainProgress.Value += 2;

            try
            {
                // Convert.ToByte throws on a count that is not a number from 0 to 255. The catch
                // then ends the device loop, and bRet is not changed by it.
                for (i = 0; i < Convert.ToByte(szGetReply); i++)
                {
                    bRet &= Getting.getMBDev(out args, i, out szx);
                    // Getting replies carry the device fields starting at index 2, which source 0
                    // selects.
                    DecodeModbusCmd(args, 0);
                    MFrm.tspMainProgress.Value += 2;
                }
            }
            catch
            {
            }
            #endregion

            #region DIAIO Parameter

            for (i = 0; i < Global.uiDIChSize; i++)
            {
                //取得DI Trigger
                bRet &= Getting.getDITrigger(out args, i, out szx);
                // Channel replies use the same offset. DI channels are decoded as type 0.
                DecodeDIAICmd((byte)i, 0, args, 0);
                MFrm.tspMainProgress.Value += 2;
            }

            for (i = 0; i < Global.uiAIChSize; i++)
            {
                //取得AI Trigger
                bRet &= Getting.getAITrigger(out args, i, out szx);
                // AI channels are decoded as type 1, and these reads do not advance the bar.
                DecodeDIAICmd((byte)i, 1, args, 0);
            }

            #endregion

            // True only if every Getting call returned true.
            return bRet;
        }

        /// <summary>
        /// After the user confirms, validates the shared structures, probes the device and writes
        /// everything with RamtoMachine. Each check stops at the first bad field with a message and
        /// the default cursor restored, so nothing is sent unless every field passes.
        /// </summary>
        private void btnDownLoad_Click(object sender, EventArgs e)
        {
            String szStrRet = "", szTmp, szx, strSN = null, szxData, szGetReply;
            DialogResult result;
            int ii = 0;
            uint iaTmp, iaTmp0, iaTmp1, iaTmp2, iaTmp3, ibTmp, icTmp, idTmp;
            float faTmp;
            int jj;
            Boolean bRet = false;
            // Saved so the longer timeout set for the write can be undone afterwards.
            int iOriginalTimeout = frmMain.serialPort1.ReadTimeout;


            #region SaveConfigure
            szStrRet = rm.GetString("strIsSaveConfigure");
            szx = rm.GetString("strSaveConfigureTitle");
            // Cancel leaves the device and the shared structures untouched.
            result = MessageBox.Show(szStrRet, szx, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

            if (result == DialogResult.Cancel)
            {
                return;
            }

            #endregion

            // The wait cursor stays on during validation, and every early return resets it.
            this.Cursor = Cursors.WaitCursor;

            // Selects the system event texts for the current language. Any language other than the
            // two Chinese variants gets English.
            for (ii = 0; ii < frmMain.SystemEvtNum; ii++)
            {
                if(MFrm.strLanguage ==  "en")
                    frmMain.strCurSystemEvt[ii] = frmMain.strSystemEvtMsg_EN[ii];
                else if (MFrm.strLanguage ==  "zh-CHT")
                    frmMain.strCurSystemEvt[ii] = frmMain.strSystemEvtMsg_CHT[ii];
                else if (MFrm.strLanguage ==  "zh-CHS")
                    frmMain.strCurSystemEvt[ii] = frmMain.strSystemEvtMsg_CHS[ii];
                else
                    frmMain.strCurSystemEvt[ii] = frmMain.strSystemEvtMsg_EN[ii];
            }

            #region Main Parameter
            try
            {
                // MID
                szTmp = frmMain.M_SysInfo.cStationID;
                // Convert.ToUInt32 throws on "" or on text that is not a number, and that lands in
                // the catch with the same message as an out-of-range value. A null string converts
                // to 0.
                ibTmp = Convert.ToUInt32(szTmp);
                if (ibTmp < 1||ibTmp>65535)
                {
                    szStrRet = rm.GetString("strInputMID");
                    // szMainParam[1] is row 0's help text, shown here as the allowed range.
                    MessageBox.Show(szStrRet + " Range: " + Global.szMainParam[1]);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            catch
            {
                szStrRet = rm.GetString("strInputMID");
                MessageBox.Show(szStrRet + " Range: " + Global.szMainParam[1]);
                this.Cursor = Cursors.Default;
                return;
            }

            try
            {
                // Scan Interval
                szTmp = frmMain.M_SysInfo.cSendTime;
                ibTmp = Convert.ToUInt32(szTmp);
                // Send time must be 1 to 999999. Its range text is szMainParam[3], the help text
                // of row 1.
                if (ibTmp < 1 || ibTmp > 999999)
                {
                    szStrRet = rm.GetString("strInputSendTime");
                    MessageBox.Show(szStrRet + " Range: " + Global.szMainParam[3]);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            catch
            {
                szStrRet = rm.GetString("strInputSendTime");
                MessageBox.Show(szStrRet + " Range: " + Global.szMainParam[3]);
                this.Cursor = Cursors.Default;
                return;
            }

            try
            {
                // Heartbeat Time
                szTmp = frmMain.M_SysInfo.cHeartbeatTime;
                ibTmp = Convert.ToUInt32(szTmp);
                // Heartbeat time may be 0. Only values above 3600 are rejected.
                if (ibTmp < 0 || ibTmp > 3600)
                {
                    szStrRet = rm.GetString("strInputHeartbeatTime");
                    MessageBox.Show(szStrRet + " Range: " + Global.szMainParam[5]);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            catch
            {
                szStrRet = rm.GetString("strInputHeartbeatTime");
                MessageBox.Show(szStrRet + " Range: " + Global.szMainParam[5]);
                this.Cursor = Cursors.Default;
                return;
            }
            try
            {
                //GPRS APN
                szTmp = frmMain.M_SysInfo.cGAPN;
                // Text fields are checked only for being non-empty. Their format is not checked
                // here.
                if (szTmp == "")
                {
                    szStrRet = rm.GetString("strInputAPN");
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            catch
            {
                szStrRet = rm.GetString("strInputAPN");
                MessageBox.Show(szStrRet);
                this.Cursor = Cursors.Default;
                return;
            }
            try
            {
                //GPRS DNS
                szTmp = frmMain.M_SysInfo.cDNS;
                if (szTmp == "")
                {
                    szStrRet = rm.GetString("strInputDNS");
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            catch
            {
                szStrRet = rm.GetString("strInputDNS");
                MessageBox.Show(szStrRet);
                this.Cursor = Cursors.Default;
                return;
            }
            try
            {
                // RemoteIP1
                szTmp = frmMain.M_SysInfo.cRemoteIP1;
                if (szTmp == "")
                {
                    szStrRet = rm.GetString("strInputRemoteIP1");
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            catch
            {
                szStrRet = rm.GetString("strInputRemoteIP1");
                MessageBox.Show(szStrRet);
                this.Cursor = Cursors.Default;
                return;
            }

            try
            {
                // RemotePort1
                szTmp = frmMain.M_SysInfo.cRemotePort1;
                ibTmp = Convert.ToUInt32(szTmp);

                // The remote port must be 1 to 65535.
                if (ibTmp < 1 || ibTmp > 65535)
                {
                    szStrRet = rm.GetString("strInputRemotePort1");
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            catch
            {
                szStrRet = rm.GetString("strInputRemotePort1");
                MessageBox.Show(szStrRet);
                this.Cursor = Cursors.Default;
                return;
            }

            try
            {
                // Port 1 Timeout
                szTmp = frmMain.M_SysInfo.cMBTimeOut;
                ibTmp = Convert.ToUInt32(szTmp);
                if (ibTmp < 1 || ibTmp > 65535)
                {
                    szStrRet = rm.GetString("strInputMBTimeOut");
                    // Index 31 is the help text of row 15, the Modbus timeout row, since 1 + 15 ×
                    // 2 = 31.
                    MessageBox.Show(szStrRet + " Range: " + Global.szMainParam[31]);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            catch
            {
                szStrRet = rm.GetString("strInputMBTimeOut");
                MessageBox.Show(szStrRet + " Range: " + Global.szMainParam[31]);
                this.Cursor = Cursors.Default;
                return;
            }

            try
            {

                szTmp = frmMain.M_SysInfo.cEthIP;
                if (szTmp == "")
                {
                    szStrRet = rm.GetString("strInputEthIP");
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            catch
            {
                szStrRet = rm.GetString("strInputEthIP");
                MessageBox.Show(szStrRet);
                this.Cursor = Cursors.Default;
                return;
            }

            try
            {
                szTmp = frmMain.M_SysInfo.cEthMask;
                if (szTmp == "")
                {
                    szStrRet = rm.GetString("strInputEthMask");
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            catch
            {
                szStrRet = rm.GetString("strInputEthMask");
                MessageBox.Show(szStrRet);
                this.Cursor = Cursors.Default;
                return;
            }

            try
            {
                szTmp = frmMain.M_SysInfo.cEthGateway;
                if (szTmp == "")
                {
                    szStrRet = rm.GetString("strInputEthGateway");
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            catch
            {
                szStrRet = rm.GetString("strInputEthGateway");
                MessageBox.Show(szStrRet);
                this.Cursor = Cursors.Default;
                return;
            }

            try
            {
                szTmp = frmMain.M_SysInfo.cMBInterTime;
                ibTmp = Convert.ToUInt32(szTmp);
                // Inter-time may be 0 to 1000, and its range is written into the message directly.
                if (ibTmp < 0 || ibTmp > 1000)
                {
                    szStrRet = rm.GetString("strInputMBInterTime");
                    MessageBox.Show(szStrRet + " Range: 0 ~ 1000");
                    this.Cursor = Cursors.Default;
                    return;
                }

            }
            catch
            {
                szStrRet = rm.GetString("strInputMBInterTime");
                MessageBox.Show(szStrRet + " Range: 0 ~ 1000");
                this.Cursor = Cursors.Default;
                return;
            }

            // The power-saving fields are validated only when versionflag is 1, matching the rows
            // that GetDataSource adds.
            if (Global.versionflag == 1)
            {
                try
                {
                    szTmp = frmMain.M_SysInfo.cSleepCycle;
                    iaTmp = Convert.ToUInt32(szTmp);
                    // Sleep cycle may be 0 to 1440, and 0 also disables the cross-check further
                    // down.
                    if (iaTmp < 0 || iaTmp > 1440)
                    {
                        MessageBox.Show("SleepCycle Range: 0 ~ 1440");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                catch
                {
                    MessageBox.Show("SleepCycle Range: 0 ~ 1440");
                    this.Cursor = Cursors.Default;
                    return;
                }

                try
                {
                    szTmp = frmMain.M_SysInfo.cRegTO;
                    idTmp = Convert.ToUInt32(szTmp);
                    // The register timeout and the GPS timeout must each be at least 30.
                    if (idTmp < 30 || idTmp > 65535)
                    {
                        MessageBox.Show("Register Timeout Range: 30 ~ 65535");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                catch
                {
                    MessageBox.Show("Register Timeout Range: 30 ~ 65535");
                    this.Cursor = Cursors.Default;
                    return;
                }

                try
                {
                    szTmp = frmMain.M_SysInfo.cGPSTO;
                    iaTmp0 = Convert.ToUInt32(szTmp);
                    if (iaTmp0 < 30 || iaTmp0 > 65535)
                    {
                        MessageBox.Show("GPS Timeout Range: 30 ~ 65535");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                catch
                {
                    MessageBox.Show("GPS Timeout Range: 30 ~ 65535");
                    this.Cursor = Cursors.Default;
                    return;
                }

                try
                {
                    szTmp = frmMain.M_SysInfo.cCtrlTime;
                    iaTmp3 = Convert.ToUInt32(szTmp);
                    // Controlled time may be 0 to 65535.
                    if (iaTmp3 < 0 || iaTmp3 > 65535)
                    {
                        MessageBox.Show("Controlled Timeout Range: 0 ~ 65535");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                catch
                {
                    MessageBox.Show("Controlled Timeout Range: 0 ~ 65535");
                    this.Cursor = Cursors.Default;
                    return;
                }

                #region 參數判斷
                try//Timeout參數判斷
                {
                    // The four strings are parsed again for the combined check, after each one has
                    // passed its own range check above.
                    szTmp = frmMain.M_SysInfo.cSleepCycle;//Cycle
                    szx = frmMain.M_SysInfo.cRegTO;//RTO
                    szxData = frmMain.M_SysInfo.cGPSTO;//GPSTO
                    szGetReply = frmMain.M_SysInfo.cCtrlTime;//CtrlTime

                    // 轉換Cycle數值
                    iaTmp = Convert.ToUInt32(szTmp);
                    // 轉換RTO數值
                    iaTmp0 = Convert.ToUInt32(szx);
                    // 轉換GPSTO數值
                    iaTmp2 = Convert.ToUInt32(szxData);
                    // 轉換CtrlTime數值
                    iaTmp3 = Convert.ToUInt32(szGetReply);

                    // Example: a sleep cycle of 5 gives 300. Register 60 + GPS 120 + controlled
                    // 100 = 280 passes, but a controlled time of 120 makes the sum 300 and is
                    // rejected.
                    if ((iaTmp0 + iaTmp2 + iaTmp3 >= iaTmp * 60)&&iaTmp!=0)//判斷<Cycle>數值必須大於<RTO+GPSTO+CtrlTime>數值
                    {
                        MessageBox.Show("Power-Saving Cycle value less than the sum of the value of Register/Connect Timeout, GPS Timeout, Controlled Time");
                        this.Cursor = Cursors.Default;
                        return;
                    }

                }
                catch
                {
                    MessageBox.Show("Power-Saving Cycle value less than the sum of the value of Register/Connect Timeout, GPS Timeout, Controlled Time");
                    this.Cursor = Cursors.Default;
                    return;
                }
                #endregion
            }

            #endregion

            #region DIAIO Parameter

            // Each DI channel is checked in turn: type, trigger time, recovery time, then each DO
            // type and time.
            for (ii = 0; ii < Global.uiDIChSize; ii++)
            {
                #region DI setting
                try
                {
                    szTmp = frmMain.M_DIInfo[ii].DIType;
                    iaTmp = Convert.ToUInt32(szTmp);
                    // DI type must be 0 to 2. Trigger, recovery and DO times below must be at most
                    // 999.
                    if (iaTmp < 0 || iaTmp > 2)
                    {
                        szStrRet = rm.GetString("strSelectNum") + "DI " + ii.ToString() + Global.szDIParam[0];
                        MessageBox.Show(szStrRet);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                catch
                {
                    szStrRet = rm.GetString("strSelectNum") + "DI " + ii.ToString() + Global.szDIParam[0];
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
                try
                {
                    szTmp = frmMain.M_DIInfo[ii].DITriggerTime;
                    ibTmp = Convert.ToUInt32(szTmp);
                    // Messages name the channel, for example "DI 1", followed by text from
                    // szDIParam.
                    if (ibTmp < 0 || ibTmp > 999)
                    {
                        szStrRet = rm.GetString("strInputNum") + "DI " + ii.ToString() + Global.szDIParam[2];
                        MessageBox.Show(szStrRet);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                catch
                {
                    szStrRet = rm.GetString("strInputNum") + "DI " + ii.ToString() + Global.szDIParam[2];
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
                try
                {
                    szTmp = frmMain.M_DIInfo[ii].DIRecoveryTime;
                    icTmp = Convert.ToUInt32(szTmp);
                    if (icTmp < 0 || icTmp > 999)
                    {
                        szStrRet = rm.GetString("strInputNum") + "DI " + ii.ToString() + Global.szDIParam[4];
                        MessageBox.Show(szStrRet);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                catch
                {
                    szStrRet = rm.GetString("strInputNum") + "DI " + ii.ToString() + Global.szDIParam[4];
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
                // Each of the uiDOChSize DO actions must have a type from 0 to 2 and a time of at
                // most 999.
                for (jj = 0; jj < Global.uiDOChSize; jj++)
                {
                    try
                    {
                        szTmp = frmMain.M_DIInfo[ii].DOInfo[jj].DOType;
                        ibTmp = Convert.ToUInt32(szTmp);

                        if (ibTmp < 0 || ibTmp > 2)
                        {
                            szStrRet = rm.GetString("strSelectNum") + "DI " + ii.ToString() + Global.szDIParam[6 + jj * 2];
                            MessageBox.Show(szStrRet);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                    catch
                    {
                        szStrRet = rm.GetString("strSelectNum") + "DI " + ii.ToString() + Global.szDIParam[6 + jj * 2];
                        MessageBox.Show(szStrRet);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    try
                    {
                        szTmp = frmMain.M_DIInfo[ii].DOInfo[jj].DOTime;
                        idTmp = Convert.ToUInt32(szTmp);
                        if (idTmp < 0 || idTmp > 999)
                        {
                            szStrRet = rm.GetString("strInputNum") + "DI " + ii.ToString() + Global.szDIParam[8 + jj * 2];
                            MessageBox.Show(szStrRet);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                    catch
                    {
                        szStrRet = rm.GetString("strInputNum") + "DI " + ii.ToString() + Global.szDIParam[8 + jj * 2];
                        MessageBox.Show(szStrRet);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                #endregion
            }

            // Each AI channel is checked: high alarm and its DO actions, then the low alarm and
            // its DO actions.
            for (ii = 0; ii < Global.uiAIChSize; ii++)
            {
                #region AI setting
                try
                {
                    szTmp = frmMain.M_AIInfo[ii].HiValue;
                    // High and low values are parsed as floats and must be between 0 and 20.
                    faTmp = Convert.ToSingle(szTmp);
                    if (faTmp < 0f || faTmp > 20f)
                    {
                        szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString()+ " " + Global.szAIParam[1];
                        MessageBox.Show(szStrRet);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    // The value is stored back with at most two decimals and no forced zeros. For
                    // example, "3.10" becomes "3.1" and "0.5" becomes ".5".
                    szTmp = faTmp.ToString("##.##");
                    // 0 formats to "" under "##.##", so in that case the original text is kept.
                    if (szTmp != "")
                    {
                        frmMain.M_AIInfo[ii].HiValue = szTmp;
                    }
                }
                catch
                {
                    szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString() + " " + Global.szAIParam[1];
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
                try
                {
                    szTmp = frmMain.M_AIInfo[ii].HiTriggerTime;
                    iaTmp0 = Convert.ToUInt32(szTmp);
                    if (iaTmp0 < 0 || iaTmp0 > 999)
                    {
                        szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString() + " " + Global.szAIParam[3];
                        MessageBox.Show(szStrRet);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                catch
                {
                    szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString() + " " + Global.szAIParam[3];
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
                try
                {
                    szTmp = frmMain.M_AIInfo[ii].HiRecoveryTime;
                    idTmp = Convert.ToUInt32(szTmp);
                    if (idTmp < 0 || idTmp > 999)
                    {
                        szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString() + " " + Global.szAIParam[5];
                        MessageBox.Show(szStrRet);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                catch
                {
                    szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString() + " " + Global.szAIParam[5];
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
                for (jj = 0; jj < Global.uiDOChSize; jj++)
                {
                    try
                    {
                        szTmp = frmMain.M_AIInfo[ii].HiDOInfo[jj].DOType;
                        iaTmp0 = Convert.ToUInt32(szTmp);

                        if (iaTmp0 < 0 || iaTmp0 > 2)
                        {
                            // 7 + jj × 4 is the help text of the high alarm's DO type row 3 + 2jj,
                            // since 1 + 2(3 + 2jj) = 7 + 4jj.
                            szStrRet = rm.GetString("strSelectNum") + "AI " + ii.ToString() + " " + Global.szAIParam[7 + jj * 4];
                            MessageBox.Show(szStrRet);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                    catch
                    {
                        szStrRet = rm.GetString("strSelectNum") + "AI " + ii.ToString() + " " + Global.szAIParam[7 + jj * 4];
                        MessageBox.Show(szStrRet);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    try
                    {
                        szTmp = frmMain.M_AIInfo[ii].HiDOInfo[jj].DOTime;
                        iaTmp1 = Convert.ToUInt32(szTmp);
                        if (iaTmp1 < 0 || iaTmp1 > 999)
                        {
                            szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString() + " " + Global.szAIParam[9 + jj * 4];
                            MessageBox.Show(szStrRet);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                    catch
                    {
                        szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString() + " " + Global.szAIParam[9 + jj * 4];
                        MessageBox.Show(szStrRet);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                try
                {
                    szTmp = frmMain.M_AIInfo[ii].LoValue;
                    faTmp = Convert.ToSingle(szTmp);
                    if (faTmp < 0f || faTmp > 20f)
                    {
                        // Index 19 is the help text of row 9, the low-alarm value.
                        szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString() + " " + Global.szAIParam[19];
                        MessageBox.Show(szStrRet);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    szTmp = faTmp.ToString("##.##");
                    if (szTmp != "")
                    {
                        frmMain.M_AIInfo[ii].LoValue = szTmp;
                    }
                }
                catch
                {
                    szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString() + " " + Global.szAIParam[19];
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
                try
                {
                    szTmp = frmMain.M_AIInfo[ii].LoTriggerTime;
                    iaTmp3 = Convert.ToUInt32(szTmp);
                    if (iaTmp3 < 0 || iaTmp3 > 999)
                    {
                        szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString() + " " + Global.szAIParam[21];
                        MessageBox.Show(szStrRet);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                catch
                {
                    szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString() + " " + Global.szAIParam[21];
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
                try
                {
                    szTmp = frmMain.M_AIInfo[ii].LoRecoveryTime;
                    idTmp = Convert.ToUInt32(szTmp);
                    if (idTmp < 0 || idTmp > 999)
                    {
                        szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString() + " " + Global.szAIParam[23];
                        MessageBox.Show(szStrRet);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                catch
                {
                    szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString() + " " + Global.szAIParam[23];
                    MessageBox.Show(szStrRet);
                    this.Cursor = Cursors.Default;
                    return;
                }
                for (jj = 0; jj < Global.uiDOChSize; jj++)
                {
                    try
                    {
                        szTmp = frmMain.M_AIInfo[ii].LoDOInfo[jj].DOType;
                        iaTmp0 = Convert.ToUInt32(szTmp);

                        if (iaTmp0 < 0 || iaTmp0 > 2)
                        {
                            // 25 + jj × 4 is the help text of the low alarm's DO type row 12 +
                            // 2jj.
                            szStrRet = rm.GetString("strSelectNum") + "AI " + ii.ToString() + " " + Global.szAIParam[25 + jj * 4];
                            MessageBox.Show(szStrRet);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                    catch
                    {
                        szStrRet = rm.GetString("strSelectNum") + "AI " + ii.ToString() + " " + Global.szAIParam[25 + jj * 4];
                        MessageBox.Show(szStrRet);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    try
                    {
                        szTmp = frmMain.M_AIInfo[ii].LoDOInfo[jj].DOTime;
                        iaTmp1 = Convert.ToUInt32(szTmp);
                        if (iaTmp1 < 0 || iaTmp1 > 999)
                        {
                            // 27 + jj × 4 is the help text of the matching DO time row 13 + 2jj.
                            // For example, jj 2 gives row 17 and entry 35.
                            szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString() + " " + Global.szAIParam[27 + jj * 4];
                            MessageBox.Show(szStrRet);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                    catch
                    {
                        szStrRet = rm.GetString("strInputNum") + "AI " + ii.ToString() + " " + Global.szAIParam[27 + jj * 4];
                        MessageBox.Show(szStrRet);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                #endregion
            }

            #endregion

            // Validation passed, and from here on the device is contacted.
            szStrRet = rm.GetString("strSetting");
            MFrm.tsplblCmdStatus.Text = szStrRet;
            Application.DoEvents();
            this.Refresh();
            //進度條
            MFrm.tspMainProgress.Visible = true;
            MFrm.tspMainProgress.Value = 0;

            Boolean bGetMid = false;
            // The same two-try machine ID probe as in btnUpLoad_Click.
            Setting.setShowDebugInfo5("OFF", out szx);
            bGetMid = Getting.getMachineID(out strSN, out szx);
            if (bGetMid == false)
            {
                Setting.setShowDebugInfo5("OFF", out szx);
                bGetMid = Getting.getMachineID(out strSN, out szx);
            }

            // No device answered, so nothing is written and the status bar is cleared.
            if (bGetMid == false)
            {
                this.Cursor = Cursors.Default;
                szStrRet = rm.GetString("strUnLogin");
                MessageBox.Show(szStrRet);

                MFrm.tspMainProgress.Visible = false;
                MFrm.tsplblCmdStatus.Text = "";
                MFrm.spClr();
                return;
            }

            // Writes get a read timeout of 15000 ms while waiting for replies. The earlier timeout
            // is restored right after RamtoMachine returns.
            frmMain.serialPort1.ReadTimeout = 15000;
            // false is stored in Setting.IsSaveFile before the first write.
            bRet = RamtoMachine(false);
            MFrm.tspMainProgress.Value = 100;
            // Restored before the result is checked, so both outcomes leave the port as it was
            // before the write.
            frmMain.serialPort1.ReadTimeout = iOriginalTimeout;

            if (bRet == true)
            {
                this.Cursor = Cursors.Default;
                szStrRet = rm.GetString("strDownloadSuccess");
                MFrm.setlblCmdStatus((uint)frmMain.MainStatusEnumeration.Success, szStrRet);
                MessageBox.Show(szStrRet);
            }
            else
            {
                this.Cursor = Cursors.Default;
                szStrRet = rm.GetString("strDownloadFail");
                MFrm.setlblCmdStatus((uint)frmMain.MainStatusEnumeration.Fail, szStrRet);
                MessageBox.Show(szStrRet);
            }

            MFrm.tspMainProgress.Visible = false;

        }

        /// <summary>
        /// Applies one parameter line to the shared structures. The line is split with
        /// Getting.chrSplit, the first token is the key and the following tokens are the values.
        /// Unknown keys are ignored, and the outer catch drops any line that fails.
        /// </summary>
        public void Encode_Command(String strCmd)
        {
            Byte ucChNo = 0;
            try
            {
                // A line with no separator gives a single token, so only its key is matched and
                // the value lookup throws.
                String[] szGetCmd = strCmd.Split(Getting.chrSplit);
                switch(szGetCmd[0])
                {
                    case "@STAN":
                        try
                        {
                            frmMain.M_SysInfo.cStationID = szGetCmd[1];
                        }
                        catch
                        {
                            // A missing value token makes the index throw, and the field becomes
                            // null.
                            frmMain.M_SysInfo.cStationID = null;
                        }
                        break;

                    // @RTUTM carries the send time and, optionally, the heartbeat time. A missing
                    // heartbeat sets only the heartbeat to null.
                    case "@RTUTM":
                        try
                        {
                            frmMain.M_SysInfo.cSendTime = szGetCmd[1];
                            try
                            {
                                frmMain.M_SysInfo.cHeartbeatTime = szGetCmd[2];
                            }
                            catch
                            {
                                frmMain.M_SysInfo.cHeartbeatTime = null;
                            }
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cSendTime = null;
                        }
                        break;

                    case "@HBTIME":
                        try
                        {
                            frmMain.M_SysInfo.cHeartbeatTime = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cHeartbeatTime = null;
                        }
                        break;

                    case "@CONMETHOD":
                        try
                        {
                            frmMain.M_SysInfo.cConMethod = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cConMethod = null;
                        }
                        break;

                    case "@ENGPS":
                        try
                        {
                            frmMain.M_SysInfo.cEnGPS = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cEnGPS = null;
                        }
                        break;

                    case "@GUSERNAME":
                        try
                        {
                            // The marker "(-CLR)" stands for an empty value and is stored as "", as a read gives it.
                            if(szGetCmd[1]!="(-CLR)")
                            frmMain.M_SysInfo.cGUsername = szGetCmd[1];
                            else
                            frmMain.M_SysInfo.cGUsername = "";
                        }
                        catch
                        {
                            // Username and password become "" rather than null when the token is
                            // missing.
                            frmMain.M_SysInfo.cGUsername = "";
                        }
                        break;

                    case "@GPASSWORD":
                        try
                        {
                            // "(-CLR)" is treated the same way here, as an empty password.
                            if (szGetCmd[1] != "(-CLR)")
                                frmMain.M_SysInfo.cGPassword = szGetCmd[1];
                            else
                                frmMain.M_SysInfo.cGPassword = "";
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cGPassword = "";
                        }
                        break;

                    case "@GAPN":
                        try
                        {
                            frmMain.M_SysInfo.cGAPN = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cGAPN = null;
                        }
                        break;

                    case "@DNS":
                        try
                        {
                            frmMain.M_SysInfo.cDNS = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cDNS = null;
                        }
                        break;

                    case "@REMOTEIP1":
                        try
                        {
                            frmMain.M_SysInfo.cRemoteIP1 = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cRemoteIP1 = null;
                        }
                        break;

                    case "@REMOTEPORT1":
                        try
                        {
                            frmMain.M_SysInfo.cRemotePort1 = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cRemotePort1 = null;
                        }
                        break;

                    case "@MBBAUDRATE":
                        try
                        {
                            frmMain.M_SysInfo.cMBBaudrate = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cMBBaudrate = null;
                        }
                        break;
                    case "@MBPARITY":
                        try
                        {
                            frmMain.M_SysInfo.cMBParity = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cMBParity = null;
                        }
                        break;
                    case "@MBDATABIT":
                        try
                        {
                            frmMain.M_SysInfo.cMBDataBit = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cMBDataBit = null;
                        }
                        break;
                    case "@MBSTOPBIT":
                        try
                        {
                            frmMain.M_SysInfo.cMBStopBit = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cMBStopBit = null;
                        }
                        break;
                    case "@MBTIMEOUT":
                        try
                        {
                            frmMain.M_SysInfo.cMBTimeOut = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cMBTimeOut = null;
                        }
                        break;

                    case "@ETHIP":
                        try
                        {
                            frmMain.M_SysInfo.cEthIP = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cEthIP = null;
                        }
                        break;

                    case "@ETHMASK":
                        try
                        {
                            frmMain.M_SysInfo.cEthMask = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cEthMask = null;
                        }
                        break;

                    case "@ETHGATEWAY":
                        try
                        {
                            frmMain.M_SysInfo.cEthGateway = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cEthGateway = null;
                        }
                        break;

                    case "@ENLCD":
                        try
                        {
                            frmMain.M_SysInfo.cEnLCD = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cEnLCD = null;
                        }
                        break;

                    case "@ENSD":
                        try
                        {
                            frmMain.M_SysInfo.cEnSD = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cEnSD = null;
                        }
                        break;

                    case "@MBINTERTIME":
                        try
                        {
                            frmMain.M_SysInfo.cMBInterTime = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cMBInterTime = null;
                        }
                        break;

                    case "@SLEEPCYCLE":
                        // The four power-saving keys are ignored unless versionflag is 1.
                        if(Global.versionflag!=1)
                        {
                            break;
                        }
                        try
                        {
                            frmMain.M_SysInfo.cSleepCycle = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cSleepCycle = null;
                        }
                        break;
                    case "@REGTO":
                        if (Global.versionflag != 1)
                        {
                            break;
                        }
                        try
                        {
                            frmMain.M_SysInfo.cRegTO = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cRegTO = null;
                        }
                        break;
                    case "@GPSTO":
                        if (Global.versionflag != 1)
                        {
                            break;
                        }
                        try
                        {
                            frmMain.M_SysInfo.cGPSTO = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cGPSTO = null;
                        }
                        break;
                    case "@CTRLTIME":
                        if (Global.versionflag != 1)
                        {
                            break;
                        }
                        try
                        {
                            frmMain.M_SysInfo.cCtrlTime = szGetCmd[1];
                        }
                        catch
                        {
                            frmMain.M_SysInfo.cCtrlTime = null;
                        }
                        break;

                    case "@MBNUM":
                        // @MBNUM clears the Modbus list and the tree, so the @MBDEVn lines that
                        // follow are appended as fresh entries 0, 1, 2 and so on.
                        this.ClrListTreeView();
                        break;

                    // Ten device keys, @MBDEV0 to @MBDEV9, are recognized, and each appends one
                    // device.
                    case "@MBDEV0":
                    case "@MBDEV1":
                    case "@MBDEV2":
                    case "@MBDEV3":
                    case "@MBDEV4":
                    case "@MBDEV5":
                    case "@MBDEV6":
                    case "@MBDEV7":
                    case "@MBDEV8":
                    case "@MBDEV9":
                        try
                        {
                            // Lines carry the device fields from token 1, so source 1 is passed.
                            DecodeModbusCmd(szGetCmd, 1);
                        }
                        catch
                        {
                        }
                        break;

                    case "@DITRIGGER0":
                    case "@DITRIGGER1":
                    case "@DITRIGGER2":
                        // The channel digit is character 10 of the key. Convert.ToByte on a char
                        // gives its character code, and subtracting 48, the code of '0', gives the
                        // channel. For example, "@DITRIGGER2" gives 2.
                        ucChNo = (byte)(Convert.ToByte(szGetCmd[0][10]) - 48);
                        DecodeDIAICmd(ucChNo, 0, szGetCmd, 1);
                        break;

                    case "@AITRIGGER0":
                    case "@AITRIGGER1":
                    case "@AITRIGGER2":
                    case "@AITRIGGER3":
                    case "@AITRIGGER4":
                    case "@AITRIGGER5":
                    case "@AITRIGGER6":
                    case "@AITRIGGER7":
                        // The AI keys have the same length, so "@AITRIGGER7" gives channel 7 the
                        // same way.
                        ucChNo = (byte)(Convert.ToByte(szGetCmd[0][10]) - 48);
                        DecodeDIAICmd(ucChNo, 1, szGetCmd, 1);
                        break;

                    default:
                        break;

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies rows of a main-parameter grid into M_SysInfo by fixed row index: rows 0 to 11 and
        /// row 15, plus rows 22 to 25 when versionflag is 1. Rows 12 to 14 and 16 to 21 are not
        /// read. There is no try, so a null cell Value throws to the caller.
        /// </summary>
        public void HMItoRam(DataGridView dgvParam)
        {
            #region Main Parameter
            frmMain.M_SysInfo.cStationID = dgvParam[1, 0].Value.ToString();
            frmMain.M_SysInfo.cSendTime = dgvParam[1, 1].Value.ToString();
            frmMain.M_SysInfo.cHeartbeatTime = dgvParam[1, 2].Value.ToString();
            frmMain.M_SysInfo.cConMethod = dgvParam[1, 3].Value.ToString();
            frmMain.M_SysInfo.cEnGPS = dgvParam[1, 4].Value.ToString();
            frmMain.M_SysInfo.cGUsername = dgvParam[1, 5].Value.ToString();
            frmMain.M_SysInfo.cGPassword = dgvParam[1, 6].Value.ToString();
            frmMain.M_SysInfo.cGAPN = dgvParam[1, 7].Value.ToString();
            frmMain.M_SysInfo.cDNS = dgvParam[1, 8].Value.ToString();
            frmMain.M_SysInfo.cRemoteIP1 = dgvParam[1, 9].Value.ToString();
            frmMain.M_SysInfo.cRemotePort1 = dgvParam[1, 10].Value.ToString();
            frmMain.M_SysInfo.cMBBaudrate = dgvParam[1, 11].Value.ToString();
            // Row 15 is the Modbus timeout, after the serial-format rows 12 to 14.
            frmMain.M_SysInfo.cMBTimeOut = dgvParam[1, 15].Value.ToString();
            if (Global.versionflag == 1)
            {
                // The power-saving rows 22 to 25 are read only when versionflag is 1, the same
                // condition under which GetDataSource creates them.
                frmMain.M_SysInfo.cSleepCycle = dgvParam[1, 22].Value.ToString();
                frmMain.M_SysInfo.cRegTO = dgvParam[1, 23].Value.ToString();
                frmMain.M_SysInfo.cGPSTO = dgvParam[1, 24].Value.ToString();
                frmMain.M_SysInfo.cCtrlTime = dgvParam[1, 25].Value.ToString();
            }
            #endregion

            // Leaves the bar at 18, the value at which RamtoMachine starts.
            MFrm.tspMainProgress.Value = 18;
        }

        /// <summary>
        /// Sends every group with one Setting call each, in a fixed order: main parameters,
        /// power-saving values when versionflag is 1, the Modbus device count and each device, DI
        /// channels, AI channels, and last set12Save. bRetVal is the AND of every result. Each call
        /// is made even after a failure, so one bad command does not skip the rest.
        /// </summary>
        public Boolean RamtoMachine(Boolean IsWritetoFile)
        {
            String szx;
            Boolean bRet = false;
            Boolean bRetVal = true;
            Int32 i = 0;
            Int32 iModbusDevice = 0;

            MFrm.tspMainProgress.Value = 18;
            // Stored before any set call is made.
            Setting.IsSaveFile = IsWritetoFile;

            MFrm.tspMainProgress.Value = 19;
            #region MachineID
            //MachineID
            bRet = Setting.set00MachineID(frmMain.M_SysInfo.cStationID, out szx);
            // Each result is ANDed into bRetVal. bRet keeps only the latest result.
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 22;
            #endregion

            #region 操作週期
            //操作週期
            bRet = Setting.set10MBScanTime(frmMain.M_SysInfo.cSendTime, frmMain.M_SysInfo.cHeartbeatTime, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 24;
            #endregion
            
            #region Connect Method
            //Connect Method
            bRet = Setting.set15ConMethod(frmMain.M_SysInfo.cConMethod, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 28;
            #endregion

            #region Enable GPS
            //Enable GPS
            bRet = Setting.set13EnGPS(frmMain.M_SysInfo.cEnGPS, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 30;
            #endregion

            #region GPRS Username
            //GPRS Username
            bRet = Setting.set02GUsername(frmMain.M_SysInfo.cGUsername, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 32;
            #endregion

            #region GPRS Password
            //GPRS Password
            bRet = Setting.set03GPassword(frmMain.M_SysInfo.cGPassword, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 34;
            #endregion

            #region GPRS APN
            //GPRS APN
            bRet = Setting.set04GAPN(frmMain.M_SysInfo.cGAPN, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 39;
            #endregion

            #region GPRS DNS
            //GPRS DNS
            bRet = Setting.set05DNS(frmMain.M_SysInfo.cDNS, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 45;
            #endregion

            #region RemoteIP1
            //RemoteIP1
            bRet = Setting.set06RemoteIP1(frmMain.M_SysInfo.cRemoteIP1, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 50;
            #endregion

            #region RemotePort1
            //RemotePort1
            bRet = Setting.set07RemotePort1(frmMain.M_SysInfo.cRemotePort1, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 52;
            #endregion

            #region MBBaudrate
            //MBBaudrate
            bRet = Setting.set08MBBaudrate(frmMain.M_SysInfo.cMBBaudrate, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 54;
            #endregion

            #region MBParity
            // MBParity
            bRet = Setting.set30MBParity(frmMain.M_SysInfo.cMBParity, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 56;
            #endregion

            #region MBDataBit
            // MBDataBit
            bRet = Setting.set31MBDataBit(frmMain.M_SysInfo.cMBDataBit, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 58;
            #endregion

            #region MBStopBit
            // MBStopBit
            bRet = Setting.set32MBStopBit(frmMain.M_SysInfo.cMBStopBit, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 60;
            #endregion

            #region MBTimeOut
            //MBTimeOut
            bRet = Setting.set09MBTimeOut(frmMain.M_SysInfo.cMBTimeOut, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 62;
            #endregion

            #region EthIP
            //EthIP
            bRet = Setting.set16EthIP(frmMain.M_SysInfo.cEthIP, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 64;
            #endregion

            #region EthMask
            //EthMask
            bRet = Setting.set17EthMask(frmMain.M_SysInfo.cEthMask, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 66;
            #endregion

            #region EthGateway
            //EthGateway
            bRet = Setting.set18EthGateway(frmMain.M_SysInfo.cEthGateway, out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 68;
            #endregion

            #region EnLCD
            //EnLCD
            bRet = Setting.set33EnLCD(frmMain.M_SysInfo.cEnLCD, out szx);
            bRetVal &= bRet;
            #endregion

            #region EnSD
            //EnSD
            bRet = Setting.set34EnSD(frmMain.M_SysInfo.cEnSD, out szx);
            bRetVal &= bRet;
            #endregion

            #region MBInterTime
            //MBInterTime
            bRet = Setting.set35MBInterTime(frmMain.M_SysInfo.cMBInterTime, out szx);
            bRetVal &= bRet;
            #endregion

            // The power-saving commands are sent only when versionflag is 1, after the other main
            // parameters.
            if (Global.versionflag == 1)
            {
                #region SleepCycle
                //SleepCycle
                bRet = Setting.set66SleepCycle(frmMain.M_SysInfo.cSleepCycle, out szx);
                bRetVal &= bRet;
                #endregion

                #region RegTO
                //RegTO
                bRet = Setting.set67RegTO(frmMain.M_SysInfo.cRegTO, out szx);
                bRetVal &= bRet;
                #endregion

                #region GPSTO
                //GPSTO
                bRet = Setting.set68GPSTO(frmMain.M_SysInfo.cGPSTO, out szx);
                bRetVal &= bRet;
                #endregion

                #region CtrlTime
                //CtrlTime
                bRet = Setting.set69CtrlTime(frmMain.M_SysInfo.cCtrlTime, out szx);
                bRetVal &= bRet;
                #endregion
            }

            #region Modbus
            //Get the number of Modbus devices
            iModbusDevice = ModbusDataList.Count;
            // The device count goes first. Each device is then sent with its index i, which
            // EncodeModbusCmd also puts at the start of its string.
            bRet = Setting.setModbusNum(iModbusDevice.ToString(), out szx);
            bRetVal &= bRet;
            MFrm.tspMainProgress.Value = 70;
            //Modbus Device Parameter
            for (i = 0; i < iModbusDevice; i++)
            {
                // Progress rises by 1 per device and per channel from 70. The end of the method
                // sets it to 100 whatever it reached.
                bRet = Setting.setMBDev(EncodeModbusCmd((byte)i), i, out szx);
                bRetVal &= bRet;

                MFrm.tspMainProgress.Value += 1;
            }
            #endregion

            #region DIAIO
            // DI channel strings come from EncodeDIAICmd with type 0.
            for (i = 0; i < Global.uiDIChSize; i++)
            {
                // DI Trigger Parameter
                bRet = Setting.setDITrigger(EncodeDIAICmd((byte)i, 0), i, out szx);
                bRetVal &= bRet;

                MFrm.tspMainProgress.Value += 1;
            }

            for (i = 0; i < Global.uiAIChSize; i++)
            {
                // AI Trigger Parameter
                bRet = Setting.setAITrigger(EncodeDIAICmd((byte)i, 1), i, out szx);
                // AI channel strings use type 1, the high-then-low layout.
                bRetVal &= bRet;

                MFrm.tspMainProgress.Value += 1;
            }
            #endregion

            // Save Value
            bRet = Setting.set12Save(out szx);
            // set12Save runs last, after every value has been sent, and its result counts like any
            // other.
            bRetVal &= bRet;

            MFrm.tspMainProgress.Value = 100;
            return bRetVal;
        }

        /// <summary>
        /// Shows the current row's help text in txtDetailMsg, taken from entry 1 + 2 × row of the
        /// page's table. For example, row 3 of the main page shows szMainParam[7]. Any exception,
        /// such as having no current row, leaves the text unchanged.
        /// </summary>
        private void SetDetailMsg()
        {
            int iRow;

            try
            {
                iRow = dgvParam.CurrentRow.Index;
                switch (frmParamVar.itvParent)
                {
                    case (int)ParentNodeEnumeration.MAIN_PARAM_INDEX:
                        txtDetailMsg.Text = Global.szMainParam[1 + iRow * 2];
                        break;

                    case (int)ParentNodeEnumeration.LOCAL_IO_PARAM_INDEX:
                        if (frmParamVar.itvChild != -1)
                        {
                            // DI pages are children 0 to 2 and AI pages are children 3 to 10. The
                            // parent page alone shows nothing.
                            if (frmParamVar.itvChild >= 0 && frmParamVar.itvChild < 3)
                            {
                                txtDetailMsg.Text = Global.szDIParam[1 + iRow * 2];
                            }
                            else if (frmParamVar.itvChild >= 3 && frmParamVar.itvChild < 11)
                            {
                                txtDetailMsg.Text = Global.szAIParam[1 + iRow * 2];
                            }
                        }
                        break;

                    case (int)ParentNodeEnumeration.MODBUS_PARAM_INDEX:
                        // The add page and a device page use different tables, because a device
                        // page has the extra Del row.
                        txtDetailMsg.Text = (frmParamVar.itvChild == -1 ? Global.szModbusParam : Global.szModbusParamChild)[1 + iRow * 2];

                        if (frmParamVar.itvChild == -1)
                        {
                            // When the user-defined device is selected, the custom-name row (row 2
                            // here, row 3 on a device page) shows szUerDefined[1] instead.
                            if ((iRow == 2) && dgvParam[1, 1].Value.ToString() == Global.szCustomerDeviceName)
                            {
                                txtDetailMsg.Text = Global.szUerDefined[1];
                            }
                        }
                        else
                        {
                            if ((iRow == 3) && dgvParam[1, 2].Value.ToString() == Global.szCustomerDeviceName)
                            {
                                txtDetailMsg.Text = Global.szUerDefined[1];
                            }
                        }
                        break;

                    case (int)ParentNodeEnumeration.DEVICE_STATUS_INDEX:
                        txtDetailMsg.Text = Global.szDeviceStatus[1 + iRow * 2];
                        break;

                    default:
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on each tick while the timer is enabled. It saves grid edits into the shared
        /// structures, then updates the help text for the current row.
        /// </summary>
        private void tSaveData_Tick(object sender, EventArgs e)
        {
            SetDataSource(dgvParam, frmParamVar.itvParent, frmParamVar.itvChild);
            SetDetailMsg();
        }

        private void frmParam_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the timer first so no tick copies from the grid while the form closes.
            tSaveData.Enabled = false;
        }

        /// <summary>
        /// Loads the catalogue lannotra_mdev.ini from the program folder. [DEVICE] starts the
        /// device list, each device opened by a "[name]" line and followed by KEY=value lines.
        /// [AI-TYPECODE] and [AO-TYPECODE] hold "code=..." lines. Blank lines and lines starting
        /// with '#' are skipped.
        /// </summary>
        public void Read_Lannotra_Modbus_Info()
        {
            // The catalogue is read from the folder of the running program.
            string strApplicationPath = System.Windows.Forms.Application.StartupPath;
            FileStream fs = null;
            string sLine;
            int iDeviceIndex = 0;
            int iWhichTypeCode = 0;

            try
            {
                // All 256 entries of each table are replaced with new records and the device count
                // is reset, so every index from 0 to 255 is non-null before parsing.
                Lannotra_Modbus_Num = 0;
                for (int i = 0; i < 256; i++)
                {
                    AiTypeCode[i] = new ConfigInfo.AIO_Type_Code();
                    AoTypeCode[i] = new ConfigInfo.AIO_Type_Code();
                    Lannotra_Mdev[i] = new ConfigInfo.Lannotra_Modbus();
                }
                // FileMode.Open throws if the file is missing. The catch below then shows the
                // stack trace and the tables keep their empty records.
                fs = File.Open(strApplicationPath + @"//lannotra_mdev.ini", FileMode.Open);

                // The file is read as ASCII.
                StreamReader scr = new StreamReader(fs, System.Text.Encoding.ASCII);

                while ((sLine = scr.ReadLine()) != null)
                {
                    sLine = sLine.Trim();
                    // Lines are trimmed first, so indented comments and headers are also
                    // recognized.
                    if (sLine == "" || sLine[0] == '#') continue;

                    // A section header only switches the mode: 1 for devices, 2 for AI type codes,
                    // 3 for AO type codes.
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
                        // In the device section, a line starting with '[' opens a new device whose
                        // name is the text between the first and last characters. For example,
                        // "[ABC]" gives "ABC".
                        if (sLine.Substring(0, 1) == "[")
                        {
                            Lannotra_Modbus_Num++;
                            // iDeviceIndex is the new device's position, count - 1, and stays
                            // there until the next '[' line.
                            iDeviceIndex = Lannotra_Modbus_Num - 1;
                            Lannotra_Mdev[iDeviceIndex].name = sLine.Substring(1, sLine.Length - 2);
                        }
                        else if (Lannotra_Modbus_Num != 0)
                        {
                            // KEY=value lines apply to the device opened last. Lines before the
                            // first device are ignored, and unknown keys change nothing. A value
                            // that is not a number throws into the outer catch, which stops the
                            // read.
                            String[] words = sLine.Split('=');
                            if (words[0] == "NAMEID")
                            {
                                Lannotra_Mdev[iDeviceIndex].NameID = Convert.ToUInt32(words[1]);
                            }
                            else if (words[0] == "DILEN")
                            {
                                Lannotra_Mdev[iDeviceIndex].DILen = Convert.ToUInt32(words[1]);
                            }
                            else if (words[0] == "DOLEN")
                            {
                                Lannotra_Mdev[iDeviceIndex].DOLen = Convert.ToUInt32(words[1]);
                            }
                            else if (words[0] == "AILEN")
                            {
                                Lannotra_Mdev[iDeviceIndex].AILen = Convert.ToUInt32(words[1]);
                            }
                            else if (words[0] == "AOLEN")
                            {
                                Lannotra_Mdev[iDeviceIndex].AOLen = Convert.ToUInt32(words[1]);
                            }
                            else if (words[0] == "DIADDR")
                            {
                                Lannotra_Mdev[iDeviceIndex].DIAddr = Convert.ToUInt32(words[1]);
                            }
                            else if (words[0] == "DOADDR")
                            {
                                Lannotra_Mdev[iDeviceIndex].DOAddr = Convert.ToUInt32(words[1]);
                            }
                            else if (words[0] == "AIADDR")
                            {
                                Lannotra_Mdev[iDeviceIndex].AIAddr = Convert.ToUInt32(words[1]);
                            }
                            else if (words[0] == "AOADDR")
                            {
                                Lannotra_Mdev[iDeviceIndex].AOAddr = Convert.ToUInt32(words[1]);
                            }
                            else if (words[0] == "AI_DATA_FORMATION")
                            {
                                // An empty list, such as "AI_DATA_FORMATION=", sets the length to
                                // 0.
                                if (words[1] == "")
                                {
                                    Lannotra_Mdev[iDeviceIndex].AI_DataFormat_Len = 0;
                                }
                                else
                                {
                                    string[] token;
                                    // A list such as "0,3" sets AI_DataFormat_Len to 2 and stores
                                    // codes 0 and 3. The length counts all tokens, while at most
                                    // three codes are stored.
                                    token = words[1].Split(',');
                                    Lannotra_Mdev[iDeviceIndex].AI_DataFormat_Len = (uint)token.Length;
                                    for (int m = 0; m < token.Length; m++)
                                    {
                                        if (m >= 3) break;
                                        Lannotra_Mdev[iDeviceIndex].AI_DataFormat[m] = Convert.ToUInt32(token[m]);
                                    }
                                }
                            }
                            else if (words[0] == "AO_DATA_FORMATION")
                            {
                                if (words[1] == "")
                                {
                                    Lannotra_Mdev[iDeviceIndex].AO_DataFormat_Len = 0;
                                }
                                else
                                {
                                    string[] token;
                                    token = words[1].Split(',');
                                    Lannotra_Mdev[iDeviceIndex].AO_DataFormat_Len = (uint)token.Length;
                                    for (int m = 0; m < token.Length; m++)
                                    {
                                        if (m >= 3) break;
                                        Lannotra_Mdev[iDeviceIndex].AO_DataFormat[m] = Convert.ToUInt32(token[m]);
                                    }
                                }
                            }
                            else if (words[0] == "AI_TYPE")
                            {
                                if (words[1] == "")
                                {
                                    Lannotra_Mdev[iDeviceIndex].AI_Type_Len = 0;
                                }
                                else
                                {
                                    string[] token;
                                    token = words[1].Split(',');
                                    // Type lists store up to 32 codes. For example, "1,2,5" gives
                                    // AI_Type_Len 3 with codes 1, 2 and 5.
                                    Lannotra_Mdev[iDeviceIndex].AI_Type_Len = (uint)token.Length;
                                    for (int m = 0; m < token.Length; m++)
                                    {
                                        if (m >= 32) break;
                                        Lannotra_Mdev[iDeviceIndex].AI_Type[m] = Convert.ToUInt32(token[m]);
                                    }
                                }
                            }
                            else if (words[0] == "AO_TYPE")
                            {
                                if (words[1] == "")
                                {
                                    Lannotra_Mdev[iDeviceIndex].AO_Type_Len = 0;
                                }
                                else
                                {
                                    string[] token;
                                    token = words[1].Split(',');
                                    Lannotra_Mdev[iDeviceIndex].AO_Type_Len = (uint)token.Length;
                                    for (int m = 0; m < token.Length; m++)
                                    {
                                        if (m >= 32) break;
                                        Lannotra_Mdev[iDeviceIndex].AO_Type[m] = Convert.ToUInt32(token[m]);
                                    }
                                }
                            }
                        }
                        
                    }
                    else
                    {
                        // AI type lines have the form code=decimals,min,max,unit. The display name
                        // is "[" + the code as two digits + "]" + min + "~" + max + the unit name,
                        // so "3=2,0,10,1" gives "[03]0~10V".
                        if (iWhichTypeCode == 2)
                        {
                            int iTypeCode = 0;
                            try
                            {
                                string[] sWords1;
                                string[] sWords;
                                sWords1 = sLine.Split('=');
                                iTypeCode = Convert.ToInt32(sWords1[0]);
                                sWords = sWords1[1].Split(',');
                                AiTypeCode[iTypeCode].dotNum = Convert.ToInt32(sWords[0]);
                                AiTypeCode[iTypeCode].iMinVal = Convert.ToSingle(sWords[1]);
                                AiTypeCode[iTypeCode].iMaxVal = Convert.ToSingle(sWords[2]);
                                AiTypeCode[iTypeCode].iUnit = Convert.ToInt32(sWords[3]);
                                // min and max appear in the name exactly as written in the file,
                                // not in their parsed float form.
                                AiTypeCode[iTypeCode].szTypeName = "["+iTypeCode.ToString("00")+"]" + sWords[1] + "~" + sWords[2] + szUnit[AiTypeCode[iTypeCode].iUnit];
                            }
                            catch (Exception)
                            {
                                // A bad AI line is reported with its text and skipped, and reading
                                // continues.
                                MessageBox.Show("error:" + sLine);
                            }
                        }
                        else if (iWhichTypeCode == 3)
                        {
                            int iTypeCode = 0;

                            string[] sWords1;
                            string[] sWords;
                            sWords1 = sLine.Split('=');
                            // AO lines have six values: decimals, min, max, iPHex, iNHex and unit.
                            // They have no try of their own, so a bad AO line ends the whole read
                            // through the outer catch.
                            iTypeCode = Convert.ToInt32(sWords1[0]);
                            sWords = sWords1[1].Split(',');
                            AoTypeCode[iTypeCode].dotNum = Convert.ToInt32(sWords[0]);
                            AoTypeCode[iTypeCode].iMinVal = Convert.ToSingle(sWords[1]);
                            AoTypeCode[iTypeCode].iMaxVal = Convert.ToSingle(sWords[2]);
                            AoTypeCode[iTypeCode].iPHex = Convert.ToUInt16(sWords[3]);
                            AoTypeCode[iTypeCode].iNHex = Convert.ToUInt16(sWords[4]);
                            AoTypeCode[iTypeCode].iUnit = Convert.ToInt32(sWords[5]);
                            // The name is built like an AI name, with the unit taken from the
                            // sixth value.
                            AoTypeCode[iTypeCode].szTypeName = "[" + iTypeCode.ToString("00") + "]" + sWords[1] + "~" + sWords[2] + szUnit[AoTypeCode[iTypeCode].iUnit];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other error, including a missing file, shows the stack trace and leaves the
                // tables as far as they were filled.
                MessageBox.Show(ex.StackTrace);
            }
            finally
            {
                // Closing the stream releases the file whether or not parsing finished.
                if (fs != null) fs.Close();
            }
        }

        private void dgvParam_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgvParam_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Handles the button cells: Add on the Modbus add page, Update and Del on a device page,
        /// and Update on the Device Status page. Add and Update check the rows in order and stop at
        /// the first bad one with a message, leaving ModbusDataList unchanged.
        /// </summary>
        private void dgvParam_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            ConfigInfo.MODBUS_DATA ModbusDevice = new ConfigInfo.MODBUS_DATA();
            int iRow = 0;
            string szTmp, szRet, szCmdReply;
            String[] szArgs;
            Boolean bRet;
            Int32 iModbusDevice = 0;

            // The add page is the Modbus parent with no child selected.
            if (frmParamVar.itvParent == (int)ParentNodeEnumeration.MODBUS_PARAM_INDEX && frmParamVar.itvChild == -1)
            {
                // 點擊 Add button
                if ((e.RowIndex == 0) && (e.ColumnIndex == 1))
                {
                    iModbusDevice = ModbusDataList.Count;
                    // The number of devices is limited to Global.iModbusDeviceSize.
                    if (iModbusDevice >= Global.iModbusDeviceSize)
                    {
                        MessageBox.Show("The G-4500 RTU supports max." + Global.iModbusDeviceSize.ToString() + " Modbus devices!!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Add page rows: 1 selector, 2 custom name, 3 slave ID, 4 to 9 DI, DO and AI
                    // counts and addresses, 10 and 11 AI format and type, 12 and 13 AO count and
                    // address, 14 and 15 AO format and type.
                    iRow = 1;

                    #region cb_Modbus
                    try   //Select Modbus Device
                    {
                        // A null Value, as when nothing is selected, throws on ToString and shows
                        // the selection message.
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        ModbusDevice.szModuleName = szTmp;
                    }
                    catch
                    {
                        szRet = rm.GetString("strSelectNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!!");
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    // The custom-name row is read only for the user-defined device. For a
                    // catalogue device, szCustomerModuleName stays unset.
                    if (szTmp == Global.szCustomerDeviceName)
                    {
                        iRow = 2;
                        try   //Other's ID
                        {
                            szTmp = dgvParam[1, iRow].Value.ToString();
                            // A custom name may have at most 20 characters, and no ';', the field separator.
                            if (szTmp.Length > 20 || szTmp.Contains(";"))
                            {
                                szRet = rm.GetString("strInputNum");
                                MessageBox.Show((Global.szUerDefined[1]) + ".!!");
                                this.Cursor = Cursors.Default;
                                return;
                            }

                            ModbusDevice.szCustomerModuleName = szTmp;
                        }
                        catch
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show((Global.szUerDefined[1]) + ".!!");
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                    #endregion

                    #region szSlaveID
                    try   //MODBUS Slave ID
                    {
                        iRow = 3;
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        // Modbus slave addresses run from 1 to 247.
                        if (ivTmp < 1 || ivTmp > 247)
                        {
                            szRet = rm.GetString("strInputSlaveID");
                            MessageBox.Show(szRet + " Range: " + Global.szModbusParam[iRow * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputSlaveID");
                        MessageBox.Show(szRet + " Range: " + Global.szModbusParam[iRow * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    // A repeated slave ID is accepted unless the entry with that ID also has the name:
                    // the custom name for a user-defined device, otherwise the module name.
                    if (SearchRepeatSlaveID(szTmp))
                    {
                        // For the user-defined device, a repeat is matched on custom name and
                        // slave ID together.
                        if (ModbusDevice.szModuleName == Global.szCustomerDeviceName)
                        {
                            if (SearchRepeatSlaveCustomerName(ModbusDevice.szCustomerModuleName, szTmp))
                            {
                                szRet = rm.GetString("strRepeatSlaveID");
                                MessageBox.Show(szRet);
                                this.Cursor = Cursors.Default;
                                return;
                            }
                            else
                            {
                                ModbusDevice.szSlaveID = szTmp;
                            }
                        }
                        else
                        {
                            if (SearchRepeatSlaveName(ModbusDevice.szModuleName, szTmp))
                            {
                                szRet = rm.GetString("strRepeatSlaveID");
                                MessageBox.Show(szRet);
                                this.Cursor = Cursors.Default;
                                return;
                            }
                            else
                            {
                                ModbusDevice.szSlaveID = szTmp;
                            }
                        }
                    }
                    else
                    {
                        // No entry has this slave ID text. IDs are compared as strings, so "01"
                        // and "1" count as different.
                        ModbusDevice.szSlaveID = szTmp;
                    }
                    #endregion

                    #region szDICount
                    iRow = 4;
                    try   //Number of Digital Input
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        // DI and DO counts may be 0 to 32, and a count of 0 is allowed.
                        if (ivTmp < 0 || ivTmp > 32)
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szDICount = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szDIAddr
                    iRow = 5;
                    try   //Starting Address of DI
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        // Start addresses may be 0 to 65535.
                        if (ivTmp < 0 || ivTmp > (65535))
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szDIAddr = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szDOCount
                    iRow = 6;
                    try   //Number of Digital Output
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        if (ivTmp < 0 || ivTmp > 32)
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szDOCount = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szDOAddr
                    iRow = 7;
                    try   //Starting Address of DO
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        if (ivTmp < 0 || ivTmp > 65535)
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szDOAddr = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szAICount
                    iRow = 8;
                    try   //MODBUS AI Number
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        // AI and AO counts may be 0 to 16.
                        if (ivTmp < 0 || ivTmp > 16)
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szAICount = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szAIAddr
                    iRow = 9;
                    try   //The Starting Address of AI
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        if (ivTmp < 0 || ivTmp > 65535)
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szAIAddr = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szAIDataFormat
                    iRow = 10;
                    try
                    {
                        // Format and type are read only when the count is above 0. A name that
                        // SearchDataFormat or SearchType does not find leaves the field unset
                        // without a message.
                        if (Convert.ToUInt32(ModbusDevice.szAICount) > 0)
                        {
                            szTmp = dgvParam[1, iRow].Value.ToString();//添加新增值串列尋找
                            if(SearchDataFormat(szTmp)!=-1)
                            {
                                ModbusDevice.szAIDataFormat = szTmp;//取得名稱
                                // The code stored next to the name is what EncodeModbusCmd sends.
                                ModbusDevice.szAIDataFormatNum = Convert.ToString(SearchDataFormat(szTmp));//取得編號
                            }
                        }
                    }
                    catch
                    {
                        szRet = rm.GetString("strSelectNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!!");
                        this.Cursor = Cursors.Default;
                        return;

                    }
                    #endregion

                    #region szAIType
                    iRow = 11;
                    try
                    {
                        if (Convert.ToUInt32(ModbusDevice.szAICount) > 0)
                        {
                            szTmp = dgvParam[1, iRow].Value.ToString();//添加新增值串列尋找
                            if (SearchType(szTmp, 0) != -1)
                            {
                                ModbusDevice.szAIType = szTmp;//取得名稱
                                ModbusDevice.szAITypeNum = Convert.ToString(SearchType(szTmp, 0));//取得編號
                            }
                        }
                    }
                    catch
                    {
                        szRet = rm.GetString("strSelectNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!!");
                        this.Cursor = Cursors.Default;
                        return;

                    }
                    #endregion

                    #region szAOCount
                    iRow = 12;
                    try   //MODBUS AO Number
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        if (ivTmp < 0 || ivTmp > 16)
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szAOCount = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szAOAddr
                    iRow = 13;
                    try   //The Staring Address of AO
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        if (ivTmp < 0 || ivTmp > 65535)
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szAOAddr = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!! Range: " + Global.szModbusParam[iRow * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szAODataFormat
                    iRow = 14;
                    try
                    {
                        if (Convert.ToUInt32(ModbusDevice.szAOCount) > 0)
                        {
                            szTmp = dgvParam[1, iRow].Value.ToString();//添加新增值串列尋找
                            if (SearchDataFormat(szTmp) != -1)
                            {
                                ModbusDevice.szAODataFormat = szTmp;//取得名稱
                                ModbusDevice.szAODataFormatNum = Convert.ToString(SearchDataFormat(szTmp));//取得編號
                            }
                        }
                    }
                    catch
                    {
                        szRet = rm.GetString("strSelectNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!!");
                        this.Cursor = Cursors.Default;
                        return;

                    }
                    #endregion

                    #region szAODataType
                    iRow = 15;
                    try
                    {
                        if (Convert.ToUInt32(ModbusDevice.szAOCount) > 0)
                        {
                            szTmp = dgvParam[1, iRow].Value.ToString();
                            if (SearchType(szTmp, 1) != -1)
                            {
                                ModbusDevice.szAOType = szTmp;//取得名稱
                                ModbusDevice.szAOTypeNum = Convert.ToString(SearchType(szTmp, 1));//取得編號
                            }
                        }
                    }
                    catch
                    {
                        szRet = rm.GetString("strSelectNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!!");
                        this.Cursor = Cursors.Default;
                        return;

                    }
                    #endregion

                    // The new device is appended and gets a child node named with its index, so
                    // the third device's node ends in 2. The grid is not redrawn, so the add page
                    // keeps the typed values.
                    ModbusDataList.Add(ModbusDevice);
                    szTmp = Global.szMBChildNodeName + (iModbusDevice).ToString();
                    // The node is added directly rather than through Add2TreeView, because this
                    // handler already runs on the UI thread.
                    tvMember.Nodes[(int)ParentNodeEnumeration.MODBUS_PARAM_INDEX].Nodes.Add(szTmp);
                }
            }
            else if (frmParamVar.itvParent == (int)ParentNodeEnumeration.MODBUS_PARAM_INDEX && frmParamVar.itvChild != -1)
            {
                // On a device page every row is one lower than on the add page because of the Del
                // row. iCmdIndex = iRow - 1 therefore picks the matching label and help text from
                // szModbusParam.
                int iCmdIndex;
                iCmdIndex = 0;
                // 點擊 Update button
                if ((e.RowIndex == 0) && (e.ColumnIndex == 1))
                {
                    // The selector is row 2 here, below the Update and Del rows.
                    iRow = 2;
                    iCmdIndex = 1;

                    #region cb_Modbus
                    try   //Select Modbus Device
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        ModbusDevice.szModuleName = szTmp;
                    }
                    catch
                    {
                        szRet = rm.GetString("strSelectNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iRow * 2] + ".!!");
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    iRow = 3;
                    iCmdIndex = 2;
                    // For the user-defined device, the custom name is read from row 3 under the
                    // same length and ';' rules as on Add.
                    if (szTmp == Global.szCustomerDeviceName)
                    {
                        try   //Other's ID
                        {
                            szTmp = dgvParam[1, iRow].Value.ToString();
                            if (szTmp.Length > 20 || szTmp.Contains(";"))
                            {
                                szRet = rm.GetString("strInputNum");
                                MessageBox.Show((Global.szUerDefined[1]) + ".!!");
                                this.Cursor = Cursors.Default;
                                return;
                            }

                            ModbusDevice.szCustomerModuleName = szTmp;
                        }
                        catch
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show((Global.szUerDefined[1]) + ".!!");
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                    #endregion

                    #region szSlaveID
                    iRow = 4;
                    iCmdIndex = 3;
                    try   //MODBUS Slave ID
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        if (ivTmp < 1 || ivTmp > 247)
                        {
                            szRet = rm.GetString("strInputSlaveID");
                            // With iCmdIndex 3 this shows szModbusParam[7], the add page's help
                            // text for the slave ID.
                            MessageBox.Show(szRet + " Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }

                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputSlaveID");
                        MessageBox.Show(szRet + " Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    // An unchanged slave ID is accepted without the duplicate search, which would
                    // otherwise find this device's own entry.
                    if (ModbusDataList[frmParamVar.itvChild].szSlaveID == szTmp)
                    {
                        ModbusDevice.szSlaveID = szTmp;
                    }
                    else if (SearchRepeatSlaveID(szTmp))
                    {
                        if (ModbusDevice.szModuleName == Global.szCustomerDeviceName)
                        {
                            if (SearchRepeatSlaveCustomerName(ModbusDevice.szCustomerModuleName, szTmp))
                            {
                                szRet = rm.GetString("strRepeatSlaveID");
                                MessageBox.Show(szRet);
                                this.Cursor = Cursors.Default;
                                return;
                            }
                            else
                            {
                                ModbusDevice.szSlaveID = szTmp;
                            }
                        }
                        else
                        {
                            if (SearchRepeatSlaveName(ModbusDevice.szModuleName, szTmp))
                            {
                                szRet = rm.GetString("strRepeatSlaveID");
                                MessageBox.Show(szRet);
                                this.Cursor = Cursors.Default;
                                return;
                            }
                            else
                            {
                                ModbusDevice.szSlaveID = szTmp;
                            }
                        }
                    }
                    else
                    {
                        ModbusDevice.szSlaveID = szTmp;
                    }
                    #endregion

                    #region szDICount
                    iRow = 5;
                    iCmdIndex = 4;
                    try   //Number of Digital Input
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        if (ivTmp < 0 || ivTmp > 32)
                        {
                            szRet = rm.GetString("strInputNum");
                            // With iCmdIndex 4 this shows szModbusParam[8] and [9], the add page's
                            // DI count label and help text.
                            MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szDICount = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szDIAddr
                    iRow = 6;
                    iCmdIndex = 5;
                    try   //Starting Address of DI
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        if (ivTmp < 0 || ivTmp > (65535))
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szDIAddr = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szDOCount
                    iRow = 7;
                    iCmdIndex = 6;
                    try   //Number of Digital Output
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        if (ivTmp < 0 || ivTmp > 32)
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szDOCount = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szDOAddr
                    iRow = 8;
                    iCmdIndex = 7;
                    try   //Starting Address of DO
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        if (ivTmp < 0 || ivTmp > 65535)
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szDOAddr = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szAICount
                    iRow = 9;
                    iCmdIndex = 8;
                    try   //MODBUS AI Number
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        if (ivTmp < 0 || ivTmp > 16)
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szAICount = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szAIAddr
                    iRow = 10;
                    iCmdIndex = 9;
                    try   //The Starting Address of AI
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        if (ivTmp < 0 || ivTmp > 65535)
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szAIAddr = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szAIDataFormat
                    iRow = 11;
                    iCmdIndex = 10;
                    try
                    {
                        if (Convert.ToUInt32(ModbusDevice.szAICount) > 0)
                        {
                            szTmp = dgvParam[1, iRow].Value.ToString();//添加新增值串列尋找
                            if (SearchDataFormat(szTmp) != -1)
                            {
                                ModbusDevice.szAIDataFormat = szTmp;//取得名稱
                                ModbusDevice.szAIDataFormatNum = Convert.ToString(SearchDataFormat(szTmp));//取得編號
                            }
                        }
                    }
                    catch
                    {
                        szRet = rm.GetString("strSelectNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!!");
                        this.Cursor = Cursors.Default;
                        return;

                    }
                    #endregion

                    #region szAIType
                    iRow = 12;
                    iCmdIndex = 11;
                    try
                    {
                        if (Convert.ToUInt32(ModbusDevice.szAICount) > 0)
                        {
                            szTmp = dgvParam[1, iRow].Value.ToString();//添加新增值串列尋找
                            if (SearchType(szTmp, 0) != -1)
                            {
                                ModbusDevice.szAIType = szTmp;//取得名稱
                                ModbusDevice.szAITypeNum = Convert.ToString(SearchType(szTmp, 0));//取得編號
                            }
                        }
                    }
                    catch
                    {
                        szRet = rm.GetString("strSelectNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!!");
                        this.Cursor = Cursors.Default;
                        return;

                    }
                    #endregion

                    #region szAOCount
                    iRow = 13;
                    iCmdIndex = 12;
                    try   //MODBUS AO Number
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        if (ivTmp < 0 || ivTmp > 16)
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szAOCount = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szAOAddr
                    iRow = 14;
                    iCmdIndex = 13;
                    try   //The Staring Address of AO
                    {
                        szTmp = dgvParam[1, iRow].Value.ToString();
                        UInt32 ivTmp = Convert.ToUInt32(szTmp);
                        if (ivTmp < 0 || ivTmp > 65535)
                        {
                            szRet = rm.GetString("strInputNum");
                            MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        ModbusDevice.szAOAddr = szTmp;
                    }
                    catch  //err
                    {
                        szRet = rm.GetString("strInputNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!! Range: " + Global.szModbusParam[iCmdIndex * 2 + 1]);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    #region szAODataFormat
                    iRow = 15;
                    iCmdIndex = 14;
                    try
                    {
                        if (Convert.ToUInt32(ModbusDevice.szAOCount) > 0)
                        {
                            szTmp = dgvParam[1, iRow].Value.ToString();//添加新增值串列尋找
                            if (SearchDataFormat(szTmp) != -1)
                            {
                                ModbusDevice.szAODataFormat = szTmp;//取得名稱
                                ModbusDevice.szAODataFormatNum = Convert.ToString(SearchDataFormat(szTmp));//取得編號
                            }
                        }
                    }
                    catch
                    {
                        szRet = rm.GetString("strSelectNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!!");
                        this.Cursor = Cursors.Default;
                        return;

                    }
                    #endregion

                    #region szAODataType
                    iRow = 16;
                    iCmdIndex = 15;
                    try
                    {
                        if (Convert.ToUInt32(ModbusDevice.szAOCount) > 0)
                        {
                            szTmp = dgvParam[1, iRow].Value.ToString();
                            if (SearchType(szTmp, 1) != -1)
                            {
                                ModbusDevice.szAOType = szTmp;//取得名稱
                                ModbusDevice.szAOTypeNum = Convert.ToString(SearchType(szTmp, 1));//取得編號
                            }
                        }
                    }
                    catch
                    {
                        szRet = rm.GetString("strSelectNum");
                        MessageBox.Show(szRet + Global.szModbusParam[iCmdIndex * 2] + ".!!");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    #endregion

                    // The whole entry is replaced with the record built above. Fields that were
                    // not read, such as the analog format and type when a count is 0, stay as they
                    // were when the record was created.
                    ModbusDataList[frmParamVar.itvChild] = ModbusDevice;
                    return;
                }

                // 點擊 Delete button
                if ((e.RowIndex == 1) && (e.ColumnIndex == 1))
                {
                    int iTreeIndex = 0;

                    // The list entry at the selected index is removed, but the last child node is
                    // removed from the tree, so the remaining nodes stay named 0 to Count - 1 and
                    // keep matching list positions.
                    ModbusDataList.RemoveAt(frmParamVar.itvChild);

                    iTreeIndex = tvMember.Nodes[frmParamVar.itvParent].Nodes.Count;
                    // Node texts are only indexes, so removing the last node keeps each remaining
                    // name equal to its position.
                    tvMember.Nodes[frmParamVar.itvParent].Nodes.RemoveAt(iTreeIndex - 1);

                    // Redraws the page for the current itvChild.
                    ShowRightDGV();
                }
            }
            else if (frmParamVar.itvParent == (int)ParentNodeEnumeration.DEVICE_STATUS_INDEX && e.RowIndex == (0) && e.ColumnIndex == (1))
            {
                // The warning from szDeviceStatusWarning appears only on the first status read
                // after each load.
                if (Global.bDeviceStatusFlag == 0)
                {
                    MessageBox.Show(Global.szDeviceStatusWarning);
                    Global.bDeviceStatusFlag = 1;
                }

                this.Cursor = Cursors.WaitCursor;
                // The wait cursor covers only the device round trip.
                bRet = Getting.getDeviceStatus(out szArgs, out szCmdReply);
                this.Cursor = Cursors.Default;
                if (bRet)
                {
                    // The reply fields are decoded from index 3 and the page is redrawn with the
                    // new status.
                    DecodeDeviceStatusCmd(szArgs, 0);
                    ShowRightDGV();
                    return;
                }
                else
                {
                    // On failure the page keeps the status it showed before.
                    szRet = rm.GetString("strReadDeviceStatus");
                    MessageBox.Show(szRet);
                }
                return;
            }
        }

        /// <summary>
        /// True if any configured device has exactly this slave ID text.
        /// </summary>
        public Boolean SearchRepeatSlaveID(String szSlaveID)
        {
            int i = 0;

            for (i = 0; i < ModbusDataList.Count; i++)
            {
                if (szSlaveID == ModbusDataList[i].szSlaveID)
                {
                    return true;
                }
            }

            return false;

        }
        /// <summary>
        /// True if a device has both this module name and this slave ID. Used for catalogue
        /// devices.
        /// </summary>
        public Boolean SearchRepeatSlaveName(String szSlaveName, String szSlaveID)
        {
            int i = 0;

            for (i = 0; i < ModbusDataList.Count; i++)
            {
                if (szSlaveName == ModbusDataList[i].szModuleName && szSlaveID == ModbusDataList[i].szSlaveID)
                {
                    return true;
                }
            }

            return false;

        }
        /// <summary>
        /// The same check on the custom name, used for user-defined devices.
        /// </summary>
        public Boolean SearchRepeatSlaveCustomerName(String szSlaveName, String szSlaveID)
        {
            int i = 0;

            for (i = 0; i < ModbusDataList.Count; i++)
            {
                if (szSlaveName == ModbusDataList[i].szCustomerModuleName && szSlaveID == ModbusDataList[i].szSlaveID)
                {
                    return true;
                }
            }

            return false;

        }
        /// <summary>
        /// Reverse lookup of szDataFormat: returns the first code whose name equals src, or -1.
        /// </summary>
        public int SearchDataFormat(String src)//搜尋此說法的編號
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
        /// iMode 0 searches AiTypeCode and any other value searches AoTypeCode. Returns the type
        /// code whose szTypeName equals src, or -1.
        /// </summary>
        public int SearchType(String src,byte iMode)//搜尋此類碼的編號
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
        /// Builds the ';'-separated device string sent by setMBDev: channel, name, slave ID, then
        /// address and count for DI, DO, AI and AO. For example, channel 0, name N, slave 1, DI at
        /// 0 with count 8, no DO or AO, and AI at 100 with count 2, type 5 and format 0 gives
        /// "0;N;1;0;8;0;0;100;2;0;0;5;5;0".
        /// </summary>
        public String EncodeModbusCmd(byte bChNo)
        {
            String szTmp;
            String szSep = ";";
            int i = 0;

            szTmp = bChNo.ToString();

            // For a device whose module name is Global.szMBOther, the custom name is sent in the
            // name position. DecodeModbusCmd reverses this for any name not in the catalogue.
            if (ModbusDataList[bChNo].szModuleName == Global.szMBOther)
            {
                szTmp = szTmp + szSep + ModbusDataList[bChNo].szCustomerModuleName + szSep +
                                        ModbusDataList[bChNo].szSlaveID + szSep +
                                        ModbusDataList[bChNo].szDIAddr + szSep +
                                        ModbusDataList[bChNo].szDICount + szSep +
                                        ModbusDataList[bChNo].szDOAddr + szSep +
                                        ModbusDataList[bChNo].szDOCount + szSep +
                                        ModbusDataList[bChNo].szAIAddr + szSep +
                                        ModbusDataList[bChNo].szAICount + szSep +
                                        ModbusDataList[bChNo].szAOAddr + szSep +
                                        ModbusDataList[bChNo].szAOCount;
            }
            else
            {
                // For a catalogue device the module name itself is sent, followed by the same
                // fields in the same order.
                szTmp = szTmp + szSep + ModbusDataList[bChNo].szModuleName + szSep +
                                        ModbusDataList[bChNo].szSlaveID + szSep +
                                        ModbusDataList[bChNo].szDIAddr + szSep +
                                        ModbusDataList[bChNo].szDICount + szSep +
                                        ModbusDataList[bChNo].szDOAddr + szSep +
                                        ModbusDataList[bChNo].szDOCount + szSep +
                                        ModbusDataList[bChNo].szAIAddr + szSep +
                                        ModbusDataList[bChNo].szAICount + szSep +
                                        ModbusDataList[bChNo].szAOAddr + szSep +
                                        ModbusDataList[bChNo].szAOCount;
            }

            // The AI type code is written once per AI channel and then followed by one format
            // code.
            if (Convert.ToUInt32(ModbusDataList[bChNo].szAICount) > 0)
            {
                for (i = 0; i < Convert.ToUInt32(ModbusDataList[bChNo].szAICount); i++)
                {
                    szTmp = szTmp + szSep + ModbusDataList[bChNo].szAITypeNum.ToString();
                }
                szTmp = szTmp + szSep + ModbusDataList[bChNo].szAIDataFormatNum;
            }

            // AO codes follow the same layout after the AI codes. With a count of 0, nothing is
            // appended.
            if (Convert.ToUInt32(ModbusDataList[bChNo].szAOCount) > 0)
            {
                for (i = 0; i < Convert.ToUInt32(ModbusDataList[bChNo].szAOCount); i++)
                {
                    szTmp = szTmp + szSep + ModbusDataList[bChNo].szAOTypeNum;
                }
                szTmp = szTmp + szSep + ModbusDataList[bChNo].szAODataFormatNum;
            }

            return szTmp;
        }

        /// <summary>
        /// Builds a channel string. bType 0 gives the DI layout of 10 fields: channel, type,
        /// trigger time, recovery time and three DO type and time pairs. Any other bType gives the
        /// AI layout of 19 fields, high alarm then low alarm. For example, DI 1 with type 1, times
        /// 5 and 5, and all DO fields 0 gives "1;1;5;5;0;0;0;0;0;0".
        /// </summary>
        public String EncodeDIAICmd(byte bChNo, byte bType)
        {
            String szTmp;
            String szSep = ";";
            int iTmp = bChNo;

            szTmp = bChNo.ToString();
            if (bType == 0)
            {
                szTmp = szTmp + szSep + frmMain.M_DIInfo[iTmp].DIType.ToString() + szSep +
                                        frmMain.M_DIInfo[iTmp].DITriggerTime.ToString() + szSep +
                                        frmMain.M_DIInfo[iTmp].DIRecoveryTime.ToString() + szSep +
                                        frmMain.M_DIInfo[iTmp].DOInfo[0].DOType.ToString() + szSep +
                                        frmMain.M_DIInfo[iTmp].DOInfo[0].DOTime.ToString() + szSep +
                                        frmMain.M_DIInfo[iTmp].DOInfo[1].DOType.ToString() + szSep +
                                        frmMain.M_DIInfo[iTmp].DOInfo[1].DOTime.ToString() + szSep +
                                        frmMain.M_DIInfo[iTmp].DOInfo[2].DOType.ToString() + szSep +
                                        frmMain.M_DIInfo[iTmp].DOInfo[2].DOTime.ToString();
                // The fields are in the same order that DecodeDIAICmd reads back.
                return szTmp;
            }
            else
            {
                // AI layout: channel, the high alarm's value, times and three DO pairs, then the
                // same for the low alarm.
                szTmp = szTmp + szSep + frmMain.M_AIInfo[iTmp].HiValue.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].HiTriggerTime.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].HiRecoveryTime.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].HiDOInfo[0].DOType.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].HiDOInfo[0].DOTime.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].HiDOInfo[1].DOType.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].HiDOInfo[1].DOTime.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].HiDOInfo[2].DOType.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].HiDOInfo[2].DOTime.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].LoValue.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].LoTriggerTime.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].LoRecoveryTime.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].LoDOInfo[0].DOType.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].LoDOInfo[0].DOTime.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].LoDOInfo[1].DOType.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].LoDOInfo[1].DOTime.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].LoDOInfo[2].DOType.ToString() + szSep +
                                        frmMain.M_AIInfo[iTmp].LoDOInfo[2].DOTime.ToString();
                return szTmp;
            }

        }

        /// <summary>
        /// Undoes the menu enabling done in frmParam_Load.
        /// </summary>
        private void frmParam_FormClosed(object sender, FormClosedEventArgs e)
        {
            MFrm.MFile.Enabled = false;
        }

        /// <summary>
        /// Empties ModbusDataList and removes every child of the Modbus node, both from the end, so
        /// the list and the tree stay in step.
        /// </summary>
        public void ClrListTreeView()
        {
            int i = 0;
            for (i = (ModbusDataList.Count - 1); i >= 0; i--)
            {
                ModbusDataList.RemoveAt(i);
            }

            // The Modbus node is found by the enum value used as a top-level node index.
            for (i = (tvMember.Nodes[(int)ParentNodeEnumeration.MODBUS_PARAM_INDEX].Nodes.Count - 1); i >= 0; i--)
            {
                tvMember.Nodes[(int)ParentNodeEnumeration.MODBUS_PARAM_INDEX].Nodes.RemoveAt(i);
            }
        }

        /// <summary>
        /// Turns a device field array into a ModbusDataList entry and adds its tree node. The
        /// fields follow EncodeModbusCmd's order after the channel.
        /// </summary>
        public void DecodeModbusCmd(String[] src, Byte bCmdSource)
        {
            int j = 0;
            int iTmp = 0;
            String szTmp;
            ConfigInfo.MODBUS_DATA Data_Tmp = new ConfigInfo.MODBUS_DATA();

            // Source 0 (Getting replies) starts at index 2, and any other source (Encode_Command
            // lines) starts at index 1.
            if (bCmdSource == 0)
            {
                iTmp = 2;
            }
            else
            {
                iTmp = 1;
            }

            szTmp = src[iTmp++];

            // A name not in the catalogue is kept as a custom name under Global.szMBOther, the
            // reverse of EncodeModbusCmd.
            if (SearchModbusIndex(szTmp) == -1)
            {
                Data_Tmp.szModuleName = Global.szMBOther;
                Data_Tmp.szCustomerModuleName = szTmp;
            }
            else
            {
                Data_Tmp.szModuleName = szTmp;
            }

            // Each field is taken as text, with addresses before counts, exactly as sent.
            Data_Tmp.szSlaveID = src[iTmp++];
            Data_Tmp.szDIAddr = src[iTmp++];
            Data_Tmp.szDICount = src[iTmp++];
            Data_Tmp.szDOAddr = src[iTmp++];
            Data_Tmp.szDOCount = src[iTmp++];
            Data_Tmp.szAIAddr = src[iTmp++];
            Data_Tmp.szAICount = src[iTmp++];
            Data_Tmp.szAOAddr = src[iTmp++];
            Data_Tmp.szAOCount = src[iTmp++];
            try
            {
                if (Convert.ToUInt32(Data_Tmp.szAICount) > 0)
                {
                    // The type code appears once per channel. The loop steps past every copy and
                    // keeps the last, so AI count 2 with "5;5;0" stores type 5 and format 0.
                    for (j = 0; j < Convert.ToUInt32(Data_Tmp.szAICount); j++)
                    {
                        Data_Tmp.szAITypeNum = src[iTmp++];
                    }
                    Data_Tmp.szAIDataFormatNum = src[iTmp++];
                    
                    // Display names come from the type and format tables. Convert.ToByte limits
                    // codes to 0 to 255, the size of the tables.
                    Data_Tmp.szAIType = AiTypeCode[Convert.ToByte(Data_Tmp.szAITypeNum)].szTypeName;
                    Data_Tmp.szAIDataFormat = szDataFormat[Convert.ToByte(Data_Tmp.szAIDataFormatNum)];
                }
            }
            catch
            {
                // An AI decoding error is shown, and the entry is still added with whatever was
                // decoded.
                MessageBox.Show("DecodeModbusCmd Error(AI)");
            }
            try
            {
                if (Convert.ToUInt32(Data_Tmp.szAOCount) > 0)
                {
                    // The AO codes are read from where the AI codes ended, in the same pattern.
                    for (j = 0; j < Convert.ToUInt32(Data_Tmp.szAOCount); j++)
                    {
                        Data_Tmp.szAOTypeNum = src[iTmp++];
                    }
                    Data_Tmp.szAODataFormatNum = src[iTmp++];

                    Data_Tmp.szAOType = AoTypeCode[Convert.ToByte(Data_Tmp.szAOTypeNum)].szTypeName;
                    Data_Tmp.szAODataFormat = szDataFormat[Convert.ToByte(Data_Tmp.szAODataFormatNum)];
                }
            }
            catch
            {
                MessageBox.Show("DecodeModbusCmd Error(AO)");
            }
            // Add2TreeView reads the new Count, so the node must be added after the entry.
            ModbusDataList.Add(Data_Tmp);

            Add2TreeView();
        }

        /// <summary>
        /// Copies one channel's fields from src into M_DIInfo when bType is 0, or into M_AIInfo
        /// otherwise, in EncodeDIAICmd's order.
        /// </summary>
        public void DecodeDIAICmd(Byte bChNo, Byte bType, String[] src, Byte bCmdSource)
        {
            int j = 0;
            int iTmp = 0;
            int iChNoTmp = bChNo;
            
            // A null array, as from a failed read, leaves the channel unchanged.
            if (src == null)
                return;

            if (bType == 0)
            {
                if (bCmdSource == 0)
                {
                    iTmp = 2;
                }
                else
                {
                    iTmp = 1;
                }
                frmMain.M_DIInfo[iChNoTmp].DIType = src[iTmp++];
                frmMain.M_DIInfo[iChNoTmp].DITriggerTime = src[iTmp++];
                frmMain.M_DIInfo[iChNoTmp].DIRecoveryTime = src[iTmp++];
                // Each of the uiDOChSize DO actions takes two fields, type then time.
                for (j = 0; j < Global.uiDOChSize; j++)
                {
                    frmMain.M_DIInfo[iChNoTmp].DOInfo[j].DOType = src[iTmp++];
                    frmMain.M_DIInfo[iChNoTmp].DOInfo[j].DOTime = src[iTmp++];
                }
            }
            else
            {
                if (bCmdSource == 0)
                {
                    iTmp = 2;
                }
                else
                {
                    iTmp = 1;
                }
                // A short AI array stops the copy at the missing field. Fields already copied keep
                // their new values.
                try
                {
                    frmMain.M_AIInfo[iChNoTmp].HiValue = src[iTmp++];
                    frmMain.M_AIInfo[iChNoTmp].HiTriggerTime = src[iTmp++];
                    frmMain.M_AIInfo[iChNoTmp].HiRecoveryTime = src[iTmp++];
                    for (j = 0; j < Global.uiDOChSize; j++)
                    {
                        frmMain.M_AIInfo[iChNoTmp].HiDOInfo[j].DOType = src[iTmp++];
                        frmMain.M_AIInfo[iChNoTmp].HiDOInfo[j].DOTime = src[iTmp++];
                    }
                    // The low alarm follows the high alarm's DO pairs.
                    frmMain.M_AIInfo[iChNoTmp].LoValue = src[iTmp++];
                    frmMain.M_AIInfo[iChNoTmp].LoTriggerTime = src[iTmp++];
                    frmMain.M_AIInfo[iChNoTmp].LoRecoveryTime = src[iTmp++];
                    for (j = 0; j < Global.uiDOChSize; j++)
                    {
                        frmMain.M_AIInfo[iChNoTmp].LoDOInfo[j].DOType = src[iTmp++];
                        frmMain.M_AIInfo[iChNoTmp].LoDOInfo[j].DOTime = src[iTmp++];
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reads the device status from src: GPRS, Ethernet, iModbusDeviceSize per-device entries,
        /// then SD last.
        /// </summary>
        public void DecodeDeviceStatusCmd(String[] src, Byte bCmdSource)
        {
            int iTmp = 0, j = 0;

            // Both sources start at index 3.
            if (bCmdSource == 0)
            {
                iTmp = 3;
            }
            else
            {
                iTmp = 3;
            }

            frmMain.M_DeviceStatus.GPRS = src[iTmp++];
            frmMain.M_DeviceStatus.Ethernet = src[iTmp++];
            // One entry is read per possible device, not per configured device.
            for (j = 0; j < Global.iModbusDeviceSize; j++)
            {
                frmMain.M_DeviceStatus.MBDev[j] = src[iTmp++];
            }
            // SD comes after all device entries, so its position depends on iModbusDeviceSize.
            frmMain.M_DeviceStatus.SD = src[iTmp++];
        }

        /// <summary>
        /// Adds a Modbus child node named szMBChildNodeName plus the index of the last list entry,
        /// so the fourth device gives a name ending in 3.
        /// </summary>
        public void Add2TreeView()
        {
            // When called off the UI thread, the node is added through Invoke, because a control's
            // nodes may be changed only on the thread that owns the control.
            if (tvMember.InvokeRequired)
            {
                MethodInvoker del = delegate
                {
                    int ilvMBLen = ModbusDataList.Count - 1;
                    String szTemp;
                    szTemp = Global.szMBChildNodeName + (ilvMBLen).ToString();
                    tvMember.Nodes[(int)ParentNodeEnumeration.MODBUS_PARAM_INDEX].Nodes.Add(szTemp);
                };
                tvMember.Invoke(del);
            }
            else
            {
                // On the UI thread the same node is added directly.
                int ilvMBLen = ModbusDataList.Count - 1;
                String szTemp;
                szTemp = Global.szMBChildNodeName + (ilvMBLen).ToString();
                tvMember.Nodes[(int)ParentNodeEnumeration.MODBUS_PARAM_INDEX].Nodes.Add(szTemp);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
