namespace ConfigInfo
{
	/// <summary>
	/// One Modbus device of the tabbed parameter screen's list, in the typed form of the @MBDEVICE
	/// command. The display names start empty, not null.
	/// </summary>
	public class Modbus_Data
	{
		public string	name;
		public uint		NameID;
		public byte		bSlaveID;
		public byte		bDICount;
		public byte		bDOCount;
		public byte		bAICount;
		public byte		bAOCount;
		public byte		bAIType;
		public byte		bAOType;
		public byte		bAIDataFormat;
		public byte		bAODataFormat;
		public ushort	usDIAddr;
		public ushort	usDOAddr;
		public ushort	usAIAddr;
		public ushort	usAOAddr;
		public string	szAIType = "";
		public string	szAOType = "";
		public string	szAIDataFormat = "";
		public string	szAODataFormat = "";
	}
}
