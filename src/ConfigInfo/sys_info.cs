/*
 * Holds one flat set of settings as public fields, mostly strings plus unsigned integers, with
 * fixed-length arrays for repeated entries; having no methods, it is filled and read directly by
 * other code.
 */
namespace ConfigInfo
{
	public class SYS_INFO
	{
		/// <summary>
		/// Until assigned, string fields are null and uint fields are 0, since no constructor sets
		/// them.
		/// </summary>
		public string	cStationID;
		public string	cSendTime;
		public string	cGUsername;
		public string	cGPassword;			
		public string	cGAPN;
		public string	cDNS;
		public string	cRemoteIP1;
		public string	cRemotePort1;
		public string	cMBBaudrate;
		public string	cMBParity;
		public string	cMBDataBit;
		public string	cMBStopBit;
		public string	cMBTimeOut;
		public string	cMBScanTime;
		public string	cEnGPS;
		public string	cHeartbeatTime;	
		public string	cConMethod;
		public string	cEthIP;
		public string	cEthMask;
		public string	cEthGateway;
		public string	cEnLCD;
		public string	cEnSD;		
		public string	cMBInterTime;	
		public string	cSleepCycle;
		public string	cRegTO;
		public string	cGPSTO;
		public string	cCtrlTime;
		public string	cMachineID;
		public string	cPassword;
		public string	cServerPhoneNum;
		public string	cSIMNumber;
		public uint		iEnbAutoRtDay;
		public string	cAutoRtTime;
		public string	cOpenTime;
		public uint		iEnbOpenTime;	
		public uint		iLanguage;
		public uint		iBATAlertMV;
		public uint		iBATAlertPercent;
		public uint		iCheckBATSec;
		public uint		iEnbBATAlert;
		public uint		bEventMsgNum;
		public uint		iEnbAlert05;
		public uint 	bAlert05Min;
		public string	strFirmwareVer;
		public uint		iBATStatus;
		public uint		iBATLevel;
		public uint		iBATmV;
		public uint		iDisEvtHeader;
		/// <summary>
		/// Created with 10 slots; no entries are filled here.
		/// </summary>
		public Phone_Info[] PhoneNum=new Phone_Info[10];
		/// <summary>
		/// This is the only scalar field with a non-zero default: it starts at 1.
		/// </summary>
		public uint		bAutoReportDay = 1;	  		
		/// <summary>
		/// This array and the next both start with 6 elements, all 0.
		/// </summary>
		public uint[] iGiftDiffNum = new uint[6];  		
		public uint[] iEnbGiftDiffNum = new uint[6];  		
		/// <summary>
		/// Created with 2 slots, against 10 for the array below.
		/// </summary>
		public DIO_Info[] DOInfo = new DIO_Info[2];  		
		public DIO_Info[] DIInfo = new DIO_Info[10];  		

    }
}
