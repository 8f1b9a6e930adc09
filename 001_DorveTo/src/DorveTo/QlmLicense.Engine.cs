namespace DorveTo
{
    public partial class QlmLicense
    {
        /// <summary>
        /// The form in which keys and computer IDs reach the key engine: without surrounding
        /// white space. Null stays null.
        /// </summary>
        internal static string TrimAndMakeV3IfRequired(string license)
        {
            return license?.Trim();
        }

        /// <summary>
        /// The text of the last Win32 error of the calling thread.
        /// </summary>
        internal static string GetLastErrorMessage()
        {
            return new System.ComponentModel.Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).Message;
        }
    }
}
