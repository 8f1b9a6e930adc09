using System;
using System.IO;
using System.Runtime.InteropServices;

namespace QlmIO
{
  public class QlmPath
  {
    /// <summary>
    /// Creates a folder and parent folder (if any) tree on the hard drive.
    /// </summary>
    /// <param name="folder"></param>
    /// <param name="logMessage"></param>
    public static void CreateFolderTree(string folder, ref string logMessage)
    {
      // A null folder does nothing and logs nothing.
      if (folder != null)
      {
        if (!Directory.Exists(folder))
        {
          logMessage += string.Format("Folder {0} not found.\r\n", folder);

          // Determine the parent folder name.
          string parentFolder = Path.GetDirectoryName(folder);
          // Missing parents are handled first, so the log lists missing folders from the deepest
          // upward, then creations from the top down. At a root, GetDirectoryName returns null,
          // and the recursive call stops at the null check.
          if (!Directory.Exists(parentFolder))
            // Parent Folder not created yet.
            // Recursive call.
            CreateFolderTree(parentFolder, ref logMessage);

          logMessage += string.Format("Creating folder {0}.\r\n", folder);
          Directory.CreateDirectory(folder);

        } // if (!Directory.Exists(folder)...
      }
    }

    /// <summary>
    /// provides the full path to the application data folder depending
    /// on operating system.
    /// </summary>
    /// <returns></returns>
    public static string GetHome()
    {
      // Other OS.
      if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        return Path.GetFullPath("/usr/local");
      else
      {
        // Windows.
        return Environment.GetEnvironmentVariable("LOCALAPPDATA");
      }
    }

  } //QLM Path
}
