using System.IO;

namespace DorveTo
{
    /// <summary>
    /// Default locations of the library's files.
    /// </summary>
    internal static class QlmFilePaths
    {
        /// <summary>Folder under the common application data folder that holds the stored keys.</summary>
        internal const string COMMON_DATA_FOLDER = "DorveTo";

        internal const string COMMON_DATA_LICENSE_FILE = "DorveTo.lic";

        /// <summary>Removes the log file of an earlier run, so that the log starts empty.</summary>
        internal static void doCleanupLogFile(string logFile)
        {
            if (File.Exists(logFile))
            {
                File.Delete(logFile);
            }
        }
    }
}
