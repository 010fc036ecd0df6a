namespace ConfigInfo
{
	/// <summary>
	/// One Modbus device of the tree parameter screen, every field kept as the text of the
	/// @MBDEV&lt;n&gt; command. A user-defined device has szModuleName "Custom" and its own name in
	/// szCustomerModuleName.
	/// </summary>
	public class MODBUS_DATA
	{
		public string	szModuleName;
		public string	szCustomerModuleName;
		public string	szSlaveID;
		public string	szDICount;
		public string	szDIAddr;
		public string	szDOCount;
		public string	szDOAddr;
		public string	szAICount;
		public string	szAIAddr;
		public string	szAOCount;
		public string	szAOAddr;
		public string	szAIDataFormat;
		public string	szAIDataFormatNum;
		public string	szAIType;
		public string	szAITypeNum;
		public string	szAODataFormat;
		public string	szAODataFormatNum;
		public string	szAOType;
		public string	szAOTypeNum;
	}
}
