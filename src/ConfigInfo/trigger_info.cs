namespace ConfigInfo
{
	/// <summary>
	/// One DO action of a DI or AI trigger: its type (0 disable, 1 time, 2 state) and time.
	/// </summary>
	public class DO_Action
	{
		public string	DOType;
		public string	DOTime;
	}

	/// <summary>
	/// One DI channel's trigger (@DITRIGGER&lt;n&gt;), with its three DO actions made up front.
	/// </summary>
	public class DI_Trigger
	{
		public string	DIType;
		public string	DITriggerTime;
		public string	DIRecoveryTime;
		public DO_Action[] DOInfo = { new DO_Action(), new DO_Action(), new DO_Action() };
	}

	/// <summary>
	/// One AI channel's high and low alarms (@AITRIGGER&lt;n&gt;), with their DO actions made up front.
	/// </summary>
	public class AI_Trigger
	{
		public string	HiValue;
		public string	HiTriggerTime;
		public string	HiRecoveryTime;
		public string	LoValue;
		public string	LoTriggerTime;
		public string	LoRecoveryTime;
		public DO_Action[] HiDOInfo = { new DO_Action(), new DO_Action(), new DO_Action() };
		public DO_Action[] LoDOInfo = { new DO_Action(), new DO_Action(), new DO_Action() };
	}

	/// <summary>
	/// The unit's status (@DEVSTATUS): "0" or "1" for GPRS, Ethernet, the SD card and ten Modbus devices.
	/// </summary>
	public class Device_Status
	{
		public string	GPRS;
		public string	Ethernet;
		public string	SD;
		public string[]	MBDev = new string[10];
	}

	/// <summary>
	/// One event message: its number, its type and its text ("(-CLR)" when cleared).
	/// </summary>
	public class Event_Msg
	{
		public uint		bEvtNum;
		public uint		bType;
		public string	cMessage;
	}
}
