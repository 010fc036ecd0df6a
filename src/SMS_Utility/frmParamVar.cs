namespace SMS_Utility
{
    /// <summary>
    /// Top-level nodes of frmParam's tree, in designer order.
    /// </summary>
    public enum ParentNodeEnumeration
    {
        MAIN_PARAM_INDEX = 0,
        LOCAL_IO_PARAM_INDEX = 1,
        MODBUS_PARAM_INDEX = 2,
        DEVICE_STATUS_INDEX = 3
    }

    /// <summary>
    /// Level of the selected tree node, kept in frmParamVar.itvIndex.
    /// </summary>
    public enum MenuBarIndexEnumeration
    {
        Parent = 0,
        Child = 1
    }

    /// <summary>
    /// Form Parameter Class.
    /// </summary>
    public class frmParamVar
    {
        /// <summary>
        /// Funtion Node index
        /// </summary>
        public static int itvIndex = 0;
        /// <summary>
        /// Funtion Node parent index
        /// </summary>
        public static int itvParent = 0;
        /// <summary>
        /// Funtion Node child index
        /// </summary>
        public static int itvChild = 0;
        /// <summary>
        /// dgvParam Rows Count
        /// </summary>
        public static int idgvParamRows = 30;
    }
}
