namespace SMS_Utility
{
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
