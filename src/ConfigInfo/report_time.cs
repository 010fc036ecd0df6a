namespace ConfigInfo
{
	/// <summary>
	/// The unit's clock as the time screen last read or set it.
	/// </summary>
	public class ReportTime
	{
		public System.DateTime	dtSMSTime;
	}
}
