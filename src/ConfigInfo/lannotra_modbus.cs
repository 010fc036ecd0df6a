namespace ConfigInfo
{
	/// <summary>
	/// One Modbus device of the catalogue lannotra_mdev.ini: its counts, start addresses, and the
	/// data formats (at most 3) and type codes (at most 32) it allows.
	/// </summary>
	public class Lannotra_Modbus
	{
		public string	name;
		public uint		NameID;
		public uint		DILen;
		public uint		DOLen;
		public uint		AILen;
		public uint		AOLen;
		public uint		DIAddr;
		public uint		DOAddr;
		public uint		AIAddr;
		public uint		AOAddr;
		public uint		AI_DataFormat_Len;
		public uint		AO_DataFormat_Len;
		public uint		AI_Type_Len;
		public uint		AO_Type_Len;
		public uint[]	AI_DataFormat = new uint[3];
		public uint[]	AO_DataFormat = new uint[3];
		public uint[]	AI_Type = new uint[32];
		public uint[]	AO_Type = new uint[32];
	}
}
