namespace ConfigInfo
{
	/// <summary>
	/// Element types of SYS_INFO's phone and DIO tables; no member of them is used.
	/// </summary>
	public class Phone_Info
	{
	}

	public class DIO_Info
	{
	}
}
