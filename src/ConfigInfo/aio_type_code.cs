namespace ConfigInfo
{
	/// <summary>
	/// One AI or AO type code of the device catalogue ([AI-TYPECODE] / [AO-TYPECODE]). szTypeName
	/// stays null for a code the catalogue does not define, which the type lists skip.
	/// </summary>
	public class AIO_Type_Code
	{
		public int		dotNum;
		public float	iMinVal;
		public float	iMaxVal;
		public ushort	iPHex;
		public ushort	iNHex;
		public int		iUnit;
		public string	szTypeName;
	}
}
