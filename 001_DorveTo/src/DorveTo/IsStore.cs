/*
 * Keeps named text entries in .NET isolated storage: a roaming per-user assembly store, a
 * per-machine assembly store, or both, chosen by EStoreKeysOptions flags. Writes go through
 * StoreData, which deletes any same-named entry and then creates a new file. Reads try the
 * preferred store and then the other one. When both are empty, a read can also scan machine-scope
 * stores tagged QlmStore under the executing assembly's folder, then .lic files under folders
 * named in HKCU registry values, and it writes any value found back. Errors are logged through
 * QlmLicense.LogEvent and mostly swallowed, so callers get empty strings or false instead of
 * exceptions.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace DorveTo;

/// <summary>
/// Every member is static and the class holds no shared state, so each call opens its stores again.
/// </summary>
public class IsStore
{
    /// <summary>
    /// Tag passed to QlmLicense.LogEvent by every log call in the class.
    /// </summary>
    private const string DebugCategory = "IsStore";
    #region public methods
    /// <summary>
    /// Writes to each store whose flag is set and reports each result separately. The error text
    /// adds up across both attempts. Example: both flags set, the user write throws and the machine
    /// write succeeds; userLevelResult is false, machineLevelResult is true, the method returns
    /// true and errorMessage holds only the user-level exception.
    /// </summary>
    public static bool WriteData(string name, string data, EStoreKeysOptions storeKeyOption, out bool userLevelResult, out bool machineLevelResult, out string errorMessage)
    {
        var perUser = (storeKeyOption & EStoreKeysOptions.EStoreKeysPerUser) == EStoreKeysOptions.EStoreKeysPerUser;

        // Both results start true, so a store that was not selected counts as a success.
        userLevelResult = true;
        machineLevelResult = true;
        errorMessage = string.Empty;

        if (perUser)
        {
            IsolatedStorageFile? isoStore = null;
            try
            {
                // GetQlmStoreFile can return null after logging. StoreData then throws, which
                // lands in the catch below and marks the user level as failed.
                isoStore = GetQlmStoreFile();
                StoreData(name, data, isoStore);
            }
            catch(Exception ex)
            {
                errorMessage += "UserLevelStore write:" + ex.ToString();
                userLevelResult = false;

                QlmLicense.LogEvent(1, 5, DebugCategory, errorMessage);
            }
        }

        var perMachine = (storeKeyOption & EStoreKeysOptions.EStoreKeysPerMachine) == EStoreKeysOptions.EStoreKeysPerMachine;

        if (perMachine)
        {
            try
            {
                var isoStore = GetMachineAndAssemblyStoreFile();
                StoreData(name, data, isoStore);
            }
            catch(Exception ex)
            {
                errorMessage += "MachineLevelStore write:" + ex.ToString();
                machineLevelResult = false;

                QlmLicense.LogEvent(1, 10, DebugCategory, errorMessage);
            }
        }

        // True when either level succeeded, and also when neither flag was set, because both
        // results are still true.
        return userLevelResult || machineLevelResult;
    }

    /// <summary>
    /// Prefers the per-user store and allows the fallback scan of earlier stores and folders.
    /// </summary>
    public static string ReadData(string name)
    {
        var data = ReadData(name, false, true);
        return data;
    }

    /// <summary>
    /// Look-up order: the preferred store, then the opposite store, then (only if
    /// readPreviousVersionKeys is set) matching machine stores, then folder files. The first
    /// non-blank value stops the search. Any exception ends the search, is logged, and whatever was
    /// already read is returned.
    /// </summary>
    public static string ReadData(string name, bool favorMachineLevelLicenseKey, bool readPreviousVersionKeys)
    {
        var appStoreData = string.Empty;

        try
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                QlmLicense.LogEvent(1, 75, DebugCategory, "Name is null or empty");
                return string.Empty;
            }

            // Either getter may return null. ReadDataFromStore logs a null store and returns
            // empty, so the opposite store is still tried.
            IsolatedStorageFile? isoStore = null;

            if (favorMachineLevelLicenseKey)
                isoStore = GetMachineAndAssemblyStoreFile();
            else
                isoStore = GetQlmStoreFile();

            appStoreData = ReadDataFromStore(isoStore, name);

            // A value that is only whitespace counts as missing, just like an absent entry.
            if (string.IsNullOrWhiteSpace(appStoreData))
            {
                // try opposite store
                try
                {
                    if (favorMachineLevelLicenseKey)
                        isoStore = GetQlmStoreFile();
                    else
                        isoStore = GetMachineAndAssemblyStoreFile();

                    appStoreData = ReadDataFromStore(isoStore, name);
                }
                catch(Exception ex)
                {
                    QlmLicense.LogEvent(1, 25, DebugCategory, ex.ToString());
                }
            }

            // The wider search runs only when both assembly stores came back blank.
            var needsUpdateData = string.IsNullOrWhiteSpace(appStoreData) && readPreviousVersionKeys;

            if (needsUpdateData)
            {
                var en = IsolatedStorageFile.GetEnumerator(IsolatedStorageScope.Machine);

                while (en.MoveNext())
                {
                    // IsQlmStore returns null for stores that do not match. After the loop,
                    // isoStore is the matching store that supplied the data (because of the break)
                    // or the result for the last store enumerated.
                    isoStore = IsQlmStore((IsolatedStorageFile)en.Current);

                    var isQlmStore = isoStore is not null;
                    if (isQlmStore)
                    {
                        appStoreData = ReadDataFromStore(isoStore!, name);

                        var dataWasFound = !string.IsNullOrWhiteSpace(appStoreData);

                        if (dataWasFound)
                            break;
                    }
                }

                if (string.IsNullOrWhiteSpace(appStoreData))
                {
                    // Folder files are searched only when no machine store held the entry.
                    appStoreData = ReadDataFromFolders(name);
                }

                if (!string.IsNullOrWhiteSpace(appStoreData))
                {
                    // The value goes to whichever store isoStore holds after the scan. If that is
                    // null, StoreData throws and the outer catch logs it, but the value already
                    // read is still returned.
                    StoreData(name, appStoreData, isoStore); // Write the key to isoStore so it will be found the next time.
                }
            }
        }
        catch(Exception ex)
        {
            QlmLicense.LogEvent(1, 30, DebugCategory, ex.ToString());
        }

        return appStoreData;
    }

    /// <summary>
    /// Tries three folders, each taken from an HKCU value whose name comes from StringTable, and
    /// returns the first non-blank file content. An exception stops the search and returns what was
    /// read so far, usually empty.
    /// </summary>
    private static string ReadDataFromFolders(string name)
    {
        var storeData = string.Empty;

        try
        {
            var folder = IsRegistryKey.GetStringValue(Registry.CurrentUser, StringTable.GetErrorMessage(5577));

            storeData = ReadFromFolder(name, folder);

            if (!string.IsNullOrWhiteSpace(storeData))
            {
                return storeData;
            }

            folder = IsRegistryKey.GetStringValue(Registry.CurrentUser, StringTable.GetErrorMessage(5343));

            storeData = ReadFromFolder(name, folder);

            if (!string.IsNullOrWhiteSpace(storeData))
            {
                return storeData;
            }

            folder = IsRegistryKey.GetStringValue(Registry.CurrentUser, StringTable.GetErrorMessage(3844));

            storeData = ReadFromFolder(name, folder);
        }
        catch(Exception ex)
        {
            QlmLicense.LogEvent(1, 135, DebugCategory, ex.ToString());
        }

        return storeData;
    }

    /// <summary>
    /// Returns the text of the file that matches name in the folder, or empty when there is no
    /// match or the read fails.
    /// </summary>
    private static string ReadFromFolder(string name, string folder)
    {
        var storeData = string.Empty;

        try
        {
            var path = ReadV3LicFileFromFolder(name, folder);

            var exists = !string.IsNullOrWhiteSpace(path);

            if (exists)
            {
                storeData = File.ReadAllText(path);
            }
        }
        catch(Exception ex)
        {
            QlmLicense.LogEvent(1, 140, DebugCategory, ex.ToString());
        }

        return storeData;
    }

    /// <summary>
    /// Searches the folder and all its subfolders for *.lic files and returns the full path of one
    /// whose file name equals name, ignoring case. The loop does not stop early, so the last match
    /// in the returned array wins. A null or missing folder makes GetFiles throw, which is logged,
    /// and the result is empty.
    /// </summary>
    private static string ReadV3LicFileFromFolder(string name, string folder)
    {
        var result = string.Empty;

        try
        {
            // Obtain files that match the search pattern
            var files = Directory.GetFiles(folder, "*.lic", SearchOption.AllDirectories);

            var filesFound = files is not null && files.GetLength(0) > 0;

            if (filesFound)
            {
                for (var i = 0; i < files!.Length; i++)
                {
                    var path = files[i];

                    var fileName = Path.GetFileName(path);

                    var isMatch = string.Compare(fileName, name, true) == 0;

                    if (isMatch)
                    {
                        result = path;
                    }

                }
            }
        }
        catch(Exception ex)
        {
            QlmLicense.LogEvent(2, 155, DebugCategory, ex.ToString());
        }

        return result;
    }

    /// <summary>
    /// Reads the whole entry as text. GetFileNames(name) serves as the existence check before the
    /// file is opened. A null store, a missing entry or a read error all give an empty string. Hits
    /// and misses are logged at level 4, null stores and errors at level 1.
    /// </summary>
    public static string ReadDataFromStore(IsolatedStorageFile isoStore, string name)
    {
        var appStoreData = string.Empty;

        try
        {
            if (isoStore is not null)
            {
                var names = isoStore.GetFileNames(name);

                var namesFound = names is not null && names.GetLength(0) > 0;

                if (namesFound)
                {
                    using var isoStream = new IsolatedStorageFileStream(name, FileMode.Open,
                        FileAccess.Read, isoStore);

                    using var reader = new StreamReader(isoStream);

                    appStoreData = reader.ReadToEnd();

                    // The log text joins a StringTable message, the entry name and the store's
                    // scope.
                    QlmLicense.LogEvent(4, 130, DebugCategory, StringTable.GetErrorMessage(62670) + name + isoStore.Scope.ToString());
                }
                else
                {
                    QlmLicense.LogEvent(4, 85, DebugCategory, "Name:" + name + ", " + isoStore.Scope.ToString());
                }
            }
            else
            {
                QlmLicense.LogEvent(1, 80, DebugCategory, "isoStore is null");
            }
        }
        catch(Exception ex)
        {
            QlmLicense.LogEvent(1, 35, DebugCategory, ex.ToString());
        }

        return appStoreData;
    }

    /// <summary>
    /// Reads only from the machine and assembly store and returns empty when no entry of that name
    /// exists. A null store makes GetFileNames throw; the catch below logs it and the method
    /// returns empty.
    /// </summary>
    public static string ReadDataV3(string name)
    {
        var appStoreData = string.Empty;

        try
        {
            var isoStore = GetMachineAndAssemblyStoreFile();

            var names = isoStore.GetFileNames(name);

            var namesNotFound = names.GetLength(0) == 0;

            if (namesNotFound)
            {
                try
                {
                    isoStore = GetMachineAndAssemblyStoreFile();
                    if (isoStore is not null)
                    {
                        names = isoStore.GetFileNames(name);
                    }
                }
                catch(Exception ex)
                {
                    QlmLicense.LogEvent(1, 40, DebugCategory, ex.ToString());
                }
            }

            // Checked again after the retry so that opening a file that does not exist is never
            // attempted.
            if (names.GetLength(0) == 0)
            {
                return string.Empty;
            }

            using var isoStream = new IsolatedStorageFileStream(name, FileMode.Open,
                FileAccess.Read, isoStore);

            using var reader = new StreamReader(isoStream);

            appStoreData = reader.ReadToEnd();
        }
        catch(Exception ex)
        {
            QlmLicense.LogEvent(1, 45, DebugCategory, ex.ToString());
        }

        return appStoreData;
    }

    /*
    This will clear matching items from all stores that contain them.
    */
    public static bool ClearData(string name, EStoreKeysOptions storeKeysOptions, out string errorMessage)
    {
        // Starts true and is combined with &=, so any single failed removal makes the overall
        // result false.
        var result = true;

        IsolatedStorageFile? isoStore = null;

        // Each ClearStoreItem call overwrites errorMessage through its out parameter, so only the
        // message from the last call remains.
        errorMessage = string.Empty;

        var clearPerUserStore = (storeKeysOptions & EStoreKeysOptions.EStoreKeysPerUser) == EStoreKeysOptions.EStoreKeysPerUser;

        if (clearPerUserStore)
        {
            isoStore = GetQlmStoreFile();

            if (isoStore is null)
            {
                // If the per-user store cannot be opened, the method returns at once and skips the
                // machine store, the scan and the folder cleanup.
                return result;
            }

            result &= ClearStoreItem(isoStore, name, out errorMessage);
        }

        var clearPerMachineStore = (storeKeysOptions & EStoreKeysOptions.EStoreKeysPerMachine) == EStoreKeysOptions.EStoreKeysPerMachine;

        if (clearPerMachineStore)
        {
            isoStore = GetMachineAndAssemblyStoreFile();

            if (isoStore is not null)
            {
                result &= ClearStoreItem(isoStore, name, out errorMessage);
            }
        }

        try
        {
            // brute force look for any file with same name.
            var en = IsolatedStorageFile.GetEnumerator(IsolatedStorageScope.Machine);
            // A failure in one enumerated store is logged and the loop moves on, so one unreadable
            // store does not stop the others from being cleared.
            while (en.MoveNext())
            {
                try
                {
                    isoStore = IsQlmStore((IsolatedStorageFile)en.Current);
                    var isQlmStore = isoStore is not null;
                    if (isQlmStore)
                    {
                        result &= ClearStoreItem(isoStore!, name, out errorMessage);
                    }
                }
                catch(Exception ex)
                {
                    QlmLicense.LogEvent(1, 50, DebugCategory, ex.ToString());
                }
            }

            // Folder files are removed whatever the flags say.
            ClearFromFolder(name);
        }
        catch(Exception ex)
        {
            QlmLicense.LogEvent(1, 55, DebugCategory, ex.ToString());
        }

        return result;
    }

    /// <summary>
    /// Deletes the entry when a listed file name equals name, ignoring case. A missing store
    /// directory counts as success because there is nothing to clear. Any other error sets the
    /// result to false and adds to errorMessage.
    /// </summary>
    private static bool ClearStoreItem(IsolatedStorageFile isoStoreFile, string name, out string errorMessage)
    {

        var result = true;

        errorMessage = string.Empty;

        try
        {
            var names = isoStoreFile.GetFileNames(name);

            foreach(var item in names)
            {
                try
                {
                    var isMatch = string.Compare(item, name, true) == 0;

                    if (isMatch)
                    {
                        // Deletes by name rather than by item; the two differ at most in letter
                        // case.
                        isoStoreFile.DeleteFile(name);
                    }
                }
                catch(Exception ex)
                {
                    errorMessage += ex.ToString();
                    QlmLicense.LogEvent(1, 60, DebugCategory, ex.ToString());
                    result = false;
                }
            }
        }
        catch(DirectoryNotFoundException ex)
        {
            result = true;
            QlmLicense.LogEvent(1, 65, DebugCategory, ex.ToString());
        }
        catch(Exception ex)
        {
            errorMessage += ex.ToString();
            QlmLicense.LogEvent(1, 65, DebugCategory, ex.ToString());
            result = false;
        }

        return result;
    }


    #endregion

    #region verion 5 storage support

    #region store selection

    /// <summary>
    /// Opens the roaming user store for the calling assembly. Exceptions are logged and not thrown,
    /// so callers must expect null despite the non-nullable return type.
    /// </summary>
    private static IsolatedStorageFile GetQlmStoreFile()
    {
        IsolatedStorageFile? isoStore = null;
        try
        {
            isoStore = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly | IsolatedStorageScope.Roaming, null, null);

            if (isoStore is null)
            {
                var msg = string.Format(StringTable.GetErrorMessage(59464));
                QlmLicense.LogEvent(1, 120, DebugCategory, msg);
            }
        }
        catch(Exception ex)
        {
            var msg = "Could not locate a IsoStoreFile intance" + Environment.NewLine + ex.ToString();
            QlmLicense.LogEvent(1, 125, DebugCategory, msg);
        }

        return isoStore!;
    }

    /// <summary>
    /// Opens the machine-wide store for the calling assembly. As with the user store, an exception
    /// is logged and null comes back.
    /// </summary>
    private static IsolatedStorageFile GetMachineAndAssemblyStoreFile()
    {
        IsolatedStorageFile? isoStore = null;
        try
        {
            isoStore = IsolatedStorageFile.GetStore(IsolatedStorageScope.Assembly | IsolatedStorageScope.Machine, null, null);

            if (isoStore == null)
            {
                var msg = string.Format(StringTable.GetErrorMessage(61314));
                QlmLicense.LogEvent(1, 110, DebugCategory, msg);
            }
        }
        catch(Exception ex)
        {
            var msg = "Could not locate a IsoStoreFile intance" + Environment.NewLine + ex.ToString();
            QlmLicense.LogEvent(1, 115, DebugCategory, msg);
        }

        return isoStore!;
    }

    /// <summary>
    /// Reads the store's AssemblyIdentity string as an XML fragment with a Name element followed by
    /// a Value element. Returns the store only when Name is exactly "QlmStore" (case-sensitive) and
    /// Value starts with the executing assembly's directory, for example C:\App with a Value of
    /// C:\App\bin. Any other shape, or a parse error, gives null.
    /// </summary>
    public static IsolatedStorageFile? IsQlmStore(IsolatedStorageFile current)
    {
        var assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        try
        {
            var identity = current.AssemblyIdentity.ToString();

            var reader = new XmlTextReader(identity, XmlNodeType.Element, null);
            // With no resolver, external resources named in the identity text are not fetched
            // while parsing.
            reader.XmlResolver = null;

            reader.MoveToContent();

            var isElement = reader.NodeType == XmlNodeType.Element;

            if (isElement)
            {
                // ReadStartElement throws if the next element is not Name. The catch then logs it
                // and the method returns null.
                reader.ReadStartElement("Name");
                var storeName = reader.ReadString();

                reader.ReadStartElement("Value");
                var storeValue = reader.ReadString();

                var isQlmStore = string.Equals(storeName, "QlmStore");

                if (isQlmStore)
                {
                    var isMatch = storeValue.StartsWith(assemblyFolder!);

                    if (isMatch)
                    {
                        return current;
                    }
                }
            }
        }
        catch(Exception ex)
        {
            QlmLicense.LogEvent(1, 70, DebugCategory, ex.ToString());
        }

        return null;
    }

    /// <summary>
    /// Uses reflection to read the StoreRoot property of the user assembly store, including
    /// non-public members. If that property is missing or null, the null-forgiving dereferences
    /// throw out of this method, because there is no catch here.
    /// </summary>
    public static string GetIsoStoragePath()
    {
        var isoStoragePath = string.Empty;

        using var isoStore = IsolatedStorageFile.GetUserStoreForAssembly();

        var property = isoStore.GetType().GetProperty("StoreRoot", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        var value = property!.GetValue(isoStore, null);
        isoStoragePath = value!.ToString()!;

        return isoStoragePath;
    }

    #endregion

    #region data storage

    /// <summary>
    /// Deletes the matching .lic file from each of three folders named in HKCU registry values.
    /// Each deletion's errors are ignored on their own, so one failure does not stop the others.
    /// Only the single path returned per folder is removed.
    /// </summary>
    private static void ClearFromFolder(string name)
    {
        try
        {
            var folder = IsRegistryKey.GetStringValue(Registry.CurrentUser, "ClearIsoStorePath5");
            var path = ReadV3LicFileFromFolder(name, folder);

            if (!string.IsNullOrWhiteSpace(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch
                {
                }
            }

            folder = IsRegistryKey.GetStringValue(Registry.CurrentUser, "ClearIsoStorePath4");
            path = ReadV3LicFileFromFolder(name, folder);

            if (!string.IsNullOrWhiteSpace(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch
                {
                }
            }

            folder = IsRegistryKey.GetStringValue(Registry.CurrentUser, StringTable.GetErrorMessage(63391));
            path = ReadV3LicFileFromFolder(name, folder);

            if (!string.IsNullOrWhiteSpace(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch
                {
                }
            }
        }
        catch(Exception ex)
        {
            QlmLicense.LogEvent(1, 145, DebugCategory, ex.ToString());
        }
    }

    /// <summary>
    /// Replaces the entry: it first deletes any file whose name matches ignoring case, then creates
    /// the file fresh. A null store is logged and turned into an exception, so WriteData's catch
    /// records the failure.
    /// </summary>
    private static void StoreData(string name, string data, IsolatedStorageFile? isoStore)
    {
        if (isoStore is null)
        {
            var message = StringTable.GetErrorMessage(8104) + name;
            QlmLicense.LogEvent(1, 95, DebugCategory, message);
            throw new Exception(message);
        }

        var writeMessage = StringTable.GetErrorMessage(7832) + name + isoStore.Scope.ToString();
        QlmLicense.LogEvent(4, 100, DebugCategory, writeMessage);

        var fileNames = isoStore.GetFileNames(name);

        // A failed delete is only logged. The CreateNew below then finds the file still present
        // and throws.
        for(var j = 0; j < fileNames.Length; j++)
        {
            var fileName = fileNames[j];

            try
            {
                var isMatch = string.Compare(fileName, name, true) == 0;

                if (isMatch)
                {
                    isoStore.DeleteFile(name);
                }
            }
            catch(Exception ex)
            {
                var msg = StringTable.GetErrorMessage(7775) + fileName + ex.ToString();
                QlmLicense.LogEvent(1, 15, DebugCategory, msg);
            }
        }

        try
        {
            // CreateNew throws if the entry already exists, which stops a stale file from being
            // reused silently.
            using var isoStream = new IsolatedStorageFileStream(name, FileMode.CreateNew, isoStore);

            // The using declarations dispose the writer before the stream, so the data is flushed
            // before the file closes.
            using var writer = new StreamWriter(isoStream);

            writer.Write(data);

            QlmLicense.LogEvent(4, 105, DebugCategory, "Name:" + name + ", " + isoStore.Scope.ToString());
        }
        catch(Exception ex)
        {
            QlmLicense.LogEvent(1, 20, DebugCategory, ex.ToString());
            // The exception is rethrown after logging so the caller can mark that store as failed.
            throw;
        }
    }

    #endregion

    #endregion
}
