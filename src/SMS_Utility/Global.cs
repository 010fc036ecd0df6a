/*
 * Holds process-wide data for the utility: paired tooltip texts for the main settings, Modbus
 * device entries, DI and AI alarm settings and the device status view, plus channel counts, fixed
 * values and two byte flags that start at 0. Each tooltip array stores a short label at an even
 * index 2n and its longer description at 2n + 1, so a table with n settings takes 2n strings. All
 * members are public static fields with no methods, so no call order applies and any write to a
 * field or array element is seen by every reader. The using directive lets the warning text be
 * declared with the String type name.
 */
using System;

namespace SMS_Utility
{
    /// <summary>
    /// Has no instance members, so it works only as a single shared store. None of the fields are
    /// readonly or const: assigning a new array to a field replaces that table for all later
    /// readers, and changing one element edits the table in place for every holder of that array.
    /// </summary>
    public class Global
    {
        /*****************************Tooltip define start( v.1.0.0 ) *****************************/
        public static string[] szMainParam = new string[] {"Station ID",
                                                    "1 ~ 65535",
                                                    "Update Time",
                                                    "1 ~ 999999, Unit: sec",
                                                    "Heartbeat Time",
                                                    "1 ~ 3600, 0: Disable, Unit: sec",
                                                    "Connect Method",
                                                    "0: Only GPRS, 1: Only Ethernet, 2: GPRS Master, Ethernet Slave, 3: Ethernet Master, GPRS Slave",
                                                    "Enable GPS",
                                                    "1: Enable, 0: Disable,it will return $GPRMC data format",
                                                    "GPRS Username",
                                                    "GPRS Username",
                                                    "GPRS Password",
                                                    "GPRS Password",
                                                    "GPRS APN",
                                                    "GPRS APN (Access Point Name)",
                                                    "DNS Server",
                                                    "DNS Server",
                                                    "Remote Server",
                                                    "Please fill in your Remote's IP or Domain name",
                                                    "Remote Server Port",
                                                    "Default: 10000",
                                                    "Modbus BaudRate",
                                                    "2400 ~ 115200 bps",
                                                    "Modbus Parity",
                                                    "0: None,1: Even, 2: Odd",
                                                    "Modbus DataBit",
                                                    "DataBit: 7/8",
                                                    "Modbus StopBit",
                                                    "StopBit: 1/2 (When StopBit is 2, the data bit must be 7 bit)",
                                                    "Modbus Time Out",
                                                    "1 ~ 65535, Unit: ms",
                                                    "Local Ethernet IP",
                                                    "Local Ethernet IP",
                                                    "Local Ethernet Mask",
                                                    "Local Ethernet Mask",
                                                    "Local Ethernet Gateway",
                                                    "Local Ethernet Gateway",
                                                    "Enable LCD",
                                                    "0: Disable, 1: Enable,it will show information on the LCD panel, if your G-4500 option the LCD panel",
                                                    "Enable SD",
                                                    "0: Disable, 1: Enable,it will record IO information in the SD card, if your G-4500 had installed the SD Card. The SD card max. size is 2 GB.",
                                                    "Interval Time of Modbus command",
                                                    "0 ~ 1000, Unit: ms. 0: Use system default, other: Users can control interval time of Modbus Command by themselves",

                                                    "Power-Saving Cycle Time",
                                                    "Unit: min, 0: Disable Power-Saving. Note:This parameter is not less than the sum of Register/Connect Timeout and GPS Timeout and Control Time.",                                           

                                                    "Connect Timeout",
                                                    "30 ~ 65535, Unit: sec",

                                                    "GPS Timeout",
                                                    "30 ~ 65535, Unit: sec",
                                                    
                                                    "Control Time",
                                                    "0 ~ 65535, Unit: sec, Users can control the device after reporting."
                                                    };

        /// <summary>
        /// Tooltips for the form that adds a Modbus device, 16 label/description pairs (32
        /// strings). The empty pair at indexes 4 and 5 holds a slot. Dropping it would move every
        /// later label two places down, e.g. "Device Addr." from index 6 to 4, and this table would
        /// then no longer line up with szModbusParamChild after its first pairs. The FC numbers in
        /// the text give the Modbus function code for each block: 2 for DI, 1 for DO, 4 for
        /// AI/Counter and 3 for AO. Counts are capped at 32 for the bit blocks and 16 for the
        /// register blocks.
        /// </summary>
        public static string[] szModbusParam = new string[] {"Add button",
                                                      "Add a new Modbus device",
                                                      "Device Name",
                                                      "Modbus Device Name",
                                                      "",
                                                      "",
                                                      "Device Addr.",
                                                      "Modbus Device Addr (1 ~ 247)",
                                                      "DI Counts",
                                                      "Modbus FC 2 (0 ~ 32)",
                                                      "DI Start Addr.",
                                                      "Modbus FC 2 (0 ~ 65535)",
                                                      "DO Counts",
                                                      "Modbus FC 1 (0 ~ 32)",
                                                      "DO Start Addr.",
                                                      "Modbus FC 1 (0 ~ 65535)",
                                                      "AI/Counter Counts",
                                                      "Modbus FC 4 (0 ~ 16)",
                                                      "AI Start Addr.",
                                                      "Modbus FC 4 (0 ~ 65535)",
                                                      "AI Data Format",
                                                      "Modbus Data Format",
                                                      "AI Type code",
                                                      "Modbus Type code",
                                                      "AO Counts",
                                                      "Modbus FC 3 (0 ~ 16)",
                                                      "AO Start Addr.",
                                                      "Modbus FC 3 (0 ~ 65535)",
                                                      "AO Data Format",
                                                      "Modbus Data Format",
                                                      "AO Type code",
                                                      "Modbus Type code"
                                                      };

        /// <summary>
        /// Tooltips for an existing Modbus device's entry, 17 pairs (34 strings). It repeats
        /// szModbusParam, but the single Add pair is replaced by Update and Delete pairs, so each
        /// shared label sits two indexes later here. For example, "Device Name" is at 2 there and
        /// at 4 here, and "AO Type code" is at 30 there and at 32 here. The two arrays are separate
        /// literals, so a text change to a shared setting has to be made in both.
        /// </summary>
        public static string[] szModbusParamChild = new string[] {"Update button",
                                                               "Update the Modbus information",
                                                               "Delete button",
                                                               "Delete the Modbus device",
                                                               "Device Name",
                                                               "Modbus Device Name",
                                                               "",
                                                               "",
                                                               "Device Addr.",
                                                               "Modbus Device Addr (1 ~ 247)",
                                                               "DI Counts",
                                                               "Modbus FC 2 (0 ~ 32)",
                                                               "DI Start Addr.",
                                                               "Modbus FC 2 (0 ~ 65535)",
                                                               "DO Counts",
                                                               "Modbus FC 1 (0 ~ 32)",
                                                               "DO Start Addr.",
                                                               "Modbus FC 1 (0 ~ 65535)",
                                                               "AI/Counter Counts",
                                                               "Modbus FC 4 (0 ~ 16)",
                                                               "AI Start Addr.",
                                                               "Modbus FC 4 (0 ~ 65535)",
                                                               "AI Data Format",
                                                               "Modbus Data Format",
                                                               "AI Type code",
                                                               "Modbus Type code",
                                                               "AO Counts",
                                                               "Modbus FC 3 (0 ~ 16)",
                                                               "AO Start Addr.",
                                                               "Modbus FC 3 (0 ~ 65535)",
                                                               "AO Data Format",
                                                               "Modbus Data Format",
                                                               "AO Type code",
                                                               "Modbus Type code"
                                                               };

        /// <summary>
        /// Holds the same text as szCustomerDeviceName, but it is a separate field. Assigning a new
        /// value to one leaves the other at "Custom", and a comparison against one would then stop
        /// matching the other.
        /// </summary>
        public static string szMBOther = "Custom";

        /// <summary>
        /// The value ten matches szDeviceStatus, which has status pairs only for Modbus devices 0
        /// through 9. A larger value leaves devices from 10 upward with no tooltip there, and that
        /// table would need two more strings for each added device.
        /// </summary>
        public static int iModbusDeviceSize = 10;
        /// <summary>
        /// A public static int that starts at 0 and has no meaning given here. Any code can set it,
        /// and the new value stays for the rest of the process.
        /// </summary>
        public static int versionflag = 0;
        /// <summary>
        /// Ends with a space, so text appended straight to it stays separate: appending 3 gives
        /// "Modbus device 3". Without the space the result would be "Modbus device3".
        /// </summary>
        public static string szMBChildNodeName = "Modbus device ";
        /// <summary>
        /// Has the same value as szMBOther, but the two are independent fields, so changing one
        /// does not change the other.
        /// </summary>
        public static string szCustomerDeviceName = "Custom";

        /// <summary>
        /// One label/description pair for a Modbus device that the user names. The 20-character
        /// limit appears only in the description text, and nothing in this class enforces it.
        /// </summary>
        public static string[] szUerDefined = new string[] {"User-defined Device Name",
                                                     "The customer defines the Modbus device by himself.(Max. 20 chars.)"};

        /// <summary>
        /// Tooltips for one DI channel's settings, 9 pairs (18 strings): type, trigger time and
        /// recovery time, then a type/time pair for each of DO 0, DO 1 and DO 2. The three DO
        /// blocks match uiDOChSize = 3, but they are fixed text, so the table would still list
        /// exactly three DOs if that count changed. Times are given as 0 ~ 999 seconds, and DO type
        /// as 0 Disable, 1 Time, 2 State.
        /// </summary>
        public static string[] szDIParam = new string[] {"Type",
                                                  "0: NO (Normally Open), 1: NC (Normally Close)",
                                                  "Trigger Time",
                                                  "DI Trigger Time (0 ~ 999)(Unit:sec.)",
                                                  "Recovery Time",
                                                  "DI Recovery Time (0 ~ 999)(Unit:sec.)",
                                                  "DO 0 Type",
                                                  "DO 0 Type, 0: Disable, 1: Time, 2: State. Disable is that disables the DO function. Time is that turn on the assign DO for Time variable. State is that changes with the DI state", 
                                                  "DO 0 Time",
                                                  "DO 0 Time (0 ~ 999)(Unit:sec.)",
                                                  "DO 1 Type",
                                                  "DO 1 Type, 0: Disable, 1: Time, 2: State. Disable is that disables the DO function. Time is that turn on the assign DO for Time variable. State is that changes with the DI state",
                                                  "DO 1 Time",
                                                  "DO 1 Time (0 ~ 999)(Unit:sec.)",
                                                  "DO 2 Type",
                                                  "DO 2 Type, 0: Disable, 1: Time, 2: State. Disable is that disables the DO function. Time is that turn on the assign DO for Time variable. State is that changes with the DI state",
                                                  "DO 2 Time",
                                                  "DO 2 Time (0 ~ 999)(Unit:sec.)"
                                                  };

        /// <summary>
        /// Tooltips for one AI channel's alarm settings, 18 pairs (36 strings) in two blocks of 9
        /// with the same layout. The Hi alarm block uses indexes 0 to 17 and the Lo block uses 18
        /// to 35, so each Lo entry sits 18 places after its Hi twin. For example, "Hi Recovery
        /// Time" is at 4 and "Lo Recovery Time" is at 22. Each block holds the alarm value, the
        /// trigger and recovery times, and then a DO type/time pair for each of DO 0 to 2.
        /// </summary>
        public static string[] szAIParam = new string[] {"Hi Alarm Value",
                                                  "Hi Alarm Value (0 ~ 20 mA)(Support decimal point following the second. Format: ##.##)",
                                                  "Hi Trigger Time",
                                                  "Hi Alarm Trigger Time (0 ~ 999)(Unit:sec.)",
                                                  "Hi Recovery Time",
                                                  "Hi Alarm Recovery Time (0 ~ 999)(Unit:sec.)",
                                                  "Hi Alarm DO 0 Type",
                                                  "Hi Alarm DO 0 Type, 0: Disable, 1: Time, 2: State. Disable is that disables the DO function. Time is that turn on the assign DO for Time variable. State is that changes with the DI state", 
                                                  "Hi Alarm DO 0 Time",
                                                  "Hi Alarm DO 0 Time (0 ~ 999)(Unit:sec.)",
                                                  "Hi Alarm DO 1 Type",
                                                  "Hi Alarm DO 1 Type, 0: Disable, 1: Time, 2: State. Disable is that disables the DO function. Time is that turn on the assign DO for Time variable. State is that changes with the DI state",
                                                  "Hi Alarm DO 1 Time",
                                                  "Hi Alarm DO 1 Time (0 ~ 999)(Unit:sec.)",
                                                  "Hi Alarm DO 2 Type",
                                                  "Hi Alarm DO 2 Type, 0: Disable, 1: Time, 2: State. Disable is that disables the DO function. Time is that turn on the assign DO for Time variable. State is that changes with the DI state",
                                                  "Hi Alarm DO 2 Time",
                                                  "Hi Alarm DO 2 Time (0 ~ 999)(Unit:sec.)",
                                                  "Lo Alarm Value",
                                                  "Lo Alarm Value (0 ~ 20 mA)(Support decimal point following the second. Format: ##.##)",
                                                  "Lo Trigger Time",
                                                  "Lo Alarm Trigger Time (0 ~ 999)(Unit:sec.)",
                                                  "Lo Recovery Time",
                                                  "Lo Alarm Recovery Time (0 ~ 999)(Unit:sec.)",
                                                  "Lo Alarm DO 0 Type",
                                                  "Lo Alarm DO 0 Type, 0: Disable, 1: Time, 2: State. Disable is that disables the DO function. Time is that turn on the assign DO for Time variable. State is that changes with the DI state", 
                                                  "Lo Alarm DO 0 Time",
                                                  "Lo Alarm DO 0 Time (0 ~ 999)(Unit:sec.)",
                                                  "Lo Alarm DO 1 Type",
                                                  "Lo Alarm DO 1 Type, 0: Disable, 1: Time, 2: State. Disable is that disables the DO function. Time is that turn on the assign DO for Time variable. State is that changes with the DI state",
                                                  "Lo Alarm DO 1 Time",
                                                  "Lo Alarm DO 1 Time (0 ~ 999)(Unit:sec.)",
                                                  "Lo Alarm DO 2 Type",
                                                  "Lo Alarm DO 2 Type, 0: Disable, 1: Time, 2: State. Disable is that disables the DO function. Time is that turn on the assign DO for Time variable. State is that changes with the DI state",
                                                  "Lo Alarm DO 2 Time",
                                                  "Lo Alarm DO 2 Time (0 ~ 999)(Unit:sec.)"
                                                  };

        /// <summary>
        /// Tooltips for the status view, 14 pairs (28 strings): Update, GPRS, Ethernet, SD card,
        /// then one pair per Modbus device. The label for Modbus device k is at index 8 + 2k. For
        /// example, device 3 has its label at 14 and its description at 15, and the last, device 9,
        /// ends the array at 26 and 27. Status values read 0 for disconnected or inactive and 1 for
        /// connected or active.
        /// </summary>
        public static string[] szDeviceStatus = new string[] {"Update button",
                                                       "Update the device status information",
                                                       "GPRS Status",
                                                       "GPRS Status, 0: Disconnect, 1: Connect",
                                                       "Ethernet Status",
                                                       "Ethernet Status, 0: Disconnect, 1: Connect",
												       "SD Card Status",
                                                       "SD Card Status, 0: Inactive, 1: Active",
                                                       "Modbus Device 0 Status",
                                                       "Modbus Device 0 Status, 0: Inactive, 1: Active",
                                                       "Modbus Device 1 Status",
                                                       "Modbus Device 1 Status, 0: Inactive, 1: Active",
                                                       "Modbus Device 2 Status",
                                                       "Modbus Device 2 Status, 0: Inactive, 1: Active",
                                                       "Modbus Device 3 Status",
                                                       "Modbus Device 3 Status, 0: Inactive, 1: Active",
                                                       "Modbus Device 4 Status",
                                                       "Modbus Device 4 Status, 0: Inactive, 1: Active",
                                                       "Modbus Device 5 Status",
                                                       "Modbus Device 5 Status, 0: Inactive, 1: Active",
                                                       "Modbus Device 6 Status",
                                                       "Modbus Device 6 Status, 0: Inactive, 1: Active",
                                                       "Modbus Device 7 Status",
                                                       "Modbus Device 7 Status, 0: Inactive, 1: Active",
                                                       "Modbus Device 8 Status",
                                                       "Modbus Device 8 Status, 0: Inactive, 1: Active",
                                                       "Modbus Device 9 Status",
                                                       "Modbus Device 9 Status, 0: Inactive, 1: Active"
                                                       };
        /*****************************Tooltip define end( v.1.0.0 ) *****************************/

        // Globle Parameter
        public static uint uiAIGain = 205;
        /// <summary>
        /// 4095 is 0xFFF, the largest value that 12 bits can hold. Because the field is a uint, it
        /// cannot go negative.
        /// </summary>
        public static uint uiAIHexMax = 4095;
        /// <summary>
        /// Three DI channels. szDIParam labels carry no channel number and describe the settings of
        /// a single channel, so this count does not change that table's size.
        /// </summary>
        public static uint uiDIChSize = 3;
        /// <summary>
        /// Three DO channels, the same count as the DO 0, DO 1 and DO 2 entries in szDIParam and in
        /// each alarm block of szAIParam. Those tables are fixed text, so a different count here
        /// would not change them.
        /// </summary>
        public static uint uiDOChSize = 3;
        /// <summary>
        /// Eight AI channels. szAIParam labels carry no channel number, so one set of Hi and Lo
        /// alarm texts covers every channel.
        /// </summary>
        public static uint uiAIChSize = 8;

        // The sign is used to know whether paramters is from device or not
        public static byte bReadFromMachine = 0;

        // The flag is to know if the device has been reset or not
        public static byte bDeviceStatusFlag = 0;

        // Define Text of the Warning Message Box
        public static String szDeviceStatusWarning = "If you have to change any parameters, please choose \"Write to Device\" button.";        

    }
}
